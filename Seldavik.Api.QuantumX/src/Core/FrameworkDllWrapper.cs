/*
 * Wraps the native QuantumX framework library behind static methods that turn its integer result
 * codes into log entries, exceptions or lists of parametrization problems. Init must run first. It
 * starts the library and creates three dictionaries that hold reusable byte buffers per connected
 * device UUID: one for view XML, one for the signal list and one for control or status replies.
 * ConnectToTcpIpDev adds those buffers, the read methods pass them to the native calls and decode
 * the returned length as UTF-8, and DisconnectFromTcpIpDev and Unload remove them again. Many
 * methods hold one static lock while they use the library or a shared buffer. Failures reach
 * callers as FrameworkDllException, DeviceNotConnectedException or FileNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;

using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.QuantumX.Core.Entities;
using Seldavik.Api.QuantumX.Core.Xml.Converter;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Exceptions;
using Seldavik.Api.QuantumX.Utils;

namespace Seldavik.Api.QuantumX.Core
{
    /// <summary>
    /// This class wrappers all native functions provided by framework DLL SELDAVIK_QX_Framework.dll.
    /// </summary>
    internal static class FrameworkDllWrapper
    {
        /// <summary>
        /// Shared logger for every method; failures are logged here before the matching exception
        /// is thrown.
        /// </summary>
        private static readonly ILogger Logger = LogManager.CreateLogger("Seldavik.Api.QuantumX.Core.FrameworkDllWrapper");
        /// <summary>
        /// Base context whose Category becomes the prefix of the per-device contexts that
        /// BuildLogContextByUUid creates, so every device gets its own log category below this one.
        /// </summary>
        private static readonly LogContext LogContext = new LogContext("Communication.QuantumX.FrameworkDllWrapper");

        internal const Int32 DISABLE_LED_BLINKING = 0;
        /// <summary>
        /// Returned through ConvertUnit(String, out Int32) when the unit name is null, empty or
        /// whitespace; in that case the native library is never called.
        /// </summary>
        internal const Int32 PHYSUNIT_NOT_FOUND = -106000;
        /// <summary>
        /// Unit code that ConvertUnit(Int32) maps to an empty name without asking the native
        /// library.
        /// </summary>
        internal const Int32 PHYSUNIT_USERDEFINED = 100000;


        // warnings

        internal const Int32 WARNING_UNKNOWN_XML_TAG = 1004112;              // XML parameter warning: Found an unknown tag in xml - DAQU view

        /// <summary>
        /// Auto-conversion to framework equivalent of wiring.
        /// </summary>
        internal const Int32 WARNING_CHANGED_WIRING = 119001;                // XML parameter warning: Auto-conversion to framework equivalent wiring = 4-point wiring
        /// <summary>
        /// Warning codes are positive, unlike the negative error codes below. WriteXmlView and
        /// WriteXmlSection log any positive result as a warning and then return the problem list
        /// read through GetLastXmlProblems instead of throwing.
        /// </summary>
        internal const Int32 WARNING_CHANGED_SUPPLYVOLTAGE_TO_OFF = 119000;  // DAQU, DAQU500 = off          Auto-conversion to framework equivalent wiring =off
        internal const Int32 WARNING_CHANGED_SUPPLYVOLTAGE_TO_MAX = 119002;  // QuantumX, SomaDyne  = max.  Auto-conversion to framework equivalent wiring = max
        internal const Int32 WARNING_CHANGED_EXCITATION_AMPLITUDE = 119004;  // DAQU, DAQU500, QuantumX, SomaDyne Auto-conversion to framework equivalent wiring. Excitation amplitude is changed
        internal const Int32 WARNING_CHANGED_SSI_CLOCKFREQUENCY = 119005;  // DAQU, DAQU500, QuantumX, SomaDyne Auto-conversion to framework equivalent wiring. SSI Clock is changed
        internal const Int32 WARNING_CHANGED_SSI_RESOLUTIONBITS = 119006;  // DAQU, DAQU500, QuantumX, SomaDyne Auto-conversion to framework equivalent wiring. SSI resolution is changed
        internal const Int32 WARNING_CHANGED_OUTPUTRATE = 119015;  // QuantumX Auto-conversion to QuantumX output rate
        // errors

        private const Int32 SUCCESS = 000;
        /// <summary>
        /// Error codes the methods test by value. ERROR_INVALID_VIEW makes the reads return an
        /// empty string but makes the writes throw. ERROR_TIMEOUT makes the writes and TEDS calls
        /// throw FrameworkDllException. ERR_SRV_MTHDOUT_TOOMUCH selects the server-error-buffer
        /// path in GetErrorTxt. ERR_CON_CONHNDLR_UUIDUNKNOWN mostly maps to
        /// DeviceNotConnectedException, and ERR_MTHD_SYS_FILENOTFOUND maps to FileNotFoundException
        /// in ReadFile. SUCCESS, written 000 above, is plain decimal zero because C# has no octal
        /// literals.
        /// </summary>
        private const Int32 ERROR_INVALID_VIEW = -1004142;
        private const Int32 ERROR_TIMEOUT = -1000418;
        private const Int32 ERR_SRV_MTHDOUT_TOOMUCH = -1000201;
        private const Int32 ERR_CON_CONHNDLR_UUIDUNKNOWN = -1000500;
        private const Int32 ERR_MTHD_SYS_FILENOTFOUND = -1004201;
        /// <summary>
        /// Byte sizes of the per-device buffers created in ConnectToTcpIpDev, so each connection
        /// allocates 2,000,000 + 160,000 + 100,000 = 2,260,000 bytes. The view buffer serves
        /// ReadXmlView, ReadXsdView and ReadXmlSection, the signal-list buffer serves
        /// ReadSignalList, and the control buffer serves ExecuteControlXml and both status reads.
        /// Each size is passed as the maximum length to the native call.
        /// </summary>
        private const Int32 XMLBUFFERSIZE_VIEW = 2000000;
        private const Int32 XMLBUFFERSIZE_SIGNALLIST = 160000;
        private const Int32 XMLBUFFERSIZE_CONTROLXMLPARAMS = 100000;

        /// <summary>
        /// Serializes the connect and disconnect calls, the writes, the TEDS calls, file reads,
        /// unit conversion, the view, control and status reads and the buffer dictionaries. Monitor locks are re-entrant, so Unload can
        /// call DisconnectFromTcpIpDev while it holds this lock.
        /// </summary>
        private static readonly Object SyncLock = new Object();
        /// <summary>
        /// Per-device buffers keyed by the UUID returned from the connect call. They are null until
        /// Init runs, gain an entry in ConnectToTcpIpDev and lose it in DisconnectFromTcpIpDev. The
        /// reading methods index them directly, so a UUID that was never connected here, or has
        /// been disconnected, raises KeyNotFoundException before any native call. Unload treats the
        /// keys of the view dictionary as the list of connected devices.
        /// </summary>
        private static Dictionary<UInt64, Byte[]> _xmlViewDataBuffers;
        private static Dictionary<UInt64, Byte[]> _xmlSignalListDataBuffers;
        private static Dictionary<UInt64, Byte[]> _xmlControlDataBuffers;

        /// <summary>
        /// The two arguments that ReadDeviceStatusXmlOld converts to XML parameters for the
        /// GETVALUES control; the list is copied to an array on each use.
        /// </summary>
        private static readonly List<String> ModuleStatusSelectorParameters = new List<String>(new[]
        { 
            "20",
            "0"
        });


        /// <summary>
        /// Starts the native library and prepares the buffer dictionaries. It must run before
        /// ConnectToTcpIpDev, Unload and the buffer-based reads, because they use the dictionaries
        /// created at its end.
        /// </summary>
        internal static void Init()
        {
            lock (SyncLock)
            {
                Int32 res;
                // Exceptions from the native call itself, such as a missing DLL or entry point,
                // are logged and wrapped in FrameworkDllException with the original as inner
                // exception.
                try
                {
                    res = FrameworkDllWrapper.SELDAVIK_Init();
                    Logger.Debug(LogContext, "FrameworkDllWrapper.SELDAVIK_Init() successful.");
                }
                catch (Exception ex)
                {
                    String msg = "FrameworkDllWrapper.SELDAVIK_Init() failed.";
                    Logger.Error(LogContext, ex, msg);
                    throw new FrameworkDllException(msg, ex);
                }

                // The other native calls report success as zero, but SELDAVIK_Init is treated as
                // successful only for a positive result. Zero or any negative value is described
                // through FrameworkDllWrapperResultManager and thrown, and the dictionaries are
                // then not created.
                if (res <= 0)
                {
                    String msg = "FrameworkDllWrapper.SELDAVIK_Init() failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(res);
                    Logger.Error(LogContext, msg);
                    throw new FrameworkDllException(msg);
                }

                // Each dictionary is created only while it is still null, so a second Init keeps
                // the buffers of devices that are already connected.
                if (FrameworkDllWrapper._xmlViewDataBuffers == null)
                {
                    FrameworkDllWrapper._xmlViewDataBuffers = new Dictionary<UInt64,Byte[]>();
                }
                if (FrameworkDllWrapper._xmlSignalListDataBuffers == null)
                {
                    FrameworkDllWrapper._xmlSignalListDataBuffers = new Dictionary<UInt64, Byte[]>();
                }
                if (FrameworkDllWrapper._xmlControlDataBuffers == null)
                {
                    FrameworkDllWrapper._xmlControlDataBuffers = new Dictionary<UInt64, Byte[]>();
                }
            }
        }

        /// <summary>
        /// Disconnects every device that still has buffers and then unloads the native library.
        /// Init must have run first, because the view dictionary is read here without a null check.
        /// </summary>
        internal static void Unload()
        {
            lock (SyncLock)
            {
                // Disconnect all connected devices!
                if (FrameworkDllWrapper._xmlViewDataBuffers.Count > 0)
                {
                    // The keys are copied first because DisconnectFromTcpIpDev removes entries
                    // from the dictionary, and removing while enumerating its Keys collection
                    // would throw InvalidOperationException. Because the disconnect call logs its
                    // own native errors instead of throwing, one failing device does not stop the
                    // loop.
                    List<UInt64> uuids = new List<ulong>(FrameworkDllWrapper._xmlViewDataBuffers.Keys);
                    foreach (UInt64 uuid in uuids)
                    {
                        FrameworkDllWrapper.DisconnectFromTcpIpDev(uuid);
                    }
                }

                // A failure in the native unload is logged and rethrown as FrameworkDllException;
                // the device buffers have already been removed by then.
                try
                {
                    FrameworkDllWrapper.SELDAVIK_Unload();
                    Logger.Debug(LogContext, "FrameworkDllWrapper.SELDAVIK_Unload() successful.");
                }
                catch(Exception ex)
                {
                    Logger.Error(LogContext, ex, "FrameworkDllWrapper.SELDAVIK_Unload() failed.");
                    throw new FrameworkDllException("FrameworkDllWrapper.SELDAVIK_Unload() failed.", ex);
                }
            }
        }

        /// <summary>
        /// Imports of the native framework entry points. Most Int32 results use zero for success;
        /// SELDAVIK_Init signals success with a positive value, and GetUnitCodeFromName returns the
        /// unit code itself. A function missing from the loaded DLL raises
        /// EntryPointNotFoundException when first called. ReadDeviceStatusXml,
        /// ReadDeviceErrorStatusXml, GetErrorTxt and GetLastXmlProblems catch that exception.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_Init();

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern void SELDAVIK_Unload();

        /// <summary>
        /// Writes the device UUID that keys the buffer dictionaries and that every later call
        /// passes back.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 SELDAVIK_XCOM_ConnectToTcpIpDev([In] String ipAddress, [In] UInt16 seldavikProtocolPort, out UInt64 devUuid);

        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        private static extern void SELDAVIK_XCOM_Disconnect([In] UInt64 devUuid);

        /// <summary>
        /// The byte-array reads take a managed buffer plus its length as the maximum and return the
        /// number of bytes written through dataLen or dataLength; callers decode only that many
        /// bytes.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern Int32 SELDAVIK_XPAR_ReadXSD(UInt64 devUuid, UInt32 view, [In][Out] Byte[] data, ref UIntPtr dataLen, UIntPtr maxLen);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XPAR_ReadXML([In] UInt64 devUuid, [In] UInt32 viewId, [In] UInt32 currentChoicesOnly, [Out] Byte[] data, out UIntPtr dataLength, [In] UIntPtr maxLength);

        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern Int32 SELDAVIK_XPAR_ReadXMLSect(UInt64 devUuid, UInt32 view, UInt32 currentChoicesOnly, String xPath, [In][Out] Byte[] data, out UIntPtr dataLength, UIntPtr maxLength);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern Int32 SELDAVIK_XPAR_WriteXML(UInt64 devUuid, UInt32 view, [In] Byte[] data, UIntPtr size);

        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 SELDAVIK_XPAR_WriteXMLSect([In] UInt64 devUuid, [In] UInt32 viewId, [In] String xPath, [In] Byte[] data, [In] UIntPtr dataLength);

        /// <summary>
        /// Reads all current measurement data from the module.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XDAQ_GetAllMeasVals([In] UInt64 devUuid, [In] Int32 enabledSignalsOnly, out UIntPtr sigCount, [Out] Double[] measVal, [In] UIntPtr maxSigCount);

        /// <summary>
        /// measVal is passed by reference so the native side writes the value into the caller's
        /// variable; ReadSingleElectricalValueForSignal supplies 1 as scaleType.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XDAQ_GetAnalogMeasVal([In] UInt64 devUuid, [In] uint connectorNr, [In] uint signalNr, [In] uint scaleType, ref Double measVal);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XDAQ_GetSignalListString([In] UInt64 devUuid, [Out] Byte[] data, out UIntPtr dataLength, [In] UIntPtr maxLength);

        /// <summary>
        /// The error-text functions return a pointer to native ANSI text that GetErrorTxt turns
        /// into a string; the FromModule variant takes the device UUID.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern IntPtr SELDAVIK_XUTIL_GetText([In] Int32 errorNumber);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern IntPtr SELDAVIK_XUTIL_GetTextFromModule([In] UInt64 devUuid, [In] Int32 errorNumber);

        /// <summary>
        /// The last-error functions hand back a native pointer and length instead of filling a
        /// managed buffer. The ByUuid variants are tried first, and the global variants are used
        /// when those are missing from the DLL.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XCOM_GetSyncReqrSrvLastErrDat(out IntPtr data, out UIntPtr dataLength);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XCOM_GetSyncReqrSrvLastErrDatByUuid([In] UInt64 devUuid, out IntPtr data, out UIntPtr dataLength);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XPAR_GetLastErrMsg(out IntPtr data, out UIntPtr dataLength);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XPAR_GetLastErrMsgByUuid([In] UInt64 devUuid, out IntPtr data, out UIntPtr dataLength);

        /// <summary>
        /// Unit names come back as a pointer to zero-terminated UTF-8 that ConvertToUtf8String
        /// decodes; the reverse call takes a pointer to the zero-terminated UTF-8 built in
        /// ConvertUnit.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern IntPtr SELDAVIK_XUTIL_GetUnitNameFromCode([In] UInt32 unitCode);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XUTIL_GetUnitCodeFromName([In] IntPtr unitName);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XCTRL_SetLedMode([In] UInt64 devUuid, [In] UInt32 ledNo, [In] UInt32 mode);

        /// <summary>
        /// The default arguments let RestartSystem pass only the UUID, so reserved is 0 and useUdp
        /// is false.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XSYS_DoRestartSystem([In] UInt64 devUuid, [In] Int32 reserved = 0, [In] Boolean useUdp = false);

        /// <summary>
        /// ExecuteControl and ExecuteControlXml both pass 0 as timestamp; argCount comes from the
        /// array length.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XCTRL_Execute([In] UInt64 devUuid, [In] String controlName, [In] UInt64 timestamp, [In] UIntPtr argCount, [In] String[] argList);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XCTRL_ExecuteXMLPars([In] UInt64 devUuid, [In] String controlName, [In] UInt64 timestamp, [In] String xmlArgs, [Out] Byte[] data, out UIntPtr dataLength, [In] UIntPtr maxLength);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XSTAT_GetModuleStatusString([In] UInt64 devUuid, [In][Out] Byte[] data, out UIntPtr dataLength, [In] UIntPtr maxLength);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XSTAT_GetErrorStatusString([In] UInt64 devUuid, [In][Out] Byte[] data, out UIntPtr dataLength, [In] UIntPtr maxLength);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XPAR_ActivateAllDefaultSettings([In] UInt64 devUuid);

        [DllImport("SELDAVIK_QX_Framework.dll")]
        private static extern Int32 SELDAVIK_XCTRL_ActivateTeds(UInt64 devUuid, uint connectorNr, UInt64 timestamp);

        /// <summary>
        /// tid is a StringBuilder, so native code can write text into it as well as read it.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 SELDAVIK_XPAR_ReadTedsBinary(UInt64 devUuid, uint connectorNr, StringBuilder tid, [In][Out] Byte[] data, ref UIntPtr dataLen, UIntPtr maxLen);

        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 SELDAVIK_XPAR_WriteTedsBinary(UInt64 devUuid, uint connectorNr, StringBuilder tid, [In] Byte[] data, UIntPtr size);

        /// <summary>
        /// Copies a file from the device; fileName, srcPath and dstPath are passed unchanged from
        /// ReadFile.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        private static extern Int32 SELDAVIK_XSYS_ReadFile(UInt64 devUuid, String fileName, String srcPath, String dstPath);

        /// <summary>
        /// Connect to a device at a given ip address and port.
        /// 
        /// A storage (byte buffer for xml data) will be kept for any connection, it will be removed via Disconnect again
        /// </summary>
        /// <param name="ipAddress">IP address as typed string</param>
        /// <param name="port">port used for communication</param>
        /// <returns>the UUID of this device as uint64 number</returns>
        internal static UInt64 ConnectToTcpIpDev(String ipAddress, Int32 port)
        {
            // The lock covers both the native connect and the dictionary updates, so other locked
            // methods never see a UUID that has no buffers yet.
            lock (SyncLock)
            {
                UInt64 uuid;
                // The port is cast to UInt16, so it must lie between 0 and 65535 to reach the
                // native call with its value intact.
                Int32 res = SELDAVIK_XCOM_ConnectToTcpIpDev(ipAddress, (UInt16)port, out uuid);

                if (res != SUCCESS) // no success ?
                {
                    // Passing 0 as UUID makes GetErrorTxt use the module-independent error text,
                    // because no device UUID exists yet.
                    String errorText = GetErrorTxt(0, res);
                    String msg = String.Format("Failed to connect to QuantumX device on ip address {0}, port {1} (Error code {2}) - {3}", ipAddress, port, res, errorText);
                    Logger.Error(LogContext, msg);
                    throw new Common.Exceptions.DeviceNotConnectedException(msg);
                }

                // Logged under the per-device context, so messages from different devices can be
                // told apart.
                Logger.Debug(BuildLogContextByUUid(uuid), "FrameworkDllWrapper.SELDAVIK_XCOM_ConnectToTcpIpDev() successful.");

                // Buffers are added only when missing. If a connect returns a UUID that already
                // has buffers, they are reused instead of failing on a duplicate key.
                if (!_xmlViewDataBuffers.ContainsKey(uuid))
                {
                    _xmlViewDataBuffers.Add(uuid, new Byte[XMLBUFFERSIZE_VIEW]);
                }
                if (!_xmlSignalListDataBuffers.ContainsKey(uuid))
                {
                    _xmlSignalListDataBuffers.Add(uuid, new Byte[XMLBUFFERSIZE_SIGNALLIST]);
                }
                if (!_xmlControlDataBuffers.ContainsKey(uuid))
                {
                    _xmlControlDataBuffers.Add(uuid, new Byte[XMLBUFFERSIZE_CONTROLXMLPARAMS]);
                }

                return uuid;
            }
        }

        /// <summary>
        /// Drops the device's buffers and closes the native connection. Dictionary.Remove returns
        /// false for an unknown UUID, so a second disconnect does not throw on the managed side.
        /// Native failures are logged but not rethrown, which lets Unload go on to the next device.
        /// </summary>
        internal static void DisconnectFromTcpIpDev(UInt64 devUuid)
        {
            lock (SyncLock)
            {
                try
                {
                    // Buffers are removed before the native disconnect, so they are gone even if
                    // that call throws.
                    _xmlViewDataBuffers.Remove(devUuid);
                    _xmlSignalListDataBuffers.Remove(devUuid);
                    _xmlControlDataBuffers.Remove(devUuid);
                }
                catch { }

                try
                {
                    SELDAVIK_XCOM_Disconnect(devUuid);
                    Logger.Debug(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XCOM_Disconnect() successful.");
                }
                catch (Exception ex)
                {
                    Logger.Error(BuildLogContextByUUid(devUuid), ex, () => "FrameworkDllWrapper.SELDAVIK_XCOM_Disconnect() failed.");
                }
            }
        }

        /// <summary>
        /// Reads xml data for the requested view from device (devUuid)
        /// </summary>
        /// <param name="devUuid">Unique id for QuantumX device</param>
        /// <param name="view">requested xml view</param>
        /// <returns>xml data</returns>
        internal static String ReadXmlView(UInt64 devUuid, XmlViewType view)
        {
            // Holding the lock keeps another thread from overwriting the shared view buffer
            // between the native write and the UTF-8 decode.
            lock (SyncLock)
            {
                // This read holds SyncLock. The buffer belongs to the device and is the same one used
                // by ReadXsdView and ReadXmlSection.
                Byte[] xmlDataBuffer = _xmlViewDataBuffers[devUuid];
                // The native call writes the byte count through dataLength, and currentChoicesOnly
                // is passed as 1.
                UIntPtr dataLength = UIntPtr.Zero;
                Int32 result = SELDAVIK_XPAR_ReadXML(devUuid, (UInt32)view, 1, xmlDataBuffer, out dataLength, (UIntPtr)xmlDataBuffer.LongLength);

                if (result != SUCCESS)
                {
                    // A view the device does not offer is not treated as an error: the caller gets
                    // an empty string and nothing is logged.
                    if (result == ERROR_INVALID_VIEW)
                    {
                        return String.Empty;
                    }

                    Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XPAR_ReadXML(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));
                    String msg = String.Format("Error reading xml from QuantumX device {0} for view {1}.{2}{3})", Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), view, Environment.NewLine, FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                    // Only an unknown UUID, meaning the native layer no longer knows the
                    // connection, becomes DeviceNotConnectedException. Every other failure becomes
                    // FrameworkDllException with the result-code description appended.
                    if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                    {
                        throw new DeviceNotConnectedException(msg);
                    }

   
                    throw new FrameworkDllException(msg);
                }

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XPAR_ReadXML(...) successful.");
                }

                // Only the first dataLength bytes are decoded; the rest of the 2,000,000-byte
                // buffer may still hold bytes from an earlier, longer read.
                String xml = Encoding.UTF8.GetString(xmlDataBuffer, 0, (Int32)(UInt32)dataLength);

                return xml;
            }
        }

        /// <summary>
        /// Reads xsd data for the requested view from device (devUuid)
        /// </summary>
        /// <param name="devUuid">Unique id for QuantumX device</param>
        /// <param name="view">requested xsd view</param>
        /// <returns>xsd data</returns>
        internal static String ReadXsdView(UInt64 devUuid, XmlViewType view)
        {
            // Uses the same buffer and the same empty-string rule for ERROR_INVALID_VIEW as
            // ReadXmlView, but logs nothing, and an unknown UUID ends as FrameworkDllException.
            // dataLength is passed by reference, starting at zero.
            lock (SyncLock)
            {
                Byte[] xmlDataBuffer = _xmlViewDataBuffers[devUuid];
                UIntPtr dataLength = UIntPtr.Zero;

                Int32 result = SELDAVIK_XPAR_ReadXSD(devUuid, (uint)view, xmlDataBuffer, ref dataLength, (UIntPtr)xmlDataBuffer.Length);

                if (result == SUCCESS)
                {
                    return Encoding.UTF8.GetString(xmlDataBuffer, 0, (Int32)(UInt32)dataLength);
                }

                if (result == ERROR_INVALID_VIEW)
                {
                    return String.Empty;
                }

                throw new FrameworkDllException(String.Format("Error reading xsd from QuantumX device {0} for view {1}.{2}{3}", Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), view, Environment.NewLine, FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
            }
        }
        
        /// <summary>
        /// Reads only the part of a view selected by xPath into the shared view buffer, with
        /// currentChoicesOnly set to 1. Empty-string and exception handling follow ReadXmlView.
        /// </summary>
        internal static String ReadXmlSection(UInt64 devUuid, XmlViewType view, String xPath)
        {
            lock (SyncLock)
            {
                Byte[] xmlDataBuffer = _xmlViewDataBuffers[devUuid];
                UIntPtr dataLength = UIntPtr.Zero;
                Int32 result = SELDAVIK_XPAR_ReadXMLSect(devUuid, (UInt32)view, 1, xPath, xmlDataBuffer, out dataLength, (UIntPtr)xmlDataBuffer.Length);

                if (result != SUCCESS)
                {
                    if (result == ERROR_INVALID_VIEW)
                    {
                        return String.Empty;
                    }

                    Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XPAR_ReadXMLSect(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                    String msg = String.Format("Error reading xml from QuantumX device {0} for view {1}{2}{3}", Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), view, Environment.NewLine, FrameworkDllWrapperResultManager.GetResultCodeDescription(result));
                    if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                    {
                        throw new DeviceNotConnectedException(msg);
                    }
                    else
                    {
                        throw new FrameworkDllException(msg);
                    }
                }

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XPAR_ReadXMLSect(...) successful.");
                }

                return Encoding.UTF8.GetString(xmlDataBuffer, 0, (Int32)(UInt32)dataLength);
            }
        }

        /// <summary>
        /// Write xml data for the given view to the module
        /// </summary>
        /// <param name="devUuid">Unique id for QuantumX device</param>
        /// <param name="view">xml view</param>
        /// <param name="xmlContent">xml data to write to module</param>
        /// <returns>empty list for no problems, otherwise list of problems</returns>
        internal static List<ParametrizationProblem> WriteXmlView(UInt64 devUuid, XmlViewType view, String xmlContent)
        {
            lock (SyncLock)
            {
                // The whole XML string is encoded to UTF-8, and its byte count, not its character
                // count, is sent as the size. For example "<a>ä</a>" is 8 characters but 9 bytes.
                Byte[] xmlDataBuffer = Encoding.UTF8.GetBytes(xmlContent);

                Int32 result = SELDAVIK_XPAR_WriteXML(devUuid, (UInt32)view, xmlDataBuffer, (UIntPtr)xmlDataBuffer.Length);

                // Any non-zero code is logged, negative codes as errors and positive codes as
                // warnings. A timeout, an unknown UUID or an invalid view then throws. Any other
                // code, including positive warnings such as WARNING_CHANGED_WIRING, returns the
                // problems reported by the library instead.
                if (result != SUCCESS)
                {
                    if (result < 0)
                    {
                        Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XPAR_WriteXML(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));
                    }
                    else
                    {
                        Logger.Warn(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XPAR_WriteXML(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));
                    }

                    if (result == ERROR_TIMEOUT)
                    {
                        throw new FrameworkDllException(String.Format("Error writing xml to QuantumX device {0} for view '{1}'. A timeout has occurred.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), view, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
                    if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                    {
                        throw new DeviceNotConnectedException(String.Format("Error writing xml to QuantumX device {0} for view '{1}'. Device not connected anymore.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), view, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
                    if (result == ERROR_INVALID_VIEW)
                    {
                        throw new FrameworkDllException(String.Format("Error writing xml to QuantumX device {0} for view '{1}'. Invalid view for the assignment.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), view, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
              
                    // Reads the library's last parametrization messages and converts them; this
                    // read can itself throw FrameworkDllException if it fails.
                    return GetLastXmlProblems(devUuid);
                }

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XPAR_WriteXML(...) successful.");
                }

                // A new empty list tells the caller the write succeeded without problems.
                return new List<ParametrizationProblem>();
            }
        }

        /// <summary>
        /// Writes XML for the part of a view addressed by xPath. Result handling matches
        /// WriteXmlView: the log level is chosen by result &gt; 0 rather than result &lt; 0, which
        /// splits non-zero codes the same way.
        /// </summary>
        internal static List<ParametrizationProblem> WriteXmlSection(UInt64 devUuid, XmlViewType view, String xPath, String xmlContent)
        {
            lock (SyncLock)
            {
                Byte[] xmlDataBuffer = Encoding.UTF8.GetBytes(xmlContent);

                Int32 result = SELDAVIK_XPAR_WriteXMLSect(devUuid, (UInt32)view, xPath, xmlDataBuffer, (UIntPtr)xmlDataBuffer.LongLength);

                if (result != SUCCESS)
                {
                    if (result > 0)
                    {
                        Logger.Warn(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XPAR_WriteXMLSect(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));
                    }
                    else
                    {
                        Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XPAR_WriteXMLSect(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));
                    }

                    if (result == ERROR_TIMEOUT)
                    {
                        throw new FrameworkDllException(String.Format("Error writing xml section to QuantumX device {0} for view '{1}'. A timeout has occurred.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), view, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
                    if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                    {
                        throw new DeviceNotConnectedException(String.Format("Error writing xml section to QuantumX device {0} for view '{1}'. Device not connected anymore.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), view, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
                    if (result == ERROR_INVALID_VIEW)
                    {
                        throw new FrameworkDllException(String.Format("Error writing xml section to QuantumX device {0} for view '{1}'. Invalid view for the assignment.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), view, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
                   
                    return GetLastXmlProblems(devUuid);
                }

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XPAR_WriteXMLSect(...) successful.");
                }

                return new List<ParametrizationProblem>();
            }
        }

        /// <summary>
        /// Reads the device's signal list into its 160,000-byte signal-list buffer and returns it
        /// decoded as UTF-8.
        /// </summary>
        internal static String ReadSignalList(UInt64 devUuid)
        {
            lock (SyncLock)
            {
                Byte[] xmlDataBuffer = _xmlSignalListDataBuffers[devUuid];
                UIntPtr dataLength = UIntPtr.Zero;

                Int32 result = SELDAVIK_XDAQ_GetSignalListString(devUuid, xmlDataBuffer, out dataLength, (UIntPtr)xmlDataBuffer.Length);

                if (result != SUCCESS)
                {
                    // Unlike the view reads, this message carries the native error text from
                    // GetErrorTxt as well as the code.
                    String msg = String.Format("SELDAVIK_XDAQ_GetSignalListString(...) failed.{0}UUID: {1}{0}ErrorCode: {2}{0}ErrorText:{3}", 
                        Environment.NewLine, Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), result, GetErrorTxt(devUuid, result));
                    Logger.Error(BuildLogContextByUUid(devUuid), msg);
                    if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                    {
                        throw new DeviceNotConnectedException(msg);
                    }
                    else
                    {
                        throw new FrameworkDllException(msg);
                    }
                }

                if (Logger.IsTraceEnabled)
                {
                    Logger.Trace(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XDAQ_GetSignalListString(...) successful.");
                }

                // After a successful call the reported length is checked against the buffer. For
                // example, a reported 170,000 bytes exceeds the 160,000-byte buffer and throws
                // instead of decoding past its end.
                if (dataLength.ToUInt32() > xmlDataBuffer.Length)
                {
                    string msg = String.Format("Error reading xml signal list for QuantumX device {0} (Xml buffer size {1} to small. {2} bytes required)", Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), xmlDataBuffer.Length, dataLength);
                    Logger.Error(BuildLogContextByUUid(devUuid), msg);
                    throw new FrameworkDllException(msg);
                }

                return Encoding.UTF8.GetString(xmlDataBuffer, 0, (Int32)(UInt32)dataLength);
            }
        }

        /// <summary>
        /// Reads one value for a connector and signal with scaleType 1 and writes it straight into
        /// electricalValue. It does not enter SyncLock and uses no shared buffer. The connector and
        /// signal numbers are cast to UInt32, so they must be non-negative to keep their value.
        /// </summary>
        internal static void ReadSingleElectricalValueForSignal(UInt64 devUuid, int connectorNr, int signalNr, ref double electricalValue)
        {
            Int32 result = SELDAVIK_XDAQ_GetAnalogMeasVal(devUuid, (UInt32)connectorNr, (UInt32)signalNr, 1, ref electricalValue);

            if (result != SUCCESS)
            {
                Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XDAQ_GetAnalogMeasVal(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                String errorText = GetErrorTxt(devUuid, result);
                String msg = String.Format("Error reading single electrical measurement value for QuantumX device {0}, connector number ={1}, signal number={2} (Error code {3}) - {4}", Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), connectorNr, signalNr, result, errorText);
                if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                {
                    throw new DeviceNotConnectedException(msg);
                }

                throw new FrameworkDllException(msg);
            }

            if (Logger.IsTraceEnabled)
            {
                Logger.Trace(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XDAQ_GetAnalogMeasVal(...) successful.");
            }
        }

        /// <summary>
        /// Fills the caller's array with current values of the enabled signals (enabledSignalsOnly
        /// = 1), using the array length as the maximum count. numValuesRead is the count the
        /// library reports; for a 64-element array the library is told it may write at most 64
        /// values. This method does not enter SyncLock.
        /// </summary>
        internal static void ReadSingleMeasurementValueForSignals(UInt64 devUuid, ref double[] singleMeasurementValuesBuffer, out Int32 numValuesRead)
        {
            UIntPtr maxSignals = (UIntPtr)(singleMeasurementValuesBuffer.LongLength);
            UIntPtr sigCount = new UIntPtr();
            Int32 result = SELDAVIK_XDAQ_GetAllMeasVals(devUuid, 1, out sigCount, singleMeasurementValuesBuffer, maxSignals);

            if (result != SUCCESS)
            {
                Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XDAQ_GetAllMeasVals(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                String errorText = GetErrorTxt(devUuid, result);
                String msg = String.Format("Error reading single measurement values for QuantumX device {0}, useEnabledSignalsOnly={1}, maxSignals={2} (Error code {3}) - {4}", Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), true, singleMeasurementValuesBuffer.Length, result, errorText);
                if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                {
                    throw new DeviceNotConnectedException(msg);
                }

                throw new FrameworkDllException(msg);
            }

            if (Logger.IsTraceEnabled)
            {
                Logger.Trace(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XDAQ_GetAllMeasVals(...) successful.");
            }

            // Convert.ToInt32 throws OverflowException if the reported count exceeds
            // Int32.MaxValue.
            numValuesRead = Convert.ToInt32(sigCount.ToUInt32());
        }

        /// <summary>
        /// Maps a unit code to its name. PHYSUNIT_USERDEFINED yields an empty string without a
        /// native call, and a null pointer from the library also yields an empty string.
        /// </summary>
        internal static String ConvertUnit(Int32 unitCode)
        {
            lock (SyncLock)
            {
                return unitCode == PHYSUNIT_USERDEFINED ? String.Empty : ConvertToUtf8String(SELDAVIK_XUTIL_GetUnitNameFromCode((UInt32)unitCode));
            }
        }

        /// <summary>
        /// Maps a unit name to its code and reports success only for a positive code. A zero or
        /// negative result from the library returns false with that value still in unitCode.
        /// </summary>
        internal static Boolean ConvertUnit(String unitName, out Int32 unitCode)
        {
            lock (SyncLock)
            {
                if (String.IsNullOrWhiteSpace(unitName))
                {
                    unitCode = PHYSUNIT_NOT_FOUND;
                    return false;
                }

                // One extra byte is allocated for the terminating zero. The array starts zeroed,
                // so after "mV" (2 bytes) is encoded into the 3-byte buffer, the last byte is
                // already 0.
                Byte[] buffer = new Byte[Encoding.UTF8.GetByteCount(unitName) + 1];
                Encoding.UTF8.GetBytes(unitName, 0, unitName.Length, buffer, 0);

                // The name is copied into unmanaged memory so the native call gets a fixed
                // pointer; the finally block frees that memory even when the call throws.
                IntPtr unitUtf8 = Marshal.AllocCoTaskMem(buffer.Length);
                try
                {
                    Marshal.Copy(buffer, 0, unitUtf8, buffer.Length);
                    unitCode = SELDAVIK_XUTIL_GetUnitCodeFromName(unitUtf8);
                }
                finally
                {
                    Marshal.FreeCoTaskMem(unitUtf8);
                }

                return unitCode > 0;
            }
        }

        /// <summary>
        /// Sets the mode of one LED. ledNo and the LedBlinking value are cast to UInt32 and passed
        /// unchanged, and no lock or shared buffer is involved.
        /// </summary>
        internal static void SetLedMode(UInt64 devUuid, Int32 ledNo, LedBlinking ledMode)
        {
            Int32 result = SELDAVIK_XCTRL_SetLedMode(devUuid, (UInt32)ledNo, (UInt32)ledMode);

            if (result != SUCCESS)
            {
                Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XCTRL_SetLedMode(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                String errorText = GetErrorTxt(devUuid, result);
                String msg = String.Format("Error setting LED mode for QuantumX device {0}, led number {1}, led mode {2} (Error code {3}) - {4}", Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), ledNo, ledMode, result, errorText);
                if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                {
                    throw new DeviceNotConnectedException(msg);
                }

                throw new FrameworkDllException(msg);
            }

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XCTRL_SetLedMode(...) successful.");
            }
        }

        /// <summary>
        /// Asks the device to restart using the default reserved value 0 and useUdp false. An
        /// unknown UUID maps to DeviceNotConnectedException and any other failure to
        /// FrameworkDllException.
        /// </summary>
        internal static void RestartSystem(UInt64 devUuid)
        {
            Int32 result = SELDAVIK_XSYS_DoRestartSystem(devUuid);

            if (result != SUCCESS)
            {
                Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XSYS_DoRestartSystem(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                String errorText = GetErrorTxt(devUuid, result);
                String msg = String.Format("Error restarting QuantumX device {0} (Error code {1}) - {2}", Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), result, errorText);
                if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                {
                    throw new DeviceNotConnectedException(msg);
                }

                throw new FrameworkDllException(msg);
            }

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XSYS_DoRestartSystem(...) successful.");
            }
        }

        /// <summary>
        /// Runs a named control with string arguments and timestamp 0. parameters must not be null,
        /// because its LongLength is read for the argument count; an empty array sends zero
        /// arguments.
        /// </summary>
        internal static void ExecuteControl(UInt64 devUuid, String controlName, String[] parameters)
        {
            Int32 result = SELDAVIK_XCTRL_Execute(devUuid, controlName, 0, (UIntPtr)parameters.LongLength, parameters);

            if (result != SUCCESS)
            {
                Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XCTRL_Execute(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                String errorText = GetErrorTxt(devUuid, result);
                String msg = String.Format("Error executing control {0} on QuantumX device {1} (Error code {2}) - {3}", controlName, Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), result, errorText);
                if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                {
                    throw new DeviceNotConnectedException(msg);
                }

                throw new FrameworkDllException(msg);
            }

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XCTRL_Execute(...) successful.");
            }
        }

        /// <summary>
        /// Runs a named control whose arguments and reply are both XML. The reply goes into the
        /// device's 100,000-byte control buffer, which the two status reads share, so the lock must
        /// span the native call and the decode.
        /// </summary>
        internal static String ExecuteControlXml(UInt64 devUuid, String controlName, String xmlParameters)
        {
            lock (SyncLock)
            {
                Byte[] xmlDataBuffer = _xmlControlDataBuffers[devUuid];
                UIntPtr dataLength = UIntPtr.Zero;

                // Result of the function will be written into xmlDataBuffer

                Int32 result = SELDAVIK_XCTRL_ExecuteXMLPars(devUuid, controlName, 0, xmlParameters, xmlDataBuffer, out dataLength, (UIntPtr)xmlDataBuffer.Length);

                if (result != SUCCESS)
                {
                    Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XCTRL_ExecuteXMLPars(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                    String errorText = GetErrorTxt(devUuid, result);
                    String msg = String.Format("Error executing read control {0} on QuantumX device {1} (Error code {2}) - {3}", controlName, Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), result, errorText);
                    if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                    {
                        throw new DeviceNotConnectedException(msg);
                    }

                    throw new FrameworkDllException(msg);
                }

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XCTRL_ExecuteXMLPars(...) successful.");
                }

                // Same post-success length check as ReadSignalList, this time against the
                // 100,000-byte control buffer.
                if (dataLength.ToUInt32() > xmlDataBuffer.Length)
                {
                    string msg = String.Format("Error executing read control {0} on QuantumX device {1} (Xml buffer size {2} to small. {3} bytes required)", controlName, Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), xmlDataBuffer.Length, dataLength);
                    Logger.Error(BuildLogContextByUUid(devUuid), msg);
                    throw new FrameworkDllException(msg);
                }

                return Encoding.UTF8.GetString(xmlDataBuffer, 0, (Int32)(UInt32)dataLength);
            }
        }

        /// <summary>
        /// Reads the module status XML. If the loaded DLL lacks
        /// SELDAVIK_XSTAT_GetModuleStatusString, the EntryPointNotFoundException is logged and
        /// ReadDeviceStatusXmlOld builds the status through the GETVALUES control instead. Other
        /// exceptions, including the mapped native failures, pass to the caller.
        /// </summary>
        internal static String ReadDeviceStatusXml(UInt64 devUuid)
        {
            try
            {
                // The lock sits inside the try, so it is released before the fallback runs;
                // ExecuteControlXml then takes the lock again itself.
                lock (SyncLock)
                {
                    Byte[] xmlDataBuffer = _xmlControlDataBuffers[devUuid];
                    UIntPtr dataLength = UIntPtr.Zero;

                    // Result of the function will be written into xmlDataBuffer
                    int result = SELDAVIK_XSTAT_GetModuleStatusString(devUuid, xmlDataBuffer, out dataLength, (UIntPtr)xmlDataBuffer.Length);
                    if (result != SUCCESS)
                    {
                        Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XSTAT_GetModuleStatusString(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                        String errorText = GetErrorTxt(devUuid, result);
                        String msg = String.Format("Error reading status XML from QuantumX device {0} (Error code {1}) - {2}", Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), result, errorText);
                        if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                        {
                            throw new DeviceNotConnectedException(msg);
                        }

                        throw new FrameworkDllException(msg);
                    }

                    if (Logger.IsTraceEnabled)
                    {
                        Logger.Trace(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XSTAT_GetModuleStatusString(...) successful.");
                    }

                    // Decoding happens inside the lock, before another status or control call can
                    // reuse the control buffer.
                    return Encoding.UTF8.GetString(xmlDataBuffer, 0, (Int32)(UInt32)dataLength);
                }
            }
            catch (EntryPointNotFoundException epnfex)
            {
                Logger.Error(BuildLogContextByUUid(devUuid), epnfex, epnfex.Message);
            }

            // try using old implementation to retrieve status information
            return FrameworkDllWrapper.ReadDeviceStatusXmlOld(devUuid);
        }

        /// <summary>
        /// Follows the same pattern as ReadDeviceStatusXml but has no fallback: a missing entry
        /// point is logged and then reported as FrameworkDllException.
        /// </summary>
        internal static String ReadDeviceErrorStatusXml(UInt64 devUuid)
        {
            try
            {
                lock (SyncLock)
                {
                    Byte[] xmlDataBuffer = _xmlControlDataBuffers[devUuid];
                    UIntPtr dataLength = UIntPtr.Zero;

                    // Result of the function will be written into xmlDataBuffer
                    int result = SELDAVIK_XSTAT_GetErrorStatusString(devUuid, xmlDataBuffer, out dataLength, (UIntPtr)xmlDataBuffer.Length);

                    if (result != SUCCESS)
                    {
                        Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XSTAT_GetErrorStatusString(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                        String errorText = GetErrorTxt(devUuid, result);
                        String msg = String.Format("Error reading error status XML from QuantumX device {0} (Error code {1}) - {2}", Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), result, errorText);
                        if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                        {
                            throw new DeviceNotConnectedException(msg);
                        }

                        throw new FrameworkDllException(msg);
                    }

                    if (Logger.IsDebugEnabled)
                    {
                        Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XSTAT_GetErrorStatusString(...) successful.");
                    }

                    return Encoding.UTF8.GetString(xmlDataBuffer, 0, (Int32)(UInt32)dataLength);
                }
            }
            catch (EntryPointNotFoundException epnfex)
            {
                Logger.Error(BuildLogContextByUUid(devUuid), epnfex, epnfex.Message);
            }

            // Reached only after a missing entry point, because every other path returns or throws
            // inside the try.
            throw new FrameworkDllException("Error reading error status XML from QuantumX device " + Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid) + " - Could not find the function to retrieve the XML data (SELDAVIK_QX_Framework.DLL too old).");
        }

        /// <summary>
        /// Activates all default settings on the device without SyncLock. Any failure other than an
        /// unknown UUID, timeouts included, returns the library's problem list instead of throwing.
        /// </summary>
        internal static List<ParametrizationProblem> LoadFactoryDefaults(UInt64 devUuid)
        {
            Int32 result = SELDAVIK_XPAR_ActivateAllDefaultSettings(devUuid);

            if (result != SUCCESS)
            {
                String msg = "FrameworkDllWrapper.SELDAVIK_XPAR_ActivateAllDefaultSettings(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result);
                Logger.Error(BuildLogContextByUUid(devUuid), msg);
                if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                {
                    throw new DeviceNotConnectedException(msg);
                }

                // The problem list is read from the library even though the call failed, and that
                // read can itself throw.
                return FrameworkDllWrapper.GetLastXmlProblems(devUuid);
            }

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XPAR_ActivateAllDefaultSettings(...) successful.");
            }

            return new List<ParametrizationProblem>();
        }

        /// <summary>
        /// Writes binary TEDS data to a connector, passing tid, data and size as given. A timeout
        /// or unknown UUID throws, and any other failure returns the problem list.
        /// </summary>
        internal static List<ParametrizationProblem> WriteTedsBinary(ulong devUuid, int connectorPosition, StringBuilder tid, [In] byte[] data, UIntPtr size)
        {
            lock (SyncLock)
            {
                int result = SELDAVIK_XPAR_WriteTedsBinary(devUuid, (uint)connectorPosition, tid, data, size);

                if (result != SUCCESS)
                {
                    Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XPAR_WriteTedsBinary(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                    if (result == ERROR_TIMEOUT)
                    {
                        throw new FrameworkDllException(String.Format("Error writing TEDS of QuantumX device {0} connector {1}. A timeout has occurred.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), connectorPosition, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
                    if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                    {
                        throw new Common.Exceptions.DeviceNotConnectedException(String.Format("Error writing TEDS of QuantumX device {0} connector {1}. Device not connected anymore.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), connectorPosition, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
                    return GetLastXmlProblems(devUuid);
                }

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XPAR_WriteTedsBinary(...) successful.");
                }

                return new List<ParametrizationProblem>();
            }
        }

        /// <summary>
        /// Reads binary TEDS data into the caller's array. maxLen is passed as given, and dataLen
        /// is passed by reference so the library can update it. Error handling matches
        /// WriteTedsBinary.
        /// </summary>
        internal static List<ParametrizationProblem> ReadTedsBinaryDataBlock(ulong devUuid, int connectorPosition, StringBuilder tid, [In][Out] byte[] data, ref UIntPtr dataLen, UIntPtr maxLen)
        {
            lock (SyncLock)
            {
                int result = SELDAVIK_XPAR_ReadTedsBinary(devUuid, (uint)connectorPosition, tid, data, ref dataLen, maxLen);

                if (result != SUCCESS)
                {
                    Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XPAR_ReadTedsBinary(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                    if (result == ERROR_TIMEOUT)
                    {
                        throw new FrameworkDllException(String.Format("Error reading TEDS of QuantumX device {0} connector {1}. A timeout has occurred.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), connectorPosition, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
                    if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                    {
                        throw new Common.Exceptions.DeviceNotConnectedException(String.Format("Error reading TEDS of QuantumX device {0} connector {1}. Device not connected anymore.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), connectorPosition, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
                   
                    return GetLastXmlProblems(devUuid);
                }

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XPAR_ReadTedsBinary(...) successful.");
                }

                return new List<ParametrizationProblem>();
            }
        }

        /// <summary>
        /// Triggers TEDS activation on a connector with timestamp 0; failures are handled as in the
        /// other TEDS calls.
        /// </summary>
        internal static List<ParametrizationProblem> ActivateTeds(ulong devUuid, int connectorPosition)
        {
            lock (SyncLock)
            {
                int result = SELDAVIK_XCTRL_ActivateTeds(devUuid, (uint)connectorPosition, 0);

                if (result != SUCCESS)
                {
                    Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XCTRL_ActivateTeds(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                    if (result == ERROR_TIMEOUT)
                    {
                        throw new FrameworkDllException(String.Format("Error activating TEDS of QuantumX device {0} connector {1}. A timeout has occurred.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), connectorPosition, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }
                    if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                    {
                        throw new Common.Exceptions.DeviceNotConnectedException(String.Format("Error activating TEDS of QuantumX device {0} connector {1}. Device not connected anymore.{2}{3}",
                                                                      Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), connectorPosition, Environment.NewLine,
                                                                      FrameworkDllWrapperResultManager.GetResultCodeDescription(result)));
                    }

                    return GetLastXmlProblems(devUuid);
                }

                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug(BuildLogContextByUUid(devUuid), "FrameworkDllWrapper.SELDAVIK_XCTRL_ActivateTeds(...) successful.");
                }

                return new List<ParametrizationProblem>();
            }
        }

        /// <summary>
        /// Fetches fileName from srcPath on the device to dstPath. Besides the usual mapping,
        /// ERR_MTHD_SYS_FILENOTFOUND becomes System.IO.FileNotFoundException so callers can treat a
        /// missing file separately.
        /// </summary>
        internal static void ReadFile(UInt64 devUuid, string fileName, string srcPath, string dstPath)
        {
            lock (SyncLock)
            {
                int result = SELDAVIK_XSYS_ReadFile(devUuid, fileName, srcPath, dstPath);

                if (result != SUCCESS)
                {
                    Logger.Error(BuildLogContextByUUid(devUuid), () => "FrameworkDllWrapper.SELDAVIK_XSYS_ReadFile(...) failed." + Environment.NewLine + FrameworkDllWrapperResultManager.GetResultCodeDescription(result));

                    String errorText = GetErrorTxt(devUuid, result);
                    String msg = String.Format("Error reading file '{0}' from QuantumX device {1} (Error code {2}) - {3}", fileName, Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid), result, errorText);
                    if (result == ERR_CON_CONHNDLR_UUIDUNKNOWN)
                    {
                        throw new DeviceNotConnectedException(msg);
                    }
                    else if (result == ERR_MTHD_SYS_FILENOTFOUND)
                    {
                        throw new FileNotFoundException(msg);
                    }

                    throw new FrameworkDllException(msg);
                }
            }
        }

        /// <summary>
        /// Builds the text for a native result code. SUCCESS gives an empty string.
        /// ERR_SRV_MTHDOUT_TOOMUCH reads the server's last error data instead of a fixed message.
        /// Any other code is looked up with SELDAVIK_XUTIL_GetText when devUuid is 0, and with
        /// SELDAVIK_XUTIL_GetTextFromModule otherwise.
        /// </summary>
        private static String GetErrorTxt(UInt64 devUuid, Int32 errorNo)
        {
            String text = String.Empty;
            if (errorNo != ERR_SRV_MTHDOUT_TOOMUCH)
            {
                if (errorNo != SUCCESS)
                {
                    // PtrToStringAnsi reads the native text up to its terminating zero byte.
                    text = Marshal.PtrToStringAnsi(devUuid == 0 ? SELDAVIK_XUTIL_GetText(errorNo) : SELDAVIK_XUTIL_GetTextFromModule(devUuid, errorNo));
                }
            }
            else
            {
                // In the server-error case the text comes from a native buffer. The per-UUID
                // function is tried first; if it is missing from the DLL or leaves a null pointer,
                // the global function is used.
                IntPtr retData = IntPtr.Zero;
                UIntPtr retDataLen = UIntPtr.Zero;

                try
                {
                    Int32 result = SELDAVIK_XCOM_GetSyncReqrSrvLastErrDatByUuid(devUuid, out retData, out retDataLen);
                    if (result != SUCCESS)
                    {
                       String whatHappend = Marshal.PtrToStringAnsi(SELDAVIK_XUTIL_GetTextFromModule(devUuid, result));
                       whatHappend = String.Format("GetLastErrorTxt() - Internal error getting the last error text: #{0} {1} ({2:X12})", result, whatHappend, devUuid);
                    }
                }
                catch (System.EntryPointNotFoundException)
                {
                    retData = IntPtr.Zero;
                }

                // compatibility to older dll without extra function to get buffer after last server sync call success. We use the old dll call. The buffer is the same in this case
                if (retData == IntPtr.Zero)
                {
                    SELDAVIK_XCOM_GetSyncReqrSrvLastErrDat(out retData, out retDataLen);
                }

                // The text is read with the reported length rather than up to a zero byte. When
                // the pointer or length is empty, a generic message with the code is returned,
                // e.g. "Unknown error #-1000201", a line break and the hint to see the log.
                if (retData != IntPtr.Zero && !retDataLen.Equals(UIntPtr.Zero))
                {
                    text = Marshal.PtrToStringAnsi(retData, (Int32)(UInt32)retDataLen);
                }
                else
                {
                    // something really went wrong, e.g. the last transaction was not done by this thread and therefore no internal buffer is set.
                    text =  String.Format("Unknown error #{0}{1}(unable to read last error message, see log)", errorNo, Environment.NewLine);
                }
            }

            return text;
        }

        /// <summary>
        /// Reads the library's last parametrization messages and converts them with
        /// ProblemListConverter. The per-UUID function is tried first, and the global function is
        /// used if it is missing or yields a null pointer. A non-success result from either throws
        /// FrameworkDllException with the text from GetErrorTxt.
        /// </summary>
        private static List<ParametrizationProblem> GetLastXmlProblems(UInt64 uuid)
        {
            IntPtr retData = IntPtr.Zero;
            UIntPtr retDataLen = UIntPtr.Zero;

            try
            {
                Int32 result = SELDAVIK_XPAR_GetLastErrMsgByUuid(uuid, out retData, out retDataLen);
                if (result != SUCCESS)
                {
                    // Passing 0 as UUID uses the module-independent error text for the code.
                    String whatHappend = GetErrorTxt(0, result);
                    throw new FrameworkDllException(String.Format("Error reading last XML problems (Error code {0}) - {1}", result, whatHappend));
                }
            }
            catch (System.EntryPointNotFoundException)
            {
                retData = IntPtr.Zero;
            }

            // compatibility to older dll without extra function to get buffer after last server sync call success. We use the old dll call. The buffer is the same in this case
            if (retData == IntPtr.Zero)
            {
                Int32 result = SELDAVIK_XPAR_GetLastErrMsg(out retData, out retDataLen);
                if (result != SUCCESS)
                {
                    String whatHappend = GetErrorTxt(0, result);
                    throw new FrameworkDllException(String.Format("Error reading last xml problems (Error code {0}) - {1}", result, whatHappend));
                }
            }

            String lastProblems = String.Empty;

            // With a zero length the converter receives an empty string.
            if (!retDataLen.Equals(UIntPtr.Zero))
            {
                lastProblems = Marshal.PtrToStringAnsi(retData, (Int32)(UInt32)retDataLen);
            }

            return ProblemListConverter.ToProblemList(lastProblems);
        }

        /// <summary>
        /// Decodes a zero-terminated native string as UTF-8. It scans byte by byte for the
        /// terminator, copies that many bytes and decodes them. A null pointer or an immediate
        /// terminator gives an empty string; for a pointer to the bytes 'm', 'V', 0 the scan stops
        /// at len 2.
        /// </summary>
        private static String ConvertToUtf8String(IntPtr ptr)
        {
            if (ptr == IntPtr.Zero)
            {
                return String.Empty;
            }

            // Find end of text
            int len = 0;
            while (Marshal.ReadByte(ptr, len) != 0) len++;

            if (len > 0)
            {
                byte[] buffer = new byte[len]; 
                Marshal.Copy(ptr, buffer, 0, len);
                return Encoding.UTF8.GetString(buffer);
            }

            return String.Empty;
        }

        /// <summary>
        /// Fallback status read through the GETVALUES control, using the two selector arguments.
        /// </summary>
        private static String ReadDeviceStatusXmlOld(UInt64 uuid)
        {
            String parameters = ControlXmlConverter.ToXmlParameters(ModuleStatusSelectorParameters.ToArray());
            String xmlStatus = ExecuteControlXml(uuid, "GETVALUES", parameters);

            // remove second xml header for return xml file
            Int32 idxSecondXmlHeader = xmlStatus.IndexOf("<?xml", "<?xml".Length, StringComparison.OrdinalIgnoreCase);
            // The reply can contain a second XML declaration. The search starts at index 5, the
            // length of "<?xml", so a declaration at the very start is skipped, and a later one is
            // cut out from its "<?xml" to the next ">". For "<?xml v?><r><?xml w?><s/></r>" the
            // second declaration starts at index 12 and ends at index 20, giving "<?xml
            // v?><r><s/></r>".
            if (idxSecondXmlHeader > -1)
            {
                xmlStatus = xmlStatus.Substring(0, idxSecondXmlHeader) + xmlStatus.Substring(xmlStatus.IndexOf(">", idxSecondXmlHeader, StringComparison.OrdinalIgnoreCase) + 1);
            }

            return xmlStatus;
        }

        /// <summary>
        /// Creates a per-device log context whose category is the base category, a dot and the UUID
        /// as formatted by UuidConverter.
        /// </summary>
        private static LogContext BuildLogContextByUUid(UInt64 devUuid)
        {
            return new LogContext(LogContext.Category + "." + Seldavik.Api.QuantumX.Utils.UuidConverter.ToString(devUuid));
        }
    }
}
