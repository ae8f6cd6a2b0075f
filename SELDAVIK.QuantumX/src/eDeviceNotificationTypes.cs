namespace SELDAVIK.QuantumX
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A 64-bit base is needed because the module sync and PTP flags sit at bits 32 to 38, above
    /// uint range.
    /// </summary>
    [ComVisible(false)]
    [Flags]
    public enum eDeviceNotificationTypes : ulong
    {
        [Browsable(false)]
        None = 0x0000000000000000,
        /// <summary>
        /// Covers the low 48 bits and every named flag lies inside it, so masking with it keeps the
        /// known flags and clears the top 16 bits.
        /// </summary>
        [Browsable(false)]
        ValidationMask = 0x0000FFFFFFFFFFFF,
        SensorConnectedState = 0x0000000000000001,
        ChannelAdjustedState = 0x0000000000000002,
        SensorOverflowState = 0x0000000000000004,
        DataInvalidState = 0x0000000000000008,
        
        TedsPresentState = 0x0000000000000010, // Informs the client that teds is present
        TedsValidAndUsedState = 0x0000000000000020, // Informs the client that teds is valid and used -> Update teds parameter!
        TedsState = 0x0000000000000040, // To know if state of TedsValid & TedsPresent has changed to display update in the UI
        ChannelZeroedState = 0x0000000000000080, // Channel has been zeroed
        ShuntActiveState   = 0x0000000000000100, // Shunt active
        Shunt2ActiveState  = 0x0000000000000200, // Shunt2 active
        ExtCalSignalActiveState = 0x0000000000000400, // External calibration-signal active
        ResetChargeAmplifierActiveState = 0x0000000000000800, // Reset charge amplifier
        /// <summary>
        /// This is bit 24, and bits 12 to 23 have no member.
        /// </summary>
        FiberDataInvalidState = 0x0000000001000000,

        ModuleSyncModeBack  = 0x0000000100000000,
        ModuleSyncModeFront  = 0x0000000200000000,

        ModuleSyncSource     = 0x0000000400000000,
        SyncLeaderUuid      = 0x0000000800000000,
        ModuleSyncState     = 0x0000001000000000,

        PtpSyncMode          = 0x0000002000000000,
        PtpGrandmasterId    = 0x0000004000000000,
    }
}
