/*
 * Exposes the static QXSimpleDAQ acquisition calls as instance methods on a COM-visible class with
 * a dual interface, hidden from designers and IntelliSense. Each method converts its UUID string
 * with CUtil.ParseUuid and passes the other arguments on unchanged. Any validation, state and
 * required call order therefore live in QXSimpleDAQ; the wrapper keeps no state of its own.
 * Overloads of the static API appear here under distinct suffixed names, because COM clients bind
 * methods by name.
 */
using SELDAVIK.DeviceComponents;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SELDAVIK.QuantumX
{
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[ClassInterface(ClassInterfaceType.AutoDual)]

	public class QXSimpleDAQ_
	{
		public QXSimpleDAQ_()
		{ }

		public void SubscribeSignal(String UUID, Int32 Connector, Int32 Channel, Int32 Signal, eConnectorTypes ConnectorType, Int32 UserSignalID, Int32 BufferSize)
		{
			QXSimpleDAQ.SubscribeSignal(CUtil.ParseUuid(UUID), Connector, Channel, Signal, ConnectorType, UserSignalID, BufferSize);
		}

		public void SubscribeSignal_2(String UUID, Int32 Connector, Int32 Channel, Int32 Signal, eAdditionalConnectorTypes ConnectorType, Int32 UserSignalID, Int32 BufferSize)
		{
			// Differs from SubscribeSignal only in taking eAdditionalConnectorTypes, which routes
			// the call to the QXSimpleDAQ overload for that enum type.
			QXSimpleDAQ.SubscribeSignal(CUtil.ParseUuid(UUID), Connector, Channel, Signal, ConnectorType, UserSignalID, BufferSize);
		}

		public void SubscribePeakSignal(String UUID, Int32 Peak, Int32 Signal, Int32 UserSignalID, Int32 BufferSize)
		{
			QXSimpleDAQ.SubscribePeakSignal(CUtil.ParseUuid(UUID), Peak, Signal, UserSignalID, BufferSize);
		}

		public void SubscribeMathSignal(String UUID, Int32 Math, Int32 Signal, Int32 UserSignalID, Int32 BufferSize)
		{
			QXSimpleDAQ.SubscribeMathSignal(CUtil.ParseUuid(UUID), Math, Signal, UserSignalID, BufferSize);
		}

		public void SubscribeLimitSwitchSignal(String UUID, Int32 LimitSwitch, Int32 Signal, Int32 UserSignalID, Int32 BufferSize)
		{
			QXSimpleDAQ.SubscribeLimitSwitchSignal(CUtil.ParseUuid(UUID), LimitSwitch, Signal, UserSignalID, BufferSize);
		}

		public void SubscribeDigitalIOSignal(String UUID, Int32 Pin, Int32 UserSignalID, Int32 BufferSize)
		{
			QXSimpleDAQ.SubscribeDigitalIOSignal(CUtil.ParseUuid(UUID), Pin, UserSignalID, BufferSize);
		}

		public void SubscribeSignal_3(String UUID, String SignalReference, Int32 UserSignalID, Int32 BufferSize)
		{
			QXSimpleDAQ.SubscribeSignal(CUtil.ParseUuid(UUID), SignalReference, UserSignalID, BufferSize);
		}

		public void SubscribeSignal_4(String UUID, String SignalReference, Int32 UserSignalID, Int32 ValueCount)
		{
			// The cast to uint selects the value-count overload rather than the buffer-size one
			// that SubscribeSignal_3 reaches, because the two otherwise have the same parameter
			// types.
			QXSimpleDAQ.SubscribeSignal(CUtil.ParseUuid(UUID), SignalReference, UserSignalID, (uint)ValueCount);
		}

		public DAQProblem[] ReadLastProblems()
		{
			// ToArray copies the problems into a plain array, which COM callers can consume
			// instead of a generic collection.
			return QXSimpleDAQ.ReadLastProblems().ToArray();
		}

		public void StartDAQ(Boolean StartSynchronized)
		{
			QXSimpleDAQ.StartDAQ();
		}

		public void GetDataBlock()
		{
			QXSimpleDAQ.GetDataBlock();
		}

		public SignalDescription GetSignalDescription(Int32 UserSignalID)
		{
			return (QXSimpleDAQ.GetSignalDescription(UserSignalID));
		}

		public Int32 GetSignalData(Int32 UserSignalID, out MeasurementValues measurementValues)
		{
			// Returns the static call's integer result unchanged and fills measurementValues
			// through the out parameter.
			return (QXSimpleDAQ.GetSignalData(UserSignalID, out measurementValues));
		}

		public void GetSinglePoint(String UUID, Int32 Connector, Int32 Channel, Int32 Signal, eConnectorTypes ConnectorType, out float MeasurementValue)
		{
			QXSimpleDAQ.GetSinglePoint(CUtil.ParseUuid(UUID), Connector, Channel, Signal, ConnectorType, out MeasurementValue);
		}

		public void GetSinglePoint_2(String UUID, Int32 Connector, Int32 Signal, eScaleType ScaleType, out double MeasurementValue)
		{
			QXSimpleDAQ.GetSinglePoint(CUtil.ParseUuid(UUID), Connector, Signal, ScaleType, out MeasurementValue);
		}

		public void GetSinglePoint_3(String UUID, String SignalReference, out double MeasurementValue)
		{
			QXSimpleDAQ.GetSinglePoint(CUtil.ParseUuid(UUID), SignalReference, out MeasurementValue);
		}

		public void GetSingleShot(String UUID, Boolean enabledOnly, out double[] measurementValues, out eDAQValueState[] status)
		{
			// enabledOnly is passed through as given, and the values and their states come back as
			// two separate out arrays.
			QXSimpleDAQ.GetSingleShot(CUtil.ParseUuid(UUID), enabledOnly, out measurementValues, out status);
		}

		public void StopDAQ()
		{
			QXSimpleDAQ.StopDAQ();
		}

		public static void GetSystemShot(Boolean enabledOnly, out double[] measurementValues, out eDAQValueState[] status)
		{
			// Static and takes no UUID, unlike GetSingleShot, so it needs neither an instance nor
			// a device id.
			QXSimpleDAQ.GetSystemShot(enabledOnly, out measurementValues, out status);
		}
	}
}
