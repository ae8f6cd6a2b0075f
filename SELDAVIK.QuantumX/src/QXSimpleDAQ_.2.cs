using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using SELDAVIK.DeviceComponents;


namespace SELDAVIK.QuantumX
{
    /// <summary>
    /// Wrapper class for QXSimpleDAQ to enable access via C++ to C# classes/methods
    /// </summary>
    /// <remarks>
    /// The visible aspects of the wrapper class have to follow the following 'rules':
    /// <list type="bullet">
    /// <item> The GUIDs have to bew changed to string values</item>
    /// </list>
    /// </remarks>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class QXSimpleDAQ_
    {
        /// <summary>
        /// A public parameterless constructor is needed for clients to create the object; it sets
        /// up nothing, since all work happens in the static class.
        /// </summary>
        public QXSimpleDAQ_() { }
        public void SubscribeSignal(string UUID,
            int Connector,
            int Channel,
            int Signal,
            eConnectorTypes ConnectorType,
            int UserSignalID,
            int BufferSize)
        {
            // The string is parsed before any forwarding, so a value that CUtil.ParseUuid rejects
            // stops the call before QXSimpleDAQ sees it.
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.SubscribeSignal(uuid, Connector, Channel, Signal, ConnectorType, UserSignalID, BufferSize);
        }

        /// <summary>
        /// Same parameter list as SubscribeSignal except for the connector enum type, which alone
        /// picks the static overload that is called.
        /// </summary>
        public void SubscribeSignal_2(string UUID,
            int Connector,
            int Channel,
            int Signal,
            eAdditionalConnectorTypes ConnectorType,
            int UserSignalID,
            int BufferSize)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.SubscribeSignal(uuid, Connector, Channel, Signal, ConnectorType, UserSignalID, BufferSize);
        }

        public void SubscribePeakSignal(string UUID,
            int Peak,
            int Signal,
            int UserSignalID,
            int BufferSize)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.SubscribePeakSignal(uuid, Peak, Signal, UserSignalID, BufferSize);
        }

        public void SubscribeMathSignal(string UUID,
            int Math,
            int Signal,
            int UserSignalID,
            int BufferSize)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.SubscribeMathSignal(uuid, Math, Signal, UserSignalID, BufferSize);
        }

        public void SubscribeLimitSwitchSignal(string UUID,
            int LimitSwitch,
            int Signal,
            int UserSignalID,
            int BufferSize)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.SubscribeLimitSwitchSignal(uuid, LimitSwitch, Signal, UserSignalID, BufferSize);
        }

        public void SubscribeDigitalIOSignal(string UUID,
            int Pin,
            int UserSignalID,
            int BufferSize)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.SubscribeDigitalIOSignal(uuid, Pin, UserSignalID, BufferSize);
        }

        /// <summary>
        /// Addresses the signal by a reference string rather than by connector, channel and signal
        /// numbers.
        /// </summary>
        public void SubscribeSignal_3(string UUID,
            string SignalReference,
            int UserSignalID,
            int BufferSize)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.SubscribeSignal(uuid, SignalReference, UserSignalID, BufferSize);
        }

        /// <summary>
        /// Same arguments as SubscribeSignal_3, but the last int is passed on as a value count,
        /// which selects the overload taking a uint.
        /// </summary>
        public void SubscribeSignal_4(string UUID,
            string SignalReference,
            int UserSignalID,
            int ValueCount)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            // The cast reinterprets the bits in an unchecked context, so for example -1 reaches
            // QXSimpleDAQ as 4294967295.
            QXSimpleDAQ.SubscribeSignal(uuid, SignalReference, UserSignalID, (uint)ValueCount);
        }

        public DAQProblem[] ReadLastProblems()
        {
            // ToArray builds a new array, so a caller gets a snapshot that later problems do not
            // change.
            return QXSimpleDAQ.mLastDAQProblems.ToArray();
        }

        public void StartDAQ(bool StartSynchronized)
        {
            QXSimpleDAQ.StartDAQ(); 
        }

        public void GetDataBlock()
        {
            QXSimpleDAQ.GetDataBlock(); 
        }

        public SignalDescription GetSignalDescription(int UserSignalID)
        {
            return QXSimpleDAQ.GetSignalDescription(UserSignalID); 
        }

        public int GetSignalData(int UserSignalID, 
            out MeasurementValues measurementValues)
        {
            // The int result and the out values come straight from QXSimpleDAQ, with no change
            // here.
            return QXSimpleDAQ.GetSignalData(UserSignalID, out measurementValues); 
        }

        public void GetSinglePoint(string UUID,
            int Connector,
            int Channel,
            int Signal,
            eConnectorTypes ConnectorType,
            out float MeasurementValue)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.GetSinglePoint(uuid, Connector, Channel, Signal, ConnectorType, out MeasurementValue);
        }

        /// <summary>
        /// The result here is a double and is chosen by scale type, where the first GetSinglePoint
        /// reads a float by channel and connector type.
        /// </summary>
        public void GetSinglePoint_2(string UUID,
            int Connector,
            int Signal,
            eScaleType ScaleType,
            out double MeasurementValue)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.GetSinglePoint(uuid, Connector, Signal, ScaleType, out MeasurementValue);
        }

        public void GetSinglePoint_3(string UUID,
            string SignalReference,
            out double MeasurementValue)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.GetSinglePoint(uuid, SignalReference, out MeasurementValue);
        }

        /// <summary>
        /// The two out arrays are filled by QXSimpleDAQ for one device; enabledOnly is passed
        /// through as given.
        /// </summary>
        public void GetSingleShot(string UUID,
            bool enabledOnly,
            out double[] measurementValues,
            out eDAQValueState[] status)
        {
            Guid uuid = CUtil.ParseUuid(UUID);
            QXSimpleDAQ.GetSingleShot(uuid, enabledOnly, out measurementValues, out status);
        }

        public void StopDAQ()
        {
            QXSimpleDAQ.StopDAQ(); 
        }

        /// <summary>
        /// Takes no device identifier and, being static, needs no instance; the values and their
        /// states cover the whole system as QXSimpleDAQ.GetSystemShot returns them.
        /// </summary>
        public static void GetSystemShot(
            bool enabledOnly,
            out double[] measurementValues,
            out eDAQValueState[] status)
        {
            QXSimpleDAQ.GetSystemShot(enabledOnly, out measurementValues, out status);
        }
    }
}
