using Seldavik.Api.QuantumX.Enums;
using System;
using System.ComponentModel;

namespace Seldavik.Api.QuantumX.Core
{
    /// <summary>
    /// Result manager for Framework Dll wrapper.
    /// </summary>
    internal static class FrameworkDllWrapperResultManager
    {
        #region Internal Methods

        /// <summary>
        /// Returns error description and code for a given error code.
        /// </summary>
        internal static string GetResultCodeDescription(int resultCode)
        {
            // Parse "resultCode" to enum type.
            if (Enum.TryParse(resultCode.ToString(), out FrameworkDllResultCodes enumCode))
            {
                // TryParse also accepts numeric values that have no named member, so an undefined
                // code still reaches GetDescription and falls back to its own unknown-description
                // text.
                return GetDescription(resultCode, enumCode);
            }
            return $"Unknown result code: {resultCode}.";
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns error description and code for a given error code.
        /// </summary>
        private static string GetDescription(int resultCode, FrameworkDllResultCodes enumCode)
        {
            var type = enumCode.GetType();
            // For an unnamed numeric value, ToString gives the number, GetField returns null, and
            // the null-conditional leaves the attributes null.
            var memInfo = type.GetField(enumCode.ToString());
            var attributes = memInfo?.GetCustomAttributes(typeof(DescriptionAttribute), true);

            // Exactly one Description attribute is needed; none, or more than one, gives the
            // fallback text.
            if (attributes != null && attributes.Length == 1)
            {
                return $"{((DescriptionAttribute)attributes[0]).Description} (result code: {resultCode}).";
            }
            return $"Unknown result code description: {resultCode}.";
        }

        #endregion
    }
}
