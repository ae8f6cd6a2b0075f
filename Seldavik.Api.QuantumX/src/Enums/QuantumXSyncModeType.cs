using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Values for <see cref="QuantumXModuleInfoProperties.SyncMode"/>.
    /// </summary>
    [AdditionalValueType(typeof(string))]
    internal enum QuantumXSyncModeType
    {
        /// <summary>
        /// Single
        /// </summary>
        [AdditionalValue("SINGLE")]
        Single = 0,

        /// <summary>
        /// Slave
        /// </summary>
        [AdditionalValue("SLAVE")]
        Slave = 1,

        /// <summary>
        /// SyncMaster
        /// </summary>
        [AdditionalValue("SYNCMASTER")]
        SyncMaster = 2,
    }
}
