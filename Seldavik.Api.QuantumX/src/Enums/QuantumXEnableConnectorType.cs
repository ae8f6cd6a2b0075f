using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    /// Defines the type of "enable" connector on QuantumX modules that supports it.
    /// </summary>
    public enum QuantumXEnableConnectorType
    {
        /// <summary>
        /// Default "Enable/Status" connector which may be switched over to "Sync" or "DigOut" using the respective
        /// QuantumX methods.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Special "Enable/CAN" connector.
        /// </summary>
        CanBus = 1
    }
}
