namespace Seldavik.Api.Common.Enums
{
    public enum ShuntMode
    {
        /// <summary>
        /// Minus one means shunt cannot be used on this channel.
        /// </summary>
        NotSupported = -1, Disabled = 0, Enabled = 1        
    }
}
