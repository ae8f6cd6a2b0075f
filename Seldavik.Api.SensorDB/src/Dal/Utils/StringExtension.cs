/*
 * String helpers for the data layer: FullTrim normalises whitespace, and Val parses the leading
 * numeric part of a string.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace Seldavik.Api.SensorDB.Dal.Utils
{
    internal static class StringExtension
    {
        #region Public methods

        internal static string FullTrim(this string inputStr)
        {
            // Trims both ends, then collapses each run of whitespace into one space, so "  a \t b
            // " gives "a b"; a null input throws.
            return Regex.Replace((inputStr.Trim()), @"\s+", " "); 
        }

        /// <summary>
        /// Spaces are skipped and scanning stops at the first other character, so "12.5 kg" gives
        /// 12.5, " 1 2" gives 12 and "kg" gives 0.0. The invariant culture makes '.' the decimal
        /// separator.
        /// </summary>
        internal static double Val(this string inputStr)
        {
            var resultStr = "";

            for (var index = 0; index < inputStr.Length; index++)
            {
                var c = inputStr[index];
                // Any digit or sign is kept wherever it appears, and an exponent letter when digits
                // precede and follow it, so "1-2" collects "1-2" and the conversion throws FormatException.
                if (char.IsNumber(c) || c == '.' || c == '+' || c == '-' ||
                    ((c == 'e' || c == 'E') && IsExponent(inputStr, index, resultStr)))
                {
                    resultStr += inputStr[index];
                }
                else if (c != ' ')
                {
                    break;
                }
            }

            if (string.IsNullOrWhiteSpace(resultStr))
            {
                return 0.0;
            }

            return System.Convert.ToDouble(resultStr, CultureInfo.InvariantCulture);
        }

        #endregion Public methods

        /// <summary>
        /// An 'e' counts only when a digit is already collected and a digit follows, after at most
        /// one sign: "2e-3" gives 0.002.
        /// </summary>
        private static bool IsExponent(string inputStr, int index, string resultStr)
        {
            var next = index + 1;
            if (next < inputStr.Length && (inputStr[next] == '+' || inputStr[next] == '-'))
            {
                next++;
            }

            return Regex.IsMatch(resultStr, @"\d") && next < inputStr.Length && char.IsNumber(inputStr[next]);
        }
    }
}
