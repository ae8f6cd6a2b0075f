/*
 * Makes sure the per-user repository options file used by the log viewer lists
 * LogManager.LogFolder as a repository, and creates the file if it is absent.
 * UpdateLocalRepositoryOptionsFile first stores the file path in a static field. It then either
 * builds a new document through CreateGibraltarRepositoryCongifFile or loads the existing file and
 * scans it. Both paths end in AddCurrentLogFolderToRepositoryList, which appends one repository
 * element and saves to the stored path. The private methods depend on that field being set first,
 * and they are only called from the public method.
 */
namespace Seldavik.Api.Logging.Helper
{
  using System;
  using System.IO;
  using System.Xml;

  /// <summary>
  /// A helper class to provide some adaptions of the "Local Repository Options.xml" of the loupe view tool.
  /// </summary>
  public static class LoupeRepositoryConfigUpdater
  {
    /// <summary>
    /// Target file path, assigned at the start of every UpdateLocalRepositoryOptionsFile call and
    /// read by both private methods when they save.
    /// </summary>
    private static string _filePathLocalRepositoryOptions = null;

    private const string XML_VERSION = "1.0";
    private const string XML_ENCODING = "UTF-8";

    private const string FILE_NAME_LOCAL_REPOSITORY_OPTIONS = "Local Repository Options.xml";

    private const string XML_NAMESPACE_NAME_DEFAULT = "xmlns";
    private const string XML_NAMESPACE_NAME_XSD = "xmlns:xsd";
    private const string XML_NAMESPACE_NAME_XSI = "xmlns:xsi";

    private const string XML_NAMESPACE_VALUE_DEFAULT = "http://www.gibraltarsoftware.com/Gibraltar/LocalRepositoryTracking.xsd";
    private const string XML_NAMESPACE_VALUE_XSD = "http://www.w3.org/2001/XMLSchema";
    private const string XML_NAMESPACE_VALUE_XSI = "http://www.w3.org/2001/XMLSchema-instance";

    private const string XML_ELEMENT_LOCAL_REPOSITORY_LIST_ELEMENT = "LocalRepositoryListXml";
    private const string XML_ELEMENT_LOCAL_REPOSITORY_ELEMENT = "repository";

    private const string XML_ATTRIBUTE_NAME_PATH = "path";
    private const string XML_ATTRIBUTE_NAME_CAPTION = "caption";
    private const string XML_ATTRIBUTE_NAME_SUPPRESSED = "suppressed";

    /// <summary>
    /// Will update the Loupe ... "Local Repository Options.xml" config file in case the file exists and the log folder has been added to the list.
    /// </summary>
    public static void UpdateLocalRepositoryOptionsFile()
    {
      try
      {
        // The folder is the local application data folder plus two fixed subfolders, so the file
        // is kept per user.
        var folderWhereLocalRepositoryOptionsResides = Path.Combine(
          Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Gibraltar"),
          "Analyst");

        // The folder is created beforehand because XmlDocument.Save cannot write into a missing
        // folder.
        if (!Directory.Exists(folderWhereLocalRepositoryOptionsResides))
        {
          Directory.CreateDirectory(folderWhereLocalRepositoryOptionsResides);
        }

        _filePathLocalRepositoryOptions = Path.Combine(
          folderWhereLocalRepositoryOptionsResides,
          FILE_NAME_LOCAL_REPOSITORY_OPTIONS);

        if (!File.Exists(_filePathLocalRepositoryOptions))
        {
          CreateGibraltarRepositoryCongifFile();
        }
        else
        {
          var doc = new XmlDocument();
          // A null resolver means Load does not fetch external resources such as DTDs referenced
          // by the file.
          doc.XmlResolver = null;

          doc.Load(_filePathLocalRepositoryOptions);

          var localRepListXml = doc.GetElementsByTagName(XML_ELEMENT_LOCAL_REPOSITORY_LIST_ELEMENT);

          if (localRepListXml != null)
          {
            XmlNode existingLocalRepositoryNode = null;

            // Check if current logFolder has been configured...already
            foreach (XmlNode childNode in localRepListXml[0].ChildNodes)
            {
              var currentElementAttributes = childNode.Attributes;

              if (currentElementAttributes != null)
              {
                foreach (XmlAttribute attribute in currentElementAttributes)
                {
                  // The match is on the path attribute, with both the name and the value compared
                  // case-insensitively; for example, a stored path that differs from LogFolder
                  // only in letter case counts as present, and nothing is added.
                  if (attribute.Name.Equals(XML_ATTRIBUTE_NAME_PATH, StringComparison.OrdinalIgnoreCase) &&
                      attribute.Value.Equals(LogManager.LogFolder, StringComparison.OrdinalIgnoreCase))
                  {
                    existingLocalRepositoryNode = childNode;
                    break;
                  }
                }
              }

              // Stops the outer scan at the first matching element; any later duplicates are left
              // as they are.
              if (existingLocalRepositoryNode != null)
              {
                break;
              }
            }

            // A new element is appended and the file saved only when no element carries the
            // folder; otherwise the file is not rewritten.
            if (existingLocalRepositoryNode == null)
            {
              AddCurrentLogFolderToRepositoryList(doc, localRepListXml[0]);
            }
          }
          else
          {
            var localRepositoryListNode = doc.CreateElement(XML_ELEMENT_LOCAL_REPOSITORY_LIST_ELEMENT);

            doc.AppendChild(localRepositoryListNode);

            AddCurrentLogFolderToRepositoryList(doc, localRepositoryListNode);
          }
        }
      }
      catch (Exception ex)
      {
        // Any failure, such as a malformed file or a denied write, is only written to trace output
        // with the product name as category, so callers never see an exception.
        System.Diagnostics.Trace.WriteLine(
          string.Format("Exception message: {0}", ex.Message),
          LogManager.ProductName);
      }
    }

    // Attention: The entire file will be written with this method!
    private static void CreateGibraltarRepositoryCongifFile()
    {
      // Builds the whole document from scratch and overwrites any file at the stored path.
      XmlDocument doc = new XmlDocument();

      var docNode = doc.CreateXmlDeclaration("1.0", "UTF-8", null);

      doc.AppendChild(docNode);

      var xmlns = doc.CreateAttribute(XML_NAMESPACE_NAME_DEFAULT);
      xmlns.Value = XML_NAMESPACE_VALUE_DEFAULT;

      var xsd = doc.CreateAttribute(XML_NAMESPACE_NAME_XSD);
      xsd.Value = XML_NAMESPACE_VALUE_XSD;

      var xsi = doc.CreateAttribute(XML_NAMESPACE_NAME_XSI);
      xsi.Value = XML_NAMESPACE_VALUE_XSI;

      // The root is created in the default namespace so that its repository children, which take
      // the root's namespace URI, serialize without their own xmlns declaration.
      var localRepositoryListNode = doc.CreateElement(XML_ELEMENT_LOCAL_REPOSITORY_LIST_ELEMENT, XML_NAMESPACE_VALUE_DEFAULT);

      localRepositoryListNode.Attributes.SetNamedItem(xsd);
      localRepositoryListNode.Attributes.SetNamedItem(xsi);
      localRepositoryListNode.Attributes.SetNamedItem(xmlns);

      doc.AppendChild(localRepositoryListNode);

      AddCurrentLogFolderToRepositoryList(doc, localRepositoryListNode);

      doc.Save(_filePathLocalRepositoryOptions);
    }

    /// <summary>
    /// Appends one repository element with path set to LogFolder, caption set to ProductName and
    /// suppressed set to "false", then saves the document to the stored path.
    /// </summary>
    private static void AddCurrentLogFolderToRepositoryList(XmlDocument doc, XmlNode repositoryListNode)
    {
      var pathAttribute = doc.CreateAttribute(XML_ATTRIBUTE_NAME_PATH);
      pathAttribute.Value = LogManager.LogFolder;

      var captionAttribute = doc.CreateAttribute(XML_ATTRIBUTE_NAME_CAPTION);
      captionAttribute.Value = LogManager.ProductName;

      var suppressed = doc.CreateAttribute(XML_ATTRIBUTE_NAME_SUPPRESSED);
      suppressed.Value = "false";

      // Created in the document element's namespace URI so that it shares the root's namespace and
      // is not written with an empty xmlns; this requires the document to already have a root
      // element.
      var newLocalRepositoryNode = doc.CreateNode(
        XmlNodeType.Element,
        XML_ELEMENT_LOCAL_REPOSITORY_ELEMENT,
        doc.DocumentElement.NamespaceURI);

      newLocalRepositoryNode.Attributes.SetNamedItem(pathAttribute);
      newLocalRepositoryNode.Attributes.SetNamedItem(captionAttribute);
      newLocalRepositoryNode.Attributes.SetNamedItem(suppressed);

      repositoryListNode.AppendChild(newLocalRepositoryNode);

      // Because the save happens here, every caller persists the document as soon as an entry is
      // added.
      doc.Save(_filePathLocalRepositoryOptions);
    }
  }
}
