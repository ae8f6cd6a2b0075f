using System.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Problems;

namespace Seldavik.Api.GenericStreaming.Tests
{
    /// <summary>
    /// The GenericStreaming device of stubs/SimulatedDevices.ini. The tests using it run one after
    /// the other, since the streaming client starts and stops all its devices together.
    /// </summary>
    internal static class SimulatedDevice
    {
        internal const string COLLECTION = "Simulated GenericStreaming device";
        internal const string NAME = "GS-Sim-1";
        internal const string UUID = "0009E5000201";

        /// <summary>
        /// A new, not yet connected instance of the device, as the scan delivers it.
        /// </summary>
        internal static GenericStreamingDevice Scan()
        {
            return DaqEnvironment.GetInstance().Scan("GenericStreaming").Cast<GenericStreamingDevice>().Single(device => device.Name == NAME);
        }

        /// <summary>
        /// A scanned instance of the device, connected through DaqEnvironment.
        /// </summary>
        internal static GenericStreamingDevice ScanAndConnect()
        {
            var device = Scan();
            Xunit.Assert.True(DaqEnvironment.GetInstance().Connect(device, out var problems), problems.BuildReadableString());
            return device;
        }
    }
}
