namespace Seldavik.Api.Pmx.Core
{
  using System;
  using System.Collections.Generic;
  using System.Globalization;

  using Seldavik.Api.SensorDB.Enums;
  using Seldavik.Api.SensorDB.Entities.Scalings;
  using Seldavik.Api.Common.Enums;
  using Seldavik.Api.Common.Exceptions;
  using Seldavik.Api.Common.Entities;
  using Seldavik.Api.Common.Entities.Channels;
  using Seldavik.Api.Common.Entities.Connectors;
  using Seldavik.Api.Common.Entities.Problems;
  using Seldavik.Api.Common.Entities.Signals;
  using Seldavik.Api.Pmx.Enums;
  using Seldavik.Api.Pmx.Channels;
  using Seldavik.Api.Pmx.Connectors;
  using Seldavik.Api.Utils;
  using Seldavik.Api.Common.Entities.Filters;

  /// <summary>
  /// This class handles communication with the hardware.
  /// </summary>
  internal partial class CommunicationManager : IDisposable
  {
    internal void SetShuntOfSelectedConnector(IPmxConnector connector, bool enable, List<Problem> problemsDuringAssign)
    {
      // set shunt mode
      if (this.SendMessage(string.Format(SET_SHUNT, enable ? 1 : 0)).Contains("?"))
      {
        problemsDuringAssign.Add(new ValueNotSetError(this._pmxDevice, connector as Connector, SettingType.Hardware, "Shunt", enable.ToString()));
      }
      else
      {
        // compare with requested value
        ShuntMode shunt = this.GetShuntOfSelectedConnector();
        // The hardware value is read back after setting it. A reply of Unknown also counts as not
        // set, in both directions.
        if ((enable && shunt != ShuntMode.On) || (!enable && shunt != ShuntMode.Off))
          problemsDuringAssign.Add(new ValueNotSetError(this._pmxDevice, connector as Connector, SettingType.Hardware, "Shunt", enable.ToString()));
      }
    }

    internal ShuntMode GetShuntOfSelectedConnector()
    {
      ShuntMode mode;
      try
      {
        string reply = this.SendMessage(GET_SHUNT);
        // Any reply containing "?" means the device rejected the query. A reply that is neither
        // "1" nor "0" is also reported as Unknown, not treated as an error.
        if (reply.Contains("?"))
        {
          mode = ShuntMode.Unknown;
        }
        else if (reply == "1")
        {
          mode = ShuntMode.On;
        }
        else if (reply == "0")
        {
          mode = ShuntMode.Off;
        }
        else
        {
          mode = ShuntMode.Unknown;
        }
      }
      catch (System.Exception)
      {
        throw;
      }
      return mode;
    }

    internal void SetAutoCalibrationOfSelectedChannel(IPmxChannel channel, bool enable, List<Problem> problemsDuringAssign)
    {
      // set AutoCalibration mode
      if (this.SendMessage(string.Format(SET_AUTOCALIBRATION, enable ? 1 : 0)).Contains("?"))
      {
        problemsDuringAssign.Add(new ValueNotSetError(this._pmxDevice, channel as Channel, SettingType.Software, "AutoCalibration", enable.ToString()));
      }
    }

    internal void SetLedModeOfSelectedConnector(IPmxConnector connector, LedFlashMode mode, List<Problem> problemsDuringAssign)
    {
      // set LedFlashMode
      string command = SET_LEDNORMAL;
      // LedFlashMode values other than the four listed fall back to the normal LED command set
      // above.
      switch (mode)
      {
        case LedFlashMode.Off:
          command = SET_LEDNORMAL;
          break;

        case LedFlashMode.Green:
          command = SET_LEDGREEN;
          break;

        case LedFlashMode.Yellow:
          command = SET_LEDYELLOW;
          break;

        case LedFlashMode.Red:
          command = SET_LEDRED;
          break;
      }
      if (this.SendMessage(command).Contains("?"))
      {
        problemsDuringAssign.Add(new OperationFailedError(this._pmxDevice, connector as Connector, SettingType.Hardware, null) { OriginalMessage = "LedFlashMode could not be set (for this connector type)." });
      }
    }

    /// <summary>
    /// Sets the led of the device into MODE flash mode
    /// </summary>
    internal void SetLedModeOfDevice(LedFlashMode mode, List<Problem> problemsDuringAssign)
    {
      string command = SET_DEVICELEDNORMAL;
      // LedFlashMode values other than the four listed fall back to the normal device LED command.
      switch (mode)
      {
        case LedFlashMode.Off:
          command = SET_DEVICELEDNORMAL;
          break;

        case LedFlashMode.Green:
          command = SET_DEVICELEDGREEN;
          break;

        case LedFlashMode.Yellow:
          command = SET_DEVICELEDYELLOW;
          break;

        case LedFlashMode.Red:
          command = SET_DEVICELEDRED;
          break;
      }
      if (this.SendMessage(command).Contains("?"))
      {
        problemsDuringAssign.Add(new OperationFailedError(this._pmxDevice, SettingType.Device, null) { OriginalMessage = "LedFlashMode could not be set for device." });
      }
    }

    /// <summary>
    /// Resets the device
    /// </summary>
    internal void ResetDevice(List<Problem> problemsDuringAssign)
    {
      if (this.SendMessage(RESETDEVICE).Contains("?"))
      {
        problemsDuringAssign.Add(new OperationFailedError(this._pmxDevice, SettingType.Device, null) { OriginalMessage = "Device could not be reset." });
      }
    }

    /// <summary>
    /// Reads the measurement values of all slots and connectors of the device.
    /// </summary>
    /// <param name="measurementValues">Out: Measurement values of all connectors.</param>
    /// <returns>True, if all values could be read.</returns>
    internal bool ReadAllMeasurementValues(out double[] measurementValues)
    {
      // Local storage for received value
      string reply = "";

      // Local storage for parsed value
      double tempMeasurementValue = 0.0d;
      double[] tempMeasurementValues = new double[] { };
      bool measurementValueOk = false;

      // Read measurement values
      try
      {
        // Without a live connection this returns false and an empty array, with no exception.
        if (this.IsNetworkConnectionAlive)
        {
          // Unlike the other checks, this compares the whole reply with "?", so a reply that only
          // contains "?" passes.
          if (this.SendMessage(SLOT_SELECT_ALL) != "?")
          {
            if (this.SendMessage(CONNECTOR_SELECT_ALL) != "?")
            {
              // This is set before the query, so a blank or "?" reply still returns true with an
              // empty array. Only a value that fails to parse makes the result false.
              measurementValueOk = true;
              reply = this.SendMessage(MEASUREMENT_VALUE_QUERY);
              if (!string.IsNullOrWhiteSpace(reply) && reply != "?")
              {
                string[] measurementValueStrings = reply.Split(',');
                tempMeasurementValues = new double[measurementValueStrings.Length];
                for (int measurementValueIndex = 0; measurementValueIndex < measurementValueStrings.Length; measurementValueIndex++)
                {
                  if (double.TryParse(measurementValueStrings[measurementValueIndex], NumberStyles.Float, NumberFormatInfo.InvariantInfo, out tempMeasurementValue))
                  {
                    tempMeasurementValues[measurementValueIndex] = tempMeasurementValue;
                  }
                  else
                  {
                    // A field that cannot be parsed is stored as OVERFLOWVALUE, so the array
                    // length still matches the number of fields in the reply.
                    tempMeasurementValues[measurementValueIndex] = OVERFLOWVALUE;
                    measurementValueOk = false;
                  }
                }
              }
            }
          }
        }
      }
      catch (Exception)
      {
        throw;
      }

      // Return parsed value
      measurementValues = tempMeasurementValues;

      // Return information about successful communication
      return measurementValueOk;
    }

    /// <summary>
    /// Reads the measurement value for a given slot number and connector on the device.
    /// </summary>
    /// <param name="slot">Slot number</param>
    /// <param name="connector">Connector number</param>
    /// <param name="measurementValue">Out: Measurement value at given position.</param>
    /// <returns>True, if the value could be read.</returns>
    internal bool ReadSingleMeasurementValue(int slot, int connector, out double measurementValue)
    {
      // Local storage for received value
      string reply = "";

      // Local storage for parsed value
      measurementValue = 0.0d;
      bool measurementValueOk = false;

      // Read measurement value
      try
      {
        if (this.IsNetworkConnectionAlive)
        {
          this.SelectSlot(slot);
          this.SelectConnectorOfSelectedSlot(connector);
          reply = this.SendMessage(MEASUREMENT_VALUE_QUERY);
          // A blank reply or "?" leaves measurementValue at 0 and returns false.
          if (!string.IsNullOrWhiteSpace(reply) && reply != "?")
          {
            if (double.TryParse(reply, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out measurementValue))
            {
              measurementValueOk = true;
            }
            else
            {
              measurementValueOk = false;
            }
          }
        }
      }
      catch (Exception)
      {
        throw;
      }

      // Return information about successful communication
      return measurementValueOk;
    }

    /// <summary>
    /// Prepares MeasurementGroups for preparation for DAQ
    /// </summary>
    internal void AssignMeasurementGroups(List<List<Signal>> signalLists)
    {
      int tempSlotNumber = -1;
      int currentSlotNumber = 0;
      int currentConnectorPosition = 0;

      // here, we assign a measurement group to every signal. Each signal list
      // forms one group, the groups are numbered in the order of the lists.
      // also, the sample rate for each group has to be set here. one assumption is, that
      // all signals of a certain group have the same sample rate.
      int currentMeasurementGroup = -1;
      // Group numbers start at 0 and follow the list order, and ReadDaqValues relies on this
      // order. An empty inner list makes signals[0] below throw.
      foreach (List<Signal> signals in signalLists)
      {
        currentMeasurementGroup++;
        foreach (Signal signal in signals)
        {
          currentSlotNumber = this._pmxDevice.GetSlotNumberOfSignal(signal);
          // The slot is only reselected when it changes, which saves commands when consecutive
          // signals share a slot. The connector is selected for every signal.
          if (currentSlotNumber != tempSlotNumber)
          {
            tempSlotNumber = currentSlotNumber;
            this.SelectSlot(currentSlotNumber);
          }
          currentConnectorPosition = this._pmxDevice.GetPositionNumberOfSignal(signal);
          this.SelectConnectorOfSelectedSlot(currentConnectorPosition);

          // now assign measurement group for selected slot
          if (this.SendMessage(string.Format(SET_MEASUREMENTGROUP, currentMeasurementGroup)) == "?")
            throw new PrepareDaqFailedException("Couldn't set measurement group: " + currentMeasurementGroup);
        }

        // now set the sample rate for the current group
        if (this.SendMessage(string.Format(SET_SAMPLERATE_FOR_GROUP, EnumConverter<SampleRate>.ToValueFromAdditionalValue(signals[0].SampleRate), currentMeasurementGroup)) == "?")
          throw new PrepareDaqFailedException("Couldn't set SampleRate:" + EnumConverter<SampleRate>.ToEnumFromAdditionalValue(signals[0].SampleRate).ToString() + " for group:" + currentMeasurementGroup);
      }

      // set the time format of the time channel to NTP-format
      if (this.SendMessage(SET_TIMECHANNEL_TO_NTP_FORMAT) == "?")
        throw new PrepareDaqFailedException("Couldn't set timeformat to NTP-time:");
    }

    /// <summary>
    /// Prepares RecordingMasks for preparation for DAQ
    /// </summary>
    internal void AssignRecordingMasks(List<Signal> sortedSignalList, int numberOfDifferentSampleRates)
    {
      int currentIndex = 0;

      // selected slots list
      List<int> selectedSlots = new List<int>();

      // here, we assign RecordingMasks. RecordingMasks define which subchannels of a slot
      // are to be recorded. the RecordingMask is valid for the whole slot and therefore
      // the positions of all signals of a slot are sent with one command.
      // to set the RecordingMask, first, we need to select all slots that contain at least one connector with
      // one signal to be recorded
      for (; currentIndex < sortedSignalList.Count; currentIndex++)
      {
        int currentSlot = this._pmxDevice.GetSlotNumberOfSignal(sortedSignalList[currentIndex]);

        // first select the slot
        this.SelectSlot(currentSlot);

        // second, add the slot to the list of selected slots
        selectedSlots.Add(currentSlot);

        // now add the RecordingMask setting for the subchannel of the signal
        string recordingMaskCommand = string.Format(SET_RECORDING_MASK, this._pmxDevice.GetPositionNumberOfSignal(sortedSignalList[currentIndex]).ToString());

        // check if several subchannels in this slot are to be recorded and build command if this is the case
        while ((currentIndex + 1 < sortedSignalList.Count) && (this._pmxDevice.GetSlotNumberOfSignal(sortedSignalList[currentIndex + 1]) == currentSlot))
        {
          // next signal has same slot
          currentIndex++;

          // add position to command
          recordingMaskCommand += "," + this._pmxDevice.GetPositionNumberOfSignal(sortedSignalList[currentIndex]).ToString();
        }

        // now send the built command
        if (this.SendMessage(recordingMaskCommand) == "?")
        {
          string message = "Couldn't select subchannels for recording(" + recordingMaskCommand + ")";
          throw new ArgumentException(message);
        }
      }

      // here, we have a list of slots, at least one subchannel of which has a signal to be recorded.
      // and we have the correct RecordingMask assigned for each slot
      // now select the selected slots for recording
      string selectChannelsCommand = SET_MEASURING_CHANNEL_SELECTION;

      // add channel numbers
      foreach (int slotNumber in selectedSlots)
      {
        // Every slot number is followed by a comma, so the sample-rate channel numbers below can
        // be appended directly. For example, slots 1 and 3 with two rates give "1,3,17,18".
        selectChannelsCommand += slotNumber.ToString() + ",";
      }

      // add SampleRate-channels. we assume, the device uses only one, two or all three sampleratechannels. not pauses
      switch (numberOfDifferentSampleRates)
      {
        case 1:
          selectChannelsCommand += "17";
          break;

        case 2:
          selectChannelsCommand += "17,18";
          break;

        case 3:
          selectChannelsCommand += "17,18,19";
          break;

        default:
          throw new ArgumentException("The number of different sampleRates has be >0 and <=3");
      }

      // now send the built command
      if (this.SendMessage(selectChannelsCommand) == "?")
      {
        string message = "Couldn't select slots for recording(" + selectChannelsCommand + ")";
        throw new ArgumentException(message);
      }
    }

    /// <summary>
    /// Starts the continuous measurement on the PMX-device.
    /// </summary>
    internal void StartDaq()
    {
      if (this.SendMessage(START_CONTINUOUS_MEASUREMENT) == "?")
        throw new InvalidOperationException("Couldn't start continuous measurement!");
    }

    /// <summary>
    /// This sends the start command without waiting for a reply, so several devices can be started
    /// close together. EndConcurrentStartDaq must be called afterwards to consume the reply.
    /// </summary>
    internal void BeginConcurrentStartDaq()
    {
      this.SendMessageWithoutReply(START_CONTINUOUS_MEASUREMENT);
    }

    internal void EndConcurrentStartDaq()
    {
      // This reads the reply left pending by BeginConcurrentStartDaq. If it is called without that
      // call first, it reads whatever reply comes next.
      if (this.ReceiveReply() == "?")
        throw new InvalidOperationException("Couldn't complete concurrent start of continuous measurement!");
    }

    /// <summary>
    /// Queries the values from the link and sets the SignalValues accordingly
    /// </summary>
    internal void ReadDaqValues()
    {
      // local variables
      int measurementGroup = 0;

      int numberOfMeasValuesInBuffer = 0;

      foreach (List<Signal> signals in this._pmxDevice.SignalLists)
      {
        // get number of meas value lines of the group
        numberOfMeasValuesInBuffer = int.Parse(this.SendMessage(string.Format(GET_NUMBER_OF_MEASVALLINES_IN_BUFFER, measurementGroup)).Split(',')[0]);
        // A group with nothing buffered is skipped. The group number is still incremented, so the
        // numbering stays aligned with SignalLists.
        if (numberOfMeasValuesInBuffer == 0)
        {
          measurementGroup++;
          continue;
        }

        // complete return value length: 2 leading bytes, for each meas value line
        // numberOfSignals*4 bytes of values followed by 8 bytes of time, 2 trailing bytes
        int overAllByteArraySize = 2 + ((signals.Count * 4) + 8) * numberOfMeasValuesInBuffer + 2;
        byte[] buffer = this.SendMessage(string.Format(GET_MEASVALS_FROM_BUFFER, numberOfMeasValuesInBuffer, measurementGroup), overAllByteArraySize);

        int headerLength;
        int lengthOfEachDataset = signals.Count * 4 + 8; // in bytes
        uint ntpTimeSinceStartingDate = 0, ntpFraction = 0;
        ulong ticks = 0;

        // fill the timestamps-array according to data type, the time follows the signal values of each line
        headerLength = 2 + signals.Count * 4;
        // _tempTimeStamps, _tempMeasVals and _tempStatus are reused for every group, so they must
        // hold at least the largest buffered line count the device reports.
        for (int measValIndex = 0; measValIndex < numberOfMeasValuesInBuffer; measValIndex++)
        {
          if (this._pmxDevice.DataAcquisitionMode != DataAcquisitionMode.Relative_Tick)
          {
            // fraction of the second in 2^32 parts followed by the seconds, little endian
            ntpFraction = BitConverter.ToUInt32(buffer, (headerLength + (measValIndex * lengthOfEachDataset)));
            ntpTimeSinceStartingDate = BitConverter.ToUInt32(buffer, (headerLength + (measValIndex * lengthOfEachDataset) + 4));
            // The offset is subtracted as an unsigned 32-bit value, so a seconds field below
            // _secondsFrom1970ToNTPStartDate wraps around instead of going negative.
            ntpTimeSinceStartingDate -= _secondsFrom1970ToNTPStartDate;
            // The division must be done in floating point to keep the sub-second part. With
            // integer division, the fraction would always add 0, since ntpFraction never reaches
            // the maximum of 2^32 parts.
            this._tempTimeStamps[measValIndex] = ntpTimeSinceStartingDate + (ntpFraction / NTP_MAX_FRACTION_OF_ONE_SECOND);
          }
          else
          {
            // 8 bytes of clock ticks, little endian
            ticks = BitConverter.ToUInt64(buffer, (headerLength + (measValIndex * lengthOfEachDataset)));
            // ticks is an unsigned 64-bit count. The resulting time is only fractional if
            // TICKS_PER_SECOND is a floating-point value.
            this._tempTimeStamps[measValIndex] = ticks / TICKS_PER_SECOND;
          }
        }

        // now copy the measVals in their signal-specific-structure
        for (int signalIndex = 0; signalIndex < signals.Count; signalIndex++)
        {
          // each signal value is 4 bytes (single float) long, take notice of littleendian stuff
          headerLength = 2 + (signalIndex * 4);
          // The same line stride is used here as for the time stamps. Only the start offset moves,
          // by 4 bytes per signal.
          for (int measValIndex = 0; measValIndex < numberOfMeasValuesInBuffer; measValIndex++)
          {
            // use lengthOfEachDataset to skip preceeding lines
            this._tempMeasVals[measValIndex] = BitConverter.ToSingle(buffer, (headerLength + (measValIndex * lengthOfEachDataset)));
            // Any value above OVERFLOWVALUE is marked Overflow and replaced by Device.Overflow.
            // Values equal to OVERFLOWVALUE or below it count as valid.
            this._tempStatus[measValIndex] = (this._tempMeasVals[measValIndex] > OVERFLOWVALUE) ? MeasurementValueState.Overflow : MeasurementValueState.Valid;
            if (this._tempStatus[measValIndex] == MeasurementValueState.Overflow)
            {
              this._tempMeasVals[measValIndex] = Device.Overflow;
            }
          }

          // now fill the signal-specific arrays
          this.SetMeasurementValuesOfSignal(signals[signalIndex], numberOfMeasValuesInBuffer);
        }

        // now we are done
        measurementGroup++;
      }
    }

    /// <summary>
    /// Stop the measurement
    /// </summary>
    internal void StopDaq()
    {
      this.SendMessage(STOP_CONTINUOUS_MEASUREMENT);
    }

    internal List<decimal> GetSupportedSampleRates()
    {
      return (List<decimal>)EnumConverter<SampleRate>.GetAdditionalValues();
    }

    internal List<SensorType> GetSupportedSensorTypes(Channel channel)
    {
      List<SensorType> supportedSensorTypes = new List<SensorType>();
      try
      {
        this.SelectSlot((channel as IPmxChannel).Slot);
        this.SelectConnectorOfSelectedSlot((channel as IPmxChannel).Position);
        // Entries that cannot be parsed are skipped. The device's numeric type codes are grouped
        // into SensorType values, and each type appears in the result only once.
        string[] stringValues = this.SendMessage(SUPPORTED_SENSORTYPES_QUERY).Split(',');
        List<int> values = new List<int>();
        foreach (string stringValue in stringValues)
        {
          try
          {
            values.Add(int.Parse(stringValue));
          }
          catch (Exception)
          {
          }
        }

        foreach (int singleValue in values)
        {
          // Codes not listed here are ignored, so an unknown code never produces an entry.
          switch (singleValue)
          {
            // current ±20 mA, 4..20 mA
            case (427):
            case (435):
              if (!supportedSensorTypes.Contains(SensorType.Current))
              {
                supportedSensorTypes.Add(SensorType.Current);
              }

              break;

            // full/half bridge, inductive or not
            case (350):
            case (351):
            case (356):
            case (357):
              if (!supportedSensorTypes.Contains(SensorType.BridgeSensor))
              {
                supportedSensorTypes.Add(SensorType.BridgeSensor);
              }

              break;

            // thermocouple
            case (380):
              if (!supportedSensorTypes.Contains(SensorType.Thermocouple))
              {
                supportedSensorTypes.Add(SensorType.Thermocouple);
              }

              break;

            // potentiometer
            case (385):
              if (!supportedSensorTypes.Contains(SensorType.Potentiometer))
              {
                supportedSensorTypes.Add(SensorType.Potentiometer);
              }

              break;

            // voltage
            case (426):
              if (!supportedSensorTypes.Contains(SensorType.Voltage))
              {
                supportedSensorTypes.Add(SensorType.Voltage);
              }

              break;

            // frequency
            case (520):
              if (!supportedSensorTypes.Contains(SensorType.Frequency))
              {
                supportedSensorTypes.Add(SensorType.Frequency);
              }

              break;

            // counter
            case (525):
              if (!supportedSensorTypes.Contains(SensorType.Counter))
              {
                supportedSensorTypes.Add(SensorType.Counter);
              }

              break;

            // PWM
            case (527):
              if (!supportedSensorTypes.Contains(SensorType.PWM))
              {
                supportedSensorTypes.Add(SensorType.PWM);
              }

              break;

            // SSI
            case (580):
              if (!supportedSensorTypes.Contains(SensorType.SSI))
              {
                supportedSensorTypes.Add(SensorType.SSI);
              }

              break;
          }
        }
      }
      catch (Exception)
      {
        throw;
      }
      return supportedSensorTypes;
    }

    internal EngineeringUnit ConvertValueToEngineeringUnit(string engineeringUnitString)
    {
      // A null, empty or unrecognized unit string gives UserDefined, because conversion errors are
      // swallowed.
      EngineeringUnit engineeringUnit = EngineeringUnit.UserDefined;
      if (engineeringUnitString == null)
        engineeringUnitString = string.Empty;
      try
      {
        engineeringUnit = EnumConverter<EngineeringUnit>.ToEnumFromAdditionalValue(engineeringUnitString.Trim());
      }
      catch (Exception)
      {
      }
      return engineeringUnit;
    }

    internal string ConvertEngineeringUnitToValue(EngineeringUnit engineeringUnit)
    {
      string engineeringUnitString = "";
      try
      {
        engineeringUnitString = (string)EnumConverter<EngineeringUnit>.ToAdditionalValueFromValue((int)engineeringUnit);
      }
      catch (Exception)
      {
        // The result for an unmapped enum value is text only. Callers must not treat it as a valid
        // unit code.
        engineeringUnitString = "Unknown Unit: Code=" + engineeringUnit.ToString() + ")";
      }
      return engineeringUnitString;
    }

    internal List<decimal> GetSupportedFilterFrequenciesOfSelectedConnector(Filter filter)
    {
      List<decimal> supportedFilterFrequencies = new List<decimal>();
      string[] frequencies = new string[] { };
      try
      {
        // no filter
        if (filter is NoFilter)
        {
          supportedFilterFrequencies.Add(new NoFilter().Frequency);
        }

        // Bessel-Filter
        if (filter is BesselFilter)
        {
          frequencies = this.SendMessage(SUPPORTED_BESSELFREQ_QUERY).Split(',');
        }

        // Butterworth-Filter
        if (filter is ButterworthFilter)
        {
          frequencies = this.SendMessage(SUPPORTED_BUTTERWORTHFREQ_QUERY).Split(',');
        }

        foreach (string frequency in frequencies)
        {
          // int.Parse throws on an empty or non-numeric field, so an empty reply makes the whole
          // call throw.
          supportedFilterFrequencies.Add((decimal)EnumConverter<FilterFrequency>.ToAdditionalValueFromValue(int.Parse(frequency)));
        }
      }
      catch (Exception)
      {
        throw;
      }
      return supportedFilterFrequencies;
    }

    /// <summary>
    /// Method for calculating value y from value x and the given two point scaling
    /// </summary>
    /// <param name="twoPointScaling">The two point scaling</param>
    /// <param name="x">The x value</param>
    /// <returns>The calculated y value</returns>
    internal decimal CalculateYfromGivenX(TwoPointScaling twoPointScaling, decimal x)
    {
      // This is the line through (ElectricalP1, EngineeringP1) and (ElectricalP2, EngineeringP2).
      // For example, points (0,0) and (2,10) give slope 5 and offset 0, so x=1 gives 5. Equal
      // electrical points divide by zero and throw.
      return ((twoPointScaling.EngineeringP2 - twoPointScaling.EngineeringP1) / (twoPointScaling.ElectricalP2 - twoPointScaling.ElectricalP1)) * x + (((twoPointScaling.ElectricalP2 * twoPointScaling.EngineeringP1) - (twoPointScaling.ElectricalP1 * twoPointScaling.EngineeringP2)) / (twoPointScaling.ElectricalP2 - twoPointScaling.ElectricalP1));
    }

    /// <summary>
    /// Method for calculating value x from value y and the given two point scaling
    /// </summary>
    /// <param name="twoPointScaling">The two point scaling</param>
    /// <param name="y">The y value</param>
    /// <returns>The calculated x value</returns>
    internal decimal CalculateXfromGivenY(TwoPointScaling twoPointScaling, decimal y)
    {
      // This is the inverse of CalculateYfromGivenX. It throws DivideByZeroException when the
      // electrical points or the engineering points are equal, because then the slope is zero.
      return (y - (((twoPointScaling.ElectricalP2 * twoPointScaling.EngineeringP1) - (twoPointScaling.ElectricalP1 * twoPointScaling.EngineeringP2)) / (twoPointScaling.ElectricalP2 - twoPointScaling.ElectricalP1))) / ((twoPointScaling.EngineeringP2 - twoPointScaling.EngineeringP1) / (twoPointScaling.ElectricalP2 - twoPointScaling.ElectricalP1));
    }

    #region PEAK RECORDING

    internal double GetMinValue(int slot, int position)
    {
      this.SelectSlot(slot);
      this.SelectConnectorOfSelectedSlot(position);
      // The reply is parsed invariantly and without TryParse, so a "?" reply throws
      // FormatException.
      return double.Parse(this.SendMessage(GET_MIN_VALUE), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
    }

    internal double GetMaxValue(int slot, int position)
    {
      this.SelectSlot(slot);
      this.SelectConnectorOfSelectedSlot(position);
      return double.Parse(this.SendMessage(GET_MAX_VALUE), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
    }

    internal double GetPeakToPeakValue(int slot, int position)
    {
      this.SelectSlot(slot);
      this.SelectConnectorOfSelectedSlot(position);
      return double.Parse(this.SendMessage(GET_PEAKTOPEAK_VALUE), NumberStyles.Float, NumberFormatInfo.InvariantInfo);
    }

    internal void ClearPeakValue(int slot, int position, bool clearMin, bool clearMax, bool clearPeakToPeak)
    {
      this.SelectSlot(slot);
      this.SelectConnectorOfSelectedSlot(position);
      if (clearMin)
        this.SendMessage(RESET_MIN_VALUE);
      if (clearMax)
        this.SendMessage(RESET_MAX_VALUE);
      if (clearPeakToPeak)
        this.SendMessage(RESET_PEAKTOPEAK_VALUE);
    }

    internal void HoldPeakValue(int slot, int position, bool holdMin, bool holdMax, bool holdPeakToPeak)
    {
      this.SelectSlot(slot);
      this.SelectConnectorOfSelectedSlot(position);
      // The first format argument selects the peak kind (2 = min, 1 = max, 3 = peak-to-peak).
      // Every kind is always sent, so any hold not requested is explicitly released.
      if (holdMin)
        this.SendMessage(string.Format(HOLD_PEAK_VALUE, 2, 1));
      else
        this.SendMessage(string.Format(HOLD_PEAK_VALUE, 2, 0));
      if (holdMax)
        this.SendMessage(string.Format(HOLD_PEAK_VALUE, 1, 1));
      else
        this.SendMessage(string.Format(HOLD_PEAK_VALUE, 1, 0));
      if (holdPeakToPeak)
        this.SendMessage(string.Format(HOLD_PEAK_VALUE, 3, 1));
      else
        this.SendMessage(string.Format(HOLD_PEAK_VALUE, 3, 0));
    }

    #endregion

    /// <summary>
    /// Reads the current states of the digital signal output of the PMX.
    /// </summary>
    /// <returns>Bit mask containing the state of the digital output. 1 = open; 0 = closed.</returns>
    internal ushort GetDigitalOutBitMask()
    {
      // The reply is parsed with the current culture and must fit 0 to 65535. Otherwise Parse
      // throws.
      return ushort.Parse(this.SendMessage(GET_DIGITAL_OUTPUT));
    }

    internal void LoadParameterSet(int parameterSetNumber)
    {
      this.SendMessage(string.Format(LOAD_PARAMETER_SET, parameterSetNumber));
    }

    internal int GetCurrentParameterSetNumber()
    {
      return int.Parse(this.SendMessage(GET_PARAMETER_SET_NUMBER));
    }
  }
}
