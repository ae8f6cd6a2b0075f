namespace Seldavik.Api.Common.Enums
{
    public enum SyncModeType
    {
        /// <summary>
        /// Standalone is zero, used when no synchronisation role is set.
        /// </summary>
        Standalone = 0, Slave = 1, Master = 2,
        StandAlone = Standalone, NoSync = Standalone, AutoSlave = Standalone, TypeSlave = Slave, TypeMaster = Master,
        /// <summary>
        /// Synchronised through the sync line; the NTP server of the device gives the time.
        /// </summary>
        Sync = 3, InternalNtpServer = 4
    }
}
