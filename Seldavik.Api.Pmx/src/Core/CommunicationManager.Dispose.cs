#region

using System;

#endregion

namespace Seldavik.Api.Pmx.Core
{
    partial class CommunicationManager : IDisposable
    {
        /// <summary>
        /// Closes the connection to the device.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }
    } //  CommunicationManager
} // namespace Seldavik.Api.Pmx.Core
