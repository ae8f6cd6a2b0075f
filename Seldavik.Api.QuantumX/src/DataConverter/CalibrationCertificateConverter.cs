/*
 * Fetches a device's calibration certificate archive into a local folder, turns it into PDF files
 * and describes those files as certificate records. CreateCertificatePdf reads the zip through
 * FrameworkDllWrapper, passes its bytes and an XSLT resource to IBR.XPDF, sorts the resulting
 * paths newest first and removes the zip. GenerateCalibrationCertificateFileInfo then takes those
 * paths, trims them for legacy releases and builds one record per remaining path. Both depend on
 * GetDateFromFileName, which reads a date from either of two file name patterns. The legacy
 * trimming assumes the newest-first order that CreateCertificatePdf produces.
 */
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Logging;
using Seldavik.Api.QuantumX.Core;
using Seldavik.Api.QuantumX.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace Seldavik.Api.QuantumX.DataConverter
{
    /// <summary>
    /// Converts the calibration certificate archive of a device to a collection of objects of type <see cref="CalibrationCertificateFileInfo"/>.
    /// </summary>
    internal static class CalibrationCertificateConverter
    {
        /// <summary>
        /// Newer naming pattern: a digits-dash-digits-dash-digits group between underscores before
        /// ".pdf". It is tried before the older pattern.
        /// </summary>
        private static readonly Regex _CalNoDateNewRegex = new Regex(@".+_(?<date>\d+-\d+-\d+)_.+\.pdf", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        /// <summary>
        /// Older naming pattern: a run of digits after the last underscore, directly before ".pdf".
        /// The digits are later parsed as yyyyMMdd.
        /// </summary>
        private static readonly Regex _CalNoDateRegex = new Regex(@".+_(?<date>\d+)\.pdf", RegexOptions.Singleline | RegexOptions.IgnoreCase);

        /// <summary>
        /// Returns null in several cases: the uuid is 0, the device reports no archive, no zip
        /// appears locally, or the zip is empty. Exceptions from reading or conversion propagate,
        /// but only after the zip has been removed.
        /// </summary>
        internal static string[] CreateCertificatePdf(ulong uuid, string outputDirectory)
        {
            if (uuid == 0)
            {
                return null;
            }

            string[] pdfFilePaths = null;
            // This is where ReadFile places the archive. The same path is checked for existence
            // and is deleted in the finally block.
            string zipFilePath = Path.Combine(outputDirectory, "CalibrationCertificates.zip");

            //copy files to output directory
            try
            {
                // The archive is read from the device's "/par/" directory.
                FrameworkDllWrapper.ReadFile(uuid, "CalibrationCertificates.zip", Path.AltDirectorySeparatorChar + "par" + Path.AltDirectorySeparatorChar, outputDirectory);
            }
            catch (FileNotFoundException)
            {
                return null;
            }

            // ReadFile can return without throwing and still leave no file behind, so the local
            // copy is checked separately.
            if (!File.Exists(zipFilePath))
            {
                return null;
            }
            try
            {
                byte[] zipFileBytes = null;
                FileInfo fileInfo = new FileInfo(zipFilePath);
                using (FileStream zipFileStream = fileInfo.OpenRead())
                {
                    zipFileBytes = new byte[fileInfo.Length];
                    zipFileStream.Read(zipFileBytes, 0, zipFileBytes.Length);
                }

                //use only pdf files
                if (zipFileBytes.Length > 0)
                {
                    List<string> fileNames = new List<string>();
                    // The XSLT resource drives the conversion, which writes the PDFs into
                    // outputDirectory and returns their paths.
                    fileNames.AddRange(IBR.XPDF.CreatePdfFromZip(zipFileBytes, Resources.CalDataToXPDF_xslt, outputDirectory, false));
                    if (fileNames.Count > 1)
                    {
                        // The newest-first order set here is what lets the legacy branch of
                        // GenerateCalibrationCertificateFileInfo keep a leading run of files.
                        SortByCalibrationDate(fileNames);
                    }
                    pdfFilePaths = fileNames.ToArray();
                }
            }
            finally
            {
                // Runs whether conversion succeeded or threw, so the temporary zip is not left
                // behind. A failed delete is ignored.
                DeleteFileSilently(zipFilePath);
            }

            return pdfFilePaths;
        }

        /// <summary>
        /// Generates calibration information instances from calibration data.
        /// </summary>
        /// <param name="deviceUniqueId">The device's unique identifier.</param>
        /// <param name="pdfFilePaths">File paths to the pdf files, which contain the calibration certificates.</param>
        /// <param name="releaseType">The release type of the adapter device.</param>
        /// <returns>A collection of calibration information objects.</returns>
        internal static IList<CalibrationCertificateFileInfo> GenerateCalibrationCertificateFileInfo(
            string deviceUniqueId, 
            string[] pdfFilePaths, 
            ReleaseType releaseType)
        {
            
            IList<CalibrationCertificateFileInfo> calCertFileInfoList = new List<CalibrationCertificateFileInfo>();
            // Applies only to legacy releases with more than one file. In every other case each
            // path becomes a record.
            if (releaseType == ReleaseType.LEGACY && pdfFilePaths.Length > 1)
            {
                //for firmware version 1.x: there could be multiple certificates in the archive; such certificates are handled in this block
                //keep the leading certificates with the newest date
                DateTime newestDate = GetDateFromFileName(pdfFilePaths[0]);
                int keptCount = 1;

                for (int i = 1; i < pdfFilePaths.Length; ++i)
                {
                    // Only an unbroken run of same-dated files from the start is kept. For dates
                    // A, A, B, A: i=1 matches and keptCount becomes 2; i=2 differs and is deleted;
                    // i=3 is deleted too, because keptCount (2) no longer equals i (3), even
                    // though its date matches.
                    if (keptCount == i && newestDate == GetDateFromFileName(pdfFilePaths[i]))
                    {
                        keptCount++;
                    }
                    else
                    {
                        DeleteFileSilently(pdfFilePaths[i]);
                    }
                }

                if (keptCount < pdfFilePaths.Length)
                {
                    // Resizing replaces only this method's local array reference. The caller's
                    // array still lists the paths of the deleted files.
                    Array.Resize(ref pdfFilePaths, keptCount);
                }
            }

            foreach (var pdfFilePath in pdfFilePaths)
            {
                AddCalibrationCertificateFileInfo(calCertFileInfoList, deviceUniqueId, pdfFilePath);
            }

            return calCertFileInfoList;
        }

        private static void SortByCalibrationDate(List<string> fileNames)
        {
            // Sorts by date descending, then by case-insensitive file name descending for ties.
            // Names without a parsable date get DateTime.MinValue and so sort last.
            fileNames.Sort((s1, s2) =>
            {
                string name1 = Path.GetFileName(s1);
                string name2 = Path.GetFileName(s2);
                DateTime date1 = GetDateFromFileName(name1);
                DateTime date2 = GetDateFromFileName(name2);
                if (date1 != date2)
                {
                    return -1 * date1.CompareTo(date2);
                }
                return -1 * String.Compare(name1, name2, StringComparison.OrdinalIgnoreCase);
            });
        }

        /// <summary>
        /// Parses the date from a certificate file name.
        /// </summary>
        private static DateTime GetDateFromFileName(string fileName)
        {
            // This value is returned when neither pattern matches or the captured text fails to
            // parse.
            DateTime date = DateTime.MinValue;
            
            //string may begin with a path, so remove the path first
            if (fileName.Contains(@"\"))
            {
                // Only a backslash triggers the strip, so the patterns see just the file name
                // rather than any directory parts.
                fileName = Path.GetFileName(fileName);
            }
            
            Match matchNewStyle = _CalNoDateNewRegex.Match(fileName);
            if (matchNewStyle.Success)
            {
                // Uses invariant culture. If parsing fails, date becomes DateTime.MinValue.
                DateTime.TryParse(matchNewStyle.Groups["date"].Value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out date);
            }
            else
            {
                //try with the old style
                Match matchOldStyle = _CalNoDateRegex.Match(fileName);
                if (matchOldStyle.Success)
                {
                    // Requires exactly eight digits in yyyyMMdd form. Any other digit count leaves
                    // DateTime.MinValue.
                    DateTime.TryParseExact(matchOldStyle.Groups["date"].Value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out date);
                }
            }
            return date;
        }

        /// <summary>
        /// Swallows every exception, so cleanup failures never interrupt conversion or trimming.
        /// </summary>
        private static void DeleteFileSilently(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The date comes from the file name, using the same rule that drives sorting and legacy
        /// trimming.
        /// </summary>
        private static void AddCalibrationCertificateFileInfo(IList<CalibrationCertificateFileInfo> calCertFileInfoList, string deviceUniqueId, string pdfFilePath)
        {
            string directory = Path.GetDirectoryName(pdfFilePath);
            string fileName = Path.GetFileName(pdfFilePath);

            calCertFileInfoList.Add(new CalibrationCertificateFileInfo
                {
                    DeviceUniqueId = deviceUniqueId, Directory = directory, FileName = fileName, Date = GetDateFromFileName(fileName)
                }
            );
        }
    }
}
