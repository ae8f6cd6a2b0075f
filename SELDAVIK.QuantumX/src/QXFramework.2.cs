using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Text;
using SELDAVIK.DeviceComponents;

namespace SELDAVIK.QuantumX
{
   internal static class QXFramework
   {
     const string SignalRefFormat2 = "{0}_{1}{2}";           // AnalogOut_Connector1
     const string SignalRefFormat3 = "{0}_{1}{2}.{3}{4}";    // AnalogIn_Connector1.Signal1
     const string SignalRefFormat4 = "{0}_{1}{2}_{3}{4}.{5}{6}";    // CanReceiver_Connector1_Decoder1.Signal1

      [Flags]
      internal enum eDeviceType : uint
      {
         DEVTYPE_UNKNOWN = 0,
         DEVTYPE_ROUTER = 1,
         DEVTYPE_LEAF = 2,

         DEVTYPE_VIAROUTER_FLAG = 0x80000000,
         DEVTYPE_ROUTER_VIAROUTER = (DEVTYPE_ROUTER | DEVTYPE_VIAROUTER_FLAG),
         DEVTYPE_LEAF_VIAROUTER = (DEVTYPE_LEAF | DEVTYPE_VIAROUTER_FLAG)
      }

      internal enum enComInterfaceType : uint
      {
         COMINTERFACE_VIAROUTER = 0,
         COMINTERFACE_ETHERNET = 1,
         COMINTERFACE_1394 = 3,
         COMINTERFACE_NOINTERFACE = 4
      }

      internal struct stConModulInfo
      {
         public UInt64 UUID;                       // unique ID of module
         public eDeviceType DevType;               // type of module
         public enComInterfaceType InterfaceType;  // interface type to this module
         private UIntPtr reserved;
         int reserved2;
      }

      private enum enParView
      {
         PARVIEW_IOPARAM = 0,                   // I/O parameters as received during startup
         PARVIEW_COMSETTINGS = 1,               // communications settings (e.g. IP-address)
         PARVIEW_HWPARAM = 2,                   // hardware properties like serial number
         PARVIEW_SYSPARAM = 3,                  // system parameters
         PARVIEW_FACTJUST = 4,                  // factory settings (measurement chain, Cal. signal etc.)
         PARVIEW_CONNECTORPARAM = 5,            // measurement parameters
         PARVIEW_ADDFUNCPARAM = 6,              // math functions, alarms, peaks
         PARVIEW_RTMAPPINGPARAM = 7,            // can transmitter & receiver
         PARVIEW_ANALOGOUTPARAM = 8,            // analog output module parameters
         PARVIEW_RTSIGNALSPARAM = 9,            // requested cyclic data
         PARVIEW_TESTTREE = 10,                 // tests
         PARVIEW_ERRREPLY = 20                  // Error reply 
      }

      [StructLayout(LayoutKind.Sequential, Pack = 1)]
      internal struct stErrorItem
      {
         public UInt32 Level;
#pragma warning disable 649
         public Int32 Code;
#pragma warning restore 649
         public UInt32 Connector;       // connector number (0-based)
         public UInt32 Channel;         // signal input (0 or 1 based on module)
         public UInt32 Signal;          // math signal (0-based)
         [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ERR_TEXT_LEN)]
         public string ErrText;
      }

      [StructLayout(LayoutKind.Sequential, Pack = 1)]
      internal struct stErrorList
      {
         public UInt32 Count;
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_STATUSLIST_ITEMS)]
         public stErrorItem[] Item;
         
         public stErrorList(UInt32 count)
         {
            Count = count;
            Item = new stErrorItem[MAX_STATUSLIST_ITEMS];
         }
      }

      [StructLayout(LayoutKind.Sequential, Pack = 1)]
      internal struct stModStatItem
      {
        public UInt32 Connector;       // connector number (0-based)
        public UInt32 Channel;         // signal input (0 or 1 based on module)
        public UInt32 Signal;          // math signal (0-based)
        public UInt32 Id;              // internal identifier
        public UInt64 Value;           // measured value
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = ERR_TEXT_LEN)]
        public string Info;
      }

      [StructLayout(LayoutKind.Sequential, Pack = 1)]
      internal struct stModStatList
      {
         public UInt32 Count;
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_STATUSLIST_ITEMS)]
         public stModStatItem[] Item;
         
         public stModStatList(UInt32 count)
         {
            Count = count;
            Item = new stModStatItem[MAX_STATUSLIST_ITEMS];
         }
      }

      public const string GETVALUES = "GETVALUES";
      public const string GetNtpQuality = "4";   // "NTP-Quality (Valid = 5...0 = Invalid)"
      public const string GetPtpQuality = "15";  // "PTP-Quality (Valid = 5...0 = Invalid)"
      public const string GetSensorSupplyVoltage = "17";  // "MBBctSensorSupVoltage"
      ///<summary>maximum number of error items in list</summary>
      public const int MAX_STATUSLIST_ITEMS = 256;       // NEVER CHANGE 
      ///<summary>Maximum length of error text</summary>
      public const int ERR_TEXT_LEN = 128;

      #region DAQ SignalId scheme
      public enum eViewType
      {
         ParamRequest = 0,
         CommParams = 1,
         HardwareParams = 2,
         SystemParams = 3,
         FactorySettings = 4,
         ConnectorParams = 5,
         AdditionalFunctionParams = 6,
         RealTimeMappingParams = 7,
         AdditionalConnectorParams = 8,
         RealTimeSignalParams = 9,
         TestTree = 10,
         ErrorReply = 20
      }

      internal enum eSignalRef
      {
         AnalogIn = 0,
         AnalogOut = 1,
         CanReceiver = 2,
         Math = 3,
         Peak = 4,
         Gate = 5,
         Alarm = 6,
         DigitalIO = 7,
         SignalGenerator = 8,
         Connector = 9,
         Index = 10,
         Decoder = 11,
         Signal = 12,
      }
      // index starts for all Connectors with 1, the Indices for CAN/ANALOG_OUT as well.
      #endregion

      #region Getting full list of signals
      public const int MAX_SIGNALS = 512;
      public const int SIGID_LEN = 124;

      [StructLayout(LayoutKind.Sequential, Pack = 1)]
      internal struct stSignalListItem
      {
         [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 125)]
         public String SigId;
      }
      [StructLayout(LayoutKind.Sequential, Pack = 1)]
      internal struct stSignalList
      {
         public UInt32 SigCnt;
         [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_SIGNALS)]
         public stSignalListItem[] SigIds;

         public stSignalList(UInt32 count)
         {
            SigCnt = count;
            SigIds = new stSignalListItem[MAX_SIGNALS];
         }
      }
      #endregion Getting full list of signals
#if !DEDICATED_FRAMEWORK_DLLS
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern void SELDAVIK_XCOM_DisableSELDAVIKDevice();

      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCOM_GetNetAdapter([In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxSize);

      ///<summary>Scan network for SELDAVIK-QuantumX (UDP-broadcast)</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCOM_DoNetScan(UInt32 NetworkAdapterIndex, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxSize);

      ///<summary>Read network-settings (e.g. IP-address)</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCOM_ReadNetSetting(UInt64 Uuid, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxSize);

      ///<summary>Write network-setting (e.g. IP-address)</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCOM_WriteNetSetting(UInt64 Uuid, [In] byte[] Data, UIntPtr DataLen);

      ///<summary>Read all xml-based network-settings</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCOM_ReadNetSettings(UInt64 Uuid, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxSize);

      ///<summary>Request system-restart from QuantumX module</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XSYS_DoRestartSystem(UInt64 Uuid, Boolean cold, Boolean useUDP);
      ///<summary>Establish connection to QuantumX module using TCP/IP</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XCOM_ConnectToTcpIpDev(String IpAdr, UInt16 Port, ref UInt64 pDevUUID);

      ///<summary>Close TCP/IP connection to device</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern void SELDAVIK_XCOM_DisconnectFromTcpIpDev(String IpAdr, UInt16 Port);

      /// <summary>Disconnect from device (TCP/IP)</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XCOM_Disconnect(UInt64 uuid);

      /// <summary>Read full parameters set (XSD) from module</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XPAR_ReadXSD(UInt64 DevUUID, UInt32 View, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);

      ///<summary>Write section of device parameters.
      ///Use empty string "" to write full set.
      ///Use ":module:set:ChannelCfg[Connector@Id='1']" to write connector1 node</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XPAR_WriteXMLSect(UInt64 DevUUID, UInt32 View, String XPath, [In] byte[] Data, UIntPtr Size);

      ///<summary>Write full parameters set.</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XPAR_WriteXML(UInt64 DevUUID, UInt32 View, [In] byte[] Data, UIntPtr Size);

      ///<summary>Read device parameter section from module</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XPAR_ReadXMLSect(UInt64 DevUUID, UInt32 View, UInt32 CurrentChoicesOnly, String XPath, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);

      ///<summary>Read full device parameters set from module</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XPAR_ReadXML(UInt64 DevUUID, UInt32 View, UInt32 CurrentChoicesOnly, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);
      
      ///<summary>Read TEDS content from module</summary>
      ///<param name="Data">Can be null to just request the TEDS' size</param>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XPAR_ReadTedsBinary(UInt64 DevUUID, UInt32 ConnectorNr, StringBuilder TID, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);

      ///<summary>Write TEDS content to module</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XPAR_WriteTedsBinary(UInt64 DevUUID, UInt32 ConnectorNr, StringBuilder TID, [In] byte[] Data, UIntPtr Size);

      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCTRL_ActivateTeds(UInt64 DevUUID, UInt32 ConnectorNr, UInt64 Timestamp);
      ///<summary>
      ///Set one parameter or a group of parameters to default settings (in the 
      ///memory of the module). A reboot for the module is required to activate 
      ///the settings!
      ///</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XPAR_ActivateDefaultSetting(UInt64 DevUUID, UInt32 View, String pXpath);

      ///<summary>
      ///Set all parameters to default settings in the memory of the module. 
      ///To activate the changes, a reboot for the module is requried!
      ///</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XPAR_ActivateAllDefaultSettings(UInt64 UUID);

      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern IntPtr SELDAVIK_XUTIL_GetDllVersion();

      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern IntPtr SELDAVIK_XUTIL_GetText(Int32 ErrorNumber);

      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern IntPtr SELDAVIK_XUTIL_GetTextFromModule(UInt64 Uuid, Int32 ErrorNumber);

      ///<summary>Request text description for last error</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XPAR_GetLastErrMsg(out IntPtr ppData, out UIntPtr Size);

      ///<summary>Request text description for last error</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XPAR_GetLastErrMsgByUuid(UInt64 uuid, out IntPtr ppData, out UIntPtr Size);

      ///<summary>Request text description for last error (revised)</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCOM_GetSyncReqrSrvLastErrDat(out IntPtr ppData, out UIntPtr pLen);

      ///<summary>Request text description for last error (revised)</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCOM_GetSyncReqrSrvLastErrDatByUuid(UInt64 uuid, out IntPtr ppData, out UIntPtr pLen);

      ///<summary>Request error-list from module</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XSTAT_GetErrorStatus(UInt64 UUID, ref stErrorList ErrList);

      ///<summary>Request module status from module</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XSTAT_GetModuleStatus(UInt64 UUID, ref stModStatList ModStatList);

      ///<summary>Request topology string</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XSTAT_GetTopologyString([In, Out] byte[] Data, ref UIntPtr DatLen, UIntPtr MaxSize);

      ///<summary>Request DataList from module</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XSTAT_GetConnectedModules(UInt64 UUID, [In, Out] stConModulInfo[] pRxData, ref UIntPtr pModuleCount, UIntPtr MaxModuleCount);

      ///<summary>Set WorkDir</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern void SELDAVIK_XUTIL_SetWorkDir(String WorkDir);
      
      /// <summary>Initialize framework</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_Init();

      ///<summary>Close framework</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern void SELDAVIK_Unload();

      ///<summary>Request viewIDs and appendant short description</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XPAR_GetParViewsString(UInt64 UUID, [In, Out] byte[] pData, ref UIntPtr pDatLen, UIntPtr MaxSize);

      ///<summary>Log text to framework logfile</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XUTIL_LogAdd(eLoggingType Type, String pText);

      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XDAQ_OpenSubscription(UInt64 DevUUID);
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XDAQ_AddSignal(UInt64 DevUUID, String XPath, UInt16 UserSigId, UIntPtr BlockSize);
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XDAQ_FinishSubscription(UInt64 DevUUID, UInt64 StartTime);
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XDAQ_ClearSubscription(UInt64 DevUUID);
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XDAQ_GetMeasVal(UInt64 DevUUID, String Signal, ref Double Value);
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XDAQ_GetAllMeasVals(UInt64 DevUUID, UInt32 EnabledOnly, ref UIntPtr pSigCnt, [In, Out] Double[] pMeasVal, UIntPtr MaxLen);
      ///<summary>Get current measurement value.<BR/>
      /// 
      ///Please note:<BR/>
      /// Do not use this function to get sensor measurement from connectors.
      /// Use Subscription and SELDAVIK_XDAQ_GetAllMeasVals or SELDAVIK_XDAQ_OpenRTStream and SELDAVIK_XDAQ_ReadMbuf instead.<BR/>This function can be used for PEAK, GATE, MATH, ALARM, TELECOUNTER.<BR/>
      ///<BR/>
      ///
      /// <BR/>
      ///UUID          : 
      /// Valid id of module from which the signals should appear<BR/>
      ///Connector     : 
      /// 1...n<BR/>
      /// - input connector (1,2) is A,B<BR/>
      /// - signal generator connector 401...407<BR/>
      /// - peak generator connector 101,102<BR/>
      /// - gate generator connector 201,202<BR/>
      /// - math connector 301,302<BR/>
      /// - alarm connector 901,902<BR/>
      /// - telecounter connector 501,502<BR/>
      ///<BR/>
      ///Signal        : 
      /// For connector 1,2 (standard inpout connectors)<BR/>
      ///  - Signal 
      ///     - 101: internal raw value of measurement chain<BR/>
      ///     - 102: Std measurement value 
      ///     - 103: Scaling ready, ready for processing or peak/gate/telecounter<BR/>
      /// For peak generator connector 101, 102<BR/>
      ///  - Signal
      ///     - 101: peak value returned<BR/>
      /// For gate generator connector 201,202<BR/>
      ///  - Signal
      ///     - 101: gate value<BR/>
      /// For signal generator connector 401...407<BR/>
      ///  - Signal
      ///     - 101: generated signal<BR/>
      /// For math connector 301,302<BR/>
      ///  - Signal
      ///     - 101...106: output of math function (n-th)
      /// For telecounter 501,502<BR/>
      ///  - Signal
      ///     - 101: overflow counter<BR/>
      ///     - 102: counter value<BR/>
      /// For alarm 901,902<BR/>
      ///  - Signal
      ///     - 101...108: alarm status for each alarm<BR/></summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XDAQ_GetAnalogMeasVal(UInt64 UUID, UInt32 Connector, UInt32 Signal, eScaleType ScaleType, ref Double pMeasVal);

      /// <summary>Set zero on a connector</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCTRL_SetZero(UInt64 DevUUID, UInt32 Connector, UInt32 Channel);
      /// <summary>set actual input value to a specified target</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCTRL_SetZeroWithTarget(UInt64 DevUUID, UInt32 Connector, UInt32 Reserved, Double TargetValue);

      /// <summary>Execute control function with selected timing</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XCTRL_Execute(UInt64 DevUUID, String pControl, UInt64 Timestamp, UIntPtr ArgCount, String[] ppArgList);

      ///<summary>Execute control function with additional parameters</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XCTRL_ExecuteXMLPars(UInt64 DevUUID, String Control, UInt64 Timestamp, String XMLPars, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);

      ///<summary>Request list of available control functions from module</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCTRL_GetControlsString(UInt64 DevUUID, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);

      ///<summary>Request additional information about selected control</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XCTRL_ReadXML(UInt64 DevUUID, String Control, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);

      ///<summary>Request list of signals from module</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XDAQ_GetSignalList(UInt64 UUID, ref stSignalList pSigList);

      ///<summary>Request list of signals from module as string</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XDAQ_GetSignalListString(UInt64 UUID, [In, Out] byte[] Data, ref UIntPtr DataLen, UIntPtr MaxLen);

      ///<summary>Generate arbitrary signal with a signal generator</summary>
      #region ARBITRARY_SIGNAL_GENERATOR

      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCTRL_SetArbitrarySignalGenerator(UInt64 UUID, UInt32 index, [In]Single[] sampleData, UIntPtr sampleCount, UInt32 valueRepetitions, UInt32 burstCount, enChangeMode changeMode, UInt64 startTime);

      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCTRL_GetSignalGeneratorClock(UInt64 UUID, UInt32 index, ref Double frequency);

      #endregion ARBITRARY_SIGNAL_GENERATOR

      ///<summary>Configure framework log</summary>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XUTIL_ParamLogfile(UInt32 Type, String Name, UInt32 Mode, UInt32 Format, UInt32 Size, UInt32 Source);

      ///<summary>QuantumX has three Leds on the top. On startup they light per default.
      ///After startup the user can defines his own mode (flash at RX, flash at TX or nothing) per Led.
      ///
      ///Each Led indicates different things which are hardcoded in the FW. The modes are as follows:
      ///- eLedModeNone:         Nothing is signaled, Led lights never
      ///- eLedModeRX:           Nothing is signaled, Led lights shortly by receiving data
      ///- eLedModeTX:           Nothing is signaled, Led lights shortly by sending data
      ///- eLedModeOFF:          Led is (until timeout of communication) off
      ///- eLedModeON:           Led is (until timeout of communication) on
      ///- eLedModeBlink2:       Led is (until timeout of communication) flashing (very slow)
      ///- eLedMode1:            Module is started up
      ///- eLedMode2:            Via this mode module can easily identified in complex measurement system: 
      ///                        Led blinks the module connectors, each connector 1 times.
      ///- eLedMode3:            AmplifierModule is in speedHigh modus (limited to max 2 AmpModules)
      ///- eLedMode4:            TCP/IP connection establised
      ///- eLedMode5:            --reserved--
      ///- eLedModePTP:          Module is in state PTP connected (Led 2)
      ///- eLedModeNTP:          Module is in state NTP connected (Led 2)
      ///- eLedModeNoSync:       No external synchronization (Led 2)
      ///- eLedModeAutoUpDownload   Uploading or Downloading data from CF Card (Leds (all) blinking fast (Led 1,2,3))
      ///
      /// Exception:<BR/>
      /// If bandwidthlimitation mode is active:<BR/> All speedlimited modules flash the alarm-Led until trigger-event switches the mode back to default.</summary>
      [DllImport("SELDAVIK_QX_Framework.dll")]
      public static extern Int32 SELDAVIK_XCTRL_SetLedMode(UInt64 DevUUID, UInt32 LedNr, [MarshalAs(UnmanagedType.U4)] eLedMode Mode);

      ///<summary>Read specific file from device</summary>
      ///<param name="FileName">the name of the file (e.g. SystemLog.txt)</param>
      ///<param name="SrcPath">Path on device (e.g. /proc)</param>
      ///<param name="DstPath">Dir on PC to store file (e.g. C:/QuantumX/Log)</param>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XSYS_ReadFile(UInt64 UUID, String FileName, String SrcPath, String DstPath);

      ///<summary>Get TEDS status from a connector</summary>
      ///<param name="pError">pointer to error text string</param>
      ///<param name="pWarning">pointer to warning text string</param>
      [DllImport("SELDAVIK_QX_Framework.dll", CharSet = CharSet.Ansi)]
      public static extern Int32 SELDAVIK_XSTAT_GetTedsStatus(UInt64 Uuid, UInt32 Connector, [MarshalAs(UnmanagedType.U4)] ref SELDAVIK.DeviceComponents.eTedsValidation State, StringBuilder pError, ref UIntPtr pErrorLen, UIntPtr MaxErrorSize, StringBuilder pWarning, ref UIntPtr pWarningLen, UIntPtr MaxWarningSize);
#endif

      #region SIGNAL REFERENCE
      ///<summary>Compose the signal reference string of a signal</summary>
      public static string ComposeSignalReference(eSignalRef signalRef, params int[] indexes)
      {
         string signalReference = string.Empty;
         switch (signalRef)
         {
            case eSignalRef.AnalogIn:
               if (indexes.Length < 3)
                  throw new ApplicationException(string.Format("ComposeSignalReference({0}) with too few index parameters", signalRef.ToString()));
               signalReference = string.Format(SignalRefFormat3, signalRef, eSignalRef.Connector, indexes[0] + 1, eSignalRef.Signal, indexes[2] + 1);
               break;
            case eSignalRef.AnalogOut:
               if (indexes.Length < 1)
                  throw new ApplicationException(string.Format("ComposeSignalReference({0}) with too few index parameters", signalRef.ToString()));
               signalReference = string.Format(SignalRefFormat2, signalRef, eSignalRef.Connector, indexes[0] + 1);
               break;
            case eSignalRef.CanReceiver:
               if (indexes.Length < 3)
                  throw new ApplicationException(string.Format("ComposeSignalReference({0}) with too few index parameters", signalRef.ToString()));
               signalReference = string.Format(SignalRefFormat4, signalRef, eSignalRef.Connector, indexes[0] + 1, eSignalRef.Decoder, indexes[1] + 1, eSignalRef.Signal, indexes[2] + 1);
               break;
            case eSignalRef.Math:
            case eSignalRef.Peak:
            case eSignalRef.Gate:
            case eSignalRef.Alarm:
            case eSignalRef.DigitalIO:
            case eSignalRef.SignalGenerator:
               if (indexes.Length < 2)
                  throw new ApplicationException(string.Format("ComposeSignalReference({0}) with too few index parameters", signalRef.ToString()));
               signalReference = string.Format(SignalRefFormat3, signalRef, eSignalRef.Index, indexes[0] + 1, eSignalRef.Signal, indexes[1] + 1);
               break;
         }
         return signalReference;
      }

      ///<summary>Compose the signal reference string of a connector signal</summary>
      public static string ComposeSignalReference(eConnectorTypes connectorType, params int[] indexes)
      {
         switch (connectorType)
         {
            case eConnectorTypes.AnalogIn:
               return ComposeSignalReference(eSignalRef.AnalogIn, indexes);
            case eConnectorTypes.CanReceiver:
               return ComposeSignalReference(eSignalRef.CanReceiver, indexes);
            default:
               return string.Empty;
         }
      }

      ///<summary>Compose the signal reference string of an additional connector signal</summary>
      public static string ComposeSignalReference(eAdditionalConnectorTypes connectorType, params int[] indexes)
      {
         switch (connectorType)
         {
            case eAdditionalConnectorTypes.AnalogOut:
               return ComposeSignalReference(eSignalRef.AnalogOut, indexes);
            case eAdditionalConnectorTypes.Can:
               return ComposeSignalReference(eSignalRef.CanReceiver, indexes);
            case eAdditionalConnectorTypes.DigitalIO:
               return ComposeSignalReference(eSignalRef.DigitalIO, indexes);
            default:
               return string.Empty;
         }
      }
      #endregion

      #region LAST_ERROR
      /// <summary>
      /// Result of last single framework call resulting in an error
      /// You have to use the property value before setting again
      /// </summary>
      public static eError LastResult
      {
         get { return mLastResult; }
         set { mLastResult = value; }
      }
      private static eError mLastResult;

      /// <summary>
      /// abridged list of eErrors from SoftwareEngineering V4.1
      /// </summary>
      public enum eError : Int32
      {
         ERR_NO_SUCCESS                                         = -1,                  // error code is valid but something important failed (loss of data, data corrupt)

         ERR_SUCCESS                                            = 0,       
               
         ERR_NOT_SUPPORTED                                      = -110,     // means the called method is not implemented in this class  
                  
         WARN_UNSPECIFIED                                       = +1000,       

         #region WARN_VALUE_CHANGED
         /// <summary>protected by WARN_VALUE_CHANGED, so that it's range is 1000(1...999)</summary>
         WARN_VALUE_CHANGED                                     = 9, // This is an extension value of the types above (DataRateUsage...WARN_VALUE_CHANGED). This is needed to enable the user to identify their source.
         #endregion

         #region FIELDBUS
         /// <summary>initialize CANPEAK driver</summary>
         ERR_FIELDBUS_INIT_DRIVER                               = -1000,       
            
         /// <summary>access error in the OD</summary>
         ERR_FIELDBUS_ACCESS_OD                                 = -1001,       
            
         /// <summary>error in the OD xml fiile</summary>
         ERR_FIELDBUS_READ_ODXML                                = -1002,       
            
         /// <summary>error start CAN-object-dictionary</summary>
         ERR_FIELDBUS_START_OD                                  = -1005,       
            
         /// <summary>error stop CAN-object-dictionary</summary>
         ERR_FIELDBUS_STOP_OD                                   = -1006,       
            
         /// <summary>error in fieldbus</summary>
         ERR_FIELDBUS                                           = -1010,       
            
         /// <summary>error in fieldbus</summary>
         ERR_FIELDBUS_STATECHANGE                               = -1106,       
            
         /// <summary>invalid time</summary>
         ERR_FIELDBUS_INVALIDTIME                               = -1107,       
            
         /// <summary>unavailable parameter</summary>
         ERR_FIELDBUS_UNAVAILABLPAR                             = -1109, 
         #endregion

         #region EEPROM/Identification
         /// <summary>
         /// The module revision string is empty.
         /// </summary>
         ERR_INVALID_REVISION_STRING                            = -9000,

         /// <summary>
         /// TheThe module type string is empty.
         /// </summary>
         ERR_MODULETYPE_STRING_EMPTY                            = -9001,

         /// <summary>
         /// The module label string is empty.
         /// </summary>
         ERR_MODULELABEL_STRING_EMPTY                           = -9002,

         /// <summary>
         /// The accessed MacAddress string is invalid.
         /// </summary>
         ERR_INVALID_MAC_ADDRESS_STRING                         = -9003,

         #endregion

         #region WARN_DATA_RATE_DOMAIN_CHANGED
         ERR_NEW_PARAMETERS_WOULD_EXCEED_MAX_WORKLOAD           =-10000,
         #endregion

         #region PARAMSETTINGS
         #region SCALING

         /// <summary>scaling type not supported</summary>
         ERR_SCALING_NOT_SUPPORTED                              = -100101,
         /// <summary>scaling mode forced to standard</summary>
         WARN_SCALING_CHANGED_TO_STANDARD_FOR_SENSORTYPE        = +100102,
         /// <summary>scaling type not supported by sensor type</summary>
         ERR_SCALING_NOT_SUPPORTED_BY_SENSORTYPE                = -100103,
         /// <summary>scaling type not supported</summary>
         ERR_SCALING_INVALID_TYPE                               = -100104,
         /// <summary>scaling for straingage not supported (yet)</summary>
         ERR_SCALING_STRAINGAGE_NOT_SUPPORTED                   = -100105,
         ERR_RESTORING_FACTORY_SCALING                          = -100106,
         /// <summary>Div by zero found</summary>
         ERR_SCALING_DIV_BY_ZERO                                = -100110,

         #endregion

         #region FILTER

         /// <summary>filter type not supported</summary>
         ERR_FILTERTYPE_NOT_SUPPORTED                           = -100201,
         /// <summary>filter char not supported</summary>
         ERR_FILTERCHARACT_NOT_SUPPORTED                        = -100202,
         /// <summary>filter frequency not supported</summary>
         ERR_FILTERFREQ_NOT_SUPPORTED                           = -100203,
         /// <summary>Fir filter supported by first signal only</summary>
         ERR_FIR_FILTER_NOT_SUPPORTED_BY_2ND_SIGNAL             = -100204,
         WARN_FIR_FILTER_NOT_SUPPORTED_BY_2ND_SIGNAL            = +100204,
         [Obsolete("No longer in use by firmware")] [Browsable(false)]
         ERR_FIR_FILTER_NOT_SUPPORTED_BY_CLASSIC                = -100205,
         WARN_FIR_FILTER_NOT_SUPPORTED_BY_CLASSIC               = +100205,
         ERR_FIR_FILTER_NOT_SUPPORTED_BY_MODULE                 = -100206,
         WARN_FIR_FILTER_NOT_SUPPORTED_BY_MODULE                = +100206,
         ERR_FIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE = -100207,
         WARN_FIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE= +100207,
         ERR_IIR_FILTER_NOT_SUPPORTED_BY_MODULE                 = -100208,
         WARN_IIR_FILTER_NOT_SUPPORTED_BY_MODULE                = +100208,
         ERR_IIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE = -100209,
         WARN_IIR_FILTER_NOT_SUPPORTED_BY_SENSOR_TYPE_OR_MEAS_RANGE=+100209,
         WARN_FILTERCHAR_CHANGED_TO_IIR_BESSEL_FIR_NO_HIGHSPEED = +100210,
         WARN_FILTERCHAR_CHANGED_TO_IIR_BUTTERWORTH_FIR_NO_HIGHSPEED= +100211,
         ERR_FIR_FILTER_NOT_SUPPORTED_BY_HIGHSPEED              = -100212,
         WARN_FIR_FILTER_NOT_SUPPORTED_BY_HIGHSPEED             = +100212,
         WARN_FILTER_SWITCHED_OFF_FIR_NO_HIGHSPEED              = + 100213,
         #endregion

         #region MISCELLANEOUS (CONTINUATION OF 150000 RANGE)
         /// <summary>Connection not supported</summary>
         ERR_CONNMODE_NOT_SUPPORTED                             = -100450,


         /// <summary>adapted sensor type</summary>
         ERR_SENSORTYPE_NOT_SUPPORTED                           = -100506,

         #endregion

         #region OUTRATE 

         /// <summary>outputrate not supported with filter</summary>
         ERR_OUTPUTRATE_VS_FILTER_NOT_SUPPORTED                 = -100510,
         /// <summary>outputrate not supported</summary>
         ERR_OUTPUTRATE_NOT_SUPPORTED                           = -100511,
         #endregion

         #region PHYSUNIT

         /// <summary>unknown quantity</summary>
         ERR_PHYSICAL_UNIT_NOT_NATIVE                           = -100520,
         WARN_PHYSICAL_UNIT_NOT_NATIVE                          = +100520,
         WARN_PHYSICAL_UNIT_CHANGED_TO_NATIVE                   = +100521,
         #endregion

         #region CONNECTOR

         #region VOLTAGE

         /// <summary>voltage range not supported</summary>
         ERR_VOLTAGERANGE_NOT_SUPP                              = -100700,

         #endregion

         #region CURRENT

         /// <summary>current range not supported</summary>
         ERR_CURRENTRANGE_NOT_SUPP                              = -100710,

         #endregion

         #region BRIDGE

         /// <summary>wiring not supported</summary>
         ERR_WIRING_NOT_SUPPORTED                               = -100802,
         /// <summary>3 and 5-Wiring supported by starter-kit 8636 only</summary>
         ERR_WIRING_NOT_SUPPORTED_CHECK_HW_REVISION             = -100803,

         /// <summary>exictation frequency not supported</summary>
         ERR_EXCITFREQ_NOT_SUPPORTED                            = -100804,
         /// <summary>exictation amplitude not supported</summary>
         ERR_EXCITAMPL_NOT_SUPPORTED                            = -100806,
         ERR_IMPEDANCE_NOT_SUPPORTED                            = -100807,

         #endregion

         #region PT-SENSOR

         /// <summary>Resistance value ppared by module not supported</summary>
         ERR_PT_RESISTANCE_NOT_SUPPORTED                        = -100850,

         #endregion

         #region TC-SENSOR

         /// <summary>Thermocouple element not supported</summary>
         ERR_TC_TYPE_NOT_SUPPORTED                              = -100860,
         #endregion

         #region RESISTOR

         /// <summary>Resistance range not supported</summary>
         ERR_RESISTOR_NOT_SUPPORTED                             = -100904,

         #endregion


         #region SSI

         /// <summary>SSI-coding not supported</summary>
         ERR_SSI_CODING_NOT_SUPPORTED                           = -101002,

         #endregion

         #region PRESSURE

         /// <summary>Pressure range not supported (val &lt; 0)</summary>
         ERR_PRESSURE_RANGE_NOT_SUPPORTED                       = -101010,
         /// <summary>current set pressure is greater than maximum available. Pressure range replaced</summary>
         ERR_PRESSURE_MAX_AVAILABLE                             = -101011,
         /// <summary>Sensor support only abolut pressure types</summary>
         ERR_PRESSURE_TYPE_ONLY_ABSOLUTE_SUPPORTED              = -101012,
         /// <summary>Sensor support only relative pressure types</summary>
         ERR_PRESSURE_TYPE_ONLY_RELATIVE_SUPPORTED              = -101013,
         /// <summary>Pressure type not supported (valid values are absolute, relative or compend)</summary>
         ERR_PRESSURE_TYPE_NOT_SUPPORTED                        = -101014,
         /// <summary>We can not get sensor information. Use 'auto' mode to set sensor type.</summary>
         ERR_PRESSURE_SENSOR_NOT_AVAILABLE                      = -101015,
         /// <summary>current set pressure is lower than minimum available. Pressure range replaced</summary>
         ERR_PRESSURE_MIN_AVAILABLE                             = -101016,

         #endregion

         #region FREQUENCY

         /// <summary>frequency range not supported</summary>
         ERR_FREQUENCYRANGE_NOT_SUPPORTED                       = -101020,
         /// <summary>the requested maxCounter is greater than the module is able to hold (MX1615 -> max. 16Bit, CX22-> max. 24Bit, LV -> max 16bit)</summary>
         WARN_REQUESTED_MAX_COUNTER_EXCEEDS_POSSIBLE            = +101010,

         #endregion

         #region SENSOR-SUPPLY

         /// <summary>Sensorsupply not supported</summary>
         ERR_SENSORSUPPLY_NOT_SUPPORTED                         = -101100,
         /// <summary>Set parameter "SensorSup" not allowed because it is used by parameter set</summary>
         ERR_SET_SENSOR_SUPPLY_NOT_ALLOWED_IF_USED_BY_PARAMETER_SET = -101102,

         #endregion

         #region SETZERO

         /// <summary>setzero prohibited</summary>
         ERR_SETZERO_INHIBITED                                  = -101110,
         /// <summary>setzero is not supported on module</summary>
         ERR_SETZERO_NOT_SUPPORTED                              = -101111,

         #endregion

         #region ANALOG_OUT
         ERR_ANALOG_OUT_SETZERO                                 = -101202,
         #endregion


         #region DIGITAL-INPUT
         ERR_DIGITALIO_MODE_NOT_OUTPUT                          = -179919,
         #endregion

         #endregion

         #region PARAM_MODULES

         #region COUNTER
         ERR_PARAMSETTINGS_IND_COUNTER                          = -102017,
         #endregion
         #region FREQUENCY
         ERR_PARAMSETTINGS_IND_FREQUENCY                        = -102018,
         #endregion
         #region BRIDGE
         ERR_PARAMSETTINGS_BRIDGE                               = -102020,
         #endregion
         #region VOLTAGE
         ERR_PARAMSETTINGS_VOLTAGE                              = -102021,
         #endregion
         #region CURRENT
         ERR_PARAMSETTINGS_CURRENT                              = -102022,
         #endregion
         #region THERMOCOUPLE
         ERR_PARAMSETTINGS_THERMOCOUPLE                         = -102023,
         #endregion
         #region PTELEMENT
         ERR_PARAMSETTINGS_PT_ELEMENT                           = -102024,
         #endregion
         #region POTI
         ERR_PARAMSETTINGS_POTI                                 = -102025,
         #endregion
         #region SSI
         ERR_PARAMSETTINGS_SSI                                  = -102026,
         #endregion
         #region COUNTER
         ERR_PARAMSETTINGS_COUNTER                              = -102027,
         #endregion
         #region FREQUENCY
         ERR_PARAMSETTINGS_FREQUENCY                            = -102028,
         #endregion
         #region INDUCTIVE BRIDGE
         ERR_PARAMSETTINGS_INDBRIDGE                            = -102029,
         #endregion
         #region LVDT
         ERR_PARAMSETTINGS_LVDT                                 = -102030,
         #endregion
         #region PRESSURE
         ERR_PARAMSETTINGS_PRESSURE                             = -102031,
         #endregion
         #region CURRENT INPUT
         ERR_PARAMSETTINGS_IEPE                                 = -102032,
         #endregion
         #region PWM INPUT
         ERR_PARAMSETTINGS_PWM                                  = -102033,
         #endregion
         #region PULSEWIDTH INPUT
         ERR_PARAMSETTINGS_PULSEWIDTH                           = -102034,
         #endregion
         #region PERIOD INPUT
         ERR_PARAMSETTINGS_PERIOD                               = -102035,
         #endregion
         #region RESISTOR
         ERR_PARAMSETTINGS_RESISTOR                             = -102036,
         #endregion
         #region IRIG
         ERR_IRIG_FORMAT_NOT_SUPPORTED                          = -102037,
         WARN_CONNECTOR_SET_TO_VOLTAGE_BECAUSE_ANOTHER_SET_TO_IRIG = +102038,
         WARN_IRIG_SENSOR_CAN_ONLY_BE_ACTIVE_ONCE               = +102039,
         #endregion
         #region IND_CRANK_SHAFT
         ERR_PARAMSETTINGS_IND_CRANK_COUNTER                    = -102040,
         ERR_PARAMSETTINGS_IND_CRANK_FREQUENCY                  = -102041,
         #endregion
         #region GAP
         ERR_GAP_POSITION_SYNTAX                                = -102042,
         ERR_GAP_POSITION_ZERO_NOT_ALLOWED                      = -102043,
         ERR_GAP_POSITION_REPETITION_NOT_ALLOWED                = -102044,
         ERR_GAP_POSITION_VALUE_GREATER_THAN_NUMBER_OF_TEETH    = -102045,
         ERR_INDEX_POSITION_VALUE_GREATER_THAN_NUMBER_OF_TEETH  = -102046,
         ERR_TOO_MUCH_GAP_POSITIONS_DEFINED                     = -102047,
         #endregion
         #region CRANKSHAFT
         /// <summary>value was set to zero</summary>
         ERR_PULSES_PER_ROUND_OUT_OF_RANGE                      = -102048,   
         WARN_PULSES_PER_ROUND_OUT_OF_RANGE_SET_TO_ZERO         = +102048,
         
         /// <summary>value was set to zero</summary>
         ERR_INDEX_SHIFT_OUT_OF_RANGE                           = -102049,   
         WARN_INDEX_SHIFT_OUT_OF_RANGE_SET_TO_ZERO              = +102049,   

         ERR_PARAMSETTINGS_CRANK_COUNTER                        = -102052,   
         ERR_PARAMSETTINGS_CRANK_FREQUENCY                      = -102053,  
         WARN_INDEX_DIVISOR_OUT_OF_RANGE_SET_TO_MINIMUM         = +102050,
         WARN_INDEX_DIVISOR_OUT_OF_RANGE_SET_TO_MAXIMUM         = +102051,
#endregion
         #region JUST_PARAMS
         ERR_PARAM_ZERO_NOT_VALID                               = -103000,

         #endregion

         #region INPUT_PARAMS
         #endregion

         #region SYSTEM_PARAMS
         #endregion
          #region Parameterization
         /// <summary>
         /// This error occurs when a parameterization of module was tried after starting up. 
         /// The refusal (maybe because of invalid signal settings) causes a switch to default settings automatically
         /// </summary>
         [Obsolete("Misspelled, use ERR_PARAMETERIZATION_REFUSED instead")] [Browsable(false)]
         ERR_PARAMETRIZATION_REFUSED                            = -104011,
         /// <summary>after a refused parametrization of module a readback of the older parameters causes together with ERR_PARAMETRIZATION_REFUSED</summary>
         ERR_PREVIOUS_SETTING_RESTORED                          = -104010,
         /// <summary>
         /// This error occurs when a parameterization of module was tried after starting up. 
         /// The refusal (maybe because of invalid signal settings) causes a switch to default settings automatically
         /// </summary>
         ERR_PARAMETERIZATION_REFUSED                           = -104011,
         #endregion

         #region Scaling

         /// <summary>Nr. of segments is smaller/greater than supported</summary>
         WARN_SCALING_NR_OF_SEGMENTS_CHANGED                    = +104100,

         /// <summary>Nr. of coeffs/segment is smaller/greater than supported</summary>
         WARN_SCALING_NR_OF_COEFFS_CHANGED                      = +104101,

         /// <summary>Let's say SCM_HV connected to module. Then module does not support ±2.500mV, ±25.00V or ±250.0V. Then this error is the outcome.</summary>
         ERR_SCM_HV_NOT_SUPPORTED_BY_VOLTAGE_RANGE              = -104105,


         /// <summary>
         /// Scaling is not part of error setting but as parameter (bridgeProperty::) coezist custview and are not and active error until value are at telegram measvalue
         /// (The margin is vague, from some ms to some sec dependend on telegramrate)</summary>
         ERR_VOLTAGE_EXCEEDS_MEAS_RANGE                         = -104106,

         #endregion

         #region external High Voltage Adapter

         /// <summary> The used voltage range can't be accessed with the connected High Voltage Adapter</summary>
         ERR_HIGHVOLTAGE_ADAPTOR_NOT_SUPPORTED                  = -104107,

         /// <summary> The used voltage range can't be accessed with the connected High Voltage Adapter</summary>
         ERR_VOLTAGE_RANGE_OR_HIGHVOLTAGE_ADAPTOR_NOT_SUPPORTED = -104108,

         /// <summary> The auto off function is not functioning properly</summary>
         WARN_EXTERNAL_HIGHVOLTAGE_ADAPTOR_NOT_CONNECTED        = +104109,

         /// <summary> The auto off function is not functioning properly</summary>
         ERR_EXTERNAL_HIGHVOLTAGE_ADAPTOR_NOT_CONNECTED         = -104109,

         #endregion

         #region external bridge completion adapter

         /// <summary> The auto off function for the external bridge completion adapter is not functioning properly</summary>
         WARN_EXTERNAL_QUARTER_BRIDGE_ADAPTOR_NOT_CONNECTED     = +104110,

         /// <summary> The auto off function for the external bridge completion adapter is not functioning properly</summary>
         ERR_EXTERNAL_QUARTER_BRIDGE_ADAPTOR_NOT_CONNECTED      = -104110,

         #endregion

         /// <summary> For sensors which are connected via an external adapter the actual coefficients are not available</summary>
         ERR_EXTERNAL_ADAPTOR_COEFFS_NOT_AVAILABLE              = -104111,

         #region UNITS

         /// <summary> Units between sensor and scaling are not related</summary>
         WARN_OUTPUTUNIT_INCOMPATIBLE_TO_SENSORUNIT             = +104112,
         ///  This warning occurs if outputunit is different from sensorunit and physunit is not working. 
         /// Reason: physunit changes result of scaling. The physunit has changed the meaning of the value in mode user-defined.
         WARN_OUTPUTUNIT_DISABLED_BECAUSE_PHYS_UNIT_USER_DEF    = +104113,
         /// <summary>
         /// This warning occurs if physunit is user defined. physunit changes result of scaling. The physunit has changed the meaning of the value
         /// </summary>
         WARN_OUTPUTUNIT_IS_USER_DEFINED                        = +104114,
         #endregion

         #region autocal & autoadjust

         /// <summary>invalid autocal repetition cycle length given</summary>
         ERR_AUTOCAL_REPTIME_NOT_SUPPORTED                      = -104200,
         /// <summary>autocal is not supported by THIS sensor</summary>
         ERR_AUTOCAL_NOT_SUPPORTED_SENSOR                       = -104201,
         ERR_AUTOCAL_DISABLED                                   = -104203,
         ERR_AUTOCAL_SENSOR_NOT_CONNECTED                       = -104204,
         /// <summary>autocal is not supported by THIS module</summary>
         ERR_AUTOCAL_NOT_SUPPORTED_MODULE                       = -104205,

         /// <summary>Auto adjustment is not supported by the current sensor</summary>
         ERR_ADJUSTMENT_SENSOR_NOT_SUPPORTED                    = -104206,
         /// <summary>Auto adjustment is not supported by the current sensor. OFF-Mode is set.</summary>
         WARN_ADJUSTMENT_SENSOR_NOT_SUPPORTED                   = +104206,

         /// <summary>The given value is too short and will set to min</summary>
         WARN_ADJUSTMENT_REPTIME_TOO_SHORT                      = +104207,
         /// <summary>The given value is too long and will set to max</summary>
         WARN_ADJUSTMENT_REPTIME_TOO_LONG                       = +104208,
         /// <summary>The given value might have problems with the firmware (too short / long)</summary>
         WARN_ADJUSTMENT_NOT_DEFAULT                            = +104209,
         /// <summary>Auto Adjustment not supported by module</summary>
         ERR_AUTOADJUST_NOT_SUPPORTED_SENSOR                    = -104211,
         /// <summary>The last autocal cycle has been delayed due to higher prioritized tasks.</summary>
         ERR_AUTOCAL_CYCLE_IS_RUNNING_REPEAT_LATER              = -104212,

         #endregion

         #region TEDS 

         #region PARSE_ERR_TEDS

         /// <summary>The required tags (non-optional) 'FileVersionNumber', 'Properties' 'Version' or 'ModelNumber' are missing or empty in the TEDS file.
         /// (only for TDL)</summary>
         ERR_TEDS_NO_SENSOR_TEMPLATE                            = -105000,
         /// <summary>No TEDS data in calculation unit or invalid data</summary>
         ERR_TEDS_NO_DATA_OR_INVALID                            = -105001,

         /// <summary>Missing tags in file. Minimum physical value (value a.s.o.)</summary>
         ERR_TEDS_NO_MIN_PHYS_VAL                               = -105002,
         /// <summary>Missing tags in file. Maximum physical value (value a.s.o.)</summary>
         ERR_TEDS_NO_MAX_PHYS_VAL                               = -105003,
         /// <summary>Missing tags in file. Minimum electric value (value a.s.o.)</summary>
         ERR_TEDS_NO_MIN_ELEC_VAL                               = -105004,
         /// <summary>Missing tags in file. Maximum electric value (value a.s.o.)</summary>
         ERR_TEDS_NO_MAX_ELEC_VAL                               = -105005,
         /// <summary>Missing tag. Mapping method can not be determined (only 'Fitting Curve', 'Table Linear' and 'Table Log' are supported)</summary>
         ERR_TEDS_NO_MDEF_UCC                                   = -105007,
         /// <summary>Invalid or missing tags for calibration curve coefficients</summary>
         ERR_TEDS_CALCURVE_COEFFS_INVALID                       = -105008,

         /// <summary>Communication with TEDS failed</summary>
         ERR_TEDS_NODATA                                        = -105010,

         /// <summary>Byte parsing of TEDS data failed (Need to be reported in DLL)</summary>
         ERR_TEDS_NOPARSEBIN                                    = -105014,

         /// <summary> Setting of ADJUSTMENT-CASE from TEDS-Structure failed
         /// Extensions an field in TEDS structure not equal to field in parameter structure</summary>
         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_NOADJUSTTEDSSET                               = -105016,

         /// <summary>was never set to internal prior to V4.5.3</summary>
         ERR_TEDS_NOAMP                                         = -105018,

         /// <summary>Taken from TEDS: excitation amplitude nominal not available</summary>
         ERR_TEDS_NO_EXCITE_AMPL_NOM                            = -105020,
         /// <summary>Taken from TEDS: excitation amplitude min not available</summary>
         ERR_TEDS_NO_EXCITE_AMPL_MIN                            = -105022,
         /// <summary>Taken from TEDS: excitation amplitude max not available</summary>
         ERR_TEDS_NO_EXCITE_AMPL_MAX                            = -105024,

         /// <summary>Invalid or missing tags in TEDS for serial number</summary>
         ERR_TEDS_NO_ATTACHED_SERIALNUM                         = -105025,
         /// <summary>Taken from TEDS: sensor impedance  not available</summary>
         ERR_TEDS_NO_SENSOR_IMPED                               = -105030,
         /// <summary>Taken from TEDS: No gauge factor defined</summary>
         ERR_TEDS_GAUGEFACTOR                                   = -105031,
         /// <summary>Taken from TEDS: Not able to identify bridge type</summary>
         ERR_TEDS_NO_BRIDGETYPE                                 = -105032,
         /// <summary>Taken from TEDS: No gauge factor defined</summary>
         ERR_TEDS_TC_TYPE                                       = -105034,
         /// <summary>Taken from TEDS: No gauge factor defined</summary>
         ERR_TEDS_PT_TYPE                                       = -105036,
         /// <summary>Not suppoerted: No lowpass evaluation supported (LV, full value freq > 100kHz) yet</summary>
         ERR_TEDS_LOWPASSFILTER                                 = -105038,
         /// <summary>Not suppoerted: Per default in SELDAVIK TEDS V2.0 filled with FFh</summary>
         ERR_TEDS_ZEROSPANSCALING                               = -105040,
         /// <summary>Not suppoerted: Per default in SELDAVIK TEDS V2.0 filled with FFh</summary>
         ERR_TEDS_GAINSCALING                                   = -105041,
         
         /// <summary>Parseunit can not set values to paramstructure</summary>
         ERR_TEDS_PARAM                                         = -105050,

         /// <summary>Sensorchannel</summary>
         ERR_TEDS_NOT_SUPPORTED_BY_CONNECTOR                    = -105051,
         /// <summary>Sensorchannel</summary>
         WARN_TEDS_NOT_SUPPORTED_CHANGED_TO_IGNORE              = +105052,

         /// <summary>No CalTable</summary>
         ERR_TEDS_NO_CALTABLE                                   = -105054,

         /// <summary>No Polynom</summary>
         ERR_TEDS_NO_CALCURVE                                   = -105055,
         /// <summary>Polynom Power corrupt</summary>
         ERR_TEDS_CALCURVE_POWER_INVALID                        = -105056,

         ERR_TEDS_CALTABLE_NOT_ENOUGH_POINTS                    = -105059,
         ERR_TEDS_CALTABLE_TOO_MUCH_POINTS                      = -105060,

         ERR_TEDS_BUFFER_TOO_SMALL                              = -105061,
         
         ERR_TEDS_WRITE_NOT_ALLOWED                             = -105062,
         /// <summary>TIDs don't match</summary>
         ERR_TEDS_TID_DONT_MATCH                                = -105063,

         #endregion

         /// <summary>scaling type not supported</summary>
         ERR_TEDS_SCALINGTYPE_NOT_SUPPORTED                     = -105100,
         /// <summary>'Engineering Conversion Factor' in TEDS-file not supported by module; Conversion factor '1.0' is used.</summary>
         ERR_TEDS_UNIT_CONVERSION_NOT_SUPPORTED                 = -105102,

         #region speedmode / high, low
         ERR_SPEEDMODE_CHANGING_NOT_POSSIBLE_SWITCH_OFF         = -105201,
         ERR_SPEEDMODE_TOO_MANY_CONNECTORS_HIGH                 = -105202,
         ERR_SPEEDMODE_MIXED_MODE_NOT_POSSIBLE                  = -105204,
         /// <summary>Not possible in mixed mode (high &amp; low mode modules in same chassis)</summary>
         WARN_SPEEDMODE_CHANGED_TO_HIGH                         = +105205,
         WARN_HIGHSPEEDMODE_NOT_SUPPORTED                       = +105206,
         WARN_SCALING_PARAMS_DONT_SUPPORT_HIGHSPEEDMODE         = +105207,
         ERR_SPEEDMODE_HIGH_NOT_SUPPORTED                       = -105208,
         WARN_SENSOR_PARAMS_DONT_SUPPORT_HIGHSPEEDMODE          = +105209,
         ERR_CONNECTORSOURCE                                    = -105210,

         #endregion
         #endregion 

         #region PHASEOFFSET & SETZERO

         ERR_PHYSUNIT_NOT_FOUND                                 = -106000,
         ERR_PHYSUNIT_NOT_RELATED                               = -106004,

         ERR_PHYSUNIT_SCALING_FACTOR_ZERO                       = -106006,


         #endregion

         #endregion

         #region ERR_MISC

         #region WARN_SENSORSUPPLY

         /// <summary>Hardware does not support higher values configured</summary>
         WARN_SUPPLY_VOLTAGE_SWITCHED_OFF                       = +119000,   
         /// <summary>Wiring depends with settings of sensorsupply</summary>
         WARN_WIRING_ALTERED                                    = +119001,   
         /// <summary>Hardware is not able to provide sensor supply value required</summary>
         WARN_SUPPLY_VOLTAGE_CHANGED_TO_MAX_POSSIBLE            = +119002,   
         /// <summary>excitation frequency out of range, corrected value is set</summary>
         WARN_EXCITATION_FREQ_CHANGED                           = +119003,   
         /// <summary>excitation amplitude out of range, corrected value is set</summary>
         WARN_EXCITATION_AMPL_CHANGED                           = +119004,  
         /// <summary>hardware is not able to provide sensor supply value required. Higher value been used.</summary>
         ERR_SUPPLY_VOLTAGE_BELOW_MINIMUM                       = -119005,

         #endregion

         #region WARN_SSI

         /// <summary>frequency changed</summary>
         WARN_SSI_CLK_FREQ_CHANGED                              = +119005,

         /// <summary>resolution changed</summary>
         WARN_SSI_RESOLUTION_CHANGED                            = +119006,

         #endregion


         #region FILTER

         /// <summary>use internal dpeth changed</summary>
         WARN_FILTER_CUTOFF_FREQ_CHANGED                        = +119010,

         WARN_FILTERTYPE_CHANGED                                = +119011,
         WARN_FILTERCHAR_CHANGED                                = +119012,

         #endregion

         #region WARN_OUTPUT_RATE

         WARN_OUTPUTRATE_CHANGED                                = +119015,

         #endregion

         #region Glitchfilter

         /// <summary> Glitch meach not available at selected module</summary>
         ERR_GLITCHFILTER_NOT_SUPPORTED                         = -119024,
         /// <summary> Glitchfilter was change</summary>
         WARN_GLITCHFILTER_CHANGED                              = +119025,
         #endregion
         #endregion

         #region HAL
         ERRHAL_ERROR                                           = -120000,     // HAL function error,
         ERRHAL_HARDWARE_COMMUNICATION_PARAMETERS_INCOMPATIBLE  = -120090,     // Interferering parameters between different communication channels
         #region Init drivers
         ERRHAL_OPENMSPDRV                                      = -120100,     // error on opening MSP driver",
         ERRHAL_OPENCPLDDRV                                     = -120110,     // error on opening CPLD driver",
         #endregion

         #region Amplifier temperature
         ERRHAL_GETAMPTEMP                                      = -120120,     // could not determine amplifier temperature
         ERRHAL_GETAMPTEMPCAL                                   = -120121,     // missing save calibration amplifier temperature
         #endregion

         #region Hard-/Firmware communication handling
         ERRHAL_READ_I2C                                        = -120125,     // error reading from I2C bus
         ERRHAL_WRITE_I2C                                       = -120126,     // error writing at I2C bus
         ERRHAL_WRITE_MSP                                       = -120127,     // error writing at MSP bus
         #endregion

         #region Enable measchannel
         ERRHAL_ENABLECHN                                       = -120130,     // error on enabling measurement channel
         #endregion

         #region Bridge settings
         ERRHAL_SETMEASINPUT                                    = -120134,     // error on setting measurement input
         ERRHAL_SETSENSCIRCUIT                                  = -120135,     // error on setting sensor terminal circuit
         ERRHAL_SETCALINPUT                                     = -120140,     // error on setting calibration input
         ERRHAL_SETGAINCAL                                      = -120145,     // error on setting CAL gain
         ERRHAL_SETGAINMEAS                                     = -120150,     // error on setting MEAS gain
         #endregion

         ERRHAL_SET_SENSORSUPPLY                                = -120155,     // error on setting sensor supply

         #region Digital Bridge settings
         ERRHAL_SETFEEDBACK                                     = -120159,     // error on setting feedback signal for digital sensors
         #endregion

         #region Excitation voltage
         ERRHAL_SETEXCIT                                        = -120160,     // error on setting excitation output
         #endregion

         #region Bridge offset handling
         ERRHAL_GETSNAMP                                        = -120165,     // error reading bridge offset
         WARN_HAL_GETSNAMP                                      = +120166,     // best capacities are exceeded
         ERRHAL_SETSNAMP                                        = -120170,     // error setting bridge offset
         #endregion

         #region Hardware revision amplifier
         ERRHAL_GETHWRAMP                                       = -120175,
         WARN_HAL_GETHWRAMP                                     = +120176,
         ERRHAL_SETHWRAMP                                       = -120180,
         #endregion

         #region TEDS handling
         ERRHAL_GETTID                                          = -120185,     // error reading TID (too much)
         ERRHAL_GETTEDSDATHW                                    = -120189,     // error reading teds from connecotor
         ERRHAL_GETTEDSDAT                                      = -120190,     // error reading teds structure
         ERRHAL_TEDSCHECKSUM                                    = -120191,     // checksum wrong in TEDS data
         ERRHAL_NOTEDS                                          = -120192,     // no teds stored
         ERRHAL_TEDS_ALLZERO                                    = -120193,     // TEDS is all zero
         ERRHAL_TEDSCHECKSUMINSERT                              = -120194,     // check sum error is written to TEDS
         ERRHAL_SETTEDSDAT                                      = -120195,     // error write teds
         ERRHAL_SETTEDSCON                                      = -120196,     // error change mode TEDS to out/in
         ERRHAL_SIZETEDSDAT                                     = -120197,     // Data stored in TEDS module is corrupt.
         #endregion

         #region Amplifier LED handling
         ERRHAL_SETLEDAMP                                       = -120200,     // error ampliefier led handling
         ERRHAL_SETSYSLEDAMP                                    = -120201,     // error system led handling
         #endregion

         #region for IIS command handling
         ERRHAL_WRSETTING                                       = -120205,     // Impossible to write calibration setting to calibation-backup
         WARNHAL_WRSETTING                                      = +120205,     // Synchronous writing to memory was performed instead of A-synchronous
         #endregion
         ERRHAL_SETTING_NOT_AVAILABLE                           = -120206,     // Setting could not be found in setting chain. Settings command not supported

         #region IRIG handling, use to ADC clk or Firmware DIO config flash
         ERRHAL_SETADCCLK                                       = -120210,     // error setting ADC clock frequency
         #endregion

         #region maximum sample rate supported by the firmware configuration flash
         ERRHAL_GETMAXSRAMP                                     = -120211,     // Error reading max. sample rate from firmware configuration flash
         ERRHAL_SET_FM_CONF                                     = -120212,     // set frequency measurement parameters
         ERRHAL_SET_SSI_CONF                                    = -120213,     // set ssi parameter
         #endregion

         #region maximum fw version supported by the firmware configuration flash
         ERRHAL_GETMSPVERAMP                                    = -120215,     // Error reading msp firmware version
         ERRHAL_GETMSPSTATAMP                                   = -120216,     // Error reading msp status
         #endregion

         #region Set timestamps for one channel
         ERRHAL_SYNCADC                                         = -120220,     // error sync adc
         ERRHAL_SETCHNPROP                                      = -120225,     // error setting chain properties on fw
         #endregion

         #region Communicate with MSP
         ERRHAL_GETMSPREG                                       = -120230,     // error on getting MSP register
         ERRHAL_SETMSPREG                                       = -120235,     // error on setting MSP register
         #endregion

         #region Simulated settings
         ERRHAL_SETTSTSIGMEAS                                   = -120240,     // error on setting test signals
         ERRHAL_SETTSTSIGCAL                                    = -120245,     // error on setting test signals
         ERRHAL_SETSIMUVAL                                      = -120246,     // error change simulated value settings
         ERRHAL_SETSIMUVALFORMAT                                = -120248,     // error change simulated value format
         ERRHAL_SETSIMUVALTYPE                                  = -120249,     // error change simulated value type
         ERRHAL_GETSNAPSHOT                                     = -120250,     // error reading snapshot settings
         ERRHAL_SNAPSHOT_MAXDATA                                = -120251,     // number of snapshot pretrigger data exceeds maximum 
         ERRHAL_CALCPHASE                                       = -120252,     // error computing phase
         ERRHAL_NO_VALID_SNAPSHOTDATA                           = -120253,     // no valid snapshot data available for computation
         #endregion

         #region Library/Calibrating/Adjusting related
         ERRHAL_GETCALDATHW                                     = -120256,     // error handling the calibration or factory jusements
         ERRHAL_GETCALDAT                                       = -120257,     // get calibration values
         ERRHAL_SETCALDAT                                       = -120258,     // error writing curr source calibration 
         ERRHAL_SETCSURCAL                                      = -120260,     // error writing curr source calibration 
         ERRHAL_GETCSURCAL                                      = -120265,     // error reading curr source calibration
         ERRHAL_LDRCHKSUM                                       = -120266,     // error calc chksum with read loader image
         ERRHAL_STORESENSSUPPLYOFFS                             = -120267,     // error on storing sensor supply offset
         ERRHAL_GETSENSSUPPLYOFFS                               = -120268,     // error on getting sensor supply offset
         WARN_HAL_GETCSURCAL                                    = +120269,     // correction exceeds tolerance
         ERRHAL_SETMEASVALINVAL                                 = -120270,     // transfer invalidation flag from driver reflected measurement value
         WARN_HAL_GETSENSSUPPLYOFFS                             = +120271,     // Volatile storage in use. Get sensor supply offset
         #endregion

         #region reset self test
         ERRHAL_SELFPGACHN                                      = -120272,     // error on selfadjusting fpga in libhal
         #endregion

         #region data rate PROGRAMMABLE CLOCK
         ERRHAL_REDDATRATE                                      = -120274,     // error on reading data rate in libhal
         ERRHAL_RATE_NOT_SUP_BY_FPGA                            = -120276,     // min max data rate supported by fpga or oscillator not suit
         #endregion

         #region fieldbus abstraction
         ERRHAL_FB_NOT_AVAILABLE                                = -120277,     // fieldbus not available in module
         ERRHAL_FB_UNKNOWN_PROPERTY                             = -120278,     // in HAL FB Attributes are defined
         #endregion
         ERRHAL_FPGATEST_NOT_SUPPORTED                          = -120279,     // fpga test for this module is not supported

         #region POTI -why is the warning here noted?
         WARN_HAL_GETPOTIWIPERFROMMSP                           = +120280,     // Could not match POTI wiper position, difference is to big
         ERRHAL_GETPOTIWIPERFROMMSP                             = -120281,     // Could not get POTI wiper position from MSP
         ERRHAL_POTIWIPERCOMPARE                                = -120282,     // Could not compare POTI wiper position, cal data not available
         #endregion
         ERRHAL_SETIEPEHP                                       = - 120283,    // error on setting the IEPE current source
         #region Arbitrary Signal Generator
         #endregion

         ERRHAL_FB_ARBSIGGEN_BUFFER_BUSY                        = -120284,
         #region Hardware identifier paper file
         ERRHAL_GETHWIDENTPF                                    = -120300,     // error reading "hardware identifier" from paper file
         WARN_HAL_GETHWIDENTPF                                  = +120301,     // default used
         ERRHAL_SETHWIDENTPF                                    = -120305,     // error writing "hardware identifier" to paper file
         ERRHAL_SETADDHWREVPF                                   = -120306,     // error writing "additional hardware revision" to paperfile
         ERRHAL_SETADDHWIDENTPF                                 = -120307,     // error writing "additional hardware identifier" to paper file

         ERRHAL_GETHWRPF                                        = -120310,     // error reading "hardware revision"
         ERRHAL_GETADDHWRPF                                     = -120311,     // error reading "additional hardware revision"
         ERRHAL_GETADDHWIDENTPF                                 = -120312,     // error reading "additional hardware identifier" 
         WARN_HAL_GETHWRPF                                      = +120313,     // default used
         WARN_HAL_GETADDHWRPF                                   = +120314,     // default used
         ERRHAL_SETHWRPF                                        = -120315,     // error writing "hardware revision"
         WARN_HAL_GETADDHWIDENTPF                               = +120316,     // "additional hardware identifier" default used
         ERRHAL_GETPLLVOLTAGE                                   = -120317,     // Error reading PLL voltage from paper file
         WARN_HAL_GETPLLVOLTAGE                                 = +120318,     // Default PLL voltage used
         ERRHAL_SETPLLVOLTAGE                                   = -120319,     // Error writing PLL voltage to paper file
         #endregion
         #region MAC address
         ERRHAL_SETMACADDR                                      = -120320,     // error setting MAC address
         ERRHAL_GETMACADDR                                      = -120325,     // error getting MAC address
         #endregion
         #region PF control
         ERRHAL_SETLEDPF                                        = -120330,     // error on setting or reading LEDs at HW level
         #endregion
         ERRHAL_GETPFTEMP                                       = -120335,     // error on getting temperature from paperfile
         ERRHAL_GETMODVOL                                       = -120340,     // error on getting module voltages (HW access)
         ERRHAL_GETMODCUR                                       = -120345,     // error on getting module currents
         ERRHAL_GETEXTCUR                                       = -120350,     // error on getting extension module current
         #region msp versions
         ERRHAL_GETMSPAPPLDATEPF                                = -120358,     // error on getting msp date from paperfile
         ERRHAL_GETMSPLOADERDATEPF                              = -120359,     // error on getting msp loader date from paperfile
         ERRHAL_GETMSPVERPF                                     = -120360,     // error on getting msp version form msp information page
         ERRHAL_GETMSPSTATPF                                    = -120361,     // error on getting msp status from msp information page
         #endregion
         ERRHAL_GETLIMCURR                                      = -120362,     // error getting limited sensor supply capability
         WARN_HAL_GETMSPVERPF                                   = +120363,     // default MSP version used
         ERRHAL_SETTSTSIGGEN                                    = -120365,     // error on setting test signals

         #region data stream
         ERRHAL_STRTDATSTRM                                     = -120367,     // can not open startstream driver
         ERRHAL_STOPDATSTRM                                     = -120369,     // can not stop startstream driver
         #endregion

         #region IIS
         ERRHAL_IISDUMDAT                                       = -120371,     // Error initializing internal data
         ERRHAL_ENIIS                                           = -120373,     // Error in enableiis
         ERRHAL_RSTIIS                                          = -120375,     // error in reset iis
         #endregion

         #region check flash
         ERRHAL_CHKFLHETRY                                      = -120377,     // error on checking flash ware version (or erarcy)
         #endregion

         #region getting maximum chn supported bye current flash content
         ERRHAL_GETMAXSRPF                                      = -120379,     // error or reading msp firmware version
         #endregion

         #region snapshot functionality
         ERRHAL_OPENSNAPSHOTDRV                                 = -120405,     // Unable to open snapshot driver
         ERRHAL_CLOSESNAPSHOTDRV                                = -120406,     // Unable to close snapshot driver
         #endregion

         #region Testsignals
         ERRHAL_ENCXUPPER                                       = -120408,     // Unable to set enc highspeed mode
         ERRHAL_SIGNUMBER                                       = -120410,     // data for wrong size of burst transmitted
         ERRHAL_FOSDELAY                                        = -120412,     // error setting fos delay
         ERRHAL_SETSCALPARS                                     = -120414,     // error setting function scaling
         ERRHAL_COMPENSATION_OFFSET                             = -120415,     // incorrect real time mapping because of measurement delay compensation
         ERRHAL_DACINPUTTYPE                                    = -120416,     // Settings to change DAC input type with setutil and siggen
         ERRHAL_UNKNOWNSYNCCODE                                 = -120417,     // HAL not informed during setting timestamp hardware
         #endregion

         #region Math

         #region Input signal checking
         #endregion

         ERRHAL_ADDFUNCMATH                                     = -120418,     // Error adapting RealTimeMappingParams
         ERRHAL_UNKNOWN_MATH_TYPE                               = -120420,     // Error occurred with math type
         ERRHAL_PEAK_OUTRATE                                    = -120422,     // outputrate not possible for peak calculation
         #endregion

         ERRHAL_CX_SYNC_TEST                                    = -120424,
         ERRHAL_SETZERO_NO_VALID_MEASVAL                        = -120426,     // setzero command tried before a valid measurement value is supported
         ERRHAL_SET_FILTER_FIR                                  = -120428,     // error setting the FIR filter
         ERRHAL_PARAM_IS_ZERO                                   = -120429,     // error occured during HAL functions, parameter is zero

         #region FIR filter table handling
         ERRHAL_FIR_TAB_CNT                                     = -120430,     // filter table tap count is to small or to high
         ERRHAL_FIR_TAB_CNT_SUM                                 = -120431,     // sum of filter table value count does not match the filter tap count
         ERRHAL_SETDEMODFACTORS                                 = -120432,     // Set Demodulation filter factors
         ERRHAL_SETFIRDEMODFILTER                               = -120433,     // Save Demodulation filter to hytherm
         ERRHAL_SETPOLYCOEFFSTOFPGA                             = -120434,     // Error saving polynom coeffs to fpga
         #endregion
         #endregion

         #region FPGA
         #region open/close DRIVER
         ERRHAL_FPGAOPENDRV                                     = -120500,
         ERRHAL_FPGACLOSEDRV                                    = -120501,
         #endregion
         #region Access test
         ERRHAL_FPGABUSTST                                      = -120502,
         ERRHAL_FPGAREAD                                        = -120503,
         ERRHAL_FPGAWRITE                                       = -120504,
         #endregion
         #region I2C handling
         ERRHAL_FPGAINITI2C                                     = -120505,
         ERRHAL_FPGARSTI2C                                      = -120506,
         #endregion
         ERRHAL_FPGARSTHZR                                      = -120507,
         #region Memory mapping
         ERRHAL_FPGAMMAP                                        = -120509,
         ERRHAL_FPGAMUNMAP                                      = -120510,
         #endregion
         ERRHAL_FPGAGETTIME                                     = -120511,
         ERRHAL_FPGARESET                                       = -120512,
         ERRHAL_FPGAIOCTL                                       = -120513,
         #endregion

         #region MSP
         ERRHAL_MSPGETTMP                                       = -120700,
         ERRHAL_MSPDISOVRCURRPROT                               = -120701,
         ERRHAL_MSPGETALLSWITCHES                               = -120702,
         ERRHAL_MSPSETALLSWITCHES                               = -120703,
         ERRHAL_MSPMEAS                                         = -120705,
         ERRHAL_MSPRDCTRREG                                     = -120710,
         ERRHAL_MSPWRCTRREG                                     = -120715,
         ERRHAL_MSPWRREGBIT                                     = -120720,
         ERRHAL_MSPSETSHUNT                                     = -120721,
         ERRHAL_MSPSETVARIANT                                   = -120722,
         ERRHAL_MSPSETWIRING                                    = -120723,
         ERRHAL_MSPWRINFO                                       = -120725,
         ERRHAL_MSPRDINFO                                       = -120730,
         ERRHAL_MSPSETPOTI                                      = -120740,
         ERRHAL_MSPGETPOTI                                      = -120745,
         ERRHAL_MSPGETSLNUM                                     = -120750,
         ERRHAL_MSPGETVERSION                                   = -120755,
         ERRHAL_MSPGETSTAT                                      = -120756,
         ERRHAL_MSPGETLIMITEDSENSORSUPPLY                       = -120757,
         ERRHAL_MSPGETERR                                       = -120760,
         ERRHAL_MSPDOOWRST                                      = -120761,
         ERRHAL_MSPSETOWMODE                                    = -120762,
         ERRHAL_TEDSCOM_NOT_POSSIBLE                            = -120763,
         ERRHAL_MSPGETFOWNUM                                    = -120765,
         ERRHAL_MSPGETOWDAT                                     = -120775,
         ERRHAL_MSPSETOWDAT                                     = -120780,
         ERRHAL_MSPBEEP                                         = -120796,
         ERRHAL_MSPPRGBLKV                                      = -120800,
         ERRHAL_MSPPRGBLK                                       = -120805,
         ERRHAL_MSPRDBLK                                        = -120810,
         ERRHAL_MSPPRERDBLK                                     = -120811,

         ERRHAL_MSPRDRFID                                       = -120815,
         ERRHAL_MSPWRRFID                                       = -120816,
         ERRHAL_MSPSETLED                                       = -120817,
         ERRHAL_MSPRD_NO_RFID                                   = -120818,
         ERRHAL_MSPRD_ERR_RFID                                  = -120819,
         ERRHAL_MSP_EEPROM_SIZE                                 = -120820,
         ERRHAL_MSPWR_EEPROM                                    = -120821,
         ERRHAL_MSPRD_EEPROM                                    = -120822,
         ERRHAL_MSP_SET_ADC_LPM                                 = -120823,
         ERRHAL_MSP_SET_VARIANT                                 = -120824,

         #endregion

         ERRHAL_SPISETDACPLL                                    = -120900,
         ERRHAL_SPIOPENDRV                                      = -120905,
         ERRHAL_SPISETSS                                        = -120910,

         #region MAX11245
         ERRHAL_MAX11245_REG_ACCESS                             = -120950,     // Unable to access a MAX11245 register
         ERRHAL_MAX11245_CMD_REG_BUSY                           = -120951,     // Command register busy
         ERRHAL_MAX11245_UNABLE_TO_POWER_DOWN                   = -120952,     // Unable to power down max11245 for changing spi driver behavior
         #endregion

         #endregion

         #region HALHELPER
         ERR_ADJUST_VALUE_OUT_OF_RANGE                          = -130490,     // an error occured during the adjustment process - value out of range
         ERR_ADJUSTMENT_TIMEOUT                                 = -130491,     // adjustment was not completed due to a timeout error
         ERR_ADJUSTMENT_CANCELLED                               = -130492,     // the current adjustment was cancelled by the user or by an timeout error
         ERR_ADJUST_ZERO_VALUE_OUT_OF_RANGE                     = -130493,     // the detected offset error is too high - it's not possible to compensate with the calibration coefficients
         ERR_ADJUST_CAL_VALUE_OUT_OF_RANGE                      = -130494,     // the detected gain error is too high - it's not possible to compensate with the calibration coefficients
         ERR_HAL_CALCAL                                         = -130500,     // Error occurred during the calculation of the calibration values (calibrator)
         ERR_HAL_CALMEAS                                        = -130505,     // Error occurred during the calculation of the calibration values (measurement)
         ERR_HAL_CORRECTPHASE                                   = -130510,     // Error occurred during the correction of the phase
         ERR_HAL_CALC_PT_COEFFS                                 = -130513,     // Error occurred during the calculation of the polynomial coefficients
         ERR_HAL_ACTIVATESET                                    = -130515,     // setting could not be activated maybe due to higher prioritized processes in library
         WARN_HAL_ACTIVATESET                                   = +130515,     // Warn that a setting was not activated maybe due to higher prioritized processes in library
         /// <summary>the analog input value is higher then the decimal point value after calibration. Analog output overflow occurs if offset or gain settings are changed, setzero is performed</summary>
         WARN_SET_ZERO_INCL_ANALOGOUT                           = +130517,     
         /// <summary>param no longer throughout supported (e.g. ch2ScaleType = TABLE)</summary>
         WARN_SET_ZERO                                          = +130518,
         WARN_SIG_NOT_AVAILABLE                                 = +130519,
         /// <summary>Rms period was set to min/max</summary>
         WARN_ADJUST_RMS_PERIOD                                 = +130522,
         [Obsolete("No longer available starting with V4.6.13")] [Browsable(false)]
         WARN_ADJUST_IDX_DIV                                    = +130523,
         /// <summary>correct cal frequency with wiring 3/5 has an second order effect on input R (only 3 wire) and selection of voltage frequency does not work that effective</summary>
         ERRHAL_LOOP                                            = -130524,
         /// <summary>Correction of temperature drift failed</summary>
         ERRHAL_CORRTEMPERATURE                                 = -130526,
         /// <summary>Coldjunction failed</summary>
         ERRHAL_COLDJUNCTION                                    = -130528,
         /// <summary>During CAL of PRESSURE the coldjunction was missing beforehand</summary>
         WARN_COLDJUNCTION_INITJUST_MISSING                     = +130529,

         #region    autoadjust
         /// <summary>Error: invalid pointer or data or ...</summary>
         ERRHAL_AUTOADJUST                                      = -130530,

         #endregion

         #region    external adaptor
         /// <summary>Error: invalid pointer or data or ...</summary>
         ERRHAL_EXTERNAL_ADAPTOR                                = -130532,
         #endregion

         ERRHAL_WRONG_CHANTYPE                                  = -130560,
         ERRHAL_NOT_SUPPORTED                                   = -130600,

         #region New Halhelper Error Handling
         ERR_CONNECTOR_NOT_ENABLED                              = -130610,
         WARN_6_WIRING_POSSIBLE                                 = +130620,
         /// <summary>the fine balance circuit status is open</summary>
         ERR_WIRING_2_BROKEN                                    = -130622,
         /// <summary>the coarse or fine balance circuit status is open</summary>
         ERR_WIRING_3_BROKEN                                    = -130623,
         #endregion


       #endregion
            #region HALINTER
         #region INTERPOL
         /// <summary>Interpolator setting is disabled  ('ERRHAL_INTERPOL' was not be able to find .conf)</summary>
         ERRHAL_INTERPOLENABLE                                  = -130700,
         ERRHAL_INTERPOLINIT                                    = -130701,
         ERRHAL_INTERPOLSETDATARATE                             = -130703,
         ERRHAL_INTERPOLSETSKALINGOVERFLOW                      = -130704,
         ERRHAL_INTERPOLSETSCALING                              = -130705,
         /// <summary>Error setting value 'OFFSET_CALFACTOR'</summary>
         ERRHAL_SCALDACNULL                                     = -130706,
         /// <summary>Error setting value 'GAIN_CALFACTOR'</summary>
         ERRHAL_SCALDACGAIN                                     = -130707,
         /// <summary>Error setting calibration value (offset) or range switch setting at MX410</summary>
         ERRHAL_SCALDACNULL_MX410                               = -130708,
         ///Warning setting calibration value (offset) or range switch setting at MX410
         WARNHAL_SCALDACNULL_MX410                              = +130708,
         /// <summary>Error setting calibration value or range switch setting at MX410</summary>
         ERRHAL_SCALDACGAIN_MX410                               = -130709,
         ///Warning setting calibration value or range switch setting at MX410
         WARNHAL_SCALDACGAIN_MX410                              = +130709,

         #endregion
      #endregion

          ERR_RT_IOCTL                                           = -140020,
          ERR_RT_COPY_TO_USER                                    = -140024,
          ERR_RT_COPY_FROM_USER                                  = -140025,

         #region TEDS

         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_TDL_FILE_VERSION_NUMBER                       = -160000,

         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_FILE_NOT_FOUND                                = -160001,

         ERR_TEDS_PROPERTY_NOT_FOUND                            = -160002,

         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_INTERN_MEMORY                                 = -160003,

         [Obsolete("No longer available starting with V4.5.3")]
         [Browsable(false)]
         ERR_TEDS_MODEL_FILE                                    = -160004,

         [Obsolete("No longer available starting with V4.5.3")]
         [Browsable(false)]
         ERR_TEDS_FILE_IDENTIFICATION                           = -160005,

         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_NO_UNITS                                      = -160006,

         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_FILE_READ                                     = -160007,

         [Obsolete("No longer available starting with V4.5.3")]
         [Browsable(false)]
         ERR_TEDS_TDL_FILE_NOT_FOUND                            = -160008,

         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_FILE_NOT_OPEN                                 = -160009,

         ERR_TEDS_DATA_CORRUPT                                  = -160010,

         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_NOCREATE_OBJECT                               = -160011,

         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_TDL_OR_TEMPLATE_NOT_FOUND                     = -160012,

         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_BITPOS_IS_OUT_OF_RANGE_MEMORY                 = -160014,

         [Browsable(false)]
         [Obsolete("No longer available starting with V4.5.3")]
         ERR_TEDS_TEMPLATE_NOT_FOUND                            = -160016,

         ERR_TEDS_NO_DISCSIGCONFIG                              = -160020,
         ERR_TEDS_NO_ELECSIGTYPE                                = -160021,
         ERR_TEDS_NO_MAPMETH                                    = -160022,

         ERR_TEDS_CALCURVE_DOMAIN_INVALID                       = -160023,
         ERR_TEDS_CALTABLE_DOMAIN_INVALID                       = -160024,

         #endregion

         #region Additional Hardware errors
         /// <summary>Reserved</summary>
         ERR_TYPE_NOT_SUPPORTED                                      = - 165000,

         /// <summary> Reserved</summary>
         ERR_ETHERCAT_PARAMETERS                                     = -179800,
         #endregion

         #region ADDITIONAL CONNECTOR
         #region COUNTER OUT
         /// <summary>select correct mode for conn1 (pulse generator) and conn2 (relais control)</summary>
         ERR_ADDCONN_MODE_NOT_SUPPORTED                              = - 179900,
         #endregion

         #region Analog out
         ERR_ANALOG_OUT_MODE_NOT_SUPPORTED                           = -179910,
         WARN_ANALOG_OUT                                             = +179911,
         WARN_ANALOG_OUT_SCALING_NOT_SUPPORTED_DISABLED              = +179914,
         #endregion

         #region digital i/o
         /// <summary>digital i/o selected mode was changed from input to output</summary>
         ERR_DIGITALIO_MODE_NOT_SUPPORTED                            = -179920,
         ERR_DIGITALIO_TRIGGER_LEVEL_TOO_LOW                         = -179921,
         ERR_DIGITALIO_TRIGGER_LEVEL_TOO_HIGH                        = -179922,
         WARN_SET_DIGITAL_IO_IS_INPUT                                = +179930,
         WARN_SET_DIGITAL_IO_IS_CONNECTED                            = +179931,
         #endregion

         #region mask
         ERR_MASK_RESULT_LONGER_THAN_64_BITS                         = -179937,
         ERR_MASK_SYNTAX                                             = -179938,
         #endregion

         #region chg
         /// <summary>delta must be greater than zero</summary>
         ERR_DELTA_MUST_BE_GREATER_THAN_ZERO                         = -179939,
         /// <summary>divisor must be greater than zero</summary>
         [Obsolete("Misspelled, use ERR_DIVISOR_MUST_BE_GREATER_THAN_ZERO instead")][Browsable(false)]
         ERR_DIVIDER_MUST_BE_GREATER_THAN_ZERO                       = -179940,                                             
         /// <summary>divisor must be greater than zero</summary>                 
         ERR_DIVISOR_MUST_BE_GREATER_THAN_ZERO = -179940,
         /// <summary>divisor supplied to 'chg' given zero</summary>
         [Obsolete("Misspelled, use WARN_DIVISOR_SET_TO_ZERO instead")][Browsable(false)]
         WARN_DIVIDER_SET_TO_ZERO                                    = + 179940,
         /// <summary>divisor supplied to 'chg' given zero</summary>
         WARN_DIVISOR_SET_TO_ZERO                                    = + 179940,
         #endregion

         #region CAN eating into analog measurement resources 
         /// <summary>in listen only state can_ math may not be active simultaneously; because of bitrate of 1MBit and resources congestion the program switched into listen only mode (nodes do not send acknowledge which would prohibit sending telegrams in some situations)</summary>
         ERR_CAN_LISTEN_ONLY                                         = -179941,
         /// <summary>CAN transmitter was switched to listen only - mode because the input voltage changed</summary>
         WARN_CAN_TRANSMIT_LISTEN_ONLY                               = + 179943,

         /// <summary>timer was set to the next best possible value</summary>
         WARN_TIMER_SET_TO_NEAREST_POSSIBLE                          = + 179944,
         /// <summary>timer was set to minimum</summary>
         WARN_TIMER_SET_TO_MINIMUM_POSSIBLE                          = + 179945,
         #endregion
         /// <summary>Reserved</summary>
         ERR_CAN_CCP_DBC_DATA_INVALID                                = -179950,
         /// <summary>Reserved</summary>
         ERR_CAN_CCP_ERROR_CREATING_LOGGER                           = -179951,
         /// <summary>Reserved</summary>
         ERR_CAN_CCP_NOT_INITIALIZED                                 = -179952,

         #endregion

         #region ADDFUNCTPARAMS

         #region MATH

         /// <summary> mathType not supported</summary>
         ERR_MATHTYPE_NOT_SUPPORTED                                  = -185100,
         WARN_CHECK_ADDFUNC_PARAMETERS                               = +185101,

         WARN_MATH_DISABLED_SIGNALREFERENCE_OFF                      = +185102,
         WARN_PEAK_DISABLED_SIGNALREFERENCE_OFF                      = +185103,

         /// <summary>time must be greater than zero</summary>
         ERR_TIME_NEGATIVE_OR_ZERO                                   = -185309,
         /// <summary>time must be greater than or equal to zero</summary>
         ERR_TIME_NEGATIVE                                           = -185310,
         /// <summary>rms time is to small or too big, corrected value is used</summary>
         WARN_MATH_RMS_PERIOD_CHANGED_TO_MIN                         = +185311,

         WARN_MATH_ROTVIBE_OUTPUTFILTER_SWITCHED_OFF                 = +185317,
         WARN_MATH_ROTVIBE_OUTPUT_HIGHPASS_ALIGNED                   = +185318,

         WARN_MATH_ROTVIBE_FILTER_SWITCHED_OFF                       = +185319,
         WARN_MATH_ROTVIBE_HIGHPASS_ALIGNED                          = +185320,

         WARN_MATH_SCALINGFACTOR_ZERO                                = +185322,
         ERR_MATH_PULSESPERROUND_LESS_THAN_1                         = -185323,
         ERR_MATH_INTEGRATOR_NOT_ENABLED                             = -185324,
         ERR_MATH_UNIT_NOT_ENABLED                                   = -185325,
         WARN_MATH_UNIT_NOT_ENABLED                                  = +185325,
         /// <summary>MathType is not supported on this module</summary>
         ERR_MATH_PID_MODE_NOT_SUPPORTED                             = -185326,
         /// <summary>At least n coefficient are required to do a valid equation computation</summary>
         ERR_SEGMENT_COUNT_TOO_SMALL                                 = -185327,
         /// <summary>The HAL only support an accurate computation of up to m supporting points</summary>
         ERR_SEGMENT_COUNT_TOO_BIG                                   = -185328,


         /// <summary>MathType param-set refused</summary>
         ERR_MATH_PARAM_REFUSED                                      = -185396,
         /// <summary>MathType param-set refused</summary>
         ERR_PEAK_PARAM_REFUSED                                      = -185397,
         /// <summary>MathType param-set refused</summary>
         ERR_GATE_PARAM_REFUSED                                      = -185398, 
         #endregion

         #region TESTSIGNAL
         ERR_TESTSIGNAL_MODE_NOT_SUPPORTED                           = -185400,
         ERR_TESTSIGNAL_NOT_SUPPORTED                                = -185401,
         ERR_TESTSIGNAL_AMPLITUDETYPE_NOT_SUPPORTED                  = -185402,
         /// <summary>min is greater than max</summary>
         ERR_TESTSIGNAL_AMPLITUDE_LEVEL_MIN_MAX                      = -185403,
         /// <summary>peak2peak condition is wrong</summary>
         ERR_TESTSIGNAL_AMPLITUDE_PEAKPEAK_DELTA                     = -185404,
         /// <summary>div-by-zero condition detected</summary>
         ERR_TESTSIGNAL_ZERO_DIVISION                                = -185405,
         /// <summary>frequency is lower than possible</summary>
         ERR_TESTSIGNAL_FREQUENCY                                    = -185407,
         /// <summary>addressing of testsignal wrong</summary>
         ERR_TESTSIGNAL_WRONG_INDEX                                  = -185410,
         /// <summary>duty cycle out of range below</summary>
         WARN_TESTSIGNAL_DUTYCYCLE_SET_TO_MIN                        = +185412,
         /// <summary>duty cycle out of range above</summary>
         WARN_TESTSIGNAL_DUTYCYCLE_SET_TO_MAX                        = +185413,
         /// <summary>phase shift out of range below</summary>
         WARN_TESTSIGNAL_PHASE_SET_TO_MIN                            = +185414,
         /// <summary>phase shift out of range</summary>
         WARN_TESTSIGNAL_PHASE_SET_TO_MAX                            = +185415,
         /// <summary>output voltage out of range (typ. -10...10V input range or 0...20V)</summary>
         ERR_TESTSIGNAL_VOLTAGE_OUT_OF_RANGE                         = -185416,
         ERR_TESTSIGNAL_ARBITRATION_SOURCETYPE_NOT_SUPPORTED         = -185420,
         ERR_TESTSIGNAL_ARBITRATION_RUNMODE_NOT_SUPPORTED            = -185421,
         ERR_TESTSIGNAL_ARBITRATION_REPETITIONRATE_NOT_SUPPORTED     = -185422,
         ERR_TESTSIGNAL_ARBITRATION_BURSTMODE_NOT_SUPPORTED          = -185423,
         ERR_TESTSIGNAL_NOT_ACTIVE_OR_NOT_CONSTANT                   = -185430,
         ERR_TESTSIGNAL_PARAM_REFUSED                                = -185499,

         #endregion

         #endregion


         #region Errors for every single ECAT object


         #region FUNCTION BLOCK SETTINGS
         WARN_MODULE_NOT_READY_FOR_FIELDBUS_ACQ                 = + 1515710,  // Not configured to expand to WARN_CONFIG_FAILED. Only used internally.
         ERR_ECAT_FUNCTIONBLOCK_SET_PDO_STATUS                  = -1515708,
         ERR_ECAT_FUNCTIONBLOCK_SET_PDO_INDEX                   = -1515707,
         ERR_ECAT_FUNCTIONBLOCK_CREATE_PROBLEM                  = -1515706,
         #endregion

         #region RX process data
         ERR_ECAT_RTSIGNALE_NOT_VALID                           = -1515705,
         #endregion

         #region TX process data
         #region DEMUX
         WARN_ECAT_DEMUX_SIGNALE_NOT_VALID                      = + 1515704,
         #endregion
         #endregion

         #region PARAMETER HANDLING
         WARN_ECAT_MODULE_PARAM_NOT_READY                       = + 1515703,
         ERR_ECAT_MODULE_STATUS_NOT_READABLE                    = -1515702,
         WARN_ECAT_CORRECTED_FW_SIGNALE_LIST_SIZE               = + 1515701,
         ERR_ECAT_COUNT_OF_FW_SIGNALS_LIMIT_REACHED             = -1515700,
         #endregion
         #endregion

         #region NTP ERROR  -1515600
         ERR_NTP_SERVER_NOT_REACHED                             = -1515600,
         #endregion

         #region SensorSupply

         /// <summary> Error assessing external current sensors</summary>
         ERR_FW_NO_NEC_CHANNEL                                  = -1018005,
         /// <summary> Error downloading files to external current sensors</summary>
         ERR_FW_NO_NEC_DOWNLOAD                                 = -1018006,
         /// <summary> Error assessing external adapters</summary>
         ERR_FW_NO_MSP_CHANNEL                                  = -1018000,

         #endregion

         /// <summary> The calibration values are missing</summary>
         WARN_EXCITATIONCALIBRATION_DATA_MISSING                = +1017998,
         /// <summary> The calibration values are missing</summary>
         WARN_CALIBRATION_DATA_MISSING                          = +1017997,
         /// <summary> Checksum not valid. Data on module might be corrupt</summary>
         ERR_MSP_DATA_CORRUPT                                   = -1017996,
         /// <summary> Should fail to get data automatically whenever the checksum isn't 100% ok</summary>
         ERR_INITJUST_FROM_MSP                                  = -1017995,
         /// <summary> Should fail to get data automatically whenever the checksum isn't 100% ok</summary>
         ERR_NO_VALID_INITJUST                                  = -1017993,
         /// <summary> Should fail to store data automatically whenever there is a problem with access to the NVS (EEPROM or Flash)</summary>
         ERR_STORING_INITJUST                                   = -1017992,
         /// <summary> Should fail to get data automatically whenever the checksum isn't 100% ok</summary>
         ERR_GETTING_INITJUST                                   = -1017991,    
         /// <summary> PLL Voltage out of calibrated range</summary>
         ERR_PLLVOL_OUTOFRANGE                                  = -1017990,
         /// <summary> Corrupted PLL Voltage</summary>
         ERR_PLLVOL_CORRUPT                                     = -1017989,
         /// <summary> Get PLL Voltage by MSP</summary>
         ERR_PLLVOL_FROM_MSP                                    = -1017988,

         #region spi driver (also sync)
         /// <summary>Reserved</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_DATA_ADDR_BUSTEST                                  = -1017987,
         #endregion

         #region RXTX  -1016100 ..-1016075
         /// <summary>Rxtxbase driver internal error</summary>
         ERR_DATA_RATE_DOMAIN_NOT_SUPPORTED                     = -1016100,
         #endregion

         #region SYS  -1016050 ..-1016001
         /// <summary>Framework can not open stream (e.g. 'SELDAVIK_XSYS_ReadFile')</summary>
         ERR_SYS_FILENAME                                       = -1016050,
         /// <summary>File is bigger than QuantumX can treat (configured &lt; 100MB)</summary>
         ERR_SYS_FILE_TOO_LARGE                                 = -1016049,
         /// <summary>Delivery contained an unknown type</summary>
         ERR_SYS_BAD_DELIVERY                                   = -1016045,
         /// <summary>Reserved</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYS_OPENLOGFILE                                    = -1016040,
         /// <summary>Framework not started</summary>
         ERR_SYS_FRAMEWORK_START                                = -1016035,
         /// <summary>Time issue</summary>
         ERR_SYS_OPEN_CLOSE_WD                                  = -1016030,
         /// <summary>Time issue</summary>
         ERR_SYS_INVALID_TIME                                   = -1016025,
         /// <summary>Common error(handler issue)</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYS_INVALID_HANDLE                                 = -1016020,

         /// <summary>Common error(handler issue)</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYS_SHELL                                          = -1016015,

         /// <summary>General error with filehandling</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYS_FILEIO                                         = -1016010,
         /// <summary>General error with filehandling</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYS_OPENPIPE                                       = -1016005,
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYS_CLOSEPIPE                                      = -1016004,
         /// <summary>setting module param fails due to limited resources (number of event)</summary>
         ERR_SYS_TOO_MANY_EVENTS                                = -1016003,
         /// <summary>setting module param fails due to limited resources (common error)</summary>
         ERR_SYS_CREATING_OBJECT                                = -1016002,
         #endregion

         #region SPI with DAC update: 0xFF900-FFFF, 0xFF950-0xFFFF
         /// <summary>error on opening file systems driver for spi</summary>
         ERR_SPI_OPEN_DRIVER                                    = -1015050,
         /// <summary>external dac on mx840b wakeup</summary>
         ERR_SPI_WAKEUP_DAC                                     = -1015049, 
         /// <summary>Impossible to write dac digits</summary>
         ERR_SPI_WRITE_DRIVER_DIGITS                            = -1015048,
         /// <summary>Impossible to write dac command</summary>
         ERR_SPI_WRITE_DRIVER_COMMAND                           = -1015047,
         /// <summary>Value out of spec</summary>
         ERR_SPI_VOLT_OUTOF_RANGE                               = -1015040,
         /// <summary>error on setting dac for pll</summary>
         ERR_SPI_PLLDAC                                         = -1015039,
         /// <summary>Error at opening sync driver</summary>
         ERR_SYNC_OPEN_DRIVER                                   = -1015033,
         /// <summary>error on reading settings for timesource</summary>
         ERR_SYNC_ANY_TSD_PROBLEM                               = -1015032,
         /// <summary>Not all modules in system chain are ready for timestamps from timesource</summary>
         ERR_SYNC_NOT_ALL_MODULES_READY                         = -1015031,
         /// <summary>data in block to be distributed as time source are not valid in ioctl of syncdriver</summary>
         ERR_SYNC_TIMESOURCE_DATA_NOT_VALID                     = -1015030,
         /// <summary>error on activating ethercat as timesource</summary>
         ERR_SYNC_ACTIVATE_ETHERCAT                             = -1015029,
         /// <summary>error on activating irig as timesource</summary>
         ERR_SYNC_ACTIVATE_IRIG                                 = -1015028,
         /// <summary>error on activating ptp as timesource</summary>
         ERR_SYNC_ACTIVATE_PTP                                  = -1015027,
         /// <summary>error on activating ntp as timesource</summary>
         ERR_SYNC_ACTIVATE_NTP                                  = -1015026,
         /// <summary>error on activating autostream as timesource</summary>
         ERR_SYNC_ACTIVATE_AUTO                                 = -1015025,
         /// <summary>syntax of ip address given is wrong</summary>
         ERR_PARAM_IP_ADDRESS_SYNTAX                            = -1015023,
         /// <summary>time source settings is not supported by this module</summary>
         ERR_PARAM_SYNC_TIMESOURCE_NOT_SUPPORTED                = -1015022,
         /// <summary>ioctl of syncdriver out of sync</summary>
         ERR_SYNC_CYCLEDIFF_TOO_LARGE                           = -1015021,
         /// <summary>error on reading settings for timesource</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_FREE_CHANNEL                                  = -1015019,
         /// <summary>thread number does not exist</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_RECV_CTX_RUNNING                              = -1015017,
         /// <summary>driver problem(?), control call problem</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_ALLOC_TX                                      = -1015014,
         /// <summary>driver problem(?), control call problem</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_FREE_TX                                       = -1015013,
         /// <summary>driver problem(?), control call problem</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_ALLOC_RX                                      = -1015012,
         /// <summary>driver problem(?), control call problem</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_FREE_RX                                       = -1015011,
         /// <summary>driver problem(?), control call problem</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_DRIVER                                        = -1015010,
         /// <summary>driver found not all timestamps distributed at same time (if there are any telegrams - at least for telegram number 0-unknown available)</summary>
         ERR_SYNC_NOT_IN_SYNC                                   = -1015009,
         /// <summary>Error on congiguring sync</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_INIT_VOLTAGE                                  = -1015008,
         /// <summary>Error on congiguring sync pll</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_ADJUST_PLL                                    = -1015007,
         /// <summary>Impossible to insert element into syncbuffer</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_SYNCBUF_EMPTY                                 = -1015006,
         /// <summary>Impossible to read from syncbuf (underrun)</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_SYNC_CTX                                           = -1015005,
         #endregion

         #region ADJ  -1014999 ..-1014900  #REDUNDANT
         /// <summary>Set initial calibration factors</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_ADJ_SET_INIT_CAL_FACTS                             = -1014999,
         /// <summary>Set actual calibration factors</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_ADJ_SET_ACT_JUST_FACTS                             = -1014998,
         /// <summary>Get actual calibration factors</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_ADJ_GET_ACT_JUST_FACTS                             = -1014997,
         /// <summary>Get actual calibration factors</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_ADJ_GET_INIT_CAL_FACTS                             = -1014996,
         /// <summary>Get initial measurement factors</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_ADJ_GET_INIT_MEAS_FACTS                            = -1014995,
         /// <summary>Get initial measurement factors</summary>
         ERR_ADJ_MEASRANGE_INVALID                              = -1014994,
         /// <summary>error: overrun: adding offset and gain calibration factors for ranges as much possible module supports out of range. Module supports it. Invalid call path given in code</summary>
         ERR_ADJ_MEASRANGE_OVERRUN                              = -1014993,
         /// <summary >Wrong connector type. You have to adjust per connector (split)</summary>
         ERR_ADJ_WRONG_CONNECTOR                                = -1014992,
         #endregion

         #region thermo  -1014990.. -1014901  #REDUNDANT

         /// <summary>Wrong connector type. THERMO couple conditioning configured on module except connectors with region</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_THERMO_WRONG_CONNECTOR                             = -1014982,

         #endregion 

         #region connector  -1014900.. -1014801
         /// <summary>Wrong connector type</summary>
         ERR_CONN_WRONG_CONNECTOR                               = -1014801,
         /// <summary>Serious internal error, reset module</summary>
         [Obsolete("No longer available starting with V4.5.3")] [Browsable(false)]
         ERR_CONN_INSTANCE_NULL                                 = -1014800,
         #endregion

         #region ANALOG OUT

         #region SCALING
         /// <summary>config failed from driver</summary>
         ERR_ANALOGOUT_NOCONN                                   = -1014603,
         /// <summary>setscaling failed</summary>
         ERR_ANALOGOUT_SIGOVFL                                  = -1014602,
         /// <summary>conditioning failed</summary>
         ERR_ANALOGOUT_OCCF                                     = -1014601,
         /// <summary>range overflow</summary>
         ERR_ANALOGOUT_OVFL                                     = -1014600,
         #endregion

         #endregion
         #region SIGNALREFERENCE  -1014500.. -1014401

         /// <summary>incorrect usage of module reference for digitalIO</summary>
         ERR_SIGNALREFERENCE_DIGITALIOINDEX_LOCAL_NOT_SUPPORTED  = -1014511,
         /// <summary>passing local sigref instead of bundled</summary>
         ERR_SIGNALREFERENCE_PEAKINDEX_LOCAL_NOT_SUPPORTED      = -1014510,
         /// <summary>passing local sigref instead of bundled</summary>
         ERR_SIGNALREFERENCE_MATHINDEX_LOCAL_NOT_SUPPORTED      = -1014509,
         /// <summary>passing local sigref instead of bundled</summary>
         ERR_SIGNALREFERENCE_ALARMINDEX_LOCAL_NOT_SUPPORTED     = -1014508,
         /// <summary>passing connector sigref instead of bundled</summary>
         ERR_SIGNALREFERENCE_CONNECTOR_LOCAL_NOT_SUPPORTED      = -1014507,
         /// <summary>passing signal sigref instead of bundled</summary>
         ERR_SIGNALREFERENCE_SIGNALINDEX_LOCAL_NOT_SUPPORTED    = -1014506,
         /// <summary>given sigref has syntax error, it is not cover able</summary>
         ERR_SIGNALREFERENCE_CANNOT_CREATE                      = -1014505,
         /// <summary>Serious internal error, reset module</summary>
         ERR_SIGNALREFERENCE_UNKNOWN                            = -1014504,
         /// <summary>Serious internal error, reset module</summary>
         WARN_SIGNALREFERENCE_UNKNOWN                           = +1014504,
         /// <summary>upper and lower level has indentical values</summary>
         ERR_PARAM_LEVELS_IDENTICAL                             = -1014503,
         /// <summary>connector type of index not supported in this instance (or at all)</summary>
         ERR_SIGNALREFERENCE_CONNECTOR_NOT_SUPPORTED            = -1014502,
         /// <summary>enough space allocated for possible digital inputs with potential signalrefrences. ignoring signalref</summary>
         WARN_MAX_ISO_SIGNALINDEX_REACHED                       = +1014501,
         /// <summary>signalindex must be between 101 and 999</summary>
         ERR_SIGNALREFERENCE_SIGNALINDEX_NOT_SUPPORTED          = -1014500,

         /// <summary>index not supported in this instance (or at all)</summary>
         ERR_INDEX_NOT_SUPPORTED                                = -1014499,
         /// <summary>it is not possible to use signals of a CANReceiver signal that has signed 32Bit data type and is mapped to an voltage textfile</summary>
         ERR_SIGNALREFERENCE_SIGNALTYPE_NOT_SUPPORTED_OR_SYNTAX_ERROR = -1014498,
         /// <summary>Sigref alltogether empty</summary>
         WARN_SIGNALREFERENCE_EMPTY                             = +1014497,
         /// <summary>Moduleref itself has syntax error</summary>
         ERR_MODULEREFERENCE_SYNTAX                             = -1014496,
         /// <summary>After resolving module id, sigref pointing to local module</summary>
         ERR_SIGNALREFERENCE_PEAKINDEX_NOT_SUPPORTED            = -1014495,
         /// <summary>After resolving module-id not pointing to an external module</summary>
         ERR_SIGNALREFERENCE_MATHINDEX_NOT_SUPPORTED            = -1014494,
         /// <summary>After resolving module-id not pointing to a local module</summary>
         ERR_SIGNALREFERENCE_ALARMINDEX_NOT_SUPPORTED           = -1014493,
         /// <summary>Further examination of the module reference</summary>
         ERR_MODULEREFERENCE_NOT_LOCAL                          = -1014492,
         /// <summary>This is a handcoded feature, not for custom user usage</summary>
         ERR_MODULEREFERENCE_NOT_EXTERNAL                       = -1014491,
         /// <summary>occupied later later when converting from sigref to signalId</summary>
         ERR_SIGNALREFERENCE_SYNTAX                             = -1014490,
         /// <summary>None of Physunits contain pu.genericname and pu.symbol anything than 'n.a.'</summary>
         ERR_PHYSUNIT_NOT_AVAILABLE                             = -1014489,
         /// <summary>it is not possible to use signals of a CANReceiver signal that has signed 32Bit data type and is mapped to an voltage textfile</summary>
         ERR_SIGNALREFERENCE_ASYNCSIGNAL_NOT_ALLOWED_OR_SYNTAX_ERROR = -1014488,
         /// <summary>incorrect usage of module reference for digitalIO</summary>
         ERR_SIGNALREFERENCE_DIGITALIOINDEX_NOT_SUPPORTED       = -1014487,
         #endregion

         #region RTDRIVER -1014400 .. -1014300

         #region open-close-ioctl

         ERR_IOCTL_DEVICE                                       = -1014414,
         ERR_DEVICE_NOT_OPEN                                    = -1014413,
         ERR_CLOSE_DEVICE                                       = -1014412,
         ERR_DEVICE_ALREADY_OPEN                                = -1014411,
         ERR_OPEN_DEVICE                                        = -1014410,

         #endregion

         #region input check

         ERR_PINFO_NULL                                         = -1014406,
         ERR_POINTER_NULL                                       = -1014405,
         ERR_PARAMSETTINGS_NULL                                 = -1014404,
         /// <summary>Serious internal error, reset module</summary>
         ERR_PARAM_CALCSYNCSIGNAL                               = -1014403,
         ERR_PPLATFORM_NULL                                     = -1014402,
         ERR_PAMP_NULL                                          = -1014401,
         ERR_PANALOG_NULL                                       = -1014400,
         #endregion

         #endregion  

         #region PARSER

         ERR_TEDS_DATA                                          = -1014374,

         #endregion

         #region EE-Prom access -1014330 and below

         ERR_NO_SIGNAL_GENERATOR_UNIT_AVAILABLE                 = -1014348,
         ERR_NO_GATE_UNIT_AVAILABLE                             = -1014347,
         ERR_NO_PEAK_UNIT_AVAILABLE                             = -1014346,
         ERR_NO_MATH_UNIT_AVAILABLE                             = -1014345,
         ERR_NO_ALARM_UNIT_AVAILABLE                            = -1014344,
         ERR_NO_DIGITAL_IO_AVAILABLE                            = -1014343,
         ERR_NO_CAN_CONNECTORS_AVAILABLE                        = -1014342,
         ERR_NO_ANALOG_OUT_CONNECTORS_AVALIBALE                 = -1014341,
         ERR_NO_ANALOG_IN_CONNECTORS_AVAILABLE                  = -1014340,


         #endregion

         #region PARAMSETHELPER

         #region general
         ERR_HANDLING_EXTERNAL_ADAPTOR                          = -1014334,
         /// <summary>Mode not supported for this sensortype</summary>
         ERR_MODE_NOT_SUPPORTED_BY_SENSORTYPE                   = -1014333,
         WARN_MODE_NOT_SUPPORTED_BY_SENSORTYPE                  = +1014333,
         /// <summary>Mode not supported for this sensortype</summary>
         ERR_NOT_AVAILABLE_IF_EXTERNAL_ADAPTOR_PRESENT          = -1014332,
         WARN_NOT_AVAILABLE_IF_EXTERNAL_ADAPTOR_PRESENT         = +1014332,
         /// <summary>Not possible to execute control on this channel</summary>
         ERR_EXECUTE_CONTROL                                    = -1014330,
         WARN_EXECUTE_CONTROL                                   = +1014330,
         ERR_VALUE_NOT_SUPPORTED                                = -1014324,
         WARN_VALUE_NOT_SUPPORTED                               = +1014324,
         /// <summary> Functionality only available when a external adapter is used</summary>
         ERR_AVAILABLE_ONLY_WITH_EXTERNAL_ADAPTOR               = -1014323,
         /// <summary> Functionality only available when a external adapter is used</summary>
         WARN_AVAILABLE_ONLY_WITH_EXTERNAL_ADAPTOR              = +1014323,
         /// <summary>Control not available by the actual configured sensor type of the channel</summary>
         ERR_CONTROL_NOT_SUPPORTED_BY_SENSORTYPE                = -1014322,
         /// <summary>Control set to disable</summary>
         ERR_CONTROL_NOT_SUPPORTED_AT_CONNECTOR                 = -1014321,
         /// <summary>Control not available at all</summary>
         ERR_CONTROL_NOT_SUPPORTED                              = -1014320,
         WARN_CONTROL_NOT_SUPPORTED                             = +1014320,
         /// <summary>Mode not supported</summary>
         ERR_MODE_NOT_SUPPORTED                                 = -1014319,
         WARN_MODE_NOT_SUPPORTED                                = +1014319,
         /// <summary>Key not found, XPath wrong</summary>
         ERR_KEY_NOT_FOUND                                      = -1014318,
         /// <summary>C0035_Nospace: When restoring a parameter set it fails before parsing in clearing struct</summary>
         ERR_NO_SPACE_LEFT                                      = -1014317,
         /// <summary>Hard to swallow issue: FW assembly idenify<BR/>
         ///   Onboard firmware doesn’t match the L1 size: When enabling a set of parameters which configures per device 100 SigRef / whole system 200 SigRef.<BR/>
         ///   Framework assumes that hardware is capable of 100 SigRef because hardware info page bitfield claims a “large” module.<BR/>
         ///   But then there are only 8 bit available to index a SigRef. I.e. 100 SigRef will not find a match for 100, only 155.<BR/>
         ///   Option 1:<BR/>
         ///    Update your module.<BR/>
         ///   Option 2:<BR/>
         ///    Select a different set of 100 Sigref that can be found.<BR/>
         ///   Option 3:<BR/>
         ///    Select 1000 SigRef for e.g. MX1615. Framework will select that.<BR/>
         ///    This would not be recommended experience would be.<BR/>
         /// </summary>
         ERR_ASSEMBLY_SIZE_NOT_SUPPORTED                        = -1014316,
         #endregion
         #region control functions
         WARN_CTRL_PEAKMODE_SIGNALCTRL                          = +1014310,
         WARN_CTRL_RUNMODE_SIGNALCTRL                           = +1014309,
         ERR_CTRL_UNABLE_TO_SET_SIGNALGENERATOR                 = -1014308,
         ERR_CTRL_UNABLE_TO_CONTROL_ALARM_UNIT                  = -1014307,
         ERR_CTRL_UNABLE_TO_CONTROL_PEAK_UNIT                   = -1014306,
         ERR_CTRL_UNABLE_TO_SET_ZERO                            = -1014305,
         ERR_CTRL_UNSPECIFIED                                   = -1014302,
         ERR_WRONG_SECURITY_CODE                                = -1014301,
         ERR_CTRL_WRONG_PAR                                     = -1014300,
         ERR_CALPOINT_TYPE_PROTECTED                            = -1014299,
         #endregion

         #region CAN

         #region Receiver

         /// <summary>can receiver always enabled; it is not possible to disable</summary>
         ERR_CAN_RAW_RECEIVER_ENABLE_DISABLE                    = -1014285,  
         ERR_CAN_RESOURCE_OVERLOAD                              = -1014284,
         /// <summary>Usersigids32bit => object::signal has CAN-transmissiontype==CAN_CH_TRANSMISSIONTYPE_48BIT => sensormapping not possible</summary>
         ERR_TRANSMISSIONTYPE_SOURCECHANGE_NO_SUPPORT_64_BIT    = -1014282, 
         ERR_CAN_WRONG_INDEX                                    = -1014281,
         ERR_CAN_VALUE_ON_ERROR_TYPE_NOT_SUPPORTED              = -1014280,

         ERR_CAN_SET_BITRATE                                    = -1014274,
         /// <summary>in listen only state can_ math may not be active simultaneously; because of bitrate of 1MBit and resources congestion the program switched into listen only mode (nodes do not send acknowledge which would prohibit sending telegrams in some situations)</summary>
         WARN_CAN_BITRATE_CHANGED                               = +1014273,            
         /// <summary>bitrate sample point changed to closest available numbers</summary>
         WARN_CAN_BITRATE_SAMPLEPOINTRATIO_CHANGED              = +1014272,                

         ERR_CAN_ANY_DECODER_TIMEOUT                            = -1014271,      
         WARN_CAN_ANY_DECODER_TIMEOUT                           = +1014271, 
         ERR_CAN_ANY_DECODER_LOSS_OF_SIGNAL                     = -1014270,       
         WARN_CAN_ANY_DECODER_LOSS_OF_SIGNAL                    = +1014270,   

         /// <summary>"mapping-decoder-massage requested not active in decoder-table</summary>
         ERR_CAN_MAPPING_MASSAGE_INACTIVE                       = -1014269,                     
         /// <summary>incorrect mapping: one ore more input mapping decoder-massages does not map to the min/max-levels</summary>
         ERR_CAN_MAPPING_SOURCES_OVERLAP                        = -1014268,
         /// <summary>one or more dropdown sources in min/max-level-block or extension-data-block show the empty value</summary>
         WARN_CAN_MAPPING_NO_SOURCE_DEFINED                     = +1014266,
         /// <summary>it is not possible to define more than one index per output signal</summary>
         ERR_ONLY_ONE_MAPPINGSOURCE_POSSIBLE                    = -1014265,
         /// <summary>signal length must be greater than zero</summary>

         WARN_SIGNALLENGTH_CHANGED                              = +1014261,
         /// <summary>combination of output signal len and startbit = 65: signal len = 1 bit, start bit = 64 is allowed</summary>
         [Obsolete("ERR_CAN_ECU renamed to ERR_CAN_CCP")] [Browsable(false)]
         ERR_CAN_ECU                                            = -1014259,
         /// <summary>CCP configured on CAN</summary>
         ERR_CAN_CCP                                            = -1014259,
         /// <summary>add output signal in can handler driver fails</summary>
         ERR_CAN_WRITE_CANSIGNAL                                = -1014258,
         /// <summary>error resolving reference of transmit signals to internal signalids</summary>
         ERR_CAN_TRANSMIT_SIGNALREFERENCE_INVALID               = -1014257,
         /// <summary>can transmitter references are always in "local" module</summary>
         ERR_CAN_TRANSMIT_MODULEREFERENCE_NOT_LOCAL             = -1014256,
         /// <summary>some problem in the driver stemming from the framework or building of the canspy-hashtables</summary>
         ERR_CAN_TRANSMIT_MSG                                   = -1014255,
         /// <summary>add connector fails in can handler driver instance limit reached</summary>
         WARN_CAN_TRANSMISSIONTYPE_CHANGED                      = +1014254,
         /// <summary>can transmitter shows this if the types of connected connectors to transmitters do not match (e.g. voltage and itf)</summary>
         ERR_CAN_TRANSMISSIONTYPE_NOT_SUPPORTED                 = -1014253,
         [Obsolete("Misspelled, use ERR_CAN_CONNECTOR_NOT_SUPPORTED instead")] [Browsable(false)]
         ERR_CAN_CONNECTORNO                                    = -1014252,
         ERR_CAN_CONNECTOR_NOT_SUPPORTED                        = -1014252,
         /// <summary>memory for can functionality in module scope enlarge</summary>
         ERR_CAN_TRANSMIT_CHANNEL                               = -1014250,
         /// <summary>unmapping possible if more than one source available is picked</summary>
         ERR_CAN_TRANSMIT_USERDEF_MSG                           = -1014245,
         /// <summary>reference between bigendian and littleendian is not possible</summary>
         ERR_CAN_TRANSMIT_BYTEORDER_NOT_SUPPORTED               = -1014244,
         /// <summary>problem in the canspy-hashtable to be cleared up</summary>
         ERR_CAN_TRANSMIT_TABLE                                 = -1014243,
         /// <summary>output byte value must be between 0...7</summary>
         ERR_CAN_TRANSMIT_BYTEVALUE                             = -1014242,
         /// <summary>output byte count must be between 1...8</summary>
         ERR_CAN_TRANSMIT_BYTECOUNT                             = -1014241,
         /// <summary>problem in the canspy-hashtable (insert in ht fails)</summary>
         ERR_CAN_TRANSMITTER_USERDEF_MSG_SET_TABLE              = -1014240,


         /// <summary>combination of output signal len and startbit = 65: signal len = 1 bit, start bit = 64 is allowed</summary>
         ERR_CAN_DECODER_MODELENGTH_64                          = -1014238,
         /// <summary>combination of output signal len and startbit = 65: signal len = 1 bit, start bit = 64 is allowed</summary>
         ERR_CAN_DECODER_MODESTARTBIT_63                        = -1014237,
         /// <summary>combination of output signal len and startbit = 65: signal len = 1 bit, start bit = 64 is allowed</summary>
         ERR_CAN_DECODER_LENGTH_64                              = -1014236,
         /// <summary>combination of output signal len and startbit = 65: signal len = 1 bit, start bit = 64 is allowed</summary>
         ERR_CAN_DECODER_STARTBIT_63                            = -1014235,
         /// <summary>only 11Bit ID (standard) SFF or 29Bit ID (extended) EFF</summary>
         ERR_CAN_COMBINATION_IDENTIFIER_FRAMEFORMAT             = -1014234,
         ERR_CAN_CHANNELNO                                      = -1014233,
         /// <summary>combination of tel-type and signal length and PID: signal len = 1bit, PID = 2 bit? - nonsense</summary>
         ERR_CAN_DECODER_MODE_STARTBIT_LENGTH                   = -1014232,
         /// <summary>combination of tel-type (identifier has more than 5-bit), startbit=2 and length=2: signal len = 1bit, PID = 2 bit? - nonsense</summary>
         ERR_CAN_COMBINATION_STARTBIT_LENGTH                    = -1014231,
         /// <summary>format must contain decimalPlaces</summary>
         ERR_CAN_DECODER_FORMAT_DOUBLE                          = -1014230,
         /// <summary>format must contain decimalPlaces</summary>
         ERR_CAN_DECODER_FORMAT_FLOAT                           = -1014229,
         /// <summary>format must contain decimalPlaces</summary>
         ERR_CAN_DECODER_FORMAT_32                              = -1014228,
         /// <summary>combination of decline format of bitlenght greater 32Bit and tel-type is not possible</summary>
         ERR_CAN_DECODER_RBUFNO_INVALID                         = -1014227,
         /// <summary>combination of decline format of bitlenght greater 32Bit and tel-type is not possible</summary>
         ERR_CAN_DECODER_RBUFNO_USED_TWICE                      = -1014226,
         /// <summary>problem in the canspy-hashtable (remove from ht fails)</summary>
         ERR_CAN_DECODER_GET_TABLE                              = -1014225,
         /// <summary>problem in the canspy-hashtable (remove from ht fails)</summary>
         ERR_CAN_DECODER_SET_TABLE                              = -1014224,
         /// <summary>not more than MAX_DECODERTABLE_RELATION = 25] items per isochannel</summary>
         ERR_CAN_DECODER_TABLE_FULL                             = -1014223,
         /// <summary>problem in the canspy-hashtable (remove from ht fails)</summary>
         ERR_CAN_DECODER_DISABLE                                = -1014222,
         /// <summary>signalid already available</summary>
         ERR_CAN_DECODER_ENABLE                                 = -1014221,
         /// <summary>decoder hashtable not valid</summary>
         ERR_CAN_DECODER_TABLE_NOT_VALID                        = -1014220,
         /// <summary>problem in the canspy-hashtable to be cleared up</summary>
         ERR_CAN_DECODER_PARAM_CAN_SIGNAL                       = -1014219,
         /// <summary>peak, alarm with mode 'signalCtrl' established correctly, but precondition for correct trigger generation by controls gate/alarm/peak is that related signal is active (channel enable or math/alarm/peak signal-enable) and that there is no Measurement Parameter Error has appeared. While this is not the case - the HMI shows "&lt;&gt;" instead of "NoResponse" form 1.3. As it is a good hint that gate signal will never been generated</summary>
         ERR_CAN_NO_RESPONSE                                    = -1014218,                            
         WARN_CAN_RESET_REQUEST                                 = +1014217,        
         ERR_CAN_TRANSMITTER_OVERRUN                            = -1014216,      
         ERR_CAN_BUS_ERROR_TRANSMITTER                          = -1014215,          
         ERR_CAN_BUS_WARNING_TRANSMITTER                        = -1014214,
         WARN_CAN_BUS_WARNING_TRANSMITTER                       = +1014214,   
         ERR_CAN_RECEIVER_OVERRUN                               = -1014213,          
         ERR_CAN_BUS_OFF                                        = -1014212,                  
         ERR_CAN_BUS_ERROR_RECEIVER                             = -1014211,                    
         ERR_CAN_BUS_WARNING_RECEIVER                           = -1014210,
         WARN_CAN_BUS_WARNING_RECEIVER                          = +1014210,                 
         ERR_CAN_INIT_CANSIGNAL_PARAMS                          = -1014209,                         
         ERR_CAN_GET_BITRATE                                    = -1014208,
         ERR_CAN_GET_STATE                                      = -1014207,
         ERR_CAN_INVALID_HANDLE                                 = -1014206,                                        
         ERR_CAN_INDEX                                          = -1014205,
         ERR_CAN_IOCTL                                          = -1014204,
         [Obsolete("Misspelled, use ERR_CAN_BITRATE_NOT_SUPPORTED instead")] [Browsable(false)]
         ERR_CAN_BITRATE_NOT_AVAILABLE                          = -1014203,
         ERR_CAN_BITRATE_NOT_SUPPORTED                          = -1014203,
         ERR_CAN_DISABLE                                        = -1014202,
         ERR_CAN_ENABLE                                         = -1014201,
         /// <summary>Reserved</summary>
         ERR_CAN_OPENDRV                                        = -1014200,
         #endregion

         #endregion

         #endregion

         #region FBFS
         /// <summary>error on accessing setutil/sysinfo for led</summary>
         ERR_FBFS_ACCESS_LED                                    = -1014191,
         /// <summary>error on accessing setutil/sysinfo for can</summary>
         ERR_FBFS_ACCESS_CAN                                    = -1014190,
         #endregion

         #region DAQDRIVER, DAQINDRV   -1014140..-1014000


         #region signaldistribution and frontend scaling property setting
         ERR_DAQ_SET_CARRIERFREQ_MODE                           = -1014143,    // setting carrier frequency mode
         ERR_DAQ_SET_FREEZED_FLAG                               = -1014142,    // setting freezed flag
         ERR_DAQ_SET_RTMEASMODE                                 = -1014141,    // setting realtimemessurementmode
         #endregion

         #region timestamp
         ERR_DAQ_TRIGTIME                                       = -1014140,    // timestamp of trigger in past
         #endregion
         
         ERR_DAQ_TRIGGERUNKNOWN                                 = -1014139,    // Trigger Source unknown
         ERR_DAQ_ISOSIGNALLIST_VERSION                          = -1014138,    // check internal isosignallist version
         ERR_DAQ_AMP_NULL                                       = -1014137,    // check parameter in DAQDRV
         ERR_DAQ_RTDRIVER_NULL                                  = -1014133,    // RTDriver instance pointer NULL
         ERR_DAQ_WRONG_CHAN_TYPE                                = -1014131,    // Chantype missing (switch default) eCanTelegramFormat


         // frequency channel
         ERR_DAQ_GET_DEMOD_INFO                                 = -1014127,    // freqmeas fails
         // msp output
         ERR_DAQ_SET_ERRORBUF                                   = -1014125,    // not all params can be sent: die msp will afterwards !!sent


         // thermo couple
         ERR_DAQ_DRV_SET_PT_COEFFS                              = -1014124,    // Error inverting PT Coefficients for MSP.
         ERR_DAQ_DRV_SET_COLDJUNCTION                           = -1014123,    // Error inverting Coldjunction Coefficients for MSP.

         #region IIS - Init IIS Data (Signal List) - by DRV
         ERR_DAQ_DRV_SET_INITJUST                               = -1014122,    // Error inverting Coldjunction Coefficients for MSP.
         #endregion


         ERR_SCALING_POLYNOM_TOO_MUCH_COEFFS                    = -1014120,    // scalePolynom: Too much Coefficients
         ERR_SCALING_POLYNOM_NOT_ENOUGH_COEFFS                  = -1014119,    // scalePolynom: Not enough Coefficients
         ERR_SCALING_POLYNOM_TOO_MUCH_SEGMENTS                  = -1014118,    // scalePolynom: Too much Segments
         ERR_SCALING_LINTABLE_TOO_MUCH_POINTS                   = -1014117,    // scalePolynom: Not enough Segments


         ERR_SCALING_POLYNOM_NOT_ENOUGH_SEGMENTS                = -1014116,    // scaleLinTable: Too much Points
         /// <summary>variable preWrReadback not set because property is called from within ''critical section'' - property in question handled during interval-timer (IIS driver) </summary>
         ERR_ACCESS_RTDRIVER                                    = -1014115,    // scaleLinTable: Not enough Points
         ERR_SCALING_LINTABLE_NOT_ENOUGH_POINTS                 = -1014114,    // rtDriver Error (DecodeRTData)
         ERR_DAQ_SCALING_INTERNAL                               = -1014113,    // rtDriver Error (DecodeRTData)

         ERR_DAQ_SCALETYPE                                      = -1014112,    // requested scaling doesn't fit to telegram (raw-, voltage-, itf-telegram)
         ERR_WRONG_CHANNEL_INDEX                                = -1014111,    // DAQ can't set FREEZED
         ERR_WRONG_SIG_INDEX                                    = -1014110,    // DAQ can't set MVD_ALGORYTHM
         ERR_WRONG_CONNECTOR                                    = -1014109,    // maybe it's in use
         ERR_DAQ_INITJUST_NOTFOUND                              = -1014108,
         ERR_DAQ_INITJUST_POINTNR                               = -1014107,    // Try to adjust more that 4 rangesteps (if you do, risk: you overwrite the area you will need (IJ.ucc, IJ.raw_ucc_zero, ..., IJ.raw_ucc_4 ...
         ERR_DAQ_INITJUST_WRONGPAR                              = -1014106,    // more that 4 ranges would exceed native range of ATD-converter
         ERR_DAQ_SIGID_LEN                                      = -1014105,    // More that one "/" in XPATH
         ERR_DAQ_SIGID_UNKNOWN                                  = -1014102,    // Unknown SignalId Reference
         ERR_DAQ_FILTER                                         = -1014100,    // analog or digital filter error
         ERR_DAQ_SIGNAL_NOT_AVAILABLE                           = -1014099,    // signal does not exist in signallist
         ERR_DAQ_ADD_FBTYPE                                     = -1014098,     // add function block type failed (already added)
         ERR_DAQ_ADD_FB_INSTANCE                                = -1014097,     // add function block type failed
         ERR_DAQ_SET_FB_INPUT                                   = -1014096,     // error on setting input signals to function block
         ERR_DAQ_OUTRATE                                        = -1014095,     // given rate is not supported
         ERR_DAQ_SET_BUFFER_PARS                                = -1014094,
         ERR_DAQ_SET_ZEROVAL                                    = -1014093,    // raw value can't be 8000000 or 0
         ERR_DAQ_FIFO_PARAMS                                    = -1014092,    // fifo parameters demanded can't be served max. bufsize/2 == min. blocksize
         ERR_DAQ_FIFOREADER_CAL_PARAMS                          = -1014091,    // fifoReader can not update calibration parameters
         ERR_DAQ_SCALING_PARAMS                                 = -1014090,    // not supported with integer domain)
         ERR_DAQ_SET_ISO_MODULE_ID                              = -1014089,    // "HWID" corrupt or chassis size wrong (how ever)
         ERR_DAQ_SET_ISO_TRANSMIT                               = -1014088,    // switching iso tel from tx to rx or rx to tx
         ERR_DAQ_GET_ISO_TRANSMIT                               = -1014087,    // Getting iso tel parameters for iso receiver thread
         ERR_DAQ_OVERRUN                                        = -1014085,    // MVD can drop data
         ERR_DAQ_UNDEFINED                                      = -1014082,    // rtDriverNo undefined (Switch default)
         ERR_DAQ_FIFO_SYNC                                      = -1014070,
         ERR_DAQ_OVERLOAD                                       = -1014060, //Fifo-Overflow-Error
         ERR_DAQ_PROCESS                                        = -1014061, //DataReader: Memory-Block can not be synchronized with SELDAVIKQuantumXIsoChannel -> This should never happen


         ERR_DAQ_OCCF                                           = -1014055,    // Still signals amplifier driver not freed
         ERR_DAQ_LIMSE                                          = -1014050,    // Still signals amplifier driver not freed
         ERR_DAQ_NOSIGNALSUBSCRIBED                             = -1014030,    // limse signal in use
         ERR_DAQ_BUFFERSIZE                                     = -1014025,    // limse signal in use
         ERR_DAQ_AMPOFF                                         = -1014023,    // limse signal in use
         ERR_DAQ_OPENRTDRV                                      = -1014010,    // open-call not successful
         ERR_DAQ_SUBSCR_RUNNING                                 = -1014006,    // limse signal in use
         ERR_DAQ_SUBSCR_UUID                                    = -1014005,    // limse signal in use
         ERR_DAQ_SUBSCR_STATE                                   = -1014004,    // limse signal in use
         ERR_DAQ_SUBSCRITION                                    = -1014002,    // limse signal in use
         #endregion

         #region DATAPARSER
         ERR_DATA_FORMAT_NOT_SUPPORTED                          = -1010000,
         #endregion

         #region SERVICES

         #region SSRV

         /// <summary> Composing of Statuslist failed - module status invalid</summary>
         ERR_SRV_STAT_COMPOSER                                  = -1004305,
         #endregion

         #region SYSM

         #region restart
         /// <summary>more than one running</summary>
         ERR_MTHD_SYS_NORESTARTFKT                              = -1004260,
         #endregion

         #region firmware update
         /// <summary>wrong channel type</summary>
         ERR_MTHD_SYS_WRONGCHANTYPE                             = -1004242,
         /// <summary>wrong channel</summary>
         ERR_MTHD_SYS_WRONGCHAN                                 = -1004240,
         /// <summary>supplied firmware is not to be applied</summary>
         ERR_MTHD_SYS_INVALIDFWFILE                             = -1004208,
         /// <summary>supplied firmware is not to be applied</summary>
         ERR_MTHD_SYS_FILENOTFOUND                              = -1004201,
         #endregion 
   
         #region file io
         ERR_OPENFILE                                           = -1004200,
         ERR_WRITE_FILE                                         = -1004199,
         ERR_READ_FILE                                          = -1004198,
         #endregion
         
         #region device restore handling (readback xml tagesum)
         ERR_PARSE_XML_SETTING_REFUSED                          = -1004160,
         #endregion
         #endregion      
         
         #region PSRV

         #region General errors while reading parameters: The reading was refused
         /// <summary>Double check while reading simple parameters</summary>
         ERR_PAR_WRONG_TYPE                                     = -1004153,

         /// <summary>Reading attribute or value returned empty while this field is required to be filled due to ReadAttribute Request</summary>
         WARN_PAR_NODEFSET                                      = +1004148,

         /// <summary> Double check, viewType XML and service conflicting</summary>
         ERR_PAR_VIEWID_INUSE                                   = -1004146,
         
         /// <summary>Internal error, occured during write request to Module.</summary>
         ERR_PAR_READING_VAL                                    = -1004144,
         /// <summary>Requested node has empty text filed (choicevals, currchoice, type, name, descr </summary>
         WARN_PAR_EMPTY_VAL                                     = +1004143,

         /// <summary>Internal error, occured during write request to Module.</summary>
         ERR_PAR_VIEWINVALID                                    = -1004142,

         /// <summary>Internal:: Prohibits packaging : if ReadValue or ReadAttribute request with id==""; name==""; application==""; category==""; device==""; type==""; measDevId==""; descr=="")</summary>
         ERR_PAR_WRONGXPATHSTATE                                = -1004140,

         /// <summary>XPath internally not allowed (can be requested but would possibly cause trouble in matching xml structs together)</summary>
         ERR_PAR_XPATHINVALID                                   = -1004138,

         /// <summary>Request: There must be a root node :ModuleData: (classical protocol) or :Module: (XML) </summary>
         ERR_PAR_NOROOT                                         = -1004136,

         /// <summary>Requested not abounding in module tag summary</summary>
         WARN_PAR_PARSING                                       = +1004134,
         /// <summary>General issue with parsing requested node</summary>
         ERR_PAR_PARSING                                        = -1004135,
         
         /// <summary>Client is not allowed to use module or node appointed</summary>
         ERR_PAR_INVALIDADDR                                    = -1004118,

         #endregion

         #region SERVICE :: SETATTR,READATTR: id, name, choiceVals, currChoice, choiceSource, type, default, unit, min, max, displayMin, displayMax, control

         #region Parsetree is a lie. vs Xpath-client interface is a lie
         WARN_PAR_TAGUNKOWN                                     = 1004112,
         ERR_PAR_TAGUNKOWN                                      = -1004111,
         #endregion
         /// <summary>Setting outside of bound min,max (test ignored for xpath interface)</summary>
         ERR_PAR_OUTOFRANGE                                     = -1004110,
         /// <summary>Request of node with non existent attribute, actually can be thrown away -> eh++<BR />
         /// currChoice requested but parameter set has empty value in choicevals</summary>
         WARN_PAR_OUTOFRANGE                                    = 1004110,
         /// <summary>Request of node with non existent attribute, actually can be thrown away -> eh++<BR />
         /// READONLY = unit, min, max, type, choiceVals, displayMin, displayMax, default, choiceSource, control<BR />
         /// The parameter core is not working with this two part approach</summary>
         ERR_PAR_INVALIDATTR                                    = -1004109,
         WARN_PAR_READONLY                                      = 1004108,
                                                                 
         /// <summary>Description of setting-refusal issue</summary>
         ERR_PAR_CHOICEINVALID                                  = -1004107,
         /// <summary>Description of setting-refusal issue</summary>
         ERR_PAR_CNTXTLOST                                      = -1004106,
         /// <summary>Description of setting-refusal issue</summary>
         ERR_PAR_CHOICEVALUESYNTAXINVALID                       = -1004105,
                                                                 
         /// <summary>Description of setting-refusal issue</summary>
         ERR_PAR_RESTOREFAILED                                  = -1004104,
         ERR_PAR_XMLINVALID                                     = -1004103,  
         #endregion

         #endregion

         #region AUX PROT

         ERR_TXTELCONTAINER_TOO_SMALL                           = -1003001,

         #endregion

         #region PARSER

         ERR_PARSE_PROCESSING_DATA                              = -1002002,
         ERR_PARSE_INVALID_DATA                                 = -1002001,

         #endregion

         #region UTIL

         #region FILE IO

         ERR_UTIL_FILE_RESTORE                                  = -1001140,
         ERR_UTIL_INVALID_FILEHANDLE                            = -1001136,
         #endregion

         ERR_UTIL_STRCONVERT                                    = -1001132,
         ERR_UTIL_NO_PATTERN_MATCH                              = -1001131,
         #region EVENTFLAG

         ERR_EVFLG_TIMEOUT                                      = -1001130,
         ERR_EVFLG_PTHREADS                                     = -1001128,
         
         #endregion

         #region TIMER

         ERR_UTIL_TIMER_INVALID                                 = -1001125,

         WARN_UTIL_TIMER_WASRUNNING                             = +1001025,

         #endregion

         ERR_UTIL_LANGUAGE                                      = -1001110,

         ERR_COMPOSER_TAG_NOT_DEFINED                           = -1001002,
         #endregion

         #region NETWORK

         #region NETWORKADAPTER
         ERR_NET_NETWORKADAPTER                                 = -1000680,
         #endregion

         #region UDP
         ERR_UDP_BINDTODEVICE                                   = -1000658, 
         ERR_UDP_BIND                                           = -1000656,
         ERR_UDP_SETBROADCAST                                   = -1000654, 
         ERR_UDP_SETREUSEADR                                    = -1000652, 
         ERR_UDP_OPENSOCK                                       = -1000650,
         #endregion

         #region TCP
         ERR_TCP_BIND                                           = -1000644,
         ERR_TCP_LISTEN                                         = -1000642,
         ERR_TCP_CHECKIP                                        = -1000638,
         ERR_TCP_GETADR                                         = -1000636,
         ERR_TCP_GETPORT                                        = -1000635,
         ERR_TCP_SETNODELAY                                     = -1000632,
         ERR_TCP_SETNONBLOCK                                    = -1000630, 
         ERR_TCP_OPENSOCK                                       = -1000628,
         ERR_TCP_CONNECT                                        = -1000626, 
         ERR_TCP_ACCEPT                                         = -1000624,
         ERR_TCP_CONNECT_FAILED                                 = -1000620, 
         ERR_TCP_IPADR_ALREADY_CONNECTED                        = -1000615, 
         ERR_TCP_ADR_UNKNOWN                                    = -1000612, 
         ERR_TCP_SOCKET_EINTR                                   = -1000604, 
         ERR_TCP_SOCKET_HUP                                     = -1000603,  
         ERR_TCP_SOCKET_DESCRIPTOR                              = -1000602, 

         #endregion

         #region CONTROLLER
         ERR_CON_REC                                            = -1000524,             
         ERR_CON_SENDING                                        = -1000522, 
         ERR_CON_INVALID_TELTYPE                                = -1000510, 
         ERR_CON_ADRRESINI_FAILED                               = -1000504, 
         ERR_CON_CONHNDLR_UUIDUNKNOWN                           = -1000500,

         #endregion 

         #region TRANSPORT NETWORK EXCHANGE EXCEPTIONS
         #region TCP
         /// <summary>except MMI: transceiver responds to abortTCPconnection request</summary>
         ERR_TRANS_READINGHDR                                   = -1000430,
         #endregion
         #region REQUESTOR
         ERR_TRANS_NOTFOUND                                     = -1000420,
         ERR_TRANS_CANCELED                                     = -1000419,
         ERR_TRANS_SEND_REQ_TIMEOUT                             = -1000416,
         ERR_TRANS_ACK_TIMEOUT                                  = -1000417,
         ERR_TRANS_REQ_TIMEOUT                                  = -1000418,
         #endregion

         #region INTERN
         ERR_TRANS_INVALID_TELFORMAT                            = -1000414,
         #endregion

         #region ANSWERER
         ERR_TRANS_REQUESTOR_WRONGPROTTYPE                      = -1000404,
         ERR_TRANS_RESPONDER_WRONGPROTTYPE                      = -1000405,
         #endregion

         /// <summary>QuantumX.NET</summary>
         ERR_TRANS_NOT_FOR_US                                   = -1000406,

         #endregion
         #endregion

         #region CHKSM

         /// <summary>error while calculation checksum of external firmware</summary>
         ERR_NO_MSP_CHKSUM                                      = -1000301,

         #endregion
         #region INTERN

         #region MODULE TEST
         #endregion

         #region INTERFACE FCT

         /// <summary>sensor not available at addressing connector(connector1/2oc3)@Farad [0,1,2]</summary>
         ERR_SRV_CONTROL                                        = -1000300,

         #endregion

         #region TOOLS

         /// <summary>Done requesting</summary>
         ERR_SRV_NODATA                                         = -1000275,
         ERR_SRV_NORESPONSE_YET                                 = -1000271,

         #endregion

         #region REQUESTER
         ERR_SRV_REQRMTHD_NOREQTEL                              = -1000265,
         ERR_SRV_PARAMERROR                                     = -1000255,
         #endregion 

         #region ANSWERER
         ERR_SRV_MTHDOUT_UNKNOWNMTHD                            = -1000203,

         ERR_SRV_MTHDOUT_WRONGANSW                              = -1000202,

         ERR_SRV_MTHDOUT_TOOMUCH                                = -1000201,

         ERR_SRV_UNKNOWNSRV                                     = -1000107,

         ERR_SRV_UNKNOWNMTHD                                    = -1000106,

         #endregion

         #region Exception
         ERR_INDEX_OUT_OF_RANGE                                 = -1000000 
         #endregion         
         #endregion
         #endregion
      }
      #endregion
   }
}
