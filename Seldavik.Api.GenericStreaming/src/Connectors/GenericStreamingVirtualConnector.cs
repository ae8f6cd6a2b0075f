using System.Linq;
using Seldavik.Api.Common.Entities.Connectors;

namespace Seldavik.Api.GenericStreaming.Connectors
{
    /// <summary>
    /// The connector of one GenericStreaming signal.
    /// </summary>
    internal class GenericStreamingVirtualConnector : VirtualConnector
    {
        #region Public Methods

        /// <inheritdoc />
        public override string GetUniqueID()
        {
            // The connector holds one channel, so it is identified by that channel's signal reference.
            return Channels.FirstOrDefault()?.GetUniqueID() ?? string.Empty;
        }

        #endregion Public Methods
    }
}
