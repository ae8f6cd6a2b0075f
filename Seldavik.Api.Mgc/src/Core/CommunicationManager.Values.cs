#region Using

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Entities.TimeSources;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Common.Exceptions;
using Seldavik.Api.Mgc.Channels;
using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.Mgc.Signals;
using Seldavik.Api.Utils;

#endregion

namespace Seldavik.Api.Mgc.Core
{
    /// <summary>
    /// Single values, continuous measurement, time source, peak values and parameter sets.
    /// </summary>
    internal partial class CommunicationManager
    {
        #region single values

        /// <summary>
        /// The analog input, virtual and CAN input signals of the device, whose values the device
        /// answers for its selected slots.
        /// </summary>
        internal List<Signal> GetAllAnalogInAndVirtualAndCanInSignals()
        {
            return _mgcDevice.GetAllSignals().Where(signal => signal is AnalogInSignal || signal is VirtualSignal || signal is CanInSignal).ToList();
        }

        /// <summary>
        /// Selects the slots of the signals (each once, in list order) and returns the reply.
        /// </summary>
        internal string SelectSlotsOfSignals(List<Signal> signals)
        {
            List<int> slots = signals.Select(signal => _mgcDevice.GetSlotNumberOfSignal(signal)).Distinct().ToList();
            return SendMessage(string.Format(SLOT_SELECT, string.Join(",", slots)));
        }

        /// <summary>
        /// Value and status of every measuring connector of the selected slots, in slot/position
        /// order: value 1, status 1, value 2, status 2, ...
        /// </summary>
        internal double[] GetMeasvalAndStatusOfSelectedConnectors()
        {
            return GetParameterList(MEASVAL_AND_STATUS_QUERY, 0, 0.0).ToArray();
        }

        /// <summary>
        /// Status 0 is a valid value; any other status is an overflow.
        /// </summary>
        internal MeasurementValueState ConvertToMeasurementValueState(double status)
        {
            return status == 0 ? MeasurementValueState.Ok : MeasurementValueState.Overflow;
        }

        #endregion

        #region continuous measurement

        /// <summary>
        /// Sets the sample rate of every measurement group (the rate of its first signal) and the
        /// time channel to NTP format; the groups are numbered in list order as in
        /// AssignMeasurementGroups.
        /// </summary>
        internal void AssignSampleRatesOfMeasurementGroups(List<List<Signal>> signalLists)
        {
            for (int group = 0; group < signalLists.Count; group++)
            {
                object sampleRateCode = EnumConverter<SampleRate>.ToValueFromAdditionalValue(signalLists[group][0].SampleRate);
                if (SendMessage(string.Format(CultureInfo.InvariantCulture, SET_SAMPLERATE_FOR_GROUP, sampleRateCode, group)) == "?")
                {
                    throw new PrepareDaqFailedException("Couldn't set sample rate " + signalLists[group][0].SampleRate + " for group " + group);
                }
            }
            SetTimeChannelFormat(TimeChannelType.Ntp64BitTime);
        }

        /// <summary>
        /// Sends the start command without waiting for its reply, so several devices start close
        /// together; EndConcurrentStartDaq reads the reply.
        /// </summary>
        internal void BeginConcurrentStartDaq()
        {
            SendMessageWithoutReply(START_CONTINUOUS_MEASUREMENT);
        }

        internal void EndConcurrentStartDaq()
        {
            if (ReceiveReply() == "?")
            {
                throw new InvalidOperationException("Couldn't start continuous measurement!");
            }
        }

        /// <summary>
        /// Reads the buffered lines of every measurement group into its signals. A line holds one
        /// float (LE) per connector of the group in slot/position order, then the NTP time
        /// (fraction, seconds; uint32 LE each); the block has 2 header and 2 trailing bytes. A
        /// digital signal takes its bit of its connector's value.
        /// </summary>
        internal void ReadDaqValues(List<List<Signal>> signalLists)
        {
            for (int group = 0; group < signalLists.Count; group++)
            {
                List<Signal> signals = signalLists[group];
                int numberOfLines = int.Parse(SendMessage(string.Format(GET_NUMBER_OF_MEASVALLINES_IN_BUFFER, group)).Split(',')[0], CultureInfo.InvariantCulture);
                if (numberOfLines == 0)
                {
                    continue;
                }

                List<int> connectors = signals.Select(GetSlotPositionKey).Distinct().OrderBy(key => key).ToList();
                int lineLength = connectors.Count * 4 + 8;
                byte[] buffer = SendMessage(string.Format(GET_MEASVALS_FROM_BUFFER, numberOfLines, group), 2 + lineLength * numberOfLines + 2);

                double[] timeStamps = new double[numberOfLines];
                for (int line = 0; line < numberOfLines; line++)
                {
                    int timeOffset = 2 + line * lineLength + connectors.Count * 4;
                    timeStamps[line] = BitConverter.ToUInt32(buffer, timeOffset + 4) + BitConverter.ToUInt32(buffer, timeOffset) / NTP_MAX_FRACTION_OF_ONE_SECOND;
                }

                foreach (Signal signal in signals)
                {
                    int valueOffset = 2 + connectors.IndexOf(GetSlotPositionKey(signal)) * 4;
                    double[] values = new double[numberOfLines];
                    MeasurementValueState[] states = new MeasurementValueState[numberOfLines];
                    for (int line = 0; line < numberOfLines; line++)
                    {
                        double value = BitConverter.ToSingle(buffer, valueOffset + line * lineLength);
                        states[line] = value > OVERFLOWVALUE ? MeasurementValueState.Overflow : MeasurementValueState.Valid;
                        if (states[line] == MeasurementValueState.Overflow)
                        {
                            value = Device.Overflow;
                        }
                        else if (signal is MgcDigitalSignal digitalSignal)
                        {
                            value = ((int)value & digitalSignal.MaskedBitValue) > 0 ? 1 : 0;
                        }
                        values[line] = value;
                    }
                    signal.SetMeasurementValues(timeStamps, values, states, numberOfLines);
                }
            }
        }

        /// <summary>
        /// Stops the continuous measurement.
        /// </summary>
        internal void StopDaq()
        {
            SendMessage(STOP_CONTINUOUS_MEASUREMENT);
        }

        private int GetSlotPositionKey(Signal signal)
        {
            return _mgcDevice.GetSlotNumberOfSignal(signal) * 1000 + _mgcDevice.GetPositionNumberOfSignal(signal);
        }

        #endregion

        #region time source and calibration

        /// <summary>
        /// Lets the device choose its time source.
        /// </summary>
        internal void AssignAutoTimeSource(List<Problem> problemsDuringAssign)
        {
            if (SendMessage(SET_TIMESOURCE_AUTO) == "?")
            {
                problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice, SettingType.TimeSource, "TimeSource", _mgcDevice.TimeSource.ToString()));
            }
        }

        /// <summary>
        /// Sets the NTP server of the device's NTP time source.
        /// </summary>
        internal void AssignNtpTimeSource(List<Problem> problemsDuringAssign)
        {
            string serverIpAddress = ((NtpTimeSource)_mgcDevice.TimeSource).ServerIpAddress;
            if (SendMessage(string.Format(SET_TIMESOURCE, serverIpAddress)) == "?")
            {
                problemsDuringAssign.Add(new ValueNotSetError(_mgcDevice, SettingType.TimeSource, "TimeSource", serverIpAddress));
            }
        }

        /// <summary>
        /// The autocalibration is a setting of the amplifier, so the other analog input channels of
        /// the slot take the mode of the given channel.
        /// </summary>
        internal void UnifyAutoCalibrationModeOfDependentChannels(MgcAnalogInChannel mgcAnalogInChannel)
        {
            foreach (MgcAnalogInChannel channel in _mgcDevice.Connectors.SelectMany(connector => connector.Channels).OfType<MgcAnalogInChannel>())
            {
                if (channel.Slot == mgcAnalogInChannel.Slot)
                {
                    channel.AutoCalibrationMode = mgcAnalogInChannel.AutoCalibrationMode;
                }
            }
        }

        #endregion

        #region peak values and parameter sets

        internal double GetMinValue(int slot, int position)
        {
            SelectSlot(slot);
            SelectConnectorOfSelectedSlot(position);
            return double.Parse(SendMessage(GET_MIN_VALUE), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
        }

        internal double GetMaxValue(int slot, int position)
        {
            SelectSlot(slot);
            SelectConnectorOfSelectedSlot(position);
            return double.Parse(SendMessage(GET_MAX_VALUE), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
        }

        internal double GetPeakToPeakValue(int slot, int position)
        {
            SelectSlot(slot);
            SelectConnectorOfSelectedSlot(position);
            return double.Parse(SendMessage(GET_PEAKTOPEAK_VALUE), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
        }

        internal void ClearPeakValue(int slot, int position, bool clearMin, bool clearMax, bool clearPeakToPeak)
        {
            SelectSlot(slot);
            SelectConnectorOfSelectedSlot(position);
            if (clearMin)
                SendMessage(RESET_MIN_VALUE);
            if (clearMax)
                SendMessage(RESET_MAX_VALUE);
            if (clearPeakToPeak)
                SendMessage(RESET_PEAKTOPEAK_VALUE);
        }

        internal void HoldPeakValue(int slot, int position, bool holdMin, bool holdMax, bool holdPeakToPeak)
        {
            SelectSlot(slot);
            SelectConnectorOfSelectedSlot(position);
            // the first argument selects the peak kind (2 = min, 1 = max, 3 = peak-to-peak)
            SendMessage(string.Format(HOLD_PEAK_VALUE, 2, holdMin ? 1 : 0));
            SendMessage(string.Format(HOLD_PEAK_VALUE, 1, holdMax ? 1 : 0));
            SendMessage(string.Format(HOLD_PEAK_VALUE, 3, holdPeakToPeak ? 1 : 0));
        }

        /// <summary>
        /// Reads the states of the digital outputs: 1 = open; 0 = closed.
        /// </summary>
        internal ushort GetDigitalOutBitMask()
        {
            return ushort.Parse(SendMessage(GET_DIGITAL_OUTPUT), CultureInfo.InvariantCulture);
        }

        internal void LoadParameterSet(int parameterSetNumber)
        {
            SendMessage(string.Format(LOAD_PARAMETER_SET, parameterSetNumber));
        }

        internal int GetCurrentParameterSetNumber()
        {
            return int.Parse(SendMessage(GET_PARAMETER_SET_NUMBER), CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
