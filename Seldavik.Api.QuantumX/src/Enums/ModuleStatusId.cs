using System;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for status information.
    /// </summary>
    [Flags]
    internal enum ModuleStatusId : uint
    {
        /// <summary>
        /// Flag values combine: a status word is an OR of these bits, so test with HasFlag or a
        /// mask, not equality. Bit 2 is unassigned.
        /// </summary>
        StatusConnected = 0x00000001,                           // 1 [Bit00]
        StatusParamAdjustFinishedAfterBoot = 0x00000002,        // 2 [Bit01]
        StatusTeds = 0x00000008,                                // 8 [Bit03]
        /// <summary>
        /// Measuring value is invalid. This bit is transient and may change for every value.
        /// </summary>
        StatusBitMeasuringValueInvalid = 0x00000010,            // 16 [Bit04]
        /// <summary>
        /// Overflow has its own bit, separate from the invalid bit above, so a value can be both
        /// invalid and in overflow.
        /// </summary>
        StatusBitMeasuringValueInOverflow = 0x00000020,         // 32 [Bit05]
        /// <summary>
        /// Module parameters are currently not up to date.
        /// </summary>
        StatusParamBusy = 0x00000040,                           // 64 [Bit06]
        /// <summary>
        /// Adjust is currently active.
        /// </summary>
        StatusAdjustBusy = 0x00000080,                          // 128 [Bit07]
        StatusAnalogInSimulationActive = 0x00000100,            // 256 [Bit08]
        /// <summary>
        /// Bit 9 is skipped; a new member must not reuse a bit already taken here.
        /// </summary>
        StatusAutoAdjustAutoCalibrateInhibited = 0x00000400,    // 1024 [Bit10]
        StatusBitControlResetChargeAmplifier = 0x00000800,      // 2048 [Bit11]
        StatusBitControlExtCalSignal = 0x00001000,              // 4096 [Bit12]
        StatusBitControlShuntCalibration = 0x00002000,          // 8192 [Bit13]
        StatusBitControlShuntCalibration2 = 0x00004000,         // 16384 [Bit14]
        StatusIdBitsConnector = 0x00008000,                     // 32768 [Bit15]
        StatusBitTedsPresent = 0x00010000,                      // 65536 [Bit16]
        StatusTime = 0x00040000,                                // 262144 [Bit18]
        StatusModuleInSync = 0x00080000,                        // 524288 [Bit19]
        /// <summary>
        /// Bits 20 and 21 are unassigned, so the highest defined flag is 0x00400000.
        /// </summary>
        StatusModuleBusy = 0x00400000                           // 4194304 [bit22]
    }
}
