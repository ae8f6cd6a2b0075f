using System;

namespace Seldavik.Api.Common.Messaging
{
    /// <summary>
    /// Event data holding one firmware image version string, assigned in the constructor and
    /// read-only outside.
    /// </summary>
    public class FirmwareImageVersionCallbackEventArgs : EventArgs
    {
        public FirmwareImageVersionCallbackEventArgs(string imageVersion)
        {
            ImageVersion = imageVersion;
        }
        public string ImageVersion { get; private set; }
    }
}
