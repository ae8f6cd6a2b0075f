using System;
using System.Collections.Generic;
using System.Linq;

namespace SELDAVIK.TEDS.Modules {

    /// <summary>
    /// Provides extension methods for frequently used operations in context of TEDS data.
    /// </summary>
    internal static class clsExtensions {
        /// <summary>
        /// Returns whether a double value has the value 0 (with maximum accuracy)
        /// </summary>
        /// <param name="value">The double value</param>
        /// <returns>A Boolean value that indicates whether the value is 0</returns>
        public static bool IsZero(this double value) {
            // double.Epsilon is the smallest positive double, so only 0.0 and -0.0 pass. For
            // example, 1e-300 is not zero here.
            return (Math.Abs(value) < double.Epsilon);
        }

        /// <summary>
        /// Gets whether this value is equal to another specified value.
        /// </summary>
        /// <param name="value">The first value to compare</param>
        /// <param name="value2">The second value to compare</param>
        /// <returns>True, if this value is equal to the specified value, otherwise false</returns>
        /// <remarks>The term equals, in context of this method, describes that the absolute
        /// difference between two double values is lesser than <see cref="double.Epsilon"/>.</remarks>
        public static bool IsEqualTo(this double value, double value2) {
            // This holds only when the difference is exactly 0. NaN never equals anything, and two
            // infinities of the same sign also fail because their difference is NaN.
            return Math.Abs(value - value2) < double.Epsilon;
        }

        /// <summary>
        /// Returns the key of the first element of a value sequence, or null
        /// if no element is found.
        /// </summary>
        /// <typeparam name="TKey">A struct type representing the key of the dictionary
        /// passed to this extension method.</typeparam>
        /// <param name="dictionary">A dictionary that enables classifying values using a string value.</param>
        /// <param name="value">The string value that the key is going to be search for.</param>
        /// <param name="isAllowNumber">Indicates whether numbers should be returned as is,
        /// e.g. numerals whose key are 1 or 1.33.</param>
        /// <returns>
        /// <p><em>TKey</em> if <strong>Dictionary&lt;TKey, string&gt;</strong> contains the value.
        /// null otherwise.</p></returns>
        /// <remarks>
        /// Note that the Dictionary&lt;TKey, string&gt; must not support null or
        /// white space strings!</remarks>
        public static TKey? GetKey<TKey>(this Dictionary<TKey, string> dictionary, string value, bool isAllowNumber = false) where TKey : struct {
            // Returning here keeps value[0] below from failing on an empty string.
            if (string.IsNullOrWhiteSpace(value)) { return null; }
            // Only the first character is tested, so "1.33" converts with the Utils.IFP.Point
            // format provider, but "-1" returns null. Text like "1x" passes the test, and then
            // Convert.ChangeType throws.
            if (!dictionary.ContainsValue(value)) { return isAllowNumber && char.IsNumber(value[0]) ? (TKey)Convert.ChangeType(value, typeof(TKey), Utils.IFP.Point) : default(TKey?); } // value may represent numbers
            // If several keys share the value, the first in the dictionary's enumeration order
            // wins. The earlier check guarantees a match, so the result is never the default pair.
            var r = dictionary.FirstOrDefault(e => e.Value.Equals(value, StringComparison.Ordinal));

            return r.Key;
        }
    }
}
