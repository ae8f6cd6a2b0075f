/*
 * Part of the static QXSystem class: a fiber channel configuration struct, logging setup wrappers,
 * XML helpers, a file read from a device, and a polling wait for parameterization. Each method
 * that calls a native function first resets the shared problem state with ClearLastProblems,
 * stores the returned code in QXFramework.LastResult, and throws with text from ReadLastErrorTxt
 * when the code is not ERR_SUCCESS. The logging overloads each forward to one four-argument
 * overload per log type, supplying LogViewer mode and an all-flags value as defaults.
 * WaitForParameterizationToFinish repeatedly reads the module status until no matching ReadyParam
 * entry has bit 0x40 set or the timeout passes.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using SELDAVIK.DeviceComponents;
using System.Diagnostics;
using System.Threading;

namespace SELDAVIK.QuantumX
{
    public static partial class QXSystem
    {
        /// <summary>
        /// Structure containing Fiber channel configuration information.
        /// </summary>
        public struct FiberChannelConfig
        {
            /// <summary>
            /// The channel number.
            /// </summary>
            public int ChannelNumber;

            /// <summary> 
            /// The reference wavelength (applicaiton driven mode)
            /// </summary>
            public double RefWaveLength;

            /// <summary>
            /// The detection range (autodetection)
            /// </summary>
            public DetectionRange DetectionRange;

            /// <summary>
            /// Constructor.
            /// </summary>
            public FiberChannelConfig(int channelNumber)
            {
                ChannelNumber = channelNumber;
                RefWaveLength = 0;
                // Both wavelength bounds start at zero, so a channel built from a number alone
                // carries a 0..0 detection range.
                DetectionRange = new DetectionRange() { WavelengthLow = 0, WavelengthHigh = 0 };
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            public FiberChannelConfig(int channelNumber, double refWaveLength, double min, double max)
            {
                ChannelNumber = channelNumber;
                RefWaveLength = refWaveLength;
                // min and max are stored as given; nothing here checks that min is not above max.
                DetectionRange = new DetectionRange() { WavelengthLow = min, WavelengthHigh = max };
            }

            /// <summary>
            /// Constructor.
            /// </summary>
            public FiberChannelConfig(int channelNumber, double refWaveLength, DetectionRange detectionRange)
            {
                ChannelNumber = channelNumber;
                RefWaveLength = refWaveLength;
                // A Clone of the argument is stored, so later changes made through the caller's
                // detectionRange are not seen by this configuration.
                DetectionRange = (DetectionRange)detectionRange.Clone();
            }
        }

        /// <summary>
        /// Defines the log mode. Parameterize the base computer logging behaviour with the method ParamComLog.
        /// </summary>
        /// <param name="logFileName">Log storage filename.</param>
        /// <param name="parameters">The combined parameters.</param>
        [System.Obsolete(@"The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ParamComLog(string logFileName, eComLogFlags parameters)
        {
            // Forwards to the full overload with LogViewer as the default mode.
            ParamComLog(logFileName, eLogFileMode.LogViewer, parameters);
        }

        /// <summary>
        /// Defines the log mode. Parameterize the base computer logging behaviour with the method ParamComLog.
        /// </summary>
        /// <param name="logFileName">Log storage filename.</param>
        /// <param name="mode">Log mode.</param>
        /// <param name="parameters">The combined parameters.</param>
        [System.Obsolete(@"The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ParamComLog(string logFileName, eLogFileMode mode, eComLogFlags parameters)
        {
            // Resets the shared problem flag and list before the native call.
            ClearLastProblems();
            // The ComPort task type selects which log is configured; the flags are cast to uint so
            // a combined flag value passes through as one bit mask, and the constants 1 and
            // 50000000 are the same ones used for the error and debug logs.
            QXFramework.LastResult = (QXFramework.eError)QXFramework.SELDAVIK_XUTIL_ParamLogfile((uint)eLogTaskType.ComPort, logFileName, (uint)mode, 1, 50000000, (uint)parameters);
            // Any code other than ERR_SUCCESS becomes an ApplicationException, and the code stays
            // in LastResult for callers to inspect.
            if (QXFramework.LastResult != QXFramework.eError.ERR_SUCCESS)
                throw new ApplicationException("ParamComLog failed: " + ReadLastErrorTxt());
        }

        /// <summary>
        /// Defines the error log mode. 
        /// </summary>
        /// <param name="logFileName">Log storage filename.</param>
        [System.Obsolete(@"The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ParamErrorLog(string logFileName)
        {
            // Uses LogViewer mode and ERRLVL_ALL when neither is given.
            ParamErrorLog(logFileName, eLogFileMode.LogViewer, eErrorLogFlags.ERRLVL_ALL);
        }

        /// <summary>
        /// Defines the error log mode.
        /// </summary>
        /// <param name="logFileName">Log storage filename.</param>
        /// <param name="mode">Log mode.</param>
        [System.Obsolete(@"The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ParamErrorLog(string logFileName, eLogFileMode mode)
        {
            // Keeps the given mode and adds ERRLVL_ALL as the default flags.
            ParamErrorLog(logFileName, mode, eErrorLogFlags.ERRLVL_ALL);
        }

        /// <summary>
        /// Defines the error log mode.
        /// </summary>
        /// <param name="logFileName">Log storage filename.</param>
        /// <param name="parameters">The combined error loggin behaviour parameters.</param>
        [System.Obsolete(@"The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ParamErrorLog(string logFileName, eErrorLogFlags parameters)
        {
            // Keeps the given flags and adds LogViewer as the default mode.
            ParamErrorLog(logFileName, eLogFileMode.LogViewer, parameters);
        }

        /// <summary>
        /// Defines the error log mode.
        /// </summary>
        /// <param name="logFileName">Log storage filename.</param>
        /// <param name="mode">Log mode.</param>
        /// <param name="parameters">The combined error loggin behaviour parameters.</param>
        [System.Obsolete(@"The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ParamErrorLog(string logFileName, eLogFileMode mode, eErrorLogFlags parameters)
        {
            ClearLastProblems();
            // Same native call as the com port log, differing only in the Error task type and the
            // flag enum.
            QXFramework.LastResult = (QXFramework.eError)QXFramework.SELDAVIK_XUTIL_ParamLogfile((uint)eLogTaskType.Error, logFileName, (uint)mode, 1, 50000000, (uint)parameters);
            if (QXFramework.LastResult != QXFramework.eError.ERR_SUCCESS)
                throw new ApplicationException("ParamErrorLog failed: " + ReadLastErrorTxt());
        }

        /// <summary>
        /// Defines the debugging log mode. 
        /// </summary>
        /// <param name="logFileName">Log storage filename.</param>
        [System.Obsolete(@"The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ParamDebugLog(string logFileName)
        {
            // Uses LogViewer mode and DBGSRC_ALL when neither is given.
            ParamDebugLog(logFileName, eLogFileMode.LogViewer, eDebugLogFlags.DBGSRC_ALL);
        }

        /// <summary>
        /// Defines the debugging log mode.
        /// </summary>
        /// <param name="logFileName">Log storage filename.</param>
        /// <param name="mode">Log mode.</param>
        [System.Obsolete(@"The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ParamDebugLog(string logFileName, eLogFileMode mode)
        {
            // Keeps the given mode and adds DBGSRC_ALL as the default flags.
            ParamDebugLog(logFileName, mode, eDebugLogFlags.DBGSRC_ALL);
        }

        /// <summary>
        /// Defines the debugging log mode.
        /// </summary>
        /// <param name="logFileName">Log storage filename.</param>
        /// <param name="parameters">The combined parameters.</param>
        [System.Obsolete(@"The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ParamDebugLog(string logFileName, eDebugLogFlags parameters)
        {
            // Keeps the given flags and adds LogViewer as the default mode.
            ParamDebugLog(logFileName, eLogFileMode.LogViewer, parameters);
        }

        /// <summary>
        /// Defines the debugging log mode.
        /// </summary>
        /// <param name="logFileName">Log storage filename.</param>
        /// <param name="mode">Log mode.</param>
        /// <param name="parameters">The combined parameters.</param>
        [System.Obsolete(@"The logging system has been changed to SysLog functionality in firmware V4.6+ and is not yet configurable through this API.")]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public static void ParamDebugLog(string logFileName, eLogFileMode mode, eDebugLogFlags parameters)
        {
            ClearLastProblems();
            // Same native call again, with the Debug task type selecting the log.
            QXFramework.LastResult = (QXFramework.eError)QXFramework.SELDAVIK_XUTIL_ParamLogfile((uint)eLogTaskType.Debug, logFileName, (uint)mode, 1, 50000000, (uint)parameters);
            if (QXFramework.LastResult != QXFramework.eError.ERR_SUCCESS)
                throw new ApplicationException("ParamDebugLog failed: " + ReadLastErrorTxt());
        }

        #region Helpers

        /// <summary>
        /// Returns the trimmed inner text of the element at XMLPath/tag in the given view, or null
        /// when any step fails, since every exception is swallowed.
        /// </summary>
        internal static string ReadXMLTag(ulong UUID, QXFramework.eViewType view, string XMLPath, string tag)
        {
            string xmlTag = null;

            try
            {
                // The tag is appended with a slash, so XMLPath "a/b" and tag "c" read the section
                // "a/b/c".
                var xmlSection = ReadXMLSect(UUID, view, XMLPath + "/" + tag);
                using (var xml = new DeviceComponents.XMLTool2(xmlSection))
                {
                    var node = xml.SelectedNode;
                    // If SelectedNode is null, the resulting exception is caught below and null is
                    // returned.
                    xmlTag = node.InnerText.Trim();
                }
            }
            catch
            {
            }

            return xmlTag;
        }

        /// <summary>
        /// Re-serializes an XML string with indentation by copying it node by node from a reader
        /// into a writer over a memory stream.
        /// </summary>
        private static string GetNicelyFormattedXmlString(string xmlString)
        {
            UTF8Encoding utf8 = new UTF8Encoding();
            // The reader needs a stream, so the string is encoded to UTF-8 bytes first.
            byte[] encodedString = utf8.GetBytes(xmlString);

            using (XmlTextWriter xmlTextWriter = new XmlTextWriter(new MemoryStream(), System.Text.Encoding.UTF8))
            {
                using (XmlTextReader xmlTextReader = new XmlTextReader(new MemoryStream(encodedString)))
                {
                    // Dropping the existing whitespace keeps the original line breaks from mixing
                    // with the indentation the writer adds.
                    xmlTextReader.WhitespaceHandling = System.Xml.WhitespaceHandling.None;
                    xmlTextWriter.Formatting = System.Xml.Formatting.Indented;

                    while (!xmlTextReader.EOF)
                    {
                        // WriteNode copies the current node with its whole subtree and advances
                        // the reader, so this loop ends once every top-level node has been
                        // written.
                        xmlTextWriter.WriteNode(xmlTextReader, true);
                    }
                    // Flushing pushes any buffered output into the memory stream before its length
                    // is read.
                    xmlTextWriter.Flush();
                }

                // The bytes are copied out inside the using block because disposing the writer
                // closes its memory stream.
                xmlTextWriter.BaseStream.Position = 0;
                encodedString = new byte[xmlTextWriter.BaseStream.Length];
                // The stream length is cast to int, so the whole output is read into one array
                // sized to match.
                xmlTextWriter.BaseStream.Read(encodedString, 0, (int)xmlTextWriter.BaseStream.Length);
            }

            return utf8.GetString(encodedString);
        }

        /// <summary>
        /// Resets the problem state shared by every method that calls a native function, so errors
        /// recorded earlier are not mixed with the next call's.
        /// </summary>
        private static void ClearLastProblems()
        {
            mHasLastProblemsAnError = false;
            mLastProblems.Clear();
        }

        #endregion

        #region ReadFile

        /// <summary>
        /// Transmits a file from the selected source directory of an active QuantumX 
        /// instrument to the selected destination directory.
        /// </summary>
        /// <param name="UUID">UUID of the selected QuantumX module.</param>
        /// <param name="fileName">Name of the file which should be read.</param>
        /// <param name="srcPath">Absolute path on QuantumX device.</param>
        /// <param name="dstPath">Absolute path on PC.</param>
        public static void ReadFile(ulong UUID, string fileName, string srcPath, string dstPath)
        {
            // Clears the problem state first so ReadLastErrorTxt reflects only this transfer.
            ClearLastProblems();
            var lastResult = QXFramework.eError.ERR_SUCCESS;
            try
            {
                lastResult = (QXFramework.eError)QXFramework.SELDAVIK_XSYS_ReadFile(UUID, fileName, srcPath, dstPath);
            }
            catch (Exception exc)
            {
                // An exception thrown by the native call itself is wrapped; on this path
                // LastResult is not updated and keeps its earlier value.
                throw new ReadFailedException("Reading the file failed due to an internal error", exc);
            }

            // LastResult is set only when the native call returned a code.
            QXFramework.LastResult = lastResult;
            if (lastResult != QXFramework.eError.ERR_SUCCESS)
                throw new ReadFailedException(ReadLastErrorTxt(UUID));
        }

        #endregion

        /// <summary>
        /// Returns true once the module reports parameterization finished and false on timeout;
        /// connectorNo is zero-based and -1 means every connector is checked.
        /// </summary>
        public static bool WaitForParameterizationToFinish(ulong uuid, int timeout, int connectorNo = -1)
        {
            Stopwatch sw = Stopwatch.StartNew();
            // Starting as busy means a status read that throws on the first pass keeps the loop
            // running instead of reporting success.
            bool stillBusy = true;

            do
            {
                try
                {
                    // The sleep comes before each read, so even a module that is already idle
                    // costs at least 100 ms.
                    Thread.Sleep(100);

                    var status = QXSystem.ReadModuleStatus(uuid);
                    // Only ReadyParam entries count; other status IDs never affect the result.
                    if (connectorNo == -1)
                        status = status.FindAll((stat) => stat.ID == DeviceComponents.eModuleStatus.ReadyParam);
                    else
                        status = status.FindAll((stat) => stat.ID == DeviceComponents.eModuleStatus.ReadyParam && stat.Connector == connectorNo + 1);
                    // An entry is busy when bit 0x40 is set, e.g. Value 0x41 is busy and 0x01 is
                    // not; if no entry matches the filter, Exists is false and the wait ends.
                    stillBusy = status.Exists((stat) => (stat.Value & 0x40) == 0x40);
                }
                catch (Exception exc)
                {
                    // The exception is only logged; stillBusy keeps its previous value and polling
                    // continues.
                    CUtil.WriteLog(eTraceType.Exception, 0, "WaitForParameterizationToFinish() - " + exc.Message);
                }

                // The timeout is checked after each pass, so a timeout of 0 still performs one
                // read before giving up.
                if (stillBusy)
                    CUtil.WriteLog(eTraceType.Info, 0, "WaitForParameterizationToFinish() - is still busy");
            }
            while (stillBusy == true && sw.Elapsed.TotalMilliseconds < timeout);

            sw.Stop();
            sw = null;

            // The timeout error is logged only when the trace log is enabled.
            if (stillBusy && CUtil.UseTraceLog)
                CUtil.WriteLog(eTraceType.Error, 0, "WaitForParameterizationToFinish() - is still busy -> timeout after {0} ms", timeout);

            // True means the last successful read showed no busy ReadyParam entry.
            return stillBusy == false;
        }
    }
}
