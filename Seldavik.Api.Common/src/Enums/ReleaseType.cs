namespace Seldavik.Api.Common.Enums
{
    public enum ReleaseType
    {
        /// <summary>
        /// Zero selects all releases; one selects the latest.
        /// </summary>
        All = 0, Latest = 1,
        /// <summary>
        /// Older releases only, without the latest one.
        /// </summary>
        LEGACY = 2
    }
}
