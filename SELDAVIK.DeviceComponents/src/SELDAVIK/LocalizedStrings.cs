using System.Reflection;
using System.Resources;

namespace SELDAVIK
{
    /// <summary>
    /// The string resource of the part (Properties/Strings.restext) that the localized
    /// attributes and converters look their keys up in.
    /// </summary>
    internal static class LocalizedStrings
    {
        #region Private Fields

        /// <summary>
        /// Manifest name of the embedded string resource.
        /// </summary>
        private const string RESOURCE_NAME = "SELDAVIK.DeviceComponents.Properties.Strings";

        private static readonly ResourceManager _resourceManager =
            new ResourceManager(RESOURCE_NAME, typeof(LocalizedStrings).Assembly);

        #endregion

        #region Methods

        /// <summary>
        /// Returns the text of the key in the current UI culture, or null when the key is unknown.
        /// </summary>
        internal static string Get(string key)
        {
            return string.IsNullOrEmpty(key) ? null : _resourceManager.GetString(key);
        }

        #endregion
    }
}
