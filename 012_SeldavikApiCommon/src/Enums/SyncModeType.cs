namespace Seldavik.Api.Common.Enums
{
    public enum SyncModeType
    {
        /// <summary>
        /// Standalone is zero, used when no synchronisation role is set.
        /// </summary>
        Standalone = 0, Slave = 1, Master = 2
    }
}
