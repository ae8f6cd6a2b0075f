namespace SELDAVIK.QuantumX
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Type of notification event
    /// </summary>
    [ComVisible(false)]
    public enum eDeviceNotificationEventTypes
    {
        /// <summary>
        /// Invalid value
        /// </summary>
        Unknown, 

        /// <summary>
        /// A new device was recognized
        /// </summary>
        Added, 

        /// <summary>
        /// A device changed
        /// </summary>
        Changed, 

        /// <summary>
        /// A device was removed from the system
        /// </summary>
        Removed,
    }

    /// <summary>
    /// Flags of changed device properties
    /// </summary>
    [Flags]
    [ComVisible(false)]
    public enum eDeviceNotificationTypes : ulong
    {
        /// <summary>
        /// Invalid value
        /// </summary>
        [Browsable(false)]
        None = 0x0000000000000000,

        /// <summary>
        /// Mask for valid values
        /// </summary>
        [Browsable(false)]
        ValidationMask = 0x0000FFFFFFFFFFFF,


        /// <summary>
        /// Sensor is connected physical and electrical state
        /// </summary>
        SensorConnectedState = 0x0000000000000001,
        /// <summary>
        /// Channel Adjust State and Value real or internal.
        /// </summary>
        ChannelAdjustedState = 0x0000000000000002,
        /// <summary>
        /// SensorOverflow __v02g
        /// </summary>
        SensorOverflowState = 0x0000000000000004,
        /// <summary>
        /// DataInvalid__v02g
        /// </summary>
        DataInvalidState = 0x0000000000000008,
        /// <summary>
        /// TedsPresent__v02g
        /// </summary>
        TedsPresentState = 0x0000000000000010,
        /// <summary>
        /// TedsValidAndUsed__v02g
        /// </summary>
        TedsValidAndUsedState = 0x0000000000000020,
        /// <summary>
        /// Teds Activated > start measurement and axis info and calibration date
        /// </summary>
        TedsState = 0x0000000000000040,
        /// <summary>
        /// Channel Adjusted to Zero > zeroig differential 
        /// </summary>
        ChannelZeroedState = 0x0000000000000080,
        /// <summary>
        /// SHUNT Activated __v02g
        /// </summary>
        ShuntActiveState = 0x0000000000000100,
        /// <summary>
        /// SHUNT2Active__v02g
        /// </summary>
        Shunt2ActiveState = 0x0000000000000200,
        /// <summary>
        /// ExtCalSignalActive__v02g
        /// </summary>
        ExtCalSignalActiveState = 0x0000000000000400,
        /// <summary>
        /// ChargeResetActive__v02g
        /// </summary>
        ResetChargeAmplifierActiveState = 0x0000000000000800,
        /// <summary>
        /// TedsReadBusy__v02g
        /// </summary>
        TedsReadBusyState = 0x0000000000001000,

        /// <summary>
        /// Fiber data invalid state.
        /// </summary>
        FiberDataInvalidState = 0x1000000,
  
        /// <summary>
        /// SynchronizationBackSocket. __v02g
        /// Kennung, von welchem Sync-Port das Signal empfangen wird. __v02g
        /// </summary>
        ModuleSyncModeBack = 0x0000000100000000,
        /// <summary>
        /// SynchronizationFrontSocket.__v02g
        /// Kennung, von welchem Sync-Port das Signal empfangen wird. __v02g
        /// </summary>
        ModuleSyncModeFront = 0x0000000200000000,
        /// <summary>
        /// SyncSource
        /// </summary>
        ModuleSyncSource = 0x0000000400000000,
        /// <summary>
        /// SyncLeaderUUID
        /// </summary>
        SyncLeaderUuid = 0x0000000800000000,
        /// <summary>
        /// SyncState
        /// </summary>
        ModuleSyncState = 0x0000001000000000,
        /// <summary>
        /// PtpSyncMode
        /// </summary>
        PtpSyncMode = 0x0000002000000000,
        /// <summary>
        /// PtpGrandmasterId
        /// </summary>
        PtpGrandmasterId = 0x0000004000000000,
    }
}
