/*
 * Converts identifiers between bare hexadecimal text and ulong; formatting writes uppercase hex
 * zero-padded to at least twelve digits, so 255 becomes 0000000000FF.
 */
using System.Globalization;

namespace Seldavik.Api.QuantumX.Utils
{
    internal static class UuidConverter
    {
        #region internal members

        internal static ulong ToUInt64(string uuid)
        {
            return ulong.Parse(uuid, NumberStyles.AllowHexSpecifier);
        }

        internal static string ToString(ulong uuid)
        {
            return string.Format("{0:X12}", uuid);
        }

        #endregion internal members
    }
}
