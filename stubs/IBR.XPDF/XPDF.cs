// Stand-in for IBR.XPDF, the library that turns the calibration data archive of a QuantumX
// device into certificate PDFs (called by 013 DataConverter/CalibrationCertificateConverter.cs).
// It unzips the archive, applies the given XSLT to each XML file in it and writes the text the
// XSLT yields as a plain one-page PDF; PDF files in the archive are copied as they are.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Xml;
using System.Xml.Xsl;

namespace IBR
{
    /// <summary>
    /// Makes PDF files from calibration data.
    /// </summary>
    public static class XPDF
    {
        /// <summary>
        /// Unzips the archive into the output directory and returns the paths of the PDF files made.
        /// </summary>
        /// <param name="zip">The zip archive.</param>
        /// <param name="xslt">The XSLT that turns one calibration XML into the lines of its certificate.</param>
        /// <param name="outputDirectory">Directory the PDF files are written to.</param>
        /// <param name="keepXml">True to keep the XML files next to the PDF files.</param>
        public static IEnumerable<string> CreatePdfFromZip(byte[] zip, string xslt, string outputDirectory, bool keepXml)
        {
            var pdfFiles = new List<string>();

            var transform = new XslCompiledTransform();
            using (var xsltReader = XmlReader.Create(new StringReader(xslt)))
            {
                transform.Load(xsltReader);
            }

            using (var archive = new ZipArchive(new MemoryStream(zip), ZipArchiveMode.Read))
            {
                foreach (var entry in archive.Entries)
                {
                    string extension = Path.GetExtension(entry.Name).ToLowerInvariant();
                    string baseName = Path.GetFileNameWithoutExtension(entry.Name);
                    if (extension == ".pdf")
                    {
                        string pdfPath = Path.Combine(outputDirectory, entry.Name);
                        entry.ExtractToFile(pdfPath, true);
                        pdfFiles.Add(pdfPath);
                    }
                    else if (extension == ".xml")
                    {
                        string text;
                        using (var entryStream = entry.Open())
                        using (var xmlReader = XmlReader.Create(entryStream))
                        using (var writer = new StringWriter(CultureInfo.InvariantCulture))
                        {
                            transform.Transform(xmlReader, null, writer);
                            text = writer.ToString();
                        }

                        if (keepXml)
                        {
                            entry.ExtractToFile(Path.Combine(outputDirectory, entry.Name), true);
                        }

                        string pdfPath = Path.Combine(outputDirectory, baseName + ".pdf");
                        File.WriteAllBytes(pdfPath, MakePdf(text.Split(new[] { '\n' }, StringSplitOptions.None)));
                        pdfFiles.Add(pdfPath);
                    }
                }
            }

            return pdfFiles;
        }

        /// <summary>
        /// Writes the lines as one A4 page of Helvetica text.
        /// </summary>
        private static byte[] MakePdf(string[] lines)
        {
            var content = new StringBuilder();
            content.Append("BT /F1 10 Tf 50 800 Td 12 TL\n");
            foreach (var line in lines)
            {
                string escaped = line.TrimEnd('\r').Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
                content.Append("(").Append(escaped).Append(") '\n");
            }
            content.Append("ET\n");

            var encoding = Encoding.GetEncoding("ISO-8859-1");
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + encoding.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "endstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };

            var pdf = new MemoryStream();
            var offsets = new List<long>();
            Action<string> write = s => { var b = encoding.GetBytes(s); pdf.Write(b, 0, b.Length); };

            write("%PDF-1.4\n");
            for (int i = 0; i < objects.Count; i++)
            {
                offsets.Add(pdf.Position);
                write((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }

            long xref = pdf.Position;
            write("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                write(offset.ToString("D10", CultureInfo.InvariantCulture) + " 00000 n \n");
            }
            write("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");

            return pdf.ToArray();
        }
    }
}
