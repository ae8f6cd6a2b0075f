/*
 * Copies each source object into the destination at the same index by serializing the source to
 * XML and parsing that XML into the destination.
 */
using SELDAVIK.DeviceComponents.BaseClasses;

namespace SELDAVIK.DeviceComponents
{
    public static class XmlParamBaseExtensions
    {
        #region Methods

        public static void ConvertFromXML(this IXmlParamSupport[] destinations, IXmlParamSupport[] sources)
        {
            for (int i = 0; i < sources.Length; i++)
            {
                // The loop runs over sources.Length, so destinations must be at least that long,
                // and any extra destinations are left untouched.
                destinations[i].ConvertFromXML(sources[i].ConvertToXML());
            }
        }

        #endregion Methods
    }
}
