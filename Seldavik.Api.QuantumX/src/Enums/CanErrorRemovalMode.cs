using Seldavik.Api.Utils.Attributes;

namespace Seldavik.Api.QuantumX.Enums
{
    /// <summary>
    ///     Modes to remove CAN error frames
    /// </summary>
    [AdditionalValueType(typeof(string))]
    public enum CanErrorRemovalMode
    {
        /// <summary>
        ///     On read remove CAN error frames
        /// </summary>
        [AdditionalValue("OnRead")]
        OnRead,

        /// <summary>
        ///     Remove frame from list after given time
        /// </summary>
        [AdditionalValue("Delayed")]
        Delayed
    }
}
