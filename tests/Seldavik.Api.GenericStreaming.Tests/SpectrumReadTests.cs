/*
 * Reads array streams from the simulated device after subscribing to them with StartSpectrumRead,
 * both as a flat array and as a multi-dimensional one. It also checks that subscribing to an array
 * the device does not stream is refused. Each test connects its own instance and disconnects it in
 * finally.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Exceptions;
using Xunit;

namespace Seldavik.Api.GenericStreaming.Tests
{
    [Collection(SimulatedDevice.COLLECTION)]
    public class SpectrumReadTests
    {
        [Fact]
        public void SubscribedArraysAreReadFlatAndMultiDimensional()
        {
            var device = SimulatedDevice.ScanAndConnect();
            try
            {
                // Only the two listed arrays are subscribed here.
                device.StartSpectrumRead(new List<string> { "Spectrum", "SpectrumMatrix" });

                device.ReadFlatArray("Spectrum", out var timestamp, out var values, out var numElementsRead, out var firstXvalue);
                // The reported element count matches the length of the returned value array, and
                // firstXvalue carries the start of the x axis.
                Assert.Equal(64u, numElementsRead);
                Assert.Equal(64, values.Length);
                Assert.Equal(1500, firstXvalue);
                Assert.InRange(values.Max(), 0.5, 1.0);

                // The short pause lets time move on, so the matrix read must carry a later
                // timestamp than the flat read.
                Thread.Sleep(20);
                device.ReadMultiDimensionalArray("SpectrumMatrix", out var matrixTimestamp, out var dimensions, out var matrixValues, out numElementsRead, out firstXvalue);
                // The matrix read reports its number of dimensions and its total element count
                // separately.
                Assert.Equal(4u, dimensions);
                Assert.Equal(128u, numElementsRead);
                Assert.Equal(0, firstXvalue);
                Assert.True(matrixTimestamp > timestamp);

                // Force was not subscribed as an array, so reading it as one is refused.
                Assert.Throws<UnknownSignalException>(() => device.ReadFlatArray("Force", out _, out _, out _, out _));
                device.StopSpectrumRead();
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }

        [Fact]
        public void AnArrayTheDeviceDoesNotStreamIsRefused()
        {
            var device = SimulatedDevice.ScanAndConnect();
            try
            {
                // An unknown array name makes the start itself fail, with a communication
                // exception.
                Assert.Throws<CommunicationFailedException>(() => device.StartSpectrumRead(new List<string> { "NoSuchSpectrum" }));
                // StopSpectrumRead is called even though the start failed.
                device.StopSpectrumRead();
            }
            finally
            {
                DaqEnvironment.GetInstance().Disconnect(device);
            }
        }
    }
}
