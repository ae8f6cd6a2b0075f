/*
 * Walks every device family the DAQ environment reports and scans each family for devices. For
 * each device it connects, reads one value per measurable signal, records about one second of
 * continuous data and prints a summary. The simulated device server is started first so that the
 * scan can find its devices. A device that fails to connect is reported and skipped. A
 * CommonAPIException while measuring is reported and the loop moves on to the next device, and a
 * connected device is disconnected in either case. The exit code tells whether at least one device
 * was measured.
 */
using System;
using System.Linq;
using System.Threading;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Exceptions;

namespace Seldavik.Api.Example
{
    /// <summary>
    /// Scans every device family listed in DeviceDriver.plugins; for each device found it connects,
    /// lists the signals, reads single values, measures one second continuously and disconnects.
    /// </summary>
    public static class Program
    {
        private const int MEASUREMENT_TIME_MS = 1000;

        public static int Main()
        {
            // The simulated TCP devices (stubs/DeviceServer) stand in for real amplifiers on the network.
            Seldavik.Stubs.DeviceServer.DeviceServer.EnsureStarted();

            var environment = DaqEnvironment.GetInstance();
            Console.WriteLine("Device families: " + string.Join(", ", environment.FamilyNames));

            var devicesMeasured = 0;
            foreach (var familyName in environment.FamilyNames)
            {
                foreach (var device in environment.Scan(familyName))
                {
                    Console.WriteLine();
                    Console.WriteLine($"{familyName} device {device.Name} ({device.Model}, {device.SerialNo}) at {device.ConnectionInfo}");
                    // On failure the loop continues before the try block is entered, so a device
                    // that never connected is not disconnected.
                    if (!environment.Connect(device, out var problems))
                    {
                        Console.WriteLine("  Connecting failed: " + problems.BuildReadableString());
                        continue;
                    }

                    try
                    {
                        var signals = device.GetAllSignals().Where(signal => signal.IsMeasurable).ToList();
                        // One request covers all listed signals; the loop below only reads back
                        // each signal's result.
                        device.ReadSingleMeasurementValue(signals);
                        foreach (var signal in signals)
                        {
                            var value = signal.GetSingleMeasurementValue();
                            Console.WriteLine($"  Signal {signal.Name}: {signal.SampleRate} Hz, single value {value.Value} ({value.State})");
                        }

                        var measurement = new DaqMeasurement();
                        measurement.AddSignals(device, signals);
                        measurement.PrepareDaq();
                        measurement.StartDaq();
                        Thread.Sleep(MEASUREMENT_TIME_MS);
                        measurement.FillMeasurementValues();
                        measurement.StopDaq();

                        Console.WriteLine($"  Measured for {MEASUREMENT_TIME_MS} ms:");
                        foreach (var signal in signals)
                        {
                            var values = signal.ContinuousMeasurementValues;
                            // Only the first UpdatedValueCount entries are printed and used for
                            // the minimum and maximum. With a count of 0 the detail part is left
                            // out, which also keeps count - 1 from indexing position -1.
                            var count = values.UpdatedValueCount;
                            Console.WriteLine($"  {signal.Name}: {count} values" + (count > 0
                                ? $", first {values.Values[0]:F3} at {values.Timestamps[0]:F3} s, last {values.Values[count - 1]:F3} at {values.Timestamps[count - 1]:F3} s,"
                                  + $" min {values.Values.Take(count).Min():F3}, max {values.Values.Take(count).Max():F3}"
                                : string.Empty));
                        }
                        // Counts a device only when every step above finished without an
                        // exception.
                        devicesMeasured++;
                    }
                    catch (CommonAPIException ex)
                    {
                        // Only CommonAPIException is caught here; any other exception still runs
                        // the finally block and then ends the program.
                        Console.WriteLine("  Measuring failed: " + ex.Message);
                    }
                    finally
                    {
                        environment.Disconnect(device);
                    }
                }
            }

            Console.WriteLine();
            Console.WriteLine($"{devicesMeasured} device(s) measured.");
            // Exit code 0 when at least one device was measured, and 1 when none was, for example
            // when no family found a device or every connect failed.
            return devicesMeasured > 0 ? 0 : 1;
        }
    }
}
