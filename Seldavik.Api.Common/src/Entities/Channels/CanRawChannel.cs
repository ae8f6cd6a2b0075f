namespace Seldavik.Api.Common.Entities.Channels
{
    /// <summary>
    /// Base class for CAN Raw channels.
    /// </summary>
    public abstract class CanRawChannel : Channel
    {
        /// <summary>
        /// Is Activated
        /// </summary>
        public bool IsActivated { get; set; }

        /// <summary>
        /// Constructor.
        /// </summary>
        protected CanRawChannel()
        {
        }
    }
}
