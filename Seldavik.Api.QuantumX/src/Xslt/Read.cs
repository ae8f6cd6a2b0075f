using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Xslt
{
  internal static class Read
  {
    /// <summary>
    /// Gets the embedded .xslt file which will be used to generate the XPDF file.
    /// </summary>
    public static string CalDataToXpdf()
    {
      // get the application assembly
      var containingAssembly = Assembly.GetExecutingAssembly();

      // get the manifest resource name that ends with the wanted .xslt file name
      var xsltResourceName = containingAssembly.GetManifestResourceNames().FirstOrDefault(name =>
      {
        // The suffix is matched case-insensitively because the resource name is prefixed by the
        // default namespace and folder; if several resources match, the first one listed is used.
        return name.EndsWith(@".CalDataToXPDF.xslt", StringComparison.OrdinalIgnoreCase);
      });

      if (!string.IsNullOrEmpty(xsltResourceName))
      {
        using (var resourceStream = containingAssembly.GetManifestResourceStream(xsltResourceName))
        using (var streamReader = new StreamReader(resourceStream))
        {
          return streamReader.ReadToEnd();
        }
      }
      // Callers get null, not an exception, when no matching resource is embedded.
      return null;
    }
  }
}
