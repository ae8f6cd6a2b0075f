using System;
using System.Windows.Forms;


namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Interface for DeviceComponents classes
    /// </summary>
   public interface IXmlParamSupport : ICloneable
   {
       /// <summary>
       /// Converts to XML.
       /// </summary>
       /// <returns></returns>
       string ConvertToXML();

       /// <summary>
       /// Converts from XML.
       /// </summary>
       /// <param name="xml">The XML.</param>
       void ConvertFromXML(string xml);

       /// <summary>
       /// Creates a new object that is a copy of the current instance.
       /// </summary>
       /// <returns>A new object that is a copy of this instance.</returns>
       [System.Runtime.InteropServices.ComVisible(true)]
       new object Clone();
   }
}
