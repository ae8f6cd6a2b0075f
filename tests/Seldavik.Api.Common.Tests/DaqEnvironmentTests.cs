/*
 * Checks how DaqEnvironment builds its device families from a DeviceDriver.plugins file.
 * StartWithPlugins copies the test output folder to a temporary folder and writes the plugin text
 * there. It then runs EnvironmentRun.Start inside an application domain based in that copy and
 * hands back the answer string and the log text. A valid entry must yield TestFamily with the
 * scanned device SN1. Missing assemblies, unknown skill readers and missing or broken files must
 * show up in the log while Start still returns an answer.
 */
using System;
using System.IO;
using System.Linq;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Enums;
using Xunit;

namespace Seldavik.Api.Common.Tests
{
    /// <summary>
    /// DaqEnvironment is a singleton that reads DeviceDriver.plugins beside Seldavik.Api.Common.dll,
    /// so each start runs in an application domain of its own, based in a copy of the output folder.
    /// </summary>
    public class EnvironmentRun : MarshalByRefObject
    {
        /// <summary>
        /// Starts the API with logging into the folder and answers
        /// "families|skill reader's minimum firmware|serials scanned|unknown family|empty family".
        /// </summary>
        public string Start(string logFolder)
        {
            // Logging starts before the environment is created, so its loading messages land in
            // logFolder.
            LogManager.Start(LoggingFramework.NLog, LogLevel.Info | LogLevel.Warn | LogLevel.Error, logFolder);
            try
            {
                var environment = DaqEnvironment.GetInstance();
                var families = environment.FamilyNames;
                // "none" stands for a family without a skill reader or a reader whose version is
                // null.
                var skills = string.Join(",", families.Select(f => environment.GetSkillReader(f)?.MinimumFirmwareVersionSupported ?? "none"));
                var serials = string.Join(",", families.SelectMany(f => environment.Scan(f)).Select(d => d.SerialNo));
                // The last two fields record which exception, if any, is raised by a scan of an
                // unknown family and by a scan of a list holding an empty name.
                return $"{string.Join(",", families)}|{skills}|{serials}|{Refusal(() => environment.Scan("Unknown"))}|{Refusal(() => environment.Scan(new System.Collections.Generic.List<string> { "", "TestFamily" }))}";
            }
            finally
            {
                // Flushing and stopping in finally makes the log files complete before the test
                // reads them, even when Start throws.
                LogManager.Flush();
                LogManager.Stop();
            }
        }

        /// <summary>
        /// Turns an action's outcome into text: "none" when it returns, otherwise the exception's
        /// type name.
        /// </summary>
        private static string Refusal(Action action)
        {
            try
            {
                action();
                return "none";
            }
            catch (Exception ex)
            {
                return ex.GetType().Name;
            }
        }
    }

    public class DaqEnvironmentTests
    {
        /// <summary>
        /// This plugin entry points at this test assembly and its TestSkillReader, and the tests
        /// embed it or alter its reader name.
        /// </summary>
        private const string TEST_DRIVER = "{ \"DeviceDriverAssembly\": \"Seldavik.Api.Common.Tests.dll\", \"SkillReaderType\": \"Seldavik.Api.Common.Tests.TestSkillReader\" }";

        /// <summary>
        /// Starts the API in a copy of the output folder whose DeviceDriver.plugins holds the given
        /// text (no file when null); returns the answer of EnvironmentRun.Start and the log text.
        /// </summary>
        private static string StartWithPlugins(string plugins, out string log)
        {
            var folder = Path.Combine(Path.GetTempPath(), "seldavik-common-" + Guid.NewGuid().ToString("N"));
            var logFolder = Path.Combine(folder, "log");
            Directory.CreateDirectory(logFolder);
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }

            var pluginFile = Path.Combine(folder, "DeviceDriver.plugins");
            // This removes any plugin file copied over from the output folder, so a null argument
            // really means no file. File.Delete does nothing when the file is absent.
            File.Delete(pluginFile);
            if (plugins != null)
            {
                File.WriteAllText(pluginFile, plugins);
            }

            var setup = AppDomain.CurrentDomain.SetupInformation;
            setup.ApplicationBase = folder;
            // The new domain keeps the current setup but resolves assemblies and the plugin file
            // from the copied folder.
            var domain = AppDomain.CreateDomain("environment", null, setup);
            try
            {
                // EnvironmentRun derives from MarshalByRefObject, so this is a proxy and Start
                // runs inside the new domain.
                var run = (EnvironmentRun)domain.CreateInstanceAndUnwrap(typeof(EnvironmentRun).Assembly.FullName, typeof(EnvironmentRun).FullName);
                var answer = run.Start(logFolder);
                // Log files may sit in subfolders, so the search is recursive, and all of them are
                // joined into one text.
                log = string.Join(Environment.NewLine, Directory.GetFiles(logFolder, "*.log", SearchOption.AllDirectories).Select(File.ReadAllText));
                return answer;
            }
            finally
            {
                // The domain is unloaded before the folder is deleted, because assemblies it
                // loaded from that folder keep their files locked.
                AppDomain.Unload(domain);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StartLoadsTheDriversListedInThePluginFile()
        {
            var answer = StartWithPlugins("{ \"Version\": \"1.0\", \"DeviceDriverInfos\": [ " + TEST_DRIVER + ", { \"DeviceDriverAssembly\": \"Missing.Driver.dll\", \"SkillReaderType\": \"X\" } ] }", out var log);

            // Only the valid entry becomes a family, its reader reports 1.2, and scanning it finds
            // SN1.
            Assert.Equal("TestFamily|1.2|SN1|DeviceFamilyNotFoundException|FamilyNameNotSetException", answer);
            Assert.Contains("Missing.Driver.dll", log);
        }

        [Theory]
        [InlineData(null, "does not exist")]
        [InlineData("{ \"DeviceDriverInfos\": [ ", "can't be deserialized")]
        [InlineData("{ \"Version\": \"1.0\", \"DeviceDriverInfos\": [ ] }", "No DeviceDriverInfos available")]
        public void AMissingOrBrokenPluginFileGivesNoFamiliesAndIsLogged(string plugins, string logged)
        {
            var answer = StartWithPlugins(plugins, out var log);

            // With no families the first three fields are empty, which gives the three leading
            // separators.
            Assert.Equal("|||DeviceFamilyNotFoundException|FamilyNameNotSetException", answer);
            Assert.Contains(logged, log);
        }

        [Fact]
        public void AFamilyWhoseSkillReaderIsNotFoundIsKeptWithoutOne()
        {
            var answer = StartWithPlugins("{ \"DeviceDriverInfos\": [ " + TEST_DRIVER.Replace("TestSkillReader", "NoSuchReader") + " ] }", out var log);

            // The family is kept without a reader, so its version field shows "none".
            Assert.Equal("TestFamily|none|SN1|DeviceFamilyNotFoundException|FamilyNameNotSetException", answer);
            Assert.Contains("Cannot instantiate ISkillReader", log);
        }
    }
}
