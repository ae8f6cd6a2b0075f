/*
 * Exercises QXSystem against the shared simulated module. It reads the system XML view by section
 * and by attribute, sets up log files, waits for parameterization and copies files off the module.
 * Failures surface as ReadFailedException, or as ApplicationException for the log setup, and carry
 * the framework's error text. ReadFile also leaves the error code in QXFramework.LastResult. The
 * two tests that touch the disk work in a temporary folder made unique with a GUID and delete it
 * in finally, so it goes away even when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SELDAVIK.DeviceComponents;
using Xunit;

namespace SELDAVIK.QuantumX.Tests
{
    /// <summary>
    /// Device information, log parameters, module status and files of a QuantumX module through QXSystem.
    /// </summary>
    [Collection("QuantumX")]
    public class QXSystemTests
    {
        private readonly ulong _uuid;

        public QXSystemTests(SimulatedQuantumX device)
        {
            _uuid = device.Uuid;
        }

        [Fact]
        public void DeviceInformationIsReadFromTheSystemView()
        {
            // A section read returns the element with its tags, while a tag read returns only the
            // attribute's value.
            Assert.Equal("<ModuleName>QX-Sim-1</ModuleName>", QXSystem.ReadXMLSect(_uuid, QXFramework.eViewType.SystemParams, "/System/ModuleName"));
            Assert.Equal("4.40.2.0", QXSystem.ReadXMLTag(_uuid, QXFramework.eViewType.SystemParams, "/System/Platform", "FirmwareVersion"));

            var e = Assert.Throws<ReadFailedException>(() => QXSystem.ReadXMLSect(_uuid, QXFramework.eViewType.SystemParams, "/System/NoSuchTag"));
            Assert.Equal("Error: Error in an XPath.", e.Message);
            // A missing attribute under an existing path gives null, while a missing path throws.
            Assert.Null(QXSystem.ReadXMLTag(_uuid, QXFramework.eViewType.SystemParams, "/System", "NoSuchTag"));
        }

        [Fact]
        public void LogsAreParameterizedIntoTheirFiles()
        {
            string directory = Path.Combine(Path.GetTempPath(), "qx-logs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                string comLog = Path.Combine(directory, "com.log");
                // The files are read right after the calls, so each call must already have written
                // its header.
                QXSystem.ParamComLog(comLog, eComLogFlags.COMSRC_INFO | eComLogFlags.COMSRC_SERVICE);
                QXSystem.ParamDebugLog(Path.Combine(directory, "debug.log"), eLogFileMode.Ascii);

                Assert.StartsWith("#LogViewer ComPort log, sources 0x00000801", File.ReadAllText(comLog));
                Assert.StartsWith("Debug log, sources 0xFFFFFFFF", File.ReadAllText(Path.Combine(directory, "debug.log")));

                // The "missing" subfolder is never created, so the error log file cannot be opened
                // there.
                var e = Assert.Throws<ApplicationException>(() => QXSystem.ParamErrorLog(Path.Combine(directory, "missing", "error.log")));
                Assert.Equal("ParamErrorLog failed: Error: File not found.", e.Message);
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }

        [Fact]
        public void ParameterizationIsWaitedForPerConnector()
        {
            Assert.True(QXSystem.WaitForParameterizationToFinish(_uuid, 2000));

            // A written connector is busy parameterizing for a moment.
            byte[] zero = Encoding.UTF8.GetBytes("<ZeroOffset><Target>0</Target></ZeroOffset>");
            // This is a raw framework write of a zero-offset section to connector 2, and the test
            // requires it to return 0.
            Assert.Equal(0, QXFramework.SELDAVIK_XPAR_WriteXMLSect(_uuid, (uint)QXFramework.eViewType.ConnectorParams, "/Amplifier/Connector2/Mode/AnalogInChannel/ZeroOffset", zero, (UIntPtr)zero.Length));
            ModuleStatus busy = QXSystem.ReadModuleStatus(_uuid).Single(s => s.ID == eModuleStatus.ReadyParam && s.Connector == 2);
            // Bit 0x40 of connector 2's ReadyParam status must be set right after the write.
            Assert.Equal(0x40UL, busy.Value & 0x40);

            Assert.True(QXSystem.WaitForParameterizationToFinish(_uuid, 5000, 1));
            // Once the wait reports success, no connector may still show that bit in its
            // ReadyParam entry.
            Assert.DoesNotContain(QXSystem.ReadModuleStatus(_uuid), s => s.ID == eModuleStatus.ReadyParam && (s.Value & 0x40) == 0x40);
        }

        [Fact]
        public void FilesAreCopiedFromTheModule()
        {
            string directory = Path.Combine(Path.GetTempPath(), "qx-files-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            try
            {
                QXSystem.ReadFile(_uuid, "CalibrationCertificates.zip", "/par/", directory);
                // The file lands in the target folder under its name on the module, and it must
                // not be empty.
                Assert.True(new FileInfo(Path.Combine(directory, "CalibrationCertificates.zip")).Length > 0);

                var e = Assert.Throws<ReadFailedException>(() => QXSystem.ReadFile(_uuid, "NoSuchFile.txt", "/par/", directory));
                Assert.Equal("Error: File not found.", e.Message);
                // The error code stays readable after the exception has been thrown.
                Assert.Equal(QXFramework.eError.ERR_MTHD_SYS_FILENOTFOUND, QXFramework.LastResult);
            }
            finally
            {
                Directory.Delete(directory, true);
            }
        }
    }
}
