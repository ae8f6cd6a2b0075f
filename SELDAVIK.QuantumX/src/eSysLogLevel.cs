namespace SELDAVIK.QuantumX
{
    public enum eSysLogLevel
    {
        // Priorities as defined in RFC 5424
        // See https://tools.ietf.org/html/rfc5424

        Error = 3,
        Warning = 4,
        /// <summary>
        /// Level 5 has no member, so the values jump from Warning to Info.
        /// </summary>
        Info = 6,
        Debug = 7
    }
}
