using System.Linq;
using Seldavik.Api.Common.Entities.Channels;

namespace Seldavik.Api.GenericStreaming.Channels
{
    /// <summary>
    /// The channel of one GenericStreaming signal.
    /// </summary>
    internal class GenericStreamingVirtualChannel : VirtualChannel
    {
        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // The channel holds one signal, so it is identified by that signal's reference.
            return Signals.FirstOrDefault()?.GetUniqueID() ?? string.Empty;
        }

        #endregion Public Methods
    }
}
