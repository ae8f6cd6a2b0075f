#region Using

using System;
using Seldavik.Api.Utils;
using Seldavik.Api.Common;
using Seldavik.Api.Scan;
using Seldavik.Api.SensorDB;

#endregion

// suppress the XML comment warning
#pragma warning disable 1591

namespace Seldavik.Api.Mgc.Core
{
    internal partial class CommunicationManager : IDisposable
    {
        /// <summary>
        /// Closes the connection to the device.
        /// </summary>
        public void Dispose()
        {
            Disconnect();
        }
    }
}
