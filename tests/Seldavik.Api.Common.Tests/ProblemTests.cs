/*
 * Tests Problem objects and the list helpers: messages, the Position path from device down to
 * signal or sensor, HasError, IsEmpty, BuildReadableString and logging. A position names each
 * level by its unique id and writes NotSet for levels the problem does not reach. Logging runs in
 * a separate application domain through ProblemLogRun. The test then reads the single log file
 * that run leaves behind to check each entry's level, context and text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Seldavik.Api.Common.Entities.ConnectionInfos;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Enums;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Xunit;

namespace Seldavik.Api.Common.Tests
{
    /// <summary>
    /// LogManager is static, so the logging run gets an application domain of its own.
    /// </summary>
    public class ProblemLogRun : MarshalByRefObject
    {
        /// <summary>
        /// Makes four log calls whose outcome the test checks: a warning-only list with context
        /// "Checks", a mixed list without context, an empty list and a single error.
        /// </summary>
        public void Log(string logFolder)
        {
            LogManager.Start(LoggingFramework.NLog, LogLevel.Info | LogLevel.Warn | LogLevel.Error, logFolder);
            var logger = LogManager.CreateLogger("Problems");
            var device = TestDevice.WithChannels(1);
            var warning = new ValueNotAssignedWarning(device, SettingType.Device) { OriginalMessage = "only a warning" };
            var error = new OperationFailedError(device, SettingType.Device, "Name") { OriginalMessage = "an error" };

            // The list holds only warnings, so its summary is logged at WARN.
            new List<Problem> { warning }.Log(logger, new LogContext("Checks"), "Warnings summary");
            // One error in the list raises the whole entry to ERROR, and the null context appears
            // as General in the log.
            new List<Problem> { warning, error }.Log(logger, null, "Errors summary");
            // An empty list writes nothing, which the test checks by looking for its summary text.
            new List<Problem>().Log(logger, null, "Empty summary");
            error.Log(null);

            // Flushing before stopping makes the entries present in the file once the domain is
            // unloaded.
            LogManager.Flush();
            LogManager.Stop();
        }
    }

    public class ProblemTests
    {
        [Fact]
        public void AProblemTellsWhatFailedAndWhere()
        {
            // Connector 1 holds a channel without signals, while connector 2's channel "2,1" holds
            // "2,1,1" and "2,1,2".
            var device = TestDevice.WithChannels(0, 2);
            var channel = device.Connectors[1].Channels[0];
            var signal = channel.Signals[1];

            var onChannel = new OperationFailedError(device, channel, SettingType.Channel, "Gain");
            var onSignal = new ValueNotSetError(device, signal, SettingType.SampleRate, "SampleRate", "600");
            var onConnection = new ConnectionNotSupportedError(device, SettingType.ConnectionInfo, new EthernetConnectionInfo { IpAddress = "127.0.0.1", Port = 5001 });

            Assert.Equal("Setting or getting the Gain of the channel failed.", onChannel.Message);
            // A problem on a channel names no signal, so that level shows NotSet.
            Assert.Equal("Device:\"SN1\"/Connector:\"2\"/Channel:\"2,1\"/Signal:\"NotSet\"", onChannel.Position);
            Assert.Equal("Device:\"SN1\"/Connector:\"2\"/Channel:\"2,1\"/Signal:\"2,1,2\"", onSignal.Position);
            // The connection message includes the address as EthernetConnectionInfo renders it,
            // host and port joined by a colon.
            Assert.Equal("No device could be connected using current ConnectionInfo (127.0.0.1:5001)", onConnection.Message);

            var sensor = new VoltageSensor { UniqueName = "V1" };
            ((TestChannel)device.Connectors[0].Channels[0]).Sensor = sensor;
            // A sensor's position runs through the channel it is assigned to and ends with the
            // sensor's UniqueName.
            Assert.Equal("Device:\"SN1\"/Connector:\"1\"/Channel:\"1,1\"/Sensor:\"V1\"", new OperationFailedError(device, sensor, SettingType.Sensor).Position);
        }

        [Fact]
        public void EverySettingTypeHasItsTextForTheMessages()
        {
            foreach (SettingType settingType in Enum.GetValues(typeof(SettingType)))
            {
                // The error is built with no device, so only the setting type feeds the text
                // checked below.
                var message = new Error(null, settingType).Message;

                Assert.StartsWith("Unspecific error occurred during setting or getting the ", message);
            }
        }

        [Fact]
        public void OnlyErrorsMakeAListFail()
        {
            var device = TestDevice.WithChannels(1);
            var warnings = new List<Problem> { new ValueNotAssignedWarning(device, SettingType.Device), new TedsNotSupportedWarning(device, device.Connectors[0], SettingType.Connector) };
            // UnexpectedError wraps an exception, and adding it to the two warnings gives a list
            // that holds an error.
            var withError = warnings.Concat(new Problem[] { new UnexpectedError(device, device.Connectors[0], new InvalidOperationException("boom")) }).ToList();

            Assert.False(warnings.HasError());
            Assert.True(withError.HasError());
            // A null list counts as having no error instead of throwing.
            Assert.False(((List<Problem>)null).HasError());
            Assert.False(warnings.IsEmpty());
            Assert.True(new List<Problem>().IsEmpty());
        }

        [Fact]
        public void TheReadableTextHasOneLinePerProblem()
        {
            var device = TestDevice.WithChannels(1);
            var problems = new List<Problem>
            {
                new ValueNotAssignedWarning(device, SettingType.Device) { OriginalMessage = "not assigned" },
                new OperationFailedError(device, device.Connectors[0].Channels[0], SettingType.Zero, "Offset")
            };

            // Entries are joined by Environment.NewLine, so splitting on it gives one line per
            // problem.
            var lines = problems.BuildReadableString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);

            Assert.Equal(2, lines.Length);
            // Each line reads "type at position: message", and this warning's OriginalMessage is
            // appended in parentheses.
            Assert.StartsWith("ValueNotAssignedWarning at Device:\"SN1\"/Connector:\"NotSet\"/Channel:\"NotSet\"/Signal:\"NotSet\": ", lines[0]);
            Assert.EndsWith("(not assigned)", lines[0]);
            // Without an OriginalMessage the line ends at the message.
            Assert.Equal("OperationFailedError at Device:\"SN1\"/Connector:\"1\"/Channel:\"1,1\"/Signal:\"NotSet\": Setting or getting the Offset of the zero failed.", lines[1]);
            // A single problem renders exactly like its line in a list.
            Assert.Equal(lines[1], problems[1].BuildReadableString());
        }

        [Fact]
        public void AListIsLoggedAsErrorWhenItHoldsOneOtherwiseAsWarning()
        {
            var folder = Path.Combine(Path.GetTempPath(), "seldavik-problems-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            // The fresh domain copies the current setup, so LogManager's static state is started
            // and stopped there alone.
            var domain = AppDomain.CreateDomain("problems", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                ((ProblemLogRun)domain.CreateInstanceAndUnwrap(typeof(ProblemLogRun).Assembly.FullName, typeof(ProblemLogRun).FullName)).Log(folder);
            }
            finally
            {
                AppDomain.Unload(domain);
            }

            // Exactly one log file must exist in the folder, and Single throws otherwise.
            var log = File.ReadAllText(Directory.GetFiles(folder, "*.log").Single());
            Directory.Delete(folder, true);

            // The level, the context in bars, the logger name and the summary appear together on
            // one entry.
            Assert.Matches(@"WARN \|Checks\| Problems: Warnings summary", log);
            Assert.Matches(@"ERROR \|General\| Problems: Errors summary", log);
            Assert.Contains("(an error)", log);
            Assert.DoesNotContain("Empty summary", log);
        }
    }
}
