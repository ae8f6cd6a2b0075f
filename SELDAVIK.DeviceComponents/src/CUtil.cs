using System;
using System.Diagnostics;
using System.Globalization;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Helpers shared by the components: trace log, array reset/resize and UUID text.
    /// </summary>
    public static class CUtil
    {
        #region Properties

        /// <summary>
        /// When true the components write their errors to the trace log.
        /// </summary>
        public static bool UseTraceLog { get; set; }

        /// <summary>
        /// When true UUIDs are shown and read as 12 hex digits, else as decimal numbers.
        /// </summary>
        public static bool ActiveXUuidInHex { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Writes a line to the trace log (System.Diagnostics.Trace), e.g. "Error 0: text".
        /// </summary>
        /// <param name="traceType">Kind of the entry.</param>
        /// <param name="id">Number written with the entry.</param>
        /// <param name="format">The text, a format string when args are given.</param>
        /// <param name="args">Format arguments.</param>
        public static void WriteLog(eTraceType traceType, int id, string format, params object[] args)
        {
            // Without arguments the text is taken as it is, so braces in exception messages are harmless.
            string text = (args == null || args.Length == 0) ? format : string.Format(IFP.Point, format, args);
            Trace.WriteLine(string.Format(IFP.Point, "{0} {1}: {2}", traceType, id, text));
        }

        /// <summary>
        /// Replaces the array by count new elements.
        /// </summary>
        public static void Reset<T>(ref T[] array, int count) where T : new()
        {
            array = new T[count];
            for (int i = 0; i < count; i++)
            {
                array[i] = new T();
            }
        }

        /// <summary>
        /// Replaces every element by a new one, keeping the length (a null array becomes empty).
        /// </summary>
        public static void Reset<T>(ref T[] array) where T : new()
        {
            Reset(ref array, array?.Length ?? 0);
        }

        /// <summary>
        /// Sets the length of the array, keeping the elements that stay and adding new ones.
        /// </summary>
        public static void Resize<T>(ref T[] array, int count) where T : new()
        {
            int oldLength = array?.Length ?? 0;
            Array.Resize(ref array, count);
            for (int i = 0; i < count; i++)
            {
                if (i >= oldLength || array[i] == null)
                {
                    array[i] = new T();
                }
            }
        }

        /// <summary>
        /// Reads a UUID: hex with a "0x" prefix or when <see cref="ActiveXUuidInHex"/> is set,
        /// else decimal.
        /// </summary>
        public static ulong ParseUuid(string uuid)
        {
            string text = uuid.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                return ulong.Parse(text.Substring(2), NumberStyles.HexNumber, IFP.Point);
            }
            if (ActiveXUuidInHex)
            {
                return ulong.Parse(text, NumberStyles.HexNumber, IFP.Point);
            }
            return ulong.Parse(text, NumberStyles.None, IFP.Point);
        }

        #endregion
    }
}
