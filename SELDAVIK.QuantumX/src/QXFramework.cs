/*
 * Declares managed entry points into SELDAVIK_QX_Framework.dll, along with the enums, constants
 * and fixed-layout structs that its calls exchange, so callers pass raw byte buffers, UInt64
 * device ids and lengths straight through P/Invoke. Most imports return an int that can be cast to
 * eError. LastResult holds one such code in a single static field shared by every caller and
 * thread. ComposeSignalReference turns an eSignalRef kind and zero-based indexes into a one-based
 * reference string, and two overloads map connector enums onto it. The status and signal structs
 * use Pack = 1 and fixed array sizes from the Defines region, so those constants fix their
 * marshaled byte sizes.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents;

namespace SELDAVIK.QuantumX
{
    /// <summary>
    /// The container class for all functions of the QuantumX Framework
    /// </summary>
    internal static class QXFramework
    {
        #region Members

        /// <summary>
        /// Starts as ERR_SUCCESS and changes only through the LastResult setter. Nothing in this
        /// class stores an import's return value here, so it holds whatever code a caller last
        /// assigned. Being static with no lock, one value is shared across all devices and threads,
        /// and the last write wins.
        /// </summary>
        private static eError mLastResult = eError.ERR_SUCCESS;

        #endregion

        /// <summary>
        /// Each import loads SELDAVIK_QX_Framework.dll by name on its first call, so a DLL or entry
        /// point that cannot be found surfaces then as DllNotFoundException or
        /// EntryPointNotFoundException. No CallingConvention is given, so the platform default
        /// applies to every import.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern void SELDAVIK_XCOM_DisableSELDAVIKDevice();
        /// <summary>
        /// Buffer pattern used by this import and the other Data, DataLen and MaxSize imports: the
        /// caller allocates the byte array and passes its capacity as MaxSize. DataLen is by ref,
        /// so the native side can write a length back. A byte array is blittable, so the marshaler
        /// pins it and native code writes into it in place. UIntPtr matches size_t, 4 bytes in a
        /// 32-bit process and 8 in a 64-bit one, so build it as new UIntPtr((uint)buffer.Length).
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCOM_GetNetAdapter([In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxSize);
        /// <summary>
        /// NetworkAdapterIndex is a plain uint passed by value ahead of the buffer triple. The
        /// buffer follows the same capacity and by-ref length pattern as
        /// SELDAVIK_XCOM_GetNetAdapter.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCOM_DoNetScan(uint NetworkAdapterIndex, [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxSize);
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCOM_ReadNetSetting(UInt64 Uuid, [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxSize);
        /// <summary>
        /// Only [In] is set, so Data travels one way and nothing is copied back. DataLen is passed
        /// by value: the caller states how many bytes of the array count, which may be fewer than
        /// the array's length.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCOM_WriteNetSetting(UInt64 Uuid, [In] Byte[] Data, UIntPtr DataLen);
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCOM_ReadNetSettings(UInt64 Uuid, [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxSize);
        /// <summary>
        /// Each C# bool marshals by default as a 4-byte Win32 BOOL, 1 for true and 0 for false. So
        /// cold and useUDP each take 4 bytes in the native call.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XSYS_DoRestartSystem(UInt64 Uuid, bool cold, bool useUDP);
        /// <summary>
        /// IpAdr is marshaled as a temporary ANSI char* copy that lives only for the call. pDevUUID
        /// is by ref, so the native side receives the address of the caller's UInt64 and can fill
        /// in a 64-bit id. That is the same type the other imports take as their first device
        /// argument.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XCOM_ConnectToTcpIpDev(string IpAdr, UInt16 Port, ref UInt64 pDevUUID);
        /// <summary>
        /// This call returns void, so it yields no result code for LastResult;
        /// SELDAVIK_XCOM_Disconnect below returns one.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern void SELDAVIK_XCOM_DisconnectFromTcpIpDev(string IpAdr, UInt16 Port);
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XCOM_Disconnect(UInt64 uuid);
        /// <summary>
        /// View is a UInt32 taken by value. eViewType names the view numbers 0 to 10 and 20, which
        /// cast to this parameter. The buffer arguments follow the SELDAVIK_XCOM_GetNetAdapter
        /// pattern, with MaxLen as the capacity.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XPAR_ReadXSD(UInt64 DevUUID, UInt32 View, [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);
        /// <summary>
        /// XPath goes in as an ANSI string. Data is [In], with Size passed separately, because a
        /// byte array carries no terminator the native side could look for.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XPAR_WriteXMLSect(UInt64 DevUUID, UInt32 View, string XPath, [In] Byte[] Data, UIntPtr Size);
        /// <summary>
        /// Same one-way data and size pair as SELDAVIK_XPAR_WriteXMLSect, with no XPath argument.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XPAR_WriteXML(UInt64 DevUUID, UInt32 View, [In] Byte[] Data, UIntPtr Size);
        /// <summary>
        /// CurrentChoicesOnly is a UInt32, not a bool, so the exact 32-bit value given is passed
        /// through with no BOOL conversion.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XPAR_ReadXMLSect(UInt64 DevUUID, UInt32 View, UInt32 CurrentChoicesOnly, string XPath, [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XPAR_ReadXML(UInt64 DevUUID, UInt32 View, UInt32 CurrentChoicesOnly, [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);
        /// <summary>
        /// A StringBuilder passed by value is marshaled in and out as a character buffer sized by
        /// its Capacity. Set the capacity before the call to the longest TID text expected. Native
        /// text is copied back up to the first null.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XPAR_ReadTedsBinary(UInt64 DevUUID, UInt32 ConnectorNr, StringBuilder TID, [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);
        /// <summary>
        /// TID is again a StringBuilder, so its current text is copied in as an ANSI buffer of
        /// Capacity characters, and any native change is copied back. Data is one-way, with Size as
        /// its byte count.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XPAR_WriteTedsBinary(UInt64 DevUUID, UInt32 ConnectorNr, StringBuilder TID, [In] byte[] Data, UIntPtr Size);
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCTRL_ActivateTeds(UInt64 DevUUID, uint ConnectorNr, UInt64 Timestamp);
        /// <summary>
        /// This import names no CharSet, and DllImport defaults to CharSet.Ansi. So pXpath is still
        /// sent as an ANSI char*, the same as the XPath strings of the imports that name
        /// CharSet.Ansi.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XPAR_ActivateDefaultSetting(UInt64 DevUUID, UInt32 View, string pXpath);
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XPAR_ActivateAllDefaultSettings(UInt64 UUID);
        /// <summary>
        /// Returns a raw pointer rather than a string, so the marshaler neither copies nor frees
        /// the native text. Read it with Marshal.PtrToStringAnsi; nothing in this class frees the
        /// memory.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr SELDAVIK_XUTIL_GetDllVersion();
        /// <summary>
        /// ErrorNumber is a plain int, so an eError value goes in after an (int) cast. The returned
        /// pointer is read the same way as the one from SELDAVIK_XUTIL_GetDllVersion. A zero
        /// pointer makes Marshal.PtrToStringAnsi return null.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr SELDAVIK_XUTIL_GetText(int ErrorNumber);
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern IntPtr SELDAVIK_XUTIL_GetTextFromModule(UInt64 Uuid, int ErrorNumber);
        /// <summary>
        /// Both results come back through out parameters: ppData receives a native address and Size
        /// a length, and no managed buffer is allocated. Copy the bytes with Marshal.Copy into an
        /// array of Size bytes; nothing here frees the native block.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XPAR_GetLastErrMsg(out IntPtr ppData, out UIntPtr Size);
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XPAR_GetLastErrMsgByUuid(UInt64 uuid, out IntPtr ppData, out UIntPtr Size);
        /// <summary>
        /// This uses the same out pointer and length pattern as SELDAVIK_XPAR_GetLastErrMsg.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCOM_GetSyncReqrSrvLastErrDat(out IntPtr ppData, out UIntPtr pLen);
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCOM_GetSyncReqrSrvLastErrDatByUuid(UInt64 uuid, out IntPtr ppData, out UIntPtr pLen);
        /// <summary>
        /// Deprecated for MXFS/SI, use SELDAVIK_XSTAT_GetErrorStatusEx() instead.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        [Obsolete("Deprecated for MXFS/SI, use SELDAVIK_XSTAT_GetErrorStatusEx() instead.")]
        public static extern int SELDAVIK_XSTAT_GetErrorStatus(UInt64 UUID, ref stErrorList ErrList);
        /// <summary>
        /// ErrList is a bare pointer, so the marshaler does no copying around the call. The caller
        /// allocates an unmanaged block, calls this, reads the block back with
        /// Marshal.PtrToStructure and frees it. For the stErrorListEx layout below, Marshal.SizeOf
        /// gives 81,404 bytes.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XSTAT_GetErrorStatusEx(UInt64 UUID, IntPtr ErrList);
        /// <summary>
        /// Deprecated for MXFS/SI, use SELDAVIK_XSTAT_GetModuleStatusEx() instead.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        [Obsolete("Deprecated for MXFS/SI, use SELDAVIK_XSTAT_GetModuleStatusEx() instead.")]
        public static extern int SELDAVIK_XSTAT_GetModuleStatus(UInt64 UUID, ref stModStatList ModStatList);
        /// <summary>
        /// This uses the same raw-pointer contract as SELDAVIK_XSTAT_GetErrorStatusEx; the caller
        /// owns the block.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XSTAT_GetModuleStatusEx(UInt64 UUID, IntPtr ModStatList);
        /// <summary>
        /// Unlike most XSTAT imports, this one takes no device id, only the shared buffer, length
        /// and capacity triple.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XSTAT_GetTopologyString([In, Out] Byte[] Data, ref UIntPtr DatLen, UIntPtr MaxSize);
        /// <summary>
        /// The array is caller-allocated and written in place. pModuleCount is by ref so a count
        /// can come back. MaxModuleCount, like the other size_t counts, is a UIntPtr whose width
        /// follows the process.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XSTAT_GetConnectedModules(ulong UUID, [In, Out]stConModulInfo[] pRxData, ref UIntPtr pModuleCount, UIntPtr MaxModuleCount);
        /// <summary>
        /// Returns void, so no result code is available. On Windows, CharSet.Ansi converts WorkDir
        /// to the system ANSI code page, so path characters outside that code page do not reach the
        /// DLL unchanged.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern void SELDAVIK_XUTIL_SetWorkDir(string WorkDir);
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_Init();
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern void SELDAVIK_Unload();
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XPAR_GetParViewsString(ulong UUID, [In, Out] Byte[] pData, ref UIntPtr pDatLen, UIntPtr MaxSize);
        /// <summary>
        /// Type is an enum passed as its underlying integer. pText falls under the default
        /// CharSet.Ansi, the same as SELDAVIK_XPAR_ActivateDefaultSetting.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XUTIL_LogAdd(eLoggingType Type, string pText);
        /// <summary>
        /// Value is by ref, so the native side gets the address of the caller's double and can
        /// write a single reading into it. Signal goes in as an ANSI string.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XDAQ_GetMeasVal(ulong /*uuid*/ DevUUID, string /*char **/ Signal, ref double /*double */ Value);
        /// <summary>
        /// pMeasVal is a caller-allocated double array, pinned because double is blittable. MaxLen
        /// gives its capacity, and pSigCnt is by ref so a count can come back. EnabledOnly is a
        /// UInt32 passed exactly as given.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XDAQ_GetAllMeasVals(UInt64 DevUUID, UInt32 EnabledOnly, ref UIntPtr pSigCnt, [In, Out] Double[] pMeasVal, UIntPtr MaxLen);
        /// <summary>
        /// Connector and Signal are uint by value, and ScaleType is an enum passed as its
        /// underlying integer. The single result lands in pMeasVal through its by-ref address.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XDAQ_GetAnalogMeasVal(UInt64 UUID, uint Connector, uint /*int */ Signal, eScaleType ScaleType, ref double /*double * */ pMeasVal);
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XDAQ_GetMeasValByType(ulong UUID, string ModuleSigId, eScaleType ScaleType, ref double pMeasVal);
        /// <summary>
        /// The inline comments give the native C types. uint stands in for native int here with the
        /// same 4-byte width, so a value above int.MaxValue reaches the DLL as a negative int.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XCTRL_SetZero(ulong /*uuid */ DevUUID, uint /*int */ Connector, uint /*int */ Channel);
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XCTRL_SetZeroWithTarget(ulong /*uuid */ DevUUID, uint /*int */ Connector, uint /*int */ Reserved, double TargetValue);
        /// <summary>
        /// A string[] is marshaled as a native array of char pointers to temporary ANSI copies that
        /// live only for the call. ArgCount travels separately because a C pointer array carries no
        /// length.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XCTRL_Execute(ulong /*uuid*/ DevUUID, string /*char **/ pControl,
                                                                        ulong /*UINT64*/ Timestamp, UIntPtr /*size_t */ ArgCount, string[] /*char ** */ ppArgList);
        /// <summary>
        /// Control and XMLPars go in as ANSI strings. Output space is the Data buffer, with DataLen
        /// and MaxLen in the same pattern as SELDAVIK_XCOM_GetNetAdapter.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XCTRL_ExecuteXMLPars(ulong /*uuid*/ DevUUID, string /*char **/ Control, ulong /*UINT64 */ Timestamp,
                                                                             string /*char **/ XMLPars, [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCTRL_GetControlsString(ulong /*uuid*/ DevUUID, [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XCTRL_ReadXML(ulong /*uuid*/ DevUUID, string /*char **/ Control,
                                                                      [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);
        /// <summary>
        /// The struct is passed by ref and holds an array of structs with string fields, so it is
        /// not blittable. The marshaler builds a native copy before the call and copies it back
        /// afterwards instead of pinning it.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XDAQ_GetSignalList(UInt64 UUID, ref stSignalList pSigList);
        /// <summary>
        /// Takes a caller-sized byte buffer, where SELDAVIK_XDAQ_GetSignalList takes the fixed
        /// 64,004-byte stSignalList.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XDAQ_GetSignalListString(UInt64 UUID, [In, Out] Byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);
        /// <summary>
        /// sampleData is [In] only, so samples travel one way. sampleCount is a separate
        /// size_t-width value, so fewer samples than the array holds can be sent. changeMode is an
        /// enum passed as its underlying integer.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCTRL_SetArbitrarySignalGenerator(UInt64 UUID, UInt32 index,
                                                                          [In] float[] sampleData, UIntPtr sampleCount, UInt32 valueRepetitions, UInt32 burstCount,
                                                                          enChangeMode changeMode, UInt64 startTime);
        /// <summary>
        /// frequency is by ref, so the native side writes one double into the caller's variable.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll")]
        public static extern int SELDAVIK_XCTRL_GetSignalGeneratorClock(UInt64 UUID, UInt32 index, ref double frequency);
        /// <summary>
        /// Every numeric argument is a UInt32 matching the native unsigned int noted inline. Name
        /// is passed as an ANSI string.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XUTIL_ParamLogfile(UInt32 /*unsigned int*/ Type, string /*const char * */ Name, UInt32 /*unsigned int */ Mode,
                                                      UInt32 /*unsigned int */ Format, UInt32 /*unsigned int */ Size, UInt32 Source);
        /// <summary>
        /// MarshalAs(UnmanagedType.U4) sends eLedMode as a 4-byte unsigned value, whatever the
        /// enum's own underlying type is.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XCTRL_SetLedMode(UInt64 /*uuid */ DevUUID, uint /*int */ LedNr, [MarshalAs(UnmanagedType.U4)]eLedMode Mode);
        /// <summary>
        /// All three strings go in by value as ANSI copies, and no buffer is passed, so only the
        /// int result comes back.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XSYS_ReadFile(UInt64 UUID, string /*char **/ FileName, string /*char **/ SrcPath, string /*char **/ DstPath);
        /// <summary>
        /// State is a by-ref enum forced to 4 bytes by U4. pError and pWarning are StringBuilders
        /// whose Capacity sets each buffer size, and MaxErrorSize and MaxWarningSize pass those
        /// capacities as UIntPtr. pErrorLen and pWarningLen are by ref, so lengths can come back.
        /// </summary>
        [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
        public static extern int SELDAVIK_XSTAT_GetTedsStatus(UInt64 Uuid, UInt32 Connector, [MarshalAs(UnmanagedType.U4)] ref eTedsValidation State,
                                                         StringBuilder pError, ref UIntPtr pErrorLen, UIntPtr MaxErrorSize,
                                                         StringBuilder pWarning, ref UIntPtr pWarningLen, UIntPtr MaxWarningSize);

        /// <summary>
        /// Plain accessor over mLastResult with no validation. Any int cast to eError can be
        /// stored, including codes with no name in the enum.
        /// </summary>
        public static QXFramework.eError LastResult
        {
            get
            {
                return mLastResult;
            }
            set
            {
                mLastResult = value;
            }
        }

        /// <summary>
        /// Builds a text reference from a kind and zero-based indexes. Each index is shifted up by
        /// one, so index 0 prints as 1 and -1 prints as 0. Too few indexes throw
        /// ApplicationException, an unhandled kind returns an empty string, and extra indexes are
        /// ignored. A null indexes array reaches indexes.Length and throws NullReferenceException
        /// for every handled kind.
        /// </summary>
        public static string ComposeSignalReference(eSignalRef signalRef, params int[] indexes)
        {
            // Stays empty only when the default branch is taken; every handled case either assigns
            // it or throws.
            string signalReferenceString = string.Empty;

            // The eSignalRef arguments in these formats are written by name by String.Format. So
            // the words Connector, Index, Decoder and Signal in the output come from enum member
            // names, not from string literals.
            const string SignalRefFormat2 = "{0}_{1}{2}";
            const string SignalRefFormat3 = "{0}_{1}{2}.{3}{4}";
            const string SignalRefFormat4 = "{0}_{1}{2}_{3}{4}.{5}{6}";

            switch (signalRef)
            {
                case eSignalRef.AnalogIn:
                    // AnalogIn demands three indexes but formats only indexes[0] and indexes[2].
                    // For example, { 0, 7, 2 } yields AnalogIn_Connector1.Signal3, and the value
                    // at indexes[1] does not appear.
                    if (indexes.Length >= 3)
                    {
                        signalReferenceString = String.Format(SignalRefFormat3, signalRef, eSignalRef.Connector, indexes[0] + 1, eSignalRef.Signal, indexes[2] + 1);
                    }
                    else
                    {
                        // All four checks throw this same message shape, such as
                        // "ComposeSignalReference(AnalogIn) with too few index parameters". Only
                        // the kind named in the text shows which check failed.
                        throw new System.ApplicationException(string.Format("ComposeSignalReference({0}) with too few index parameters", signalRef.ToString()));
                    }
                    break;
                case eSignalRef.AnalogOut:
                    if (indexes.Length >= 1)
                    {
                        // Needs one index and uses the two-part format with no Signal part: { 3 }
                        // yields AnalogOut_Connector4.
                        signalReferenceString = String.Format(SignalRefFormat2, signalRef, eSignalRef.Connector, indexes[0] + 1);
                    }
                    else
                    {
                        throw new System.ApplicationException(string.Format("ComposeSignalReference({0}) with too few index parameters", signalRef.ToString()));
                    }
                    break;
                case eSignalRef.CanReceiver:
                    if (indexes.Length >= 3)
                    {
                        // Uses all three indexes and is the only case with a Decoder part: { 0, 1,
                        // 2 } yields CanReceiver_Connector1_Decoder2.Signal3.
                        signalReferenceString = String.Format(SignalRefFormat4, signalRef, eSignalRef.Connector, indexes[0] + 1, eSignalRef.Decoder, indexes[1] + 1, eSignalRef.Signal, indexes[2] + 1);
                    }
                    else
                    {
                        throw new System.ApplicationException(string.Format("ComposeSignalReference({0}) with too few index parameters", signalRef.ToString()));
                    }
                    break;
                // These six kinds share one rule and one output shape, with Index in place of
                // Connector. Math with { 1, 0 } yields Math_Index2.Signal1, and SignalGenerator
                // with { 0, 0 } yields SignalGenerator_Index1.Signal1.
                case eSignalRef.Math:
                case eSignalRef.Peak:
                case eSignalRef.Gate:
                case eSignalRef.Alarm:
                case eSignalRef.DigitalIO:
                case eSignalRef.SignalGenerator:
                    if (indexes.Length >= 2)
                    {
                        signalReferenceString = String.Format(SignalRefFormat3, signalRef, eSignalRef.Index, indexes[0] + 1, eSignalRef.Signal, indexes[1] + 1);
                    }
                    else
                    {
                        throw new System.ApplicationException(string.Format("ComposeSignalReference({0}) with too few index parameters", signalRef.ToString()));
                    }
                    break;
                // No exception is thrown here, unlike the short-index cases. An unhandled kind
                // simply returns string.Empty, so callers must check for an empty result.
                default:
                    break;
            }
            return signalReferenceString;
        }

        /// <summary>
        /// Maps eConnectorTypes onto eSignalRef and forwards indexes unchanged, so AnalogIn and CAN
        /// each still need three. Any other connector type returns string.Empty without looking at
        /// indexes, even when the array is null.
        /// </summary>
        public static string ComposeSignalReference(eConnectorTypes connectorType, params int[] indexes)
        {
            switch (connectorType)
            {
                case eConnectorTypes.AnalogIn:
                    return ComposeSignalReference(eSignalRef.AnalogIn, indexes);
                case eConnectorTypes.CAN:
                    return ComposeSignalReference(eSignalRef.CanReceiver, indexes);
                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps eAdditionalConnectorTypes the same way: AnalogOut needs one index, CAN three and
        /// DigitalIO two. For DigitalIO, { 0, 1 } yields DigitalIO_Index1.Signal2. The CAN members
        /// of both connector enums reach the same CanReceiver format.
        /// </summary>
        public static string ComposeSignalReference(eAdditionalConnectorTypes connectorType, params int[] indexes)
        {
            switch (connectorType)
            {
                case eAdditionalConnectorTypes.AnalogOut:
                    return ComposeSignalReference(eSignalRef.AnalogOut, indexes);
                case eAdditionalConnectorTypes.CAN:
                    return ComposeSignalReference(eSignalRef.CanReceiver, indexes);
                case eAdditionalConnectorTypes.DigitalIO:
                    return ComposeSignalReference(eSignalRef.DigitalIO, indexes);
                default:
                    break;
            }

            return string.Empty;
        }

        /// <summary>
        /// Flags enum backed by uint, so the high bit 0x80000000 fits. Test routing with (type
        /// &amp; DEVTYPE_VIAROUTER_FLAG) != 0, and get the base kind with type &amp;
        /// ~DEVTYPE_VIAROUTER_FLAG; for example, 0x80000001 gives DEVTYPE_ROUTER. ToString of 3
        /// prints "DEVTYPE_ROUTER, DEVTYPE_LEAF", while 0x80000002 prints DEVTYPE_LEAF_VIAROUTER
        /// because an exact named value exists.
        /// </summary>
        [Flags]
        internal enum eDeviceType : uint
        {
            /// <summary>
            /// DEVTYPE_UNKNOWN is 0, so HasFlag(DEVTYPE_UNKNOWN) is true for every value. Compare
            /// with == to detect it.
            /// </summary>
            DEVTYPE_UNKNOWN = 0x0000,
            DEVTYPE_ROUTER = 0x0001,
            DEVTYPE_LEAF = 0x0002,
            DEVTYPE_VIAROUTER_FLAG = 0x80000000,
            DEVTYPE_ROUTER_VIAROUTER = DEVTYPE_VIAROUTER_FLAG | DEVTYPE_ROUTER,
            DEVTYPE_LEAF_VIAROUTER = DEVTYPE_VIAROUTER_FLAG | DEVTYPE_LEAF,
        };

        /// <summary>
        /// Backed by int, so an import's int return casts straight to eError. Apart from
        /// ERR_SUCCESS at 0, ERR_ entries are negative and WARN_ entries positive, and many
        /// warnings share a magnitude with an error. A code missing here still casts without error,
        /// and its ToString then prints the number instead of a name.
        /// </summary>
        public enum eError
        {
            /// <summary>
            /// ERR_NO_SUCCESS at -1 sits right next to ERR_SUCCESS at 0, so a test such as result
            /// &lt; 0 treats it as an error, while WARN_VALUE_CHANGED at 9 is positive and passes a
            /// test such as result &gt;= 0.
            /// </summary>
            ERR_NO_SUCCESS = -1,
            ERR_SUCCESS = 0,
            ERR_NOT_SUPPORTED = -110,
            WARN_UNSPECIFIED = 1000,
            WARN_VALUE_CHANGED = 9,
            ERR_FIELDBUS_INIT_DRIVER = -1000,
            ERR_FIELDBUS_ACCESS_OD = -1001,
            ERR_FIELDBUS_READ_ODXML = -1002,
            ERR_FIELDBUS_START_OD = -1005,
            ERR_FIELDBUS_STOP_OD = -1006,
            ERR_FIELDBUS = -1010,
            ERR_FIELDBUS_STATECHANGE = -1106,
            ERR_FIELDBUS_INVALIDTIME = -1107,
            ERR_FIELDBUS_UNAVAILABLPAR = -1109,
            ERR_INVALID_REVISION_STRING = -9000,
            ERR_MODULETYPE_STRING_EMPTY = -9001,
            ERR_MODULELABEL_STRING_EMPTY = -9002,
            ERR_INVALID_MAC_ADDRESS_STRING = -9003,
            ERR_NEW_PARAMETERS_WOULD_EXCEED_MAX_WORKLOAD = -10000,
            ERR_SCALING_NOT_SUPPORTED = -100101,
            WARN_SCALING_CHANGED_TO_STANDARD_FOR_SENSORTYPE = 100102,
            ERR_SCALING_NOT_SUPPORTED_BY_SENSORTYPE = -100103,
            ERR_SCALING_INVALID_TYPE = -100104,
            ERR_SCALING_STRAINGAGE_NOT_SUPPORTED = -100105,
            ERR_RESTORING_FACTORY_SCALING = -100106,
            ERR_SCALING_DIV_BY_ZERO = -100110,
            ERR_FILTERTYPE_NOT_SUPPORTED = -100201,
            ERR_FILTERCHARACT_NOT_SUPPORTED = -100202,
            ERR_FILTERFREQ_NOT_SUPPORTED = -100203,
            ERR_FIR_FILTER_NOT_SUPPORTED_BY_2ND_SIGNAL = -100204,
            WARN_FIR_FILTER_NOT_SUPPORTED_BY_2ND_SIGNAL = 100204,
            /// <summary>
            /// Browsable(false) hides the member from designers and property grids, and Obsolete
            /// marks the name as retired. The value itself still casts and compares as usual.
            /// </summary>
            [Browsable(false), Obsolete("No longer in use by firmware")]
            ERR_FIR_FILTER_NOT_SUPPORTED_BY_CLASSIC = -100205,
            WARN_FIR_FILTER_NOT_SUPPORTED_BY_CLASSIC = 100205,
            ERR_FIR_FILTER_NOT_SUPPORTED_BY_MODULE = -100206,
            WARN_FIR_FILTER_NOT_SUPPORTED_BY_MODULE = 100206,
            ERR_FIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE = -100207,
            WARN_FIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE = 100207,
            ERR_IIR_FILTER_NOT_SUPPORTED_BY_MODULE = -100208,
            WARN_IIR_FILTER_NOT_SUPPORTED_BY_MODULE = 100208,
            ERR_IIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE = -100209,
            WARN_IIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE = 100209,
            WARN_FILTERCHAR_CHANGED_TO_IIR_BESSEL_FIR_NO_HIGHSPEED = 100210,
            WARN_FILTERCHAR_CHANGED_TO_IIR_BUTTERWORTH_FIR_NO_HIGHSPEED = 100211,
            ERR_FIR_FILTER_NOT_SUPPORTED_BY_HIGHSPEED = -100212,
            WARN_FIR_FILTER_NOT_SUPPORTED_BY_HIGHSPEED = 100212,
            WARN_FILTER_SWITCHED_OFF_FIR_NO_HIGHSPEED = 100213,
            ERR_CONNMODE_NOT_SUPPORTED = -100450,
            ERR_SENSORTYPE_NOT_SUPPORTED = -100506,
            ERR_OUTPUTRATE_VS_FILTER_NOT_SUPPORTED = -100510,
            ERR_OUTPUTRATE_NOT_SUPPORTED = -100511,
            ERR_PHYSICAL_UNIT_NOT_NATIVE = -100520,
            WARN_PHYSICAL_UNIT_NOT_NATIVE = 100520,
            WARN_PHYSICAL_UNIT_CHANGED_TO_NATIVE = 100521,
            ERR_VOLTAGERANGE_NOT_SUPP = -100700,
            ERR_CURRENTRANGE_NOT_SUPP = -100710,
            ERR_WIRING_NOT_SUPPORTED = -100802,
            ERR_WIRING_NOT_SUPPORTED_CHECK_HW_REVISION = -100803,
            ERR_EXCITFREQ_NOT_SUPPORTED = -100804,
            ERR_EXCITAMPL_NOT_SUPPORTED = -100806,
            ERR_IMPEDANCE_NOT_SUPPORTED = -100807,
            ERR_PT_RESISTANCE_NOT_SUPPORTED = -100850,
            ERR_PT_TYPE_DIFFERENT_THAN_PT_TYPE_ALREADY_IN_USE = -100851,
            ERR_TC_TYPE_NOT_SUPPORTED = -100860,
            ERR_RESISTOR_NOT_SUPPORTED = -100904,
            ERR_SSI_CODING_NOT_SUPPORTED = -101002,
            ERR_PRESSURE_RANGE_NOT_SUPPORTED = -101010,
            ERR_PRESSURE_MAX_AVAILABLE = -101011,
            ERR_PRESSURE_TYPE_ONLY_ABSOLUTE_SUPPORTED = -101012,
            ERR_PRESSURE_TYPE_ONLY_RELATIVE_SUPPORTED = -101013,
            ERR_PRESSURE_TYPE_NOT_SUPPORTED = -101014,
            ERR_PRESSURE_SENSOR_NOT_AVAILABLE = -101015,
            ERR_PRESSURE_MIN_AVAILABLE = -101016,
            ERR_FREQUENCYRANGE_NOT_SUPPORTED = -101020,
            WARN_REQUESTED_MAX_COUNTER_EXCEEDS_POSSIBLE = 101010,
            ERR_SENSORSUPPLY_NOT_SUPPORTED = -101100,
            ERR_SET_SENSOR_SUPPLY_NOT_ALLOWED_IF_USED_BY_PARAMETER_SET = -101102,
            ERR_SETZERO_INHIBITED = -101110,
            ERR_SETZERO_NOT_SUPPORTED = -101111,
            ERR_ANALOG_OUT_SETZERO = -101202,
            ERR_PARAMSETTINGS_IND_COUNTER = -102017,
            ERR_PARAMSETTINGS_IND_FREQUENCY = -102018,
            ERR_PARAMSETTINGS_BRIDGE = -102020,
            ERR_PARAMSETTINGS_VOLTAGE = -102021,
            ERR_PARAMSETTINGS_CURRENT = -102022,
            ERR_PARAMSETTINGS_THERMOCOUPLE = -102023,
            ERR_PARAMSETTINGS_PT_ELEMENT = -102024,
            ERR_PARAMSETTINGS_POTI = -102025,
            ERR_PARAMSETTINGS_SSI = -102026,
            ERR_PARAMSETTINGS_COUNTER = -102027,
            ERR_PARAMSETTINGS_FREQUENCY = -102028,
            ERR_PARAMSETTINGS_INDBRIDGE = -102029,
            ERR_PARAMSETTINGS_LVDT = -102030,
            ERR_PARAMSETTINGS_PRESSURE = -102031,
            ERR_PARAMSETTINGS_IEPE = -102032,
            ERR_PARAMSETTINGS_PWM = -102033,
            ERR_PARAMSETTINGS_PULSEWIDTH = -102034,
            ERR_PARAMSETTINGS_PERIOD = -102035,
            ERR_PARAMSETTINGS_RESISTOR = -102036,
            ERR_IRIG_FORMAT_NOT_SUPPORTED = -102037,
            WARN_CONNECTOR_SET_TO_VOLTAGE_BECAUSE_ANOTHER_SET_TO_IRIG = 102038,
            WARN_IRIG_SENSOR_CAN_ONLY_BE_ACTIVE_ONCE = 102039,
            ERR_PARAMSETTINGS_IND_CRANK_COUNTER = -102040,
            ERR_PARAMSETTINGS_IND_CRANK_FREQUENCY = -102041,
            ERR_GAP_POSITION_SYNTAX = -102042,
            ERR_GAP_POSITION_ZERO_NOT_ALLOWED = -102043,
            ERR_GAP_POSITION_REPETITION_NOT_ALLOWED = -102044,
            ERR_GAP_POSITION_VALUE_GREATER_THAN_NUMBER_OF_TEETH = -102045,
            ERR_INDEX_POSITION_VALUE_GREATER_THAN_NUMBER_OF_TEETH = -102046,
            ERR_TOO_MUCH_GAP_POSITIONS_DEFINED = -102047,
            ERR_PULSES_PER_ROUND_OUT_OF_RANGE = -102048,
            WARN_PULSES_PER_ROUND_OUT_OF_RANGE_SET_TO_ZERO = 102048,
            ERR_INDEX_SHIFT_OUT_OF_RANGE = -102049,
            WARN_INDEX_SHIFT_OUT_OF_RANGE_SET_TO_ZERO = 102049,
            WARN_INDEX_DIVISOR_OUT_OF_RANGE_SET_TO_MINIMUM = 102050,
            WARN_INDEX_DIVISOR_OUT_OF_RANGE_SET_TO_MAXIMUM = 102051,
            ERR_PARAMSETTINGS_CRANK_COUNTER = -102052,
            ERR_PARAMSETTINGS_CRANK_FREQUENCY = -102053,
            ERR_PARAM_ZERO_NOT_VALID = -103000,
            /// <summary>
            /// Two names share -104011 here. For a value with several names, Enum.ToString and
            /// Enum.GetName may return either one, so code that compares names can see the obsolete
            /// spelling; compare eError values instead.
            /// </summary>
            [Browsable(false), Obsolete("Misspelled, use ERR_PARAMETERIZATION_REFUSED instead")]
            ERR_PARAMETRIZATION_REFUSED = -104011,
            ERR_PREVIOUS_SETTING_RESTORED = -104010,
            ERR_PARAMETERIZATION_REFUSED = -104011,
            WARN_SCALING_NR_OF_SEGMENTS_CHANGED = 104100,
            WARN_SCALING_NR_OF_COEFFS_CHANGED = 104101,
            ERR_SCM_HV_NOT_SUPPORTED_BY_VOLTAGE_RANGE = -104105,
            ERR_VOLTAGE_EXCEEDS_MEAS_RANGE = -104106,
            ERR_HIGHVOLTAGE_ADAPTOR_NOT_SUPPORTED = -104107,
            ERR_VOLTAGE_RANGE_OR_HIGHVOLTAGE_ADAPTOR_NOT_SUPPORTED = -104108,
            WARN_EXTERNAL_HIGHVOLTAGE_ADAPTOR_NOT_CONNECTED = 104109,
            /// <summary>
            /// The WARN_ and ERR_ forms of EXTERNAL_HIGHVOLTAGE_ADAPTOR_NOT_CONNECTED differ only
            /// in sign. Math.Abs of a result cannot tell them apart, so compare the signed value.
            /// </summary>
            ERR_EXTERNAL_HIGHVOLTAGE_ADAPTOR_NOT_CONNECTED = -104109,
            WARN_EXTERNAL_QUARTER_BRIDGE_ADAPTOR_NOT_CONNECTED = 104110,
            ERR_EXTERNAL_QUARTER_BRIDGE_ADAPTOR_NOT_CONNECTED = -104110,
            ERR_EXTERNAL_ADAPTOR_COEFFS_NOT_AVAILABLE = -104111,
            WARN_OUTPUTUNIT_INCOMPATIBLE_TO_SENSORUNIT = 104112,
            WARN_OUTPUTUNIT_DISABLED_BECAUSE_PHYS_UNIT_USER_DEF = 104113,
            WARN_OUTPUTUNIT_IS_USER_DEFINED = 104114,
            ERR_AUTOCAL_REPTIME_NOT_SUPPORTED = -104200,
            ERR_AUTOCAL_NOT_SUPPORTED_SENSOR = -104201,
            ERR_AUTOCAL_DISABLED = -104203,
            ERR_AUTOCAL_SENSOR_NOT_CONNECTED = -104204,
            ERR_AUTOCAL_NOT_SUPPORTED_MODULE = -104205,
            ERR_ADJUSTMENT_SENSOR_NOT_SUPPORTED = -104206,
            WARN_ADJUSTMENT_SENSOR_NOT_SUPPORTED = 104206,
            WARN_ADJUSTMENT_REPTIME_TOO_SHORT = 104207,
            WARN_ADJUSTMENT_REPTIME_TOO_LONG = 104208,
            WARN_ADJUSTMENT_NOT_DEFAULT = 104209,
            ERR_AUTOADJUST_NOT_SUPPORTED_SENSOR = -104211,
            ERR_AUTOCAL_CYCLE_IS_RUNNING_REPEAT_LATER = -104212,
            ERR_TEDS_NO_SENSOR_TEMPLATE = -105000,
            ERR_TEDS_NO_DATA_OR_INVALID = -105001,
            ERR_TEDS_NO_MIN_PHYS_VAL = -105002,
            ERR_TEDS_NO_MAX_PHYS_VAL = -105003,
            ERR_TEDS_NO_MIN_ELEC_VAL = -105004,
            ERR_TEDS_NO_MAX_ELEC_VAL = -105005,
            ERR_TEDS_NO_MDEF_UCC = -105007,
            ERR_TEDS_CALCURVE_COEFFS_INVALID = -105008,
            ERR_TEDS_NODATA = -105010,
            ERR_TEDS_NOPARSEBIN = -105014,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_NOADJUSTTEDSSET = -105016,
            ERR_TEDS_NOAMP = -105018,
            ERR_TEDS_NO_EXCITE_AMPL_NOM = -105020,
            ERR_TEDS_NO_EXCITE_AMPL_MIN = -105022,
            ERR_TEDS_NO_EXCITE_AMPL_MAX = -105024,
            ERR_TEDS_NO_ATTACHED_SERIALNUM = -105025,
            ERR_TEDS_NO_SENSOR_IMPED = -105030,
            ERR_TEDS_GAUGEFACTOR = -105031,
            ERR_TEDS_NO_BRIDGETYPE = -105032,
            ERR_TEDS_TC_TYPE = -105034,
            ERR_TEDS_PT_TYPE = -105036,
            ERR_TEDS_LOWPASSFILTER = -105038,
            ERR_TEDS_ZEROSPANSCALING = -105040,
            ERR_TEDS_GAINSCALING = -105041,
            ERR_TEDS_PARAM = -105050,
            ERR_TEDS_NOT_SUPPORTED_BY_CONNECTOR = -105051,
            WARN_TEDS_NOT_SUPPORTED_CHANGED_TO_IGNORE = 105052,
            ERR_TEDS_NO_CALTABLE = -105054,
            ERR_TEDS_NO_CALCURVE = -105055,
            ERR_TEDS_CALCURVE_POWER_INVALID = -105056,
            ERR_TEDS_CALTABLE_NOT_ENOUGH_POINTS = -105059,
            ERR_TEDS_CALTABLE_TOO_MUCH_POINTS = -105060,
            ERR_TEDS_BUFFER_TOO_SMALL = -105061,
            ERR_TEDS_WRITE_NOT_ALLOWED = -105062,
            ERR_TEDS_TID_DONT_MATCH = -105063,
            ERR_TEDS_SCALINGTYPE_NOT_SUPPORTED = -105100,
            ERR_TEDS_UNIT_CONVERSION_NOT_SUPPORTED = -105102,
            ERR_SPEEDMODE_NOT_SUPPORTED = -105190,
            WARN_SPEEDMODE_NOT_SUPPORTED = 105190,
            ERR_SPEEDMODE_CHANGING_NOT_POSSIBLE_SWITCH_OFF = -105201,
            ERR_SPEEDMODE_TOO_MANY_CONNECTORS_HIGH = -105202,
            ERR_SPEEDMODE_MIXED_MODE_NOT_POSSIBLE = -105204,
            WARN_SPEEDMODE_CHANGED_TO_HIGH = 105205,
            WARN_HIGHSPEEDMODE_NOT_SUPPORTED = 105206,
            WARN_SCALING_PARAMS_DONT_SUPPORT_HIGHSPEEDMODE = 105207,
            ERR_SPEEDMODE_HIGH_NOT_SUPPORTED = -105208,
            WARN_SENSOR_PARAMS_DONT_SUPPORT_HIGHSPEEDMODE = 105209,
            ERR_CONNECTORSOURCE = -105210,
            ERR_PHYSUNIT_NOT_FOUND = -106000,
            ERR_PHYSUNIT_NOT_RELATED = -106004,
            ERR_PHYSUNIT_SCALING_FACTOR_ZERO = -106006,
            WARN_SUPPLY_VOLTAGE_SWITCHED_OFF = 119000,
            WARN_WIRING_ALTERED = 119001,
            WARN_SUPPLY_VOLTAGE_CHANGED_TO_MAX_POSSIBLE = 119002,
            WARN_EXCITATION_FREQ_CHANGED = 119003,
            WARN_EXCITATION_AMPL_CHANGED = 119004,
            /// <summary>
            /// -119005 and 119005 belong to unrelated names, ERR_SUPPLY_VOLTAGE_BELOW_MINIMUM and
            /// WARN_SSI_CLK_FREQ_CHANGED. So magnitude alone does not identify a code here.
            /// </summary>
            ERR_SUPPLY_VOLTAGE_BELOW_MINIMUM = -119005,
            WARN_SSI_CLK_FREQ_CHANGED = 119005,
            WARN_SSI_RESOLUTION_CHANGED = 119006,
            WARN_FILTER_CUTOFF_FREQ_CHANGED = 119010,
            WARN_FILTERTYPE_CHANGED = 119011,
            WARN_FILTERCHAR_CHANGED = 119012,
            WARN_OUTPUTRATE_CHANGED = 119015,
            ERR_GLITCHFILTER_NOT_SUPPORTED = -119024,
            WARN_GLITCHFILTER_CHANGED = 119025,
            /// <summary>
            /// The ERRHAL_ entries follow the same sign rule as the rest. WARNHAL_WRSETTING at
            /// 120205 pairs with ERRHAL_WRSETTING at -120205, and WARN_HAL_ names are positive.
            /// </summary>
            ERRHAL_ERROR = -120000,
            ERRHAL_HARDWARE_COMMUNICATION_PARAMETERS_INCOMPATIBLE = -120090,
            ERRHAL_OPENMSPDRV = -120100,
            ERRHAL_OPENCPLDDRV = -120110,
            ERRHAL_GETAMPTEMP = -120120,
            ERRHAL_GETAMPTEMPCAL = -120121,
            ERRHAL_READ_I2C = -120125,
            ERRHAL_WRITE_I2C = -120126,
            ERRHAL_WRITE_MSP = -120127,
            ERRHAL_ENABLECHN = -120130,
            ERRHAL_SETMEASINPUT = -120134,
            ERRHAL_SETSENSCIRCUIT = -120135,
            ERRHAL_SETCALINPUT = -120140,
            ERRHAL_SETGAINCAL = -120145,
            ERRHAL_SETGAINMEAS = -120150,
            ERRHAL_SET_SENSORSUPPLY = -120155,
            ERRHAL_SETFEEDBACK = -120159,
            ERRHAL_SETEXCIT = -120160,
            ERRHAL_GETSNAMP = -120165,
            WARN_HAL_GETSNAMP = 120166,
            ERRHAL_SETSNAMP = -120170,
            ERRHAL_GETHWRAMP = -120175,
            WARN_HAL_GETHWRAMP = 120176,
            ERRHAL_SETHWRAMP = -120180,
            ERRHAL_GETTID = -120185,
            ERRHAL_GETTEDSDATHW = -120189,
            ERRHAL_GETTEDSDAT = -120190,
            ERRHAL_TEDSCHECKSUM = -120191,
            ERRHAL_NOTEDS = -120192,
            ERRHAL_TEDS_ALLZERO = -120193,
            ERRHAL_TEDSCHECKSUMINSERT = -120194,
            ERRHAL_SETTEDSDAT = -120195,
            ERRHAL_SETTEDSCON = -120196,
            ERRHAL_SIZETEDSDAT = -120197,
            ERRHAL_SETLEDAMP = -120200,
            ERRHAL_SETSYSLEDAMP = -120201,
            ERRHAL_WRSETTING = -120205,
            WARNHAL_WRSETTING = 120205,
            ERRHAL_SETTING_NOT_AVAILABLE = -120206,
            ERRHAL_SETADCCLK = -120210,
            ERRHAL_GETMAXSRAMP = -120211,
            ERRHAL_SET_FM_CONF = -120212,
            ERRHAL_SET_SSI_CONF = -120213,
            ERRHAL_GETMSPVERAMP = -120215,
            ERRHAL_GETMSPSTATAMP = -120216,
            ERRHAL_SYNCADC = -120220,
            ERRHAL_SETCHNPROP = -120225,
            ERRHAL_GETMSPREG = -120230,
            ERRHAL_SETMSPREG = -120235,
            ERRHAL_SETTSTSIGMEAS = -120240,
            ERRHAL_SETTSTSIGCAL = -120245,
            ERRHAL_SETSIMUVAL = -120246,
            ERRHAL_SETSIMUVALFORMAT = -120248,
            ERRHAL_SETSIMUVALTYPE = -120249,
            ERRHAL_GETSNAPSHOT = -120250,
            ERRHAL_SNAPSHOT_MAXDATA = -120251,
            ERRHAL_CALCPHASE = -120252,
            ERRHAL_NO_VALID_SNAPSHOTDATA = -120253,
            ERRHAL_GETCALDATHW = -120256,
            ERRHAL_GETCALDAT = -120257,
            ERRHAL_SETCALDAT = -120258,
            ERRHAL_SETCSURCAL = -120260,
            ERRHAL_GETCSURCAL = -120265,
            ERRHAL_LDRCHKSUM = -120266,
            ERRHAL_STORESENSSUPPLYOFFS = -120267,
            ERRHAL_GETSENSSUPPLYOFFS = -120268,
            WARN_HAL_GETCSURCAL = 120269,
            ERRHAL_SETMEASVALINVAL = -120270,
            WARN_HAL_GETSENSSUPPLYOFFS = 120271,
            ERRHAL_SELFPGACHN = -120272,
            ERRHAL_REDDATRATE = -120274,
            ERRHAL_RATE_NOT_SUP_BY_FPGA = -120276,
            ERRHAL_FB_NOT_AVAILABLE = -120277,
            ERRHAL_FB_UNKNOWN_PROPERTY = -120278,
            ERRHAL_FPGATEST_NOT_SUPPORTED = -120279,
            WARN_HAL_GETPOTIWIPERFROMMSP = 120280,
            ERRHAL_GETPOTIWIPERFROMMSP = -120281,
            ERRHAL_POTIWIPERCOMPARE = -120282,
            ERRHAL_SETIEPEHP = -120283,
            ERRHAL_FB_ARBSIGGEN_BUFFER_BUSY = -120284,
            ERRHAL_GETHWIDENTPF = -120300,
            WARN_HAL_GETHWIDENTPF = 120301,
            ERRHAL_SETHWIDENTPF = -120305,
            ERRHAL_SETADDHWREVPF = -120306,
            ERRHAL_SETADDHWIDENTPF = -120307,
            ERRHAL_GETHWRPF = -120310,
            ERRHAL_GETADDHWRPF = -120311,
            ERRHAL_GETADDHWIDENTPF = -120312,
            WARN_HAL_GETHWRPF = 120313,
            WARN_HAL_GETADDHWRPF = 120314,
            ERRHAL_SETHWRPF = -120315,
            WARN_HAL_GETADDHWIDENTPF = 120316,
            ERRHAL_GETPLLVOLTAGE = -120317,
            WARN_HAL_GETPLLVOLTAGE = 120318,
            ERRHAL_SETPLLVOLTAGE = -120319,
            ERRHAL_SETMACADDR = -120320,
            ERRHAL_GETMACADDR = -120325,
            ERRHAL_SETLEDPF = -120330,
            ERRHAL_GETPFTEMP = -120335,
            ERRHAL_GETMODVOL = -120340,
            ERRHAL_GETMODCUR = -120345,
            ERRHAL_GETEXTCUR = -120350,
            ERRHAL_GETMSPAPPLDATEPF = -120358,
            ERRHAL_GETMSPLOADERDATEPF = -120359,
            ERRHAL_GETMSPVERPF = -120360,
            ERRHAL_GETMSPSTATPF = -120361,
            ERRHAL_GETLIMCURR = -120362,
            WARN_HAL_GETMSPVERPF = 120363,
            ERRHAL_SETTSTSIGGEN = -120365,
            ERRHAL_STRTDATSTRM = -120367,
            ERRHAL_STOPDATSTRM = -120369,
            ERRHAL_IISDUMDAT = -120371,
            ERRHAL_ENIIS = -120373,
            ERRHAL_RSTIIS = -120375,
            ERRHAL_CHKFLHETRY = -120377,
            ERRHAL_GETMAXSRPF = -120379,
            ERRHAL_OPENSNAPSHOTDRV = -120405,
            ERRHAL_CLOSESNAPSHOTDRV = -120406,
            ERRHAL_ENCXUPPER = -120408,
            ERRHAL_SIGNUMBER = -120410,
            ERRHAL_FOSDELAY = -120412,
            ERRHAL_SETSCALPARS = -120414,
            ERRHAL_COMPENSATION_OFFSET = -120415,
            ERRHAL_DACINPUTTYPE = -120416,
            ERRHAL_UNKNOWNSYNCCODE = -120417,
            ERRHAL_ADDFUNCMATH = -120418,
            ERRHAL_UNKNOWN_MATH_TYPE = -120420,
            ERRHAL_PEAK_OUTRATE = -120422,
            ERRHAL_CX_SYNC_TEST = -120424,
            ERRHAL_SETZERO_NO_VALID_MEASVAL = -120426,
            ERRHAL_SET_FILTER_FIR = -120428,
            ERRHAL_PARAM_IS_ZERO = -120429,
            ERRHAL_FIR_TAB_CNT = -120430,
            ERRHAL_FIR_TAB_CNT_SUM = -120431,
            ERRHAL_SETDEMODFACTORS = -120432,
            ERRHAL_SETFIRDEMODFILTER = -120433,
            ERRHAL_SETPOLYCOEFFSTOFPGA = -120434,
            ERRHAL_GET_BUSRAM_ADDRESS = -120440,
            ERRHAL_WRITE_FPGA_IIR_PAGE_NO = -120441,
            ERRHAL_RESERVE_IIR_FILTER_PAGE_NO = -120442,
            ERRHAL_FPGAOPENDRV = -120500,
            ERRHAL_FPGACLOSEDRV = -120501,
            ERRHAL_FPGABUSTST = -120502,
            ERRHAL_FPGAREAD = -120503,
            ERRHAL_FPGAWRITE = -120504,
            ERRHAL_FPGAINITI2C = -120505,
            ERRHAL_FPGARSTI2C = -120506,
            ERRHAL_FPGARSTHZR = -120507,
            ERRHAL_FPGAMMAP = -120509,
            ERRHAL_FPGAMUNMAP = -120510,
            ERRHAL_FPGAGETTIME = -120511,
            ERRHAL_FPGARESET = -120512,
            ERRHAL_FPGAIOCTL = -120513,
            ERRHAL_MSPGETTMP = -120700,
            ERRHAL_MSPDISOVRCURRPROT = -120701,
            ERRHAL_MSPGETALLSWITCHES = -120702,
            ERRHAL_MSPSETALLSWITCHES = -120703,
            ERRHAL_MSPMEAS = -120705,
            ERRHAL_MSPRDCTRREG = -120710,
            ERRHAL_MSPWRCTRREG = -120715,
            ERRHAL_MSPWRREGBIT = -120720,
            ERRHAL_MSPSETSHUNT = -120721,
            ERRHAL_MSPSETVARIANT = -120722,
            ERRHAL_MSPSETWIRING = -120723,
            ERRHAL_MSPWRINFO = -120725,
            ERRHAL_MSPRDINFO = -120730,
            ERRHAL_MSPSETPOTI = -120740,
            ERRHAL_MSPGETPOTI = -120745,
            ERRHAL_MSPGETSLNUM = -120750,
            ERRHAL_MSPGETVERSION = -120755,
            ERRHAL_MSPGETSTAT = -120756,
            ERRHAL_MSPGETLIMITEDSENSORSUPPLY = -120757,
            ERRHAL_MSPGETERR = -120760,
            ERRHAL_MSPDOOWRST = -120761,
            ERRHAL_MSPSETOWMODE = -120762,
            ERRHAL_TEDSCOM_NOT_POSSIBLE = -120763,
            ERRHAL_MSPGETFOWNUM = -120765,
            ERRHAL_MSPGETOWDAT = -120775,
            ERRHAL_MSPSETOWDAT = -120780,
            ERRHAL_MSPBEEP = -120796,
            ERRHAL_MSPPRGBLKV = -120800,
            ERRHAL_MSPPRGBLK = -120805,
            ERRHAL_MSPRDBLK = -120810,
            ERRHAL_MSPPRERDBLK = -120811,
            ERRHAL_MSPRDRFID = -120815,
            ERRHAL_MSPWRRFID = -120816,
            ERRHAL_MSPSETLED = -120817,
            ERRHAL_MSPRD_NO_RFID = -120818,
            ERRHAL_MSPRD_ERR_RFID = -120819,
            ERRHAL_MSP_EEPROM_SIZE = -120820,
            ERRHAL_MSPWR_EEPROM = -120821,
            ERRHAL_MSPRD_EEPROM = -120822,
            ERRHAL_MSP_SET_ADC_LPM = -120823,
            ERRHAL_MSP_SET_VARIANT = -120824,
            ERRHAL_SPISETDACPLL = -120900,
            ERRHAL_SPIOPENDRV = -120905,
            ERRHAL_SPISETSS = -120910,
            ERRHAL_MAX11245_REG_ACCESS = -120950,
            ERRHAL_MAX11245_CMD_REG_BUSY = -120951,
            ERRHAL_MAX11245_UNABLE_TO_POWER_DOWN = -120952,
            ERR_ADJUST_VALUE_OUT_OF_RANGE = -130490,
            ERR_ADJUSTMENT_TIMEOUT = -130491,
            ERR_ADJUSTMENT_CANCELLED = -130492,
            ERR_ADJUST_ZERO_VALUE_OUT_OF_RANGE = -130493,
            ERR_ADJUST_CAL_VALUE_OUT_OF_RANGE = -130494,
            ERR_HAL_CALCAL = -130500,
            ERR_HAL_CALMEAS = -130505,
            ERR_HAL_CORRECTPHASE = -130510,
            ERR_HAL_CALC_PT_COEFFS = -130513,
            ERR_HAL_ACTIVATESET = -130515,
            WARN_HAL_ACTIVATESET = 130515,
            WARN_SET_ZERO_INCL_ANALOGOUT = 130517,
            WARN_SET_ZERO = 130518,
            WARN_SIG_NOT_AVAILABLE = 130519,
            WARN_ADJUST_RMS_PERIOD = 130522,

            [Browsable(false), Obsolete("No longer available starting with V4.6.13")]
            WARN_ADJUST_IDX_DIV = 130523,
            ERRHAL_LOOP = -130524,
            ERRHAL_CORRTEMPERATURE = -130526,
            ERRHAL_COLDJUNCTION = -130528,
            WARN_COLDJUNCTION_INITJUST_MISSING = 130529,
            ERRHAL_AUTOADJUST = -130530,
            ERRHAL_EXTERNAL_ADAPTOR = -130532,
            ERRHAL_WRONG_CHANTYPE = -130560,
            ERRHAL_NOT_SUPPORTED = -130600,
            ERR_CONNECTOR_NOT_ENABLED = -130610,
            WARN_6_WIRING_POSSIBLE = 130620,
            ERR_WIRING_2_BROKEN = -130622,
            ERR_WIRING_3_BROKEN = -130623,
            ERRHAL_INTERPOLENABLE = -130700,
            ERRHAL_INTERPOLINIT = -130701,
            ERRHAL_INTERPOLSETDATARATE = -130703,
            ERRHAL_INTERPOLSETSKALINGOVERFLOW = -130704,
            ERRHAL_INTERPOLSETSCALING = -130705,
            ERRHAL_SCALDACNULL = -130706,
            ERRHAL_SCALDACGAIN = -130707,
            ERRHAL_SCALDACNULL_MX410 = -130708,
            WARNHAL_SCALDACNULL_MX410 = 130708,
            ERRHAL_SCALDACGAIN_MX410 = -130709,
            WARNHAL_SCALDACGAIN_MX410 = 130709,
            WARN_CONFIGURE_FIREWIRE_FUNCTIONBLOCK = 132000,
            ERR_CREATE_FIREWIRE_FUNCTIONBLOCK = -132001,
            ERR_SET_PROPERTY = -133000,
            ERR_GET_PROPERTY = -133001,
            ERR_RT_IOCTL = -140020,
            ERR_RT_COPY_TO_USER = -140024,
            ERR_RT_COPY_FROM_USER = -140025,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_TDL_FILE_VERSION_NUMBER = -160000,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_FILE_NOT_FOUND = -160001,
            ERR_TEDS_PROPERTY_NOT_FOUND = -160002,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_INTERN_MEMORY = -160003,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_MODEL_FILE = -160004,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_FILE_IDENTIFICATION = -160005,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_NO_UNITS = -160006,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_FILE_READ = -160007,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_TDL_FILE_NOT_FOUND = -160008,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_FILE_NOT_OPEN = -160009,
            ERR_TEDS_DATA_CORRUPT = -160010,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_NOCREATE_OBJECT = -160011,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_TDL_OR_TEMPLATE_NOT_FOUND = -160012,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_BITPOS_IS_OUT_OF_RANGE_MEMORY = -160014,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_TEDS_TEMPLATE_NOT_FOUND = -160016,
            ERR_TEDS_NO_DISCSIGCONFIG = -160020,
            ERR_TEDS_NO_ELECSIGTYPE = -160021,
            ERR_TEDS_NO_MAPMETH = -160022,
            ERR_TEDS_CALCURVE_DOMAIN_INVALID = -160023,
            ERR_TEDS_CALTABLE_DOMAIN_INVALID = -160024,
            ERR_TYPE_NOT_SUPPORTED = -165000,
            ERR_SELECTION_NOT_SUPPORTED = -165001,
            ERR_MATH_TYPE_NOT_SUPPORTED = -165002,
            ERR_ONLY_SINGLE_CONNECTOR_POSSIBLE = -165003,
            ERR_PARAMETER_OUT_OF_RANGE = -165010,
            ERR_FIBER_PARAM_TIMEOUT = -170000,
            ERR_BAND_WIDTH = -170001,
            ERR_NO_FIBER_CHANNELS_AVAILABLE = -170002,
            ERR_DETECTION_TRESHOLD = -170010,
            ERR_K_FACTOR = -170011,
            ERR_BAND_NOT_DEFINED = -170100,
            ERR_WAVELENGTH_REF_OUT_OF_BAND = -170101,
            ERR_WAVELENGTH_LOW_OUT_OF_SPECTRUM = -170102,
            ERR_WAVELENGTH_LOW_OUT_OF_BAND = -170103,
            ERR_WAVELENGTH_HI_OUT_OF_SPECTRUM = -170104,
            ERR_WAVELENGTH_HI_OUT_OF_BAND = -170105,
            ERR_WAVELENGTH_LO_BIGGER_THAN_HI = -170106,
            ERR_WAVELENGTH_BAND_SUPERPOSITION = -170110,
            WARN_WAVELENGTH_BAND_SUPERPOSITION_PREV_CHAN_DEACTIVATE_CHAN = 170111,
            WARN_WAVELENGTH_BAND_SUPERPOSITION_NEW_CHANS_DEACTIVATE_CHANS = 170112,
            ERR_WAVELENGTH_REF_NOT_UNIQUE = -170113,
            ERR_WAVELENGTH_OUT_OF_BAND_WIDTH = -170114,
            ERR_CTRL_AUTODETECTION = -170200,
            ERR_CTRL_SPECTRUM = -170201,
            ERR_TOO_MANY_ACTIVE_CHANNELS_REQUESTED = -171000,
            ERR_FSAPPL_NEW_THRESHOLD_ERROR = -175994,
            WARN_FSAPPL_NEW_THRESHOLD_WARNING = 175994,
            ERR_FB_FIBER_CHANNEL_ERROR = -175995,
            WARN_FB_FIBER_CHANNEL_WARNING = 175995,
            ERR_FSAPPL_DEVICE_BUSY = -175996,
            WARN_FSAPPL_DEVICE_BUSY = 175996,
            ERR_FSAPPL_OEM_SYNC_ERROR = -175997,
            WARN_FSAPPL_OEM_SYNC_WARNING = 175997,
            ERR_FSAPPL_OEM_STATUS_ERROR = -175998,
            WARN_FSAPPL_OEM_STATUS_WARNING = 175998,
            ERR_FSAPPL_ERROR = -175999,
            WARN_FSAPPL_WARNING = 175999,
            ERR_CAN_DECODER_MODESTARTBIT_511 = -178000,
            ERR_CAN_DECODER_STARTBIT_511 = -178001,
            WARN_CANFD_BRS_SET_TO_SLOW = 178010,
            ERR_CAN_FDFRAME_ONLY_CLASSICAL_SUPPORTED = -178011,
            WARN_CAN_FDFRAME_ONLY_CLASSICAL_SUPPORTED = 178011,
            ERR_CAN_FDFRAME_ONLY_CLASSICAL_AVAILABLE = -178012,
            WARN_CAN_FDFRAME_ONLY_CLASSICAL_AVAILABLE = 178012,
            ERR_CAN_ONLY_ENDLESS_RETRANSMISSION_SUPPORTED = -178013,
            ERR_CAN_RETRANSMISSION_OUT_OF_RANGE = -178014,
            ERR_CAN_OUT_HOLD_TIME_NOT_SUPPORTED = -178015,
            ERR_CAN_TRANSMISSION_SUSPEND_NOT_SUPPORTED = -178016,
            WARN_CAN_TRANSMISSION_SUSPEND_NOT_SUPPORTED = 178016,
            ERR_CAN_TRANSMISSION_SUSPEND_OUT_OF_RANGE = -178017,
            WARN_CAN_RAW_FDFRAME_FILTER_NOT_SUPPORTED = 178018,
            ERR_CAN_TRANSMIT_BYTE_NOT_VALID_HEX_VALUE = -178020,
            ERR_CAN_ONLY_CLASSICAL_CAN_SUPPORTED = -178021,
            ERR_CAN_MAPPING_NOT_SUPPORTED = -178022,
            WARN_DATA_BITRATE_LESS_THAN_ARBITRATION_BITRATE = 178023,
            WARN_DATA_BITRATE_SET_TO_ARBITRATION_BITRATE = 178024,
            WARN_CAN_DECODER_RAWVALUEFORMAT_ADJUSTED_TO_IMPROVE_PERFORMANCE = 178030,
            WARN_CAN_DECODER_RAWVALUEFORMAT_ADJUSTED_TO_SIGNALLENGTH = 178031,
            ERR_CAN_DECODER_SIGNALLENGTH_REQUIRES_BIGGER_RAWVALUEFORMAT_BUT_NOT_SUPPORTED = -178032,
            ERR_CAN_RAW_CONFIGURATION = -178033,
            ERR_CAN_RAW_NOT_SUPPORTED = -178034,
            ERR_CAN_RESET_CONTROLLER = -178040,
            ERR_CAN_BUS_STATUS_BUS_OFF = -178041,
            ERR_CAN_BUS_STATUS_ERROR_PASSIVE = -178042,
            WARN_CAN_BUS_STATUS_ERROR_PASSIVE = 178042,
            ERR_CAN_TRANSMITTER_MSG_NOT_SENT = -178043,
            ERR_CAN_IDENTIFIER_TOO_BIG = -178050,
            ERR_CAN_BUS_NOT_ENABLED = -178060,
            ERR_CAN_XCP_CONNECT_FAILED = -178200,
            ERR_CAN_DAQ_RESOURCES_NOT_SUPPORTED = -178201,
            ERR_CAN_XCP_BYTE_ORDER_MISMATCH = -178202,
            ERR_CAN_XCP_SYNCH_UNKNOWN_CMD = -178203,
            ERR_CAN_XCP_RES_TEMP_NOT_ACCESSIBLE = -178204,
            ERR_CAN_XCP_GET_STATUS_FAILED = -178205,
            ERR_CAN_XCP_GET_SEED_FAILED = -178206,
            ERR_CAN_XCP_CANNOT_UNLOCK = -178207,
            ERR_CAN_XCP_UNLOCK_FAILED = -178208,
            ERR_CAN_XCP_UNLOCK_REJECTED = -178209,
            ERR_CAN_XCP_PARAMETERIZATION_FAILED = -178210,
            ERR_CAN_XCP_STOP_MEASUREMENT_FAILED = -178211,
            ERR_CAN_XCP_DAQ_FAILED = -178212,
            ERR_CAN_XCP_AFTER_SYNCH_TIME_OUT = -178213,
            ERR_CAN_XCP_SYNCH_TIMED_OUT = -178214,
            ERR_CAN_XCP_SESSION_TERMINATED = -178215,
            ERR_CAN_XCP_SYSTEM_ERROR = -178216,
            WARN_CAN_XCP_CTO_LENGTH_ADAPTED = 178220,
            WARN_CAN_XCP_CONNECT_TIMED_OUT = 178221,
            WARN_CAN_XCP_GET_STATUS_TIMED_OUT = 178222,
            WARN_CAN_XCP_GET_SEED_TIMED_OUT = 178223,
            WARN_CAN_XCP_UNLOCK_TIMED_OUT = 178224,
            WARN_CAN_XCP_PARAMETERIZATION_TIMED_OUT = 178225,
            WARN_CAN_XCP_STOP_MEASUREMENT_TIMED_OUT = 178226,
            WARN_CAN_XCP_DISCONNECTED_TIMED_OUT = 178227,
            WARN_CAN_XCP_DAQ_OVERLOAD = 178228,
            WARN_CAN_XCP_DAQ_TIMED_OUT = 178229,
            WARN_CAN_XCP_CORRUPTED_SKB_FILE = 178230,
            WARN_CAN_XCP_CMD_UNKNOWN_STATUS_CHECK = 178231,
            ERR_SYNTAX_IP_ADDRESS = -179000,
            ERR_SYNTAX_IP_SUBNETMASK = -179001,
            ERR_SYNTAX_IP_GATEWAY = -179002,
            ERR_SYNTAX_IM_DATE = -179003,
            ERR_SYNTAX_IM_DATE_SIZE = -179004,
            ERR_INVALID_CHARACTER_IN_NAME = -179100,
            ERR_XCP_DAQ_CAN_NOT_FREED = -179200,
            ERR_XCP_DAQ_LIST_CAN_NOT_CREATED = -179201,
            ERR_XCP_ODT_LIST_CAN_NOT_CREATED = -179202,
            ERR_XCP_ODT_ENTRY_CAN_NOT_CREATED = -179203,
            ERR_XCP_MEMORY_MAP_ADDRESS_NOT_UNIQUE = -179250,
            ERR_ETHERCAT_PARAMETERS = -179800,
            ERR_ETHERCAT_SIGNALREFERENCE_ALREADY_ASSIGNED = -179801,
            WARN_ETHERCAT_SIGNALREFERENCE_ALREADY_ASSIGNED = 179801,
            ERR_ETHERCAT_MAX_NUMBER_OF_TRANSMIT_PDO_ASSIGNED = -179802,
            WARN_ETHERCAT_MAX_NUMBER_OF_TRANSMIT_PDO_ASSIGNED = 179802,
            ERR_ETHERCAT_NOT_INIT_MODE = -179803,
            ERR_ETHERCAT_NO_FACTORY_RESET_NOT_INIT_MODE = -179804,
            ERR_PROFINET_PARAMETERS = -179850,
            WARN_PROFINET_PARAMETERS = 179850,
            ERR_PROFINET_PARAM_TIMEOUT = -179851,
            ERR_PROFINET_TOO_MANY_UNITS_REQUESTED = -179852,
            ERR_PROFINET_SLOT_0_1_RESERVED = -179853,
            ERR_PROFINET_SLOT_NOT_AVAILABLE = -179854,
            ERR_PROFINET_SUBSLOT_NOT_AVAILABLE = -179855,
            ERR_PROFINET_DEVICENAME_NOT_VALID = -179856,
            ERR_PROFINET_SLOT_SUBSLOT_NOT_UNIQUE = -179857,
            ERR_PROFINET_SLOT_SUBSLOT_CHANNEL_NOT_UNIQUE = -179858,
            ERR_PROFINET_LICENCE_NOT_VALID = -179870,
            ERR_SELECT_FIELDBUS_MODE = -179890,
            ERR_FIELDBUS_MODE_VALIDATION_REBOOT = -179891,
            ERR_ADDCONN_MODE_NOT_SUPPORTED = -179900,
            WARN_ANALOG_OUT_GUARD_TIMEOUT = 179901,
            WARN_ANALOG_OUT_ONTIMEOUT_VOLTAGE_MAX_POSSIBLE = 179902,
            WARN_ANALOG_OUT_ONTIMEOUT_VOLTAGE_MIN_POSSIBLE = 179903,
            WARN_ANALOG_OUT_GUARDTIME_MIN_POSSIBLE = 179904,
            WARN_ANALOG_OUT_GUARDTIME_MAX_POSSIBLE = 179905,
            ERR_ANALOG_OUT_MODE_NOT_SUPPORTED = -179910,
            WARN_ANALOG_OUT = 179911,
            WARN_ANALOG_OUT_SCALING_NOT_SUPPORTED_DISABLED = 179914,
            ERR_ANALOGOUT_NOT_AVAILABLE_IF_ANALOGIN_POLYNOMIAL_SCALING = -179915,
            ERR_DIGITALIO_MODE_NOT_OUTPUT = -179919,
            ERR_DIGITALIO_MODE_NOT_SUPPORTED = -179920,
            ERR_DIGITALIO_TRIGGER_LEVEL_TOO_LOW = -179921,
            ERR_DIGITALIO_TRIGGER_LEVEL_TOO_HIGH = -179922,
            WARN_SET_DIGITAL_IO_IS_INPUT = 179930,
            WARN_SET_DIGITAL_IO_IS_CONNECTED = 179931,
            ERR_MASK_RESULT_LONGER_THAN_64_BITS = -179937,
            ERR_MASK_SYNTAX = -179938,
            ERR_DELTA_MUST_BE_GREATER_THAN_ZERO = -179939,
            [Browsable(false), Obsolete("Misspelled, use ERR_DIVISOR_MUST_BE_GREATER_THAN_ZERO instead")]
            ERR_DIVIDER_MUST_BE_GREATER_THAN_ZERO = -179940,
            ERR_DIVISOR_MUST_BE_GREATER_THAN_ZERO = -179940,
            [Browsable(false), Obsolete("Misspelled, use WARN_DIVISOR_SET_TO_ZERO instead")]
            WARN_DIVIDER_SET_TO_ZERO = 179940,
            WARN_DIVISOR_SET_TO_ZERO = 179940,
            ERR_CAN_LISTEN_ONLY = -179941,
            WARN_CAN_TRANSMIT_LISTEN_ONLY = 179943,
            WARN_TIMER_SET_TO_NEAREST_POSSIBLE = 179944,
            WARN_TIMER_SET_TO_MINIMUM_POSSIBLE = 179945,
            ERR_CAN_CCP_DBC_DATA_INVALID = -179950,
            ERR_CAN_CCP_ERROR_CREATING_LOGGER = -179951,
            ERR_CAN_CCP_NOT_INITIALIZED = -179952,
            ERR_MATHTYPE_NOT_SUPPORTED = -185100,
            WARN_CHECK_ADDFUNC_PARAMETERS = 185101,
            WARN_MATH_DISABLED_SIGNALREFERENCE_OFF = 185102,
            WARN_PEAK_DISABLED_SIGNALREFERENCE_OFF = 185103,
            WARN_PEAK_DISABLED_ANALOGIN_SCALING_NOT_POSSIBLE = 185104,
            ERR_PEAK_NOT_POSSIBLE_ANALOGIN_SCALING = -185105,
            ERR_TIME_VALUE_OUT_OF_RANGE = -185308,
            ERR_TIME_NEGATIVE_OR_ZERO = -185309,
            ERR_TIME_NEGATIVE = -185310,
            WARN_MATH_RMS_PERIOD_CHANGED_TO_MIN = 185311,
            WARN_MATH_ROTVIBE_OUTPUTFILTER_SWITCHED_OFF = 185317,
            WARN_MATH_ROTVIBE_OUTPUT_HIGHPASS_ALIGNED = 185318,
            WARN_MATH_ROTVIBE_FILTER_SWITCHED_OFF = 185319,
            WARN_MATH_ROTVIBE_HIGHPASS_ALIGNED = 185320,
            WARN_MATH_SCALINGFACTOR_ZERO = 185322,
            ERR_MATH_PULSESPERROUND_LESS_THAN_1 = -185323,
            ERR_MATH_INTEGRATOR_NOT_ENABLED = -185324,
            ERR_MATH_UNIT_NOT_ENABLED = -185325,
            WARN_MATH_UNIT_NOT_ENABLED = 185325,
            ERR_MATH_PID_MODE_NOT_SUPPORTED = -185326,
            ERR_SEGMENT_COUNT_TOO_SMALL = -185327,
            ERR_SEGMENT_COUNT_TOO_BIG = -185328,
            WARN_MATH_LOGIC_TOO_MANY_INPUTS = 185330,
            ERR_MATH_LOGIC_ZERO_INPUTS = -185331,
            ERR_MATH_PARAM_REFUSED = -185396,
            ERR_PEAK_PARAM_REFUSED = -185397,
            ERR_GATE_PARAM_REFUSED = -185398,
            ERR_TESTSIGNAL_MODE_NOT_SUPPORTED = -185400,
            ERR_TESTSIGNAL_NOT_SUPPORTED = -185401,
            ERR_TESTSIGNAL_AMPLITUDETYPE_NOT_SUPPORTED = -185402,
            ERR_TESTSIGNAL_AMPLITUDE_LEVEL_MIN_MAX = -185403,
            ERR_TESTSIGNAL_AMPLITUDE_PEAKPEAK_DELTA = -185404,
            ERR_TESTSIGNAL_ZERO_DIVISION = -185405,
            ERR_TESTSIGNAL_FREQUENCY = -185407,
            ERR_TESTSIGNAL_WRONG_INDEX = -185410,
            WARN_TESTSIGNAL_DUTYCYCLE_SET_TO_MIN = 185412,
            WARN_TESTSIGNAL_DUTYCYCLE_SET_TO_MAX = 185413,
            WARN_TESTSIGNAL_PHASE_SET_TO_MIN = 185414,
            WARN_TESTSIGNAL_PHASE_SET_TO_MAX = 185415,
            ERR_TESTSIGNAL_VOLTAGE_OUT_OF_RANGE = -185416,
            ERR_TESTSIGNAL_ARBITRATION_SOURCETYPE_NOT_SUPPORTED = -185420,
            ERR_TESTSIGNAL_ARBITRATION_RUNMODE_NOT_SUPPORTED = -185421,
            ERR_TESTSIGNAL_ARBITRATION_REPETITIONRATE_NOT_SUPPORTED = -185422,
            ERR_TESTSIGNAL_ARBITRATION_BURSTMODE_NOT_SUPPORTED = -185423,
            ERR_TESTSIGNAL_NOT_ACTIVE_OR_NOT_CONSTANT = -185430,
            ERR_TESTSIGNAL_IS_ACTIVE = -185431,
            ERR_SIGNAL_GENERATOR_MODE_NOT_SUPPORTED = -185440,
            ERR_SIGNAL_GENERATOR_NOT_ENABLED = -185441,
            ERR_TESTSIGNAL_PARAM_REFUSED = -185499,
            /// <summary>
            /// From here on, magnitudes reach seven digits, up to 1,515,710. That is still far
            /// inside int range, so each value fits the int the imports return.
            /// </summary>
            WARN_MODULE_NOT_READY_FOR_FIELDBUS_ACQ = 1515710,
            ERR_ECAT_FUNCTIONBLOCK_SET_PDO_STATUS = -1515708,
            ERR_ECAT_FUNCTIONBLOCK_SET_PDO_INDEX = -1515707,
            ERR_ECAT_FUNCTIONBLOCK_CREATE_PROBLEM = -1515706,
            ERR_ECAT_RTSIGNALE_NOT_VALID = -1515705,
            WARN_ECAT_DEMUX_SIGNALE_NOT_VALID = 1515704,
            WARN_ECAT_MODULE_PARAM_NOT_READY = 1515703,
            ERR_ECAT_MODULE_STATUS_NOT_READABLE = -1515702,
            WARN_ECAT_CORRECTED_FW_SIGNALE_LIST_SIZE = 1515701,
            ERR_ECAT_COUNT_OF_FW_SIGNALS_LIMIT_REACHED = -1515700,
            ERR_NTP_SERVER_NOT_REACHED = -1515600,
            WARN_EXCITATIONCALIBRATION_DATA_MISSING = 1017998,
            WARN_CALCALIBRATION_DATA_MISSING = 1017997,
            ERR_MSP_DATA_CORRUPT = -1017996,
            ERR_INITJUST_FROM_MSP = -1017995,
            ERR_NO_VALID_INITJUST = -1017993,
            ERR_STORING_INITJUST = -1017992,
            ERR_GETTING_INITJUST = -1017991,
            ERR_PLLVOL_OUTOFRANGE = -1017990,
            ERR_PLLVOL_CORRUPT = -1017989,
            ERR_PLLVOL_FROM_MSP = -1017988,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_DATA_ADDR_BUSTEST = -1017987,
            ERR_DATA_RATE_DOMAIN_NOT_SUPPORTED = -1016100,
            ERR_SYS_FILENAME = -1016050,
            ERR_SYS_FILE_TOO_LARGE = -1016049,
            ERR_SYS_BAD_DELIVERY = -1016045,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYS_OPENLOGFILE = -1016040,
            ERR_SYS_FRAMEWORK_START = -1016035,
            ERR_SYS_OPEN_CLOSE_WD = -1016030,
            ERR_SYS_INVALID_TIME = -1016025,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYS_INVALID_HANDLE = -1016020,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYS_SHELL = -1016015,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYS_FILEIO = -1016010,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYS_OPENPIPE = -1016005,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYS_CLOSEPIPE = -1016004,
            ERR_SYS_TOO_MANY_EVENTS = -1016003,
            ERR_SYS_CREATING_OBJECT = -1016002,
            ERR_SPI_OPEN_DRIVER = -1015050,
            ERR_SPI_WAKEUP_DAC = -1015049,
            ERR_SPI_WRITE_DRIVER_DIGITS = -1015048,
            ERR_SPI_WRITE_DRIVER_COMMAND = -1015047,
            ERR_SPI_VOLT_OUTOF_RANGE = -1015040,
            ERR_SPI_PLLDAC = -1015039,
            ERR_SYNC_OPEN_DRIVER = -1015033,
            ERR_SYNC_ANY_TSD_PROBLEM = -1015032,
            ERR_SYNC_NOT_ALL_MODULES_READY = -1015031,
            ERR_SYNC_TIMESOURCE_DATA_NOT_VALID = -1015030,
            ERR_SYNC_ACTIVATE_ETHERCAT = -1015029,
            ERR_SYNC_ACTIVATE_IRIG = -1015028,
            ERR_SYNC_ACTIVATE_PTP = -1015027,
            ERR_SYNC_ACTIVATE_NTP = -1015026,
            ERR_SYNC_ACTIVATE_AUTO = -1015025,
            ERR_PARAM_IP_ADDRESS_SYNTAX = -1015023,
            ERR_PARAM_SYNC_TIMESOURCE_NOT_SUPPORTED = -1015022,
            ERR_SYNC_CYCLEDIFF_TOO_LARGE = -1015021,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_FREE_CHANNEL = -1015019,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_RECV_CTX_RUNNING = -1015017,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_ALLOC_TX = -1015014,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_FREE_TX = -1015013,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_ALLOC_RX = -1015012,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_FREE_RX = -1015011,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_DRIVER = -1015010,
            ERR_SYNC_NOT_IN_SYNC = -1015009,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_INIT_VOLTAGE = -1015008,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_ADJUST_PLL = -1015007,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_SYNCBUF_EMPTY = -1015006,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_SYNC_CTX = -1015005,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_ADJ_SET_INIT_CAL_FACTS = -1014999,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_ADJ_SET_ACT_JUST_FACTS = -1014998,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_ADJ_GET_ACT_JUST_FACTS = -1014997,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_ADJ_GET_INIT_CAL_FACTS = -1014996,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_ADJ_GET_INIT_MEAS_FACTS = -1014995,
            ERR_ADJ_MEASRANGE_INVALID = -1014994,
            ERR_ADJ_MEASRANGE_OVERRUN = -1014993,
            ERR_ADJ_WRONG_CONNECTOR = -1014992,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_THERMO_WRONG_CONNECTOR = -1014982,
            ERR_CONN_WRONG_CONNECTOR = -1014801,
            [Browsable(false), Obsolete("No longer available starting with V4.5.3")]
            ERR_CONN_INSTANCE_NULL = -1014800,
            ERR_ANALOGOUT_NOCONN = -1014603,
            ERR_ANALOGOUT_SIGOVFL = -1014602,
            ERR_ANALOGOUT_OCCF = -1014601,
            ERR_ANALOGOUT_OVFL = -1014600,
            ERR_SIGNALREFERENCE_DIGITALIOINDEX_LOCAL_NOT_SUPPORTED = -1014511,
            ERR_SIGNALREFERENCE_PEAKINDEX_LOCAL_NOT_SUPPORTED = -1014510,
            ERR_SIGNALREFERENCE_MATHINDEX_LOCAL_NOT_SUPPORTED = -1014509,
            ERR_SIGNALREFERENCE_ALARMINDEX_LOCAL_NOT_SUPPORTED = -1014508,
            ERR_SIGNALREFERENCE_CONNECTOR_LOCAL_NOT_SUPPORTED = -1014507,
            ERR_SIGNALREFERENCE_SIGNALINDEX_LOCAL_NOT_SUPPORTED = -1014506,
            ERR_SIGNALREFERENCE_CANNOT_CREATE = -1014505,
            ERR_SIGNALREFERENCE_UNKNOWN = -1014504,
            WARN_SIGNALREFERENCE_UNKNOWN = 1014504,
            ERR_PARAM_LEVELS_IDENTICAL = -1014503,
            ERR_SIGNALREFERENCE_CONNECTOR_NOT_SUPPORTED = -1014502,
            WARN_MAX_ISO_SIGNALINDEX_REACHED = 1014501,
            ERR_SIGNALREFERENCE_SIGNALINDEX_NOT_SUPPORTED = -1014500,
            ERR_INDEX_NOT_SUPPORTED = -1014499,
            ERR_SIGNALREFERENCE_SIGNALTYPE_NOT_SUPPORTED_OR_SYNTAX_ERROR = -1014498,
            WARN_SIGNALREFERENCE_EMPTY = 1014497,
            ERR_MODULEREFERENCE_SYNTAX = -1014496,
            ERR_SIGNALREFERENCE_PEAKINDEX_NOT_SUPPORTED = -1014495,
            ERR_SIGNALREFERENCE_MATHINDEX_NOT_SUPPORTED = -1014494,
            ERR_SIGNALREFERENCE_ALARMINDEX_NOT_SUPPORTED = -1014493,
            ERR_MODULEREFERENCE_NOT_LOCAL = -1014492,
            ERR_MODULEREFERENCE_NOT_EXTERNAL = -1014491,
            ERR_SIGNALREFERENCE_SYNTAX = -1014490,
            ERR_PHYSUNIT_NOT_AVAILABLE = -1014489,
            ERR_SIGNALREFERENCE_ASYNCSIGNAL_NOT_ALLOWED_OR_SYNTAX_ERROR = -1014488,
            ERR_SIGNALREFERENCE_DIGITALIOINDEX_NOT_SUPPORTED = -1014487,
            ERR_SIGNALREFERENCE_NOT_BINARY_OR_SYNTAX_ERROR = -1014486,
            WARN_CHECK_SIGNALREFERENCE_IS_BINARY = 1014485,
            ERR_IOCTL_DEVICE = -1014414,
            ERR_DEVICE_NOT_OPEN = -1014413,
            ERR_CLOSE_DEVICE = -1014412,
            ERR_DEVICE_ALREADY_OPEN = -1014411,
            ERR_OPEN_DEVICE = -1014410,
            ERR_PINFO_NULL = -1014406,
            ERR_POINTER_NULL = -1014405,
            ERR_PARAMSETTINGS_NULL = -1014404,
            ERR_PARAM_CALCSYNCSIGNAL = -1014403,
            ERR_PPLATFORM_NULL = -1014402,
            ERR_PAMP_NULL = -1014401,
            ERR_PANALOG_NULL = -1014400,
            ERR_TEDS_DATA = -1014374,
            ERR_NO_SIGNAL_GENERATOR_UNIT_AVAILABLE = -1014348,
            ERR_NO_GATE_UNIT_AVAILABLE = -1014347,
            ERR_NO_PEAK_UNIT_AVAILABLE = -1014346,
            ERR_NO_MATH_UNIT_AVAILABLE = -1014345,
            ERR_NO_ALARM_UNIT_AVAILABLE = -1014344,
            ERR_NO_DIGITAL_IO_AVAILABLE = -1014343,
            ERR_NO_CAN_CONNECTORS_AVAILABLE = -1014342,
            ERR_NO_ANALOG_OUT_CONNECTORS_AVALIBALE = -1014341,
            ERR_NO_ANALOG_IN_CONNECTORS_AVAILABLE = -1014340,
            ERR_HANDLING_EXTERNAL_ADAPTOR = -1014334,
            ERR_MODE_NOT_SUPPORTED_BY_SENSORTYPE = -1014333,
            WARN_MODE_NOT_SUPPORTED_BY_SENSORTYPE = 1014333,
            ERR_NOT_AVAILABLE_IF_EXTERNAL_ADAPTOR_PRESENT = -1014332,
            WARN_NOT_AVAILABLE_IF_EXTERNAL_ADAPTOR_PRESENT = 1014332,
            ERR_EXECUTE_CONTROL = -1014330,
            WARN_EXECUTE_CONTROL = 1014330,
            ERR_VALUE_NOT_SUPPORTED = -1014324,
            WARN_VALUE_NOT_SUPPORTED = 1014324,
            ERR_AVAILABLE_ONLY_WITH_EXTERNAL_ADAPTOR = -1014323,
            WARN_AVAILABLE_ONLY_WITH_EXTERNAL_ADAPTOR = 1014323,
            ERR_CONTROL_NOT_SUPPORTED_BY_SENSORTYPE = -1014322,
            ERR_CONTROL_NOT_SUPPORTED_AT_CONNECTOR = -1014321,
            ERR_CONTROL_NOT_SUPPORTED = -1014320,
            WARN_CONTROL_NOT_SUPPORTED = 1014320,
            ERR_MODE_NOT_SUPPORTED = -1014319,
            WARN_MODE_NOT_SUPPORTED = 1014319,
            ERR_KEY_NOT_FOUND = -1014318,
            ERR_NO_SPACE_LEFT = -1014317,
            ERR_ASSEMBLY_SIZE_NOT_SUPPORTED = -1014316,
            WARN_CTRL_PEAKMODE_SIGNALCTRL = 1014310,
            WARN_CTRL_RUNMODE_SIGNALCTRL = 1014309,
            ERR_CTRL_UNABLE_TO_SET_SIGNALGENERATOR = -1014308,
            ERR_CTRL_UNABLE_TO_CONTROL_ALARM_UNIT = -1014307,
            ERR_CTRL_UNABLE_TO_CONTROL_PEAK_UNIT = -1014306,
            ERR_CTRL_UNABLE_TO_SET_ZERO = -1014305,
            ERR_CTRL_UNSPECIFIED = -1014302,
            ERR_WRONG_SECURITY_CODE = -1014301,
            ERR_CTRL_WRONG_PAR = -1014300,
            ERR_CALPOINT_TYPE_PROTECTED = -1014299,
            ERR_CAN_RAW_BUFFER_OVERRUN = -1014286,
            ERR_CAN_RAW_RECEIVER_ENABLE_DISABLE = -1014285,
            ERR_CAN_RESOURCE_OVERLOAD = -1014284,
            ERR_TRANSMISSIONTYPE_SOURCECHANGE_NO_SUPPORT_64_BIT = -1014282,
            ERR_CAN_WRONG_INDEX = -1014281,
            ERR_CAN_VALUE_ON_ERROR_TYPE_NOT_SUPPORTED = -1014280,
            WARN_CAN_BITRATE_ABOVE_MAX_STANDARD = 1014275,
            ERR_CAN_SET_BITRATE = -1014274,
            WARN_CAN_BITRATE_CHANGED = 1014273,
            WARN_CAN_BITRATE_SAMPLEPOINTRATIO_CHANGED = 1014272,
            ERR_CAN_ANY_DECODER_TIMEOUT = -1014271,
            WARN_CAN_ANY_DECODER_TIMEOUT = 1014271,
            ERR_CAN_ANY_DECODER_LOSS_OF_SIGNAL = -1014270,
            WARN_CAN_ANY_DECODER_LOSS_OF_SIGNAL = 1014270,
            ERR_CAN_MAPPING_MESSAGE_INACTIVE = -1014269,
            ERR_CAN_MAPPING_SOURCES_OVERLAP = -1014268,
            WARN_CAN_MAPPING_NO_SOURCE_DEFINED = 1014266,
            ERR_ONLY_ONE_MAPPINGSOURCE_POSSIBLE = -1014265,
            WARN_SIGNALLENGTH_CHANGED = 1014261,
            /// <summary>
            /// Obsolete alias: ERR_CAN_ECU and ERR_CAN_CCP both equal -1014259. Enum.GetName may
            /// report either name for that value.
            /// </summary>
            [Obsolete("ERR_CAN_ECU renamed to ERR_CAN_CCP"), Browsable(false)]
            ERR_CAN_ECU = -1014259,
            ERR_CAN_CCP = -1014259,
            ERR_CAN_WRITE_CANSIGNAL = -1014258,
            ERR_CAN_TRANSMIT_SIGNALREFERENCE_INVALID = -1014257,
            ERR_CAN_TRANSMIT_MODULEREFERENCE_NOT_LOCAL = -1014256,
            ERR_CAN_TRANSMIT_MSG = -1014255,
            WARN_CAN_TRANSMISSIONTYPE_CHANGED = 1014254,
            ERR_CAN_TRANSMISSIONTYPE_NOT_SUPPORTED = -1014253,
            [Browsable(false), Obsolete("Misspelled, use ERR_CAN_CONNECTOR_NOT_SUPPORTED instead")]
            ERR_CAN_CONNECTORNO = -1014252,
            ERR_CAN_CONNECTOR_NOT_SUPPORTED = -1014252,
            ERR_CAN_TRANSMIT_CHANNEL = -1014250,
            ERR_CAN_TRANSMIT_USERDEF_MSG = -1014245,
            ERR_CAN_TRANSMIT_BYTEORDER_NOT_SUPPORTED = -1014244,
            ERR_CAN_TRANSMIT_TABLE = -1014243,
            ERR_CAN_TRANSMIT_BYTEVALUE_255 = -1014242,
            ERR_CAN_TRANSMIT_BYTECOUNT = -1014241,
            ERR_CAN_TRANSMITTER_USERDEF_MSG_SET_TABLE = -1014240,
            ERR_CAN_DECODER_MODELENGTH_64 = -1014238,
            ERR_CAN_DECODER_MODESTARTBIT_63 = -1014237,
            ERR_CAN_DECODER_LENGTH_64 = -1014236,
            ERR_CAN_DECODER_STARTBIT_63 = -1014235,
            ERR_CAN_COMBINATION_IDENTIFIER_FRAMEFORMAT = -1014234,
            ERR_CAN_CHANNELNO = -1014233,
            ERR_CAN_DECODER_MODE_STARTBIT_LENGTH = -1014232,
            ERR_CAN_COMBINATION_STARTBIT_LENGTH = -1014231,
            ERR_CAN_DECODER_FORMAT_DOUBLE = -1014230,
            ERR_CAN_DECODER_FORMAT_FLOAT = -1014229,
            ERR_CAN_DECODER_FORMAT_32 = -1014228,
            ERR_CAN_DECODER_RBUFNO_INVALID = -1014227,
            ERR_CAN_DECODER_RBUFNO_USED_TWICE = -1014226,
            ERR_CAN_DECODER_GET_TABLE = -1014225,
            ERR_CAN_DECODER_SET_TABLE = -1014224,
            ERR_CAN_DECODER_TABLE_FULL = -1014223,
            ERR_CAN_DECODER_DISABLE = -1014222,
            ERR_CAN_DECODER_ENABLE = -1014221,
            ERR_CAN_DECODER_TABLE_NOT_VALID = -1014220,
            ERR_CAN_DECODER_PARAM_CAN_SIGNAL = -1014219,
            ERR_CAN_NO_RESPONSE = -1014218,
            WARN_CAN_RESET_REQUEST = 1014217,
            ERR_CAN_TRANSMITTER_OVERRUN = -1014216,
            ERR_CAN_BUS_ERROR_TRANSMITTER = -1014215,
            ERR_CAN_BUS_WARNING_TRANSMITTER = -1014214,
            WARN_CAN_BUS_WARNING_TRANSMITTER = 1014214,
            ERR_CAN_RECEIVER_OVERRUN = -1014213,
            ERR_CAN_BUS_OFF = -1014212,
            ERR_CAN_BUS_ERROR_RECEIVER = -1014211,
            ERR_CAN_BUS_WARNING_RECEIVER = -1014210,
            WARN_CAN_BUS_WARNING_RECEIVER = 1014210,
            ERR_CAN_INIT_CANSIGNAL_PARAMS = -1014209,
            ERR_CAN_GET_BITRATE = -1014208,
            ERR_CAN_GET_STATE = -1014207,
            ERR_CAN_INVALID_HANDLE = -1014206,
            ERR_CAN_INDEX = -1014205,
            ERR_CAN_IOCTL = -1014204,
            /// <summary>
            /// ERR_CAN_BITRATE_NOT_AVAILABLE and ERR_CAN_BITRATE_NOT_SUPPORTED share -1014203, so
            /// replacing one with the other in code changes nothing at run time.
            /// </summary>
            [Browsable(false), Obsolete("Misspelled, use ERR_CAN_BITRATE_NOT_SUPPORTED instead")]
            ERR_CAN_BITRATE_NOT_AVAILABLE = -1014203,
            ERR_CAN_BITRATE_NOT_SUPPORTED = -1014203,
            ERR_CAN_DISABLE = -1014202,
            ERR_CAN_ENABLE = -1014201,
            ERR_CAN_OPENDRV = -1014200,
            ERR_FBFS_ACCESS_LED = -1014191,
            ERR_FBFS_ACCESS_CAN = -1014190,
            ERR_DAQ_SET_CARRIERFREQ_MODE = -1014143,
            ERR_DAQ_SET_FREEZED_FLAG = -1014142,
            ERR_DAQ_SET_RTMEASMODE = -1014141,
            ERR_DAQ_TRIGTIME = -1014140,
            ERR_DAQ_TRIGGERUNKNOWN = -1014139,
            ERR_DAQ_ISOSIGNALLIST_VERSION = -1014138,
            ERR_DAQ_AMP_NULL = -1014137,
            ERR_DAQ_RTDRIVER_NULL = -1014133,
            ERR_DAQ_WRONG_CHAN_TYPE = -1014131,
            ERR_DAQ_GET_DEMOD_INFO = -1014127,
            ERR_DAQ_SET_ERRORBUF = -1014125,
            ERR_DAQ_DRV_SET_PT_COEFFS = -1014124,
            ERR_DAQ_DRV_SET_COLDJUNCTION = -1014123,
            ERR_DAQ_DRV_SET_INITJUST = -1014122,
            ERR_SCALING_POLYNOM_TOO_MUCH_COEFFS = -1014120,
            ERR_SCALING_POLYNOM_NOT_ENOUGH_COEFFS = -1014119,
            ERR_SCALING_POLYNOM_TOO_MUCH_SEGMENTS = -1014118,
            ERR_SCALING_LINTABLE_TOO_MUCH_POINTS = -1014117,
            ERR_SCALING_POLYNOM_NOT_ENOUGH_SEGMENTS = -1014116,
            ERR_ACCESS_RTDRIVER = -1014115,
            ERR_SCALING_LINTABLE_NOT_ENOUGH_POINTS = -1014114,
            ERR_DAQ_SCALING_INTERNAL = -1014113,
            ERR_DAQ_SCALETYPE = -1014112,
            ERR_WRONG_CHANNEL_INDEX = -1014111,
            ERR_WRONG_SIG_INDEX = -1014110,
            ERR_WRONG_CONNECTOR = -1014109,
            ERR_DAQ_INITJUST_NOTFOUND = -1014108,
            ERR_DAQ_INITJUST_POINTNR = -1014107,
            ERR_DAQ_INITJUST_WRONGPAR = -1014106,
            ERR_DAQ_SIGID_LEN = -1014105,
            ERR_DAQ_SIGID_UNKNOWN = -1014102,
            ERR_DAQ_FILTER = -1014100,
            ERR_DAQ_SIGNAL_NOT_AVAILABLE = -1014099,
            ERR_DAQ_ADD_FBTYPE = -1014098,
            ERR_DAQ_ADD_FB_INSTANCE = -1014097,
            ERR_DAQ_SET_FB_INPUT = -1014096,
            ERR_DAQ_OUTRATE = -1014095,
            ERR_DAQ_SET_BUFFER_PARS = -1014094,
            ERR_DAQ_SET_ZEROVAL = -1014093,
            ERR_DAQ_SCALING_PARAMS = -1014090,
            ERR_DAQ_SET_ISO_MODULE_ID = -1014089,
            ERR_DAQ_SET_ISO_TRANSMIT = -1014088,
            ERR_DAQ_GET_ISO_TRANSMIT = -1014087,
            ERR_TOO_MANY_ISO_TRANSMIT_OR_CHECK_BANDWIDTH = -1014086,
            ERR_DAQ_OVERRUN = -1014085,
            ERR_DAQ_UNDEFINED = -1014082,
            ERR_DAQ_FIFO_SYNC = -1014070,
            /// <summary>
            /// Declaration order is not numeric order: ERR_DAQ_OVERLOAD at -1014060 comes before
            /// ERR_DAQ_PROCESS at -1014061. Enum.GetValues sorts members by their unsigned bit
            /// pattern, so all non-negative codes come before the negative ones.
            /// </summary>
            ERR_DAQ_OVERLOAD = -1014060,
            ERR_DAQ_PROCESS = -1014061,
            ERR_DAQ_OCCF = -1014055,
            ERR_DAQ_LIMSE = -1014050,
            ERR_DAQ_NOSIGNALSUBSCRIBED = -1014030,
            ERR_DAQ_BUFFERSIZE = -1014025,
            ERR_DAQ_AMPOFF = -1014023,
            ERR_DAQ_OPENRTDRV = -1014010,
            ERR_DAQ_SUBSCR_RUNNING = -1014006,
            ERR_DAQ_SUBSCR_UUID = -1014005,
            ERR_DAQ_SUBSCR_STATE = -1014004,
            ERR_DAQ_SUBSCRITION = -1014002,
            ERR_DATA_FORMAT_NOT_SUPPORTED = -1010000,
            ERR_SRV_STAT_COMPOSER = -1004305,
            ERR_MTHD_SYS_NORESTARTFKT = -1004260,
            ERR_MTHD_SYS_WRONGCHANTYPE = -1004242,
            ERR_MTHD_SYS_WRONGCHAN = -1004240,
            ERR_MTHD_SYS_INVALIDFWFILE = -1004208,
            ERR_MTHD_SYS_FILENOTFOUND = -1004201,
            ERR_OPENFILE = -1004200,
            ERR_WRITE_FILE = -1004199,
            ERR_READ_FILE = -1004198,
            ERR_PARSE_XML_SETTING_REFUSED = -1004160,
            ERR_PAR_WRONG_TYPE = -1004153,
            WARN_PAR_NODEFSET = 1004148,
            ERR_PAR_VIEWID_INUSE = -1004146,
            ERR_PAR_READING_VAL = -1004144,
            WARN_PAR_EMPTY_VAL = 1004143,
            ERR_PAR_VIEWINVALID = -1004142,
            ERR_PAR_WRONGXPATHSTATE = -1004140,
            ERR_PAR_XPATHINVALID = -1004138,
            ERR_PAR_NOROOT = -1004136,
            WARN_PAR_PARSING = 1004134,
            ERR_PAR_PARSING = -1004135,
            ERR_PAR_INVALIDADDR = -1004118,
            WARN_PAR_INVALIDADDR = 1004118,
            WARN_PAR_TAGUNKOWN = 1004112,
            ERR_PAR_TAGUNKOWN = -1004111,
            ERR_PAR_OUTOFRANGE = -1004110,
            WARN_PAR_OUTOFRANGE = 1004110,
            ERR_PAR_INVALIDATTR = -1004109,
            WARN_PAR_READONLY = 1004108,
            ERR_PAR_CHOICEINVALID = -1004107,
            ERR_PAR_CNTXTLOST = -1004106,
            ERR_PAR_CHOICEVALUESYNTAXINVALID = -1004105,
            ERR_PAR_RESTOREFAILED = -1004104,
            ERR_PAR_XMLINVALID = -1004103,
            ERR_TXTELCONTAINER_TOO_SMALL = -1003001,
            ERR_PARSE_PROCESSING_DATA = -1002002,
            ERR_PARSE_INVALID_DATA = -1002001,
            ERR_UTIL_FILE_RESTORE = -1001140,
            ERR_UTIL_INVALID_FILEHANDLE = -1001136,
            ERR_UTIL_STRCONVERT = -1001132,
            ERR_UTIL_NO_PATTERN_MATCH = -1001131,
            ERR_EVFLG_TIMEOUT = -1001130,
            ERR_UTIL_TIMER_INVALID = -1001125,
            WARN_UTIL_TIMER_WASRUNNING = 1001025,
            ERR_UTIL_LANGUAGE = -1001110,
            ERR_COMPOSER_TAG_NOT_DEFINED = -1001002,
            ERR_NET_NETWORKADAPTER = -1000680,
            ERR_UDP_BINDTODEVICE = -1000658,
            ERR_UDP_BIND = -1000656,
            ERR_UDP_SETBROADCAST = -1000654,
            ERR_UDP_SETREUSEADR = -1000652,
            ERR_UDP_OPENSOCK = -1000650,
            ERR_TCP_BIND = -1000644,
            ERR_TCP_LISTEN = -1000642,
            ERR_TCP_CHECKIP = -1000638,
            ERR_TCP_GETADR = -1000636,
            ERR_TCP_GETPORT = -1000635,
            ERR_TCP_SETNODELAY = -1000632,
            ERR_TCP_SETNONBLOCK = -1000630,
            ERR_TCP_OPENSOCK = -1000628,
            ERR_TCP_CONNECT = -1000626,
            ERR_TCP_ACCEPT = -1000624,
            ERR_TCP_CONNECT_FAILED = -1000620,
            ERR_TCP_SOCKET_EINTR = -1000604,
            ERR_TCP_SOCKET_DESCRIPTOR = -1000602,
            ERR_CON_REC = -1000524,
            ERR_CON_SENDING = -1000522,
            ERR_CON_INVALID_TELTYPE = -1000510,
            ERR_CON_ADRRESINI_FAILED = -1000504,
            ERR_CON_CONHNDLR_UUIDUNKNOWN = -1000500,
            ERR_TRANS_READINGHDR = -1000430,
            ERR_TRANS_NOTFOUND = -1000420,
            ERR_TRANS_CANCELED = -1000419,
            ERR_TRANS_SEND_REQ_TIMEOUT = -1000416,
            ERR_TRANS_ACK_TIMEOUT = -1000417,
            ERR_TRANS_REQ_TIMEOUT = -1000418,
            ERR_TRANS_INVALID_TELFORMAT = -1000414,
            ERR_TRANS_REQUESTOR_WRONGPROTTYPE = -1000404,
            ERR_TRANS_RESPONDER_WRONGPROTTYPE = -1000405,
            ERR_TRANS_NOT_FOR_US = -1000406,
            ERR_SRV_CONTROL = -1000300,
            ERR_SRV_NODATA = -1000275,
            ERR_SRV_NORESPONSE_YET = -1000271,
            ERR_SRV_REQRMTHD_NOREQTEL = -1000265,
            ERR_SRV_PARAMERROR = -1000255,
            ERR_SRV_MTHDOUT_UNKNOWNMTHD = -1000203,
            ERR_SRV_MTHDOUT_WRONGANSW = -1000202,
            ERR_SRV_MTHDOUT_TOOMUCH = -1000201,
            ERR_SRV_UNKNOWNSRV = -1000107,
            ERR_SRV_UNKNOWNMTHD = -1000106,
            /// <summary>
            /// Members may appear in any order, so a new code can go anywhere. But its value must
            /// not equal another member's unless an alias is intended, because equal values make
            /// ToString ambiguous.
            /// </summary>
            ERR_INDEX_OUT_OF_RANGE = -1000000,
        }

        /// <summary>
        /// Public view numbers built from the private enParView, so the numbers are kept in one
        /// place. Each member needs an (int) cast because enum members do not convert between enum
        /// types. For example, (uint)eViewType.ErrorReply is 20 and (uint)eViewType.ConnectorParams
        /// is 5, the UInt32 form the View parameters take.
        /// </summary>
        public enum eViewType
        {
            ParamRequest = (int)enParView.PARVIEW_IOPARAM,
            CommParams = (int)enParView.PARVIEW_COMSETTINGS,
            HardwareParams = (int)enParView.PARVIEW_HWPARAM,
            SystemParams = (int)enParView.PARVIEW_SYSPARAM,
            InitJustParams = (int)enParView.PARVIEW_FACTJUST,
            ConnectorParams = (int)enParView.PARVIEW_CONNECTORPARAM,
            AdditionalFunctionParams = (int)enParView.PARVIEW_ADDFUNCPARAM,
            RealTimeMappingParams = (int)enParView.PARVIEW_RTMAPPINGPARAM,
            AdditionalConnectorParams = (int)enParView.PARVIEW_ANALOGOUTPARAM,
            RealTimeSignalParams = (int)enParView.PARVIEW_RTSIGNALSPARAM,
            TestTree = (int)enParView.PARVIEW_TESTTREE,
            ErrorReply = (int)enParView.PARVIEW_ERRREPLY,
        }

        /// <summary>
        /// Backed by uint, which gives it the 4-byte width it has inside stConModulInfo. ETHERNET
        /// follows 0 and becomes 1, 1394 is set to 3, and NOINTERFACE follows it as 4. So 2 has no
        /// name and prints as 2.
        /// </summary>
        internal enum enComInterfaceType : uint
        {
            COMINTERFACE_VIAROUTER = 0,
            COMINTERFACE_ETHERNET,
            COMINTERFACE_1394 = 3,
            COMINTERFACE_NOINTERFACE
        }

        /// <summary>
        /// Numbers run from 0 to 10 and then jump to 20 for PARVIEW_ERRREPLY, so values 11 to 19
        /// have no name. Being private, it is reached only through eViewType's initializers.
        /// </summary>
        private enum enParView
        {
            PARVIEW_IOPARAM = 0,
            PARVIEW_COMSETTINGS = 1,
            PARVIEW_HWPARAM = 2,
            PARVIEW_SYSPARAM = 3,
            PARVIEW_FACTJUST = 4,
            PARVIEW_CONNECTORPARAM = 5,
            PARVIEW_ADDFUNCPARAM = 6,
            PARVIEW_RTMAPPINGPARAM = 7,
            PARVIEW_ANALOGOUTPARAM = 8,
            PARVIEW_RTSIGNALSPARAM = 9,
            PARVIEW_TESTTREE = 10,
            PARVIEW_ERRREPLY = 20,
        }

        /// <summary>
        /// One enum with two roles. The first nine members select a case in ComposeSignalReference,
        /// and those and the last four are also written into the composed string by name. So
        /// renaming a member changes the text produced; renaming AnalogIn or Connector changes
        /// AnalogIn_Connector1.Signal1.
        /// </summary>
        internal enum eSignalRef
        {
            AnalogIn,
            AnalogOut,
            CanReceiver,
            Math,
            Peak,
            Gate,
            Alarm,
            DigitalIO,
            SignalGenerator,
            /// <summary>
            /// Connector, Index, Decoder and Signal serve as the word parts of the reference
            /// formats. Passed as the signalRef argument, they reach the default branch and produce
            /// an empty string.
            /// </summary>
            Connector,
            Index,
            Decoder,
            Signal
        }

        /// <summary>
        /// With Pack = 1 there is no padding: Count takes 4 bytes, followed by 256 stErrorItem
        /// records of 148 bytes each. So Marshal.SizeOf gives 4 + 256 x 148 = 37,892 bytes, copied
        /// to native memory and back on each ref call to SELDAVIK_XSTAT_GetErrorStatus.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct stErrorList
        {
            public UInt32 Count;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_STATUSLIST_ITEMS)]
            public stErrorItem[] Item;

            /// <summary>
            /// Sizes Item to exactly MAX_STATUSLIST_ITEMS, since a ByValArray field whose array
            /// length does not match SizeConst fails to marshal. count sets only the Count field;
            /// the array is full length whatever count is.
            /// </summary>
            public stErrorList(UInt32 count)
            {
                Count = count;
                Item = new stErrorItem[MAX_STATUSLIST_ITEMS];
            }
        }

        /// <summary>
        /// Same record type as stErrorList, but with 550 slots. The two lists differ only in that
        /// count, which puts this one at 4 + 550 x 148 = 81,404 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct stErrorListEx
        {
            public UInt32 Count;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_STATUSLIST_ITEMS_EX)]
            public stErrorItem[] Item;

            public stErrorListEx(UInt32 count)
            {
                Count = count;
                Item = new stErrorItem[MAX_STATUSLIST_ITEMS_EX];
            }
        }

        /// <summary>
        /// This struct has no StructLayout attribute, so it is laid out sequentially with natural
        /// alignment, not with Pack = 1 like the status structs. In a 64-bit process UUID takes
        /// bytes 0-7, the two uint enums 8-15, reserved 16-23 and reserved2 24-27, padded to 32
        /// bytes. In a 32-bit process reserved shrinks to 4 bytes and the element is 24 bytes. All
        /// fields are blittable, so an array passed to SELDAVIK_XSTAT_GetConnectedModules is pinned
        /// and written in place with this stride. Each element must therefore match the native
        /// size.
        /// </summary>
        internal struct stConModulInfo
        {
            public UInt64               UUID;
            /// <summary>
            /// DevType can hold flag combinations from eDeviceType. For example, a raw 0x80000002
            /// reads back as DEVTYPE_LEAF_VIAROUTER.
            /// </summary>
            public eDeviceType          DevType;
            public enComInterfaceType   InterfaceType;
            UIntPtr reserved;
            Int32 reserved2;
        }

        /// <summary>
        /// Five 4-byte integers followed by 128 bytes of inline text, 148 bytes in all with Pack =
        /// 1. StructLayout defaults to CharSet.Ansi, so each text character takes one byte. Code is
        /// signed and can be cast to eError directly.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct stErrorItem
        {
            public UInt32 Level;
            public Int32 Code;
            public UInt32 Connector;
            public UInt32 Channel;
            public UInt32 Signal;
            /// <summary>
            /// ByValTStr embeds the characters in the struct rather than a pointer. The marshaler
            /// keeps the last of the 128 bytes for the null, so at most 127 characters fit.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ERR_TEXT_LEN)]
            public string ErrText;
        }

        /// <summary>
        /// Each stModStatItem is 4 x 4 + 8 + 128 = 152 bytes, so this list is 4 + 256 x 152 =
        /// 38,916 bytes. The Ex form with 550 slots is 4 + 550 x 152 = 83,604 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct stModStatList
        {
            public UInt32 Count;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_STATUSLIST_ITEMS)]
            public stModStatItem[] Item;
            /// <summary>
            /// Fills Item with exactly MAX_STATUSLIST_ITEMS default records, for the same length
            /// rule as the stErrorList constructor. count only sets Count.
            /// </summary>
            public stModStatList(UInt32 count)
            {
                Count = count;
                Item = new stModStatItem[MAX_STATUSLIST_ITEMS];
            }

        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct stModStatListEx
        {
            public UInt32 Count;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_STATUSLIST_ITEMS_EX)]
            public stModStatItem[] Item;

            public stModStatListEx(UInt32 count)
            {
                Count = count;
                Item = new stModStatItem[MAX_STATUSLIST_ITEMS_EX];
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct stModStatItem
        {
            public UInt32 Connector;
            public UInt32 Channel;
            public UInt32 Signal;
            public UInt32 Id;
            /// <summary>
            /// With Pack = 1, this UInt64 sits at offset 16, right after the four UInt32 fields. 16
            /// is already a multiple of 8, so natural alignment would give the same offset.
            /// </summary>
            public UInt64 Value;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ERR_TEXT_LEN)]
            public string Info;
        }

        /// <summary>
        /// Each stSignalListItem is SIGID_LEN + 1 = 125 bytes, so this list is 4 + 512 x 125 =
        /// 64,004 bytes. It is copied both ways on every SELDAVIK_XDAQ_GetSignalList call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct stSignalList
        {
            /// <summary>
            /// SigIds always has MAX_SIGNALS = 512 slots, whatever value SigCnt is given.
            /// </summary>
            public UInt32 SigCnt;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SIGNALS)]
            public stSignalListItem[] SigIds;

            public stSignalList(UInt32 count)
            {
                SigCnt = count;
                SigIds = new stSignalListItem[MAX_SIGNALS];
            }
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        internal struct stSignalListItem
        {
            /// <summary>
            /// SIGID_LEN + 1 leaves one byte for the terminating null, so a signal id of up to 124
            /// ANSI characters fits.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = SIGID_LEN + 1)]
            public string SigId;
        }

        #region Defines

        /// <summary>
        /// Constants are compiled into each place that uses them. The numeric-looking ones are
        /// strings, not ints, so they go into string parameters as text and compare by string
        /// equality.
        /// </summary>
        public const string GETVALUES = "GETVALUES";
        public const string GetNtpQuality = "4";
        public const string GetPtpQuality = "15";
        public const string GetSensorSupplyVoltage = "17";
        public const string GetCanBusLoad = "40";
        public const string AUTODETECTFIBERBANDS = "AUTODETECTFIBERBANDS";

        /// <summary>
        /// These constants feed SizeConst in the structs above, so they fix the marshaled sizes and
        /// must match the native layout exactly. For example, raising MAX_STATUSLIST_ITEMS from 256
        /// changes stErrorList from 37,892 bytes.
        /// </summary>
        public const Int32 MAX_STATUSLIST_ITEMS = 256;
        /// <summary>
        /// Applies to both Ex lists, stErrorListEx and stModStatListEx, so changing it resizes
        /// both.
        /// </summary>
        public const Int32 MAX_STATUSLIST_ITEMS_EX = 550;
        public const Int32 ERR_TEXT_LEN = 128;
        public const Int32 MAX_SIGNALS = 512;
        /// <summary>
        /// Used only as SIGID_LEN + 1 in stSignalListItem, so each signal id field is 125 bytes
        /// wide, not 124.
        /// </summary>
        public const Int32 SIGID_LEN = 124;

        #endregion
    }
}
