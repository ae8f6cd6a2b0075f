namespace Seldavik.Api.Common.Entities
{
    /// <summary>
    /// A channel or connector that sits in a slot of a modular device.
    /// </summary>
    public interface ISlot
    {
        /// <summary>
        /// Number of the slot, counted from one.
        /// </summary>
        int Slot { get; }
    }
}
