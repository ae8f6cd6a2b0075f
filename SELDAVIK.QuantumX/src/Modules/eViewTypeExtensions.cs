/*
 * These extension methods read one setting of the device with the given uuid from a view's XML
 * through QXSystem.ReadXMLTag and turn its text into a bool, nullable bool, int, uint or double.
 * Each overload sets its out parameter and returns that same value, so callers may use either.
 * Empty text, or text that fails to parse, leaves the default: false for the plain bool overload
 * and null for the others.
 */
namespace SELDAVIK.QuantumX.Modules
{
    using System;
    using System.Globalization;

    using SELDAVIK.DeviceComponents;

    using static QXFramework;


    /// <summary>
    /// Extension methods for ViewTemplates.
    /// </summary>
    internal static class eViewTypeExtensions
    {
        internal static bool ReadParameter(this eViewType view, UInt64 uuid, string xPath, string xmlTag, out bool parameter)
        {
            parameter = false;
            var tempStr = QXSystem.ReadXMLTag(uuid, view, xPath, xmlTag);
            if (!string.IsNullOrEmpty(tempStr))
            {
                // Only the exact text "1" gives true; "true", "01" or "0" give false.
                parameter = tempStr.Equals("1");
            }

            return parameter;
        }

        /// <summary>
        /// Returning null here keeps a missing tag apart from a stored "0".
        /// </summary>
        internal static Nullable<bool> ReadParameter(this eViewType view, UInt64 uuid, string xPath, string xmlTag, out Nullable<bool> parameter)
        {
            parameter = null;
            var tempStr = QXSystem.ReadXMLTag(uuid, view, xPath, xmlTag);
            if (!string.IsNullOrEmpty(tempStr))
            {
                parameter = tempStr.Equals("1");
            }

            return parameter;
        }


        internal static Nullable<int> ReadParameter(this eViewType view, UInt64 uuid, string xPath, string xmlTag, out Nullable<int> parameter)
        {
            parameter = null;
            var tempStr = QXSystem.ReadXMLTag(uuid, view, xPath, xmlTag);
            int tempVal;
            // With the default integer style, " 42" parses but "4.2" leaves null.
            if (!string.IsNullOrEmpty(tempStr) && Int32.TryParse(tempStr, out tempVal))
            {
                parameter = tempVal;
            }

            return parameter;
        }

        internal static Nullable<uint> ReadParameter(this eViewType view, UInt64 uuid, string xPath, string xmlTag, out Nullable<uint> parameter)
        {
            parameter = null;
            var tempStr = QXSystem.ReadXMLTag(uuid, view, xPath, xmlTag);
            uint tempVal;
            // Text with a minus sign, such as "-1", fails here and leaves null.
            if (!string.IsNullOrEmpty(tempStr) && UInt32.TryParse(tempStr, out tempVal))
            {
                parameter = tempVal;
            }

            return parameter;
        }

        internal static Nullable<double> ReadParameter(this eViewType view, UInt64 uuid, string xPath, string xmlTag, out Nullable<double> parameter)
        {
            parameter = null;
            var tempStr = QXSystem.ReadXMLTag(uuid, view, xPath, xmlTag);
            double tempVal;
            // With only AllowDecimalPoint, "1.5" gives 1.5, but "-1.5", "1e3" or text with spaces
            // gives null.
            if (!string.IsNullOrEmpty(tempStr) && Double.TryParse(tempStr, NumberStyles.AllowDecimalPoint, IFP.Point, out tempVal))
            {
                parameter = tempVal;
            }

            return parameter;
        }
    }
}
