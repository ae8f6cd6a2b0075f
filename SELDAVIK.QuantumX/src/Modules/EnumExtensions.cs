namespace SELDAVIK.QuantumX.Modules
{
    using System;

    /// <summary>
    /// Extension methods for enumerations
    /// </summary>
    internal static class EnumExtensions
    {
        /// <summary>
        /// Determines whether the specified bitfield contains a flag.
        /// </summary>
        /// <param name="bitField">The enumeration to be tested.</param>
        /// <param name="flag">The flag that is seeked for.</param>
        /// <returns>
        ///   <c>true</c>if the specified bitfield contains the flag; otherwise, <c>false</c>.
        /// </returns>
        internal static bool ContainsFlag(this Enum bitField, Enum flag)
        {
            if (flag == null)
            {
                throw new ArgumentNullException("flag");
            }

            // Mixing enum types would compare unrelated bit patterns, so it is refused here.
            if (bitField.GetType() != flag.GetType())
            {
                throw new ArgumentException("Enum types do not match - " + flag.GetType().Name + " != " + bitField.GetType().Name);
            }

            // Both values are widened to ulong so one test serves every underlying type, including
            // the ulong-based notification flags.
            ulong bitFieldValue = Convert.ToUInt64(bitField);
            ulong flagValue = Convert.ToUInt64(flag);
            // True only when every bit of flag is set. A flag of zero, such as None, therefore
            // always matches.
            return (bitFieldValue & flagValue) == flagValue;
        }
    }
}
