/*
 * Contract for objects that serialize to and from XML strings and re-declare Clone with COM
 * visibility.
 */
using System;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace SELDAVIK.DeviceComponents
{
    public interface IXmlParamSupport : ICloneable
    {
        string ConvertToXML();
        void ConvertFromXML(string xml);
        [ComVisible(true)]
        new object Clone();
    }
}
