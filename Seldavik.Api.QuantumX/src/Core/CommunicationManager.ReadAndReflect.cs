namespace Seldavik.Api.QuantumX.Core
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Xml.Linq;
  using Seldavik.Api.Common.Entities;
  using Seldavik.Api.Common.Entities.Channels;
  using Seldavik.Api.Common.Entities.Connectors;
  using Seldavik.Api.Common.Entities.Problems;
  using Seldavik.Api.Common.Entities.Statuses;
  using Seldavik.Api.Common.Enums;
  using Seldavik.Api.Logging;
  using Seldavik.Api.SensorDB.Entities;
  using Seldavik.Api.QuantumX.Utils;
  using Seldavik.Api.Utils;
  using Seldavik.Api.QuantumX.Channels;
  using Seldavik.Api.QuantumX.Connectors;
  using Seldavik.Api.QuantumX.Core.DataComparer;
  using Seldavik.Api.QuantumX.Core.Entities;
  using Seldavik.Api.QuantumX.Core.Xml;
  using Seldavik.Api.QuantumX.Enums;
  using Seldavik.Api.QuantumX.Signals;


  internal partial class CommunicationManager
  {
    private static string GetPropertyFromXmlPath(string xmlPath)
    {
      string property = "";

      // Returns the last path segment, so "A/B/Gain" gives "Gain". A path with no slash yields an
      // empty string, not the whole input.
      int lastIndex = xmlPath.LastIndexOf("/", StringComparison.Ordinal);
      if (lastIndex >= 0)
      {
        property = xmlPath.Substring(lastIndex + 1);
      }
      return property;
    }

    private string MapXmlPropertyToCommonProperty(string xmlProperty)
    {
      string final;

      // Translates module XML property names to the common property names. All three
      // filter-related properties map to SelectedFilter, and unknown names pass through unchanged.
      switch (xmlProperty)
      {
        case "ThermocoupleType":
          final = "ThermoCoupleType";
          break;
        case "PhysUnit":
          final = "EngineeringUnit";
          break;
        case "ExciteFreq":
          final = "CarrierFrequencyValue";
          break;
        case "FilterType":
        case "Highpass":
        case "FiltCharact":
          final = "SelectedFilter";
          break;
        case "Sensortype":
          final = "SensorType";
          break;
        case "Scalingtype":
          final = "ScalingType";
          break;
        default:
          final = xmlProperty;
          break;
      }

      return final;
    }

    private Problem FillXmlProblemData(Problem problem, ParametrizationProblem lastXmlProblem)
    {
      // some verifications
      if (problem == null)
      {
        throw new ArgumentNullException("problem");
      }

      if (lastXmlProblem == null)
      {
        throw new ArgumentNullException("lastXmlProblem");
      }

      // adding point (.) to end of original message if it is not there to get a nice format
      string text = lastXmlProblem.Text;
      // A period is appended only when the text does not already end in punctuation, so "Range
      // invalid" becomes "Range invalid." while "Done!" stays unchanged. Null or whitespace text
      // is stored as it is.
      if (!string.IsNullOrWhiteSpace(text) && !char.IsPunctuation(text.Last()))
      {
        text += ".";
      }

      // assigning all available xml readings to problem. 
      problem.OriginalErrorCode = lastXmlProblem.ErrorCode.ToString();
      problem.OriginalMessage = text;
      problem.OriginalContext = lastXmlProblem.Context;

      // returning altered problem instance
      return problem;
    }

    private void ReadAndReflectConnectorModuleData(IQuantumXConnector demandedConnector, List<Problem> problems)
    {
      // Once an error has been recorded, no realized data is read back, so stale connector data
      // cannot be written back to the device as a side effect.
      if (problems.HasError() == true)
      {
        // solves problem SOLNETWORK-813 "Overwrite wrong data in native memory of QX driver facade.
        // Since no automatically refreshing of native memory with latest module data is done
        // anymore (since CALDAQ2-706) it may happen that an old (currently reading faulty) connector 
        // is written back to the device as a side effect of refreshing the internal fbg data. This 
        // could lead to exceptions or data errors. Example: Using QX1616ACD writing of fbg channels
        // leads to big cpu load and almost full disk load which makes the CPU crash sometimes leaving a
        // corrupt configuration.
        // ATTENTION: refreshing fbg data could be avoided on driver side simply using another getter for
        // retrieving the fbg relevant flat indexes.
        return;
      }

      if (demandedConnector != null)
      {
        // get the corresponding ACTUAL/REAL connector
        var realizedConnector = GetConnector(demandedConnector.Position);
        // Without a realized connector at the same position nothing is compared and no problem is
        // added.
        if (realizedConnector == null)
        {
          return;
        }

        // compare sensor data for analog in
        if (demandedConnector is QuantumXAnalogInConnector)
        {
          // Each demanded channel is matched to its realized counterpart by unique ID inside the
          // compare methods, and non-analog-in channels cast to null are ignored there.
          foreach (var demandedChannel in demandedConnector.Channels)
          {
            var ai = demandedChannel as QuantumXAnalogInChannel;
            CompareSensorAndFilters(ai, realizedConnector, problems);
          }
        }

        // compare sensor data for fbg
        else if (demandedConnector is QuantumXFbgConnector)
        {
          foreach (var demandedChannel in demandedConnector.Channels)
          {
            var fbg = demandedChannel as QuantumXFbgChannel;
            CompareSensorAndFilters(fbg, realizedConnector, problems);
            CompareDetectionRange(fbg, realizedConnector, problems);
          }
        }

        // compare filter data for analog out
        else if (demandedConnector is QuantumXAnalogOutConnector)
        {
          // Only the first channel of an analog-out connector is compared.
          var aOut = demandedConnector.Channels[0] as QuantumXAnalogOutChannel;
          CompareFilters(aOut, realizedConnector, problems);
        }
      }
    }

    private void ReadAndReflectChannelModuleData(IQuantumXConnector demandedConnector,
      QuantumXFbgChannel demandedFbgChannel, List<Problem> problems)
    {
      if (problems.HasError() == true)
      {
        // solves problem SOLNETWORK-813 "Overwrite wrong data in native memory of QX driver facade.
        // Since no automatically refreshing of native memory with latest module data is done
        // anymore (since CALDAQ2-706) it may happen that an old (currently reading faulty) connector 
        // is written back to the device as a side effect of refreshing the internal fbg data. This 
        // could lead to exceptions or data errors. Example: Using QX1616ACD writing of fbg channels
        // leads to big cpu load and almost full disk load which makes the CPU crash sometimes leaving a
        // corrupt configuration.
        // ATTENTION: refreshing fbg data could be avoided on driver side simply using another getter for
        // retrieving the fbg relevant flat indexes.
        return;
      }

      // The realized connector may be null here; the compare methods return without doing anything
      // in that case.
      if (demandedConnector != null && demandedFbgChannel != null)
      {
        // get the corresponding ACTUAL/REAL connector
        var realizedConnector = GetConnector(demandedConnector.Position);

        CompareSensorAndFilters(demandedFbgChannel, realizedConnector, problems);
        CompareDetectionRange(demandedFbgChannel, realizedConnector, problems);
      }
    }

    private void ReadAndReflectChannelsModuleData(IQuantumXConnector demandedConnector,
      List<QuantumXFbgChannel> demandedFbgChannels, List<Problem> problems)
    {
      // Unlike the other overloads, this one runs even when earlier problems contain an error. An
      // empty or missing channel list makes it do nothing.
      if (demandedConnector == null || demandedFbgChannels == null || demandedFbgChannels.Count == 0)
      {
        // if no parameters specified just do nothing
        return;
      }

      // get the corresponding ACTUAL/REAL connector
      Connector realizedConnector = GetConnector(demandedConnector.Position);

      // iterate over all fbg channels
      foreach (var demandedFbgChannel in demandedFbgChannels)
      {
        CompareSensorAndFilters(demandedFbgChannel, realizedConnector, problems);
        CompareDetectionRange(demandedFbgChannel, realizedConnector, problems);
      }
    }

    private void ReadAndReflectChannelModuleData(IQuantumXConnector demandedConnector, QuantumXAnalogInChannel demandedAnalogInChannel, List<Problem> problems)
    {
      if (problems.HasError() == true)
      {
        // solves problem SOLNETWORK-813 "Overwrite wrong data in native memory of QX driver facade.
        // Since no automatically refreshing of native memory with latest module data is done
        // anymore (since CALDAQ2-706) it may happen that an old (currently reading faulty) connector 
        // is written back to the device as a side effect of refreshing the internal fbg data. This 
        // could lead to exceptions or data errors. Example: Using QX1616ACD writing of fbg channels
        // leads to big cpu load and almost full disk load which makes the CPU crash sometimes leaving a
        // corrupt configuration.
        // ATTENTION: refreshing fbg data could be avoided on driver side simply using another getter for
        // retrieving the fbg relevant flat indexes.
        return;
      }

      if (demandedConnector != null && demandedAnalogInChannel != null)
      {
        // get the corresponding ACTUAL/REAL connector
        var realizedConnector = GetConnector(demandedConnector.Position);

        CompareSensorAndFilters(demandedAnalogInChannel, realizedConnector, problems);
      }
    }

    private void ReadAndReflectSignalModuleData(IQuantumXConnector demandedConnector, QuantumXAnalogInSignal demandedSignal, List<Problem> problems)
    {
      if (problems.HasError() == true)
      {
        // solves problem SOLNETWORK-813 "Overwrite wrong data in native memory of QX driver facade.
        // Since no automatically refreshing of native memory with latest module data is done
        // anymore (since CALDAQ2-706) it may happen that an old (currently reading faulty) connector 
        // is written back to the device as a side effect of refreshing the internal fbg data. This 
        // could lead to exceptions or data errors. Example: Using QX1616ACD writing of fbg channels
        // leads to big cpu load and almost full disk load which makes the CPU crash sometimes leaving a
        // corrupt configuration.
        // ATTENTION: refreshing fbg data could be avoided on driver side simply using another getter for
        // retrieving the fbg relevant flat indexes.
        return;
      }

      if (demandedConnector != null && demandedSignal != null)
      {
        // get the corresponding ACTUAL/REAL connector
        var realizedConnector = GetConnector(demandedConnector.Position);
        if (realizedConnector == null)
        {
          return;
        }

        // find the channel of the signal in the demanded connector
        var demandedChannel = _device.FindChannel(demandedSignal) as QuantumXAnalogInChannel;
        if (demandedChannel == null)
        {
          return;
        }

        // find the corresponding real channel of the demanded signal
        // we only know the channel on the demanded connector
        var demandedChannelUniqueId = demandedChannel.GetUniqueID();
        // Channels are matched by unique ID. When no realized channel matches, null is passed on
        // and the comparer decides how to report that.
        var realizedChannel = realizedConnector.Channels.FirstOrDefault(ch =>
        {
          var aiChannel = ch as QuantumXAnalogInChannel;
          return (aiChannel != null && aiChannel.GetUniqueID() == demandedChannelUniqueId);
        }) as QuantumXAnalogInChannel;

        FilterComparer.CompareAndTakeChanges(demandedSignal, realizedChannel, _device, problems);
      }
    }

    private void ReadAndReflectSignalModuleData(IQuantumXConnector demandedConnector, QuantumXFbgSignal demandedSignal, List<Problem> problems)
    {
      if (problems.HasError() == true)
      {
        // solves problem SOLNETWORK-813 "Overwrite wrong data in native memory of QX driver facade.
        // Since no automatically refreshing of native memory with latest module data is done
        // anymore (since CALDAQ2-706) it may happen that an old (currently reading faulty) connector 
        // is written back to the device as a side effect of refreshing the internal fbg data. This 
        // could lead to exceptions or data errors. Example: Using QX1616ACD writing of fbg channels
        // leads to big cpu load and almost full disk load which makes the CPU crash sometimes leaving a
        // corrupt configuration.
        // ATTENTION: refreshing fbg data could be avoided on driver side simply using another getter for
        // retrieving the fbg relevant flat indexes.
        return;
      }

      if (demandedConnector != null && demandedSignal != null)
      {
        // get the corresponding ACTUAL/REAL connector
        var realizedConnector = GetConnector(demandedConnector.Position);
        if (realizedConnector == null)
        {
          return;
        }

        // find the channel of the signal in the demanded connector
        var demandedChannel = _device.FindChannel(demandedSignal) as QuantumXFbgChannel;
        if (demandedChannel == null)
        {
          return;
        }

        // find the corresponding real channel of the demanded signal
        // we only know the channel on the demanded connector
        var demandedChannelUniqueId = demandedChannel.GetUniqueID();
        var realizedChannel = realizedConnector.Channels.FirstOrDefault(ch =>
        {
          var fbgChannel = ch as QuantumXFbgChannel;
          return (fbgChannel != null && fbgChannel.GetUniqueID() == demandedChannelUniqueId);
        }) as QuantumXFbgChannel;

        // compare and add problems
        FilterComparer.CompareAndTakeChanges(demandedSignal, realizedChannel, _device, problems);
      }
    }

    private void ReadAndReflectSensorModuleData(IQuantumXConnector demandedConnector, Sensor demandedSensor,
      List<Problem> problems)
    {
      if (problems.HasError() == true)
      {
        // solves problem SOLNETWORK-813 "Overwrite wrong data in native memory of QX driver facade.
        // Since no automatically refreshing of native memory with latest module data is done
        // anymore (since CALDAQ2-706) it may happen that an old (currently reading faulty) connector 
        // is written back to the device as a side effect of refreshing the internal fbg data. This 
        // could lead to exceptions or data errors. Example: Using QX1616ACD writing of fbg channels
        // leads to big cpu load and almost full disk load which makes the CPU crash sometimes leaving a
        // corrupt configuration.
        // ATTENTION: refreshing fbg data could be avoided on driver side simply using another getter for
        // retrieving the fbg relevant flat indexes.
        return;
      }

      if (demandedConnector != null && demandedSensor != null)
      {
        // get the corresponding ACTUAL/REAL connector
        var realizedConnector = GetConnector(demandedConnector.Position);
        if (realizedConnector == null)
        {
          return;
        }

        // The sensor's channel decides the branch: analog-in is tried first, then fbg, and any
        // other channel type leaves the problems unchanged.
        var demandedChannel = _device.FindChannel(demandedSensor);

        var demandedAnalogInChannel = demandedChannel as QuantumXAnalogInChannel;

        if (demandedAnalogInChannel != null)
        {
          // compare sensor data for analog in
          var demandedChannelUniqueId = demandedAnalogInChannel.GetUniqueID();
          var realizedChannel = realizedConnector.Channels.FirstOrDefault(ch =>
          {
            var channel = ch as QuantumXAnalogInChannel;
            return (channel != null && channel.GetUniqueID() == demandedChannelUniqueId);
          }) as QuantumXAnalogInChannel;

          // The null-conditional passes a null realized sensor when no matching channel was found.
          SensorComparer.CompareAndTakeChanges(demandedAnalogInChannel.Sensor, realizedChannel?.Sensor, _device,
            problems);
        }
        else
        {
          var demandedFbgChannel = demandedChannel as QuantumXFbgChannel;
          if (demandedFbgChannel != null)
          {
            // compare sensor data for fbg
            var demandedChannelUniqueId = demandedFbgChannel.GetUniqueID();
            var realizedChannel = realizedConnector.Channels.FirstOrDefault(ch =>
            {
              var channel = ch as QuantumXFbgChannel;
              return (channel != null && channel.GetUniqueID() == demandedChannelUniqueId);
            }) as QuantumXFbgChannel;

            SensorComparer.CompareAndTakeChanges(demandedFbgChannel.Sensor, realizedChannel?.Sensor, _device,
              problems);
          }
        }
      }
    }

    private void CompareSensorAndFilters(QuantumXAnalogInChannel demandedAnalogInChannel,
      Connector realizedConnector, List<Problem> problems)
    {
      if (demandedAnalogInChannel != null && realizedConnector != null)
      {
        var demandedChannelUniqueId = demandedAnalogInChannel.GetUniqueID();
        var realizedAnalogInChannel =
          realizedConnector.Channels.FirstOrDefault(ch =>
          {
            var realizedChannel = ch as QuantumXAnalogInChannel;
            return (realizedChannel != null && realizedChannel.GetUniqueID() == demandedChannelUniqueId);
          })
          as QuantumXAnalogInChannel;

        // comparing sensors
        SensorComparer.CompareAndTakeChanges(demandedAnalogInChannel.Sensor, realizedAnalogInChannel?.Sensor,
          _device, problems);

        // comparing filters
        foreach (var signal in demandedAnalogInChannel.Signals)
        {
          // Signals that are not analog-in signals reach the comparer as null.
          FilterComparer.CompareAndTakeChanges(signal as QuantumXAnalogInSignal, realizedAnalogInChannel, _device,
            problems);
        }
      }
    }

    private void CompareSensorAndFilters(QuantumXFbgChannel demandedFbgChannel,
      Connector realizedConnector, List<Problem> problems)
    {
      if (demandedFbgChannel != null && realizedConnector != null)
      {
        // find corresponding realizedFgbChannel
        var demandedChannelUniqueId = demandedFbgChannel.GetUniqueID();
        var realizedFbgChannel =
          realizedConnector.Channels.FirstOrDefault(ch =>
          {
            var realizedChannel = ch as QuantumXFbgChannel;
            return (realizedChannel != null && realizedChannel.GetUniqueID() == demandedChannelUniqueId);
          })
          as QuantumXFbgChannel;

        if (realizedFbgChannel != null)
        {
          // adding the previously retrieved hardware engineering range
          demandedFbgChannel.Sensor.Scaling.MinEngineeringRange =
            realizedFbgChannel.Sensor.Scaling.MinEngineeringRange;
          // Both the engineering and the hardware engineering ranges are copied from the realized
          // channel into the demanded sensor before comparing, so the sensor comparison below sees
          // the module's ranges on both sides and reports no difference for them.
          demandedFbgChannel.Sensor.Scaling.MaxEngineeringRange =
            realizedFbgChannel.Sensor.Scaling.MaxEngineeringRange;
          demandedFbgChannel.Sensor.Scaling.MinHardwareEngineeringRange =
            realizedFbgChannel.Sensor.Scaling.MinHardwareEngineeringRange;
          demandedFbgChannel.Sensor.Scaling.MaxHardwareEngineeringRange =
            realizedFbgChannel.Sensor.Scaling.MaxHardwareEngineeringRange;
        }

        // comparing sensors
        SensorComparer.CompareAndTakeChanges(demandedFbgChannel.Sensor, realizedFbgChannel?.Sensor,
          _device, problems);

        // comparing filters
        foreach (var signal in demandedFbgChannel.Signals)
        {
          // Signals that are not fbg signals reach the comparer as null.
          FilterComparer.CompareAndTakeChanges(signal as QuantumXFbgSignal, realizedFbgChannel, _device,
            problems);
        }
      }
    }

    private void CompareDetectionRange(QuantumXFbgChannel demandedFbgChannel,
      Connector realizedConnector, List<Problem> problems)
    {
      if (demandedFbgChannel == null || realizedConnector == null)
      {
        return;
      }

      // find corresponding realizedFgbChannel
      var demandedChannelUniqueId = demandedFbgChannel.GetUniqueID();
      // The detection range is compared only for the realized fbg channel with the same unique ID.
      var realizedFbgChannel =
        realizedConnector.Channels.FirstOrDefault(ch =>
        {
          var realizedChannel = ch as QuantumXFbgChannel;
          return (realizedChannel != null && realizedChannel.GetUniqueID() == demandedChannelUniqueId);
        })
        as QuantumXFbgChannel;

      // comparing detection range
      DetectionRangeComparer.CompareAndTakeChanges(demandedFbgChannel, realizedFbgChannel, _device, problems);
    }

    private void CompareFilters(QuantumXAnalogOutChannel demandedAOutChannel, Connector realizedConnector,
      List<Problem> problems)
    {
      if (demandedAOutChannel != null && realizedConnector != null)
      {
        var demandedChannelUniqueId = demandedAOutChannel.GetUniqueID();
        var realizedAnalogOutChannel =
          realizedConnector.Channels.FirstOrDefault(
            ch =>
            {
              var analogOutChannel = ch as QuantumXAnalogOutChannel;
              return (analogOutChannel != null && analogOutChannel.GetUniqueID() == demandedChannelUniqueId);
            })
          as QuantumXAnalogOutChannel;

        foreach (var signal in demandedAOutChannel.Signals)
        {
          // Signals that are not analog-out signals reach the comparer as null.
          FilterComparer.CompareAndTakeChanges(signal as QuantumXAnalogOutSignal, realizedAnalogOutChannel, _device,
            problems);
        }
      }
    }

    private List<Problem> WriteAllStandardConnectorsOff()
    {
      List<Problem> problems = new List<Problem>();

      // One XML view switches every standard connector off in a single write.
      string standardConnectorData = _xmlConnectorDataManager.GenerateAllStandardConnectorsOffXml();

      List<ParametrizationProblem> lastXmlProblems =
        FrameworkDllWrapper.WriteXmlView(_device.Uuid, XmlViewType.Connector, standardConnectorData);

      // Any module problems from this write are recorded under the additional-feature context,
      // with no connector or channel attached.
      AddToProblemList(problems, lastXmlProblems, ProblemContextType.AdditionalFeature, null, null);

      return problems;
    }

    private Dictionary<string, int> ReadSnapshotSignalList()
    {
      var dictSettings = new Dictionary<string, int>();
      // read signal-list as xml string
      var xmlSignalList = FrameworkDllWrapper.ReadSignalList(_device.Uuid);
      var xDoc = XDocument.Parse(xmlSignalList);
      // Only Signal elements under SrvParams are read; other parts of the list are ignored.
      var xSignalList = xDoc.Descendants("SrvParams").Elements("Signal");

      foreach (var xSignal in xSignalList)
      {
        // get "address" index from xml
        var index = xSignal.GetAttributeValue<int>("address") - 1;
        // get "signalName as Reference", ex: CSA_Q1_M1
        var reference = xSignal.GetElementValue("SignalReference");
        // When a signal reference appears more than once, only its first address is kept and later
        // duplicates are skipped without a problem being recorded.
        if (!dictSettings.ContainsKey(reference))
        {
          dictSettings.Add(reference, index);
        }
      }
      return dictSettings;
    }

    private void RefreshSnapshotSignalData()
    {
      // The dictionary is cleared before it is replaced, so any other holder of the old dictionary
      // now sees it empty.
      _snapshotSignalList.Clear();
      _snapshotSignalList = ReadSnapshotSignalList();
      // The buffer is allocated only once, at MAX_SIGNAL_COUNT, and later refreshes reuse it
      // unless the signal count outgrows it.
      if (_snapshotValuesBuffer == null)
      {
        // first time
        _snapshotValuesBuffer = new double[MAX_SIGNAL_COUNT];
      }
      // The buffer grows to twice its current length, for example 2 * MAX_SIGNAL_COUNT after the
      // first growth. The new array is zero-filled and nothing is copied from the old one.
      if (_snapshotSignalList.Count > _snapshotValuesBuffer.Length)
      {
        // double size
        int newSize = _snapshotValuesBuffer.Length * 2;
        _snapshotValuesBuffer = new double[newSize];
      }
    }

    private void ParseStatusElementAndAddToList(XElement statusElement, Dictionary<StatusType, List<DeviceStatus>> deviceStatusList)
    {
      // Status ids other than busy, sensor ID and connector ID bits fall through the switch and
      // add nothing.
      var statusId = (ModuleStatusId)statusElement.GetElementValue<UInt32>("StatusId");
      switch (statusId)
      {
        case ModuleStatusId.StatusModuleBusy:
          AddDeviceBusyStateChangeToDeviceStatus(statusElement, deviceStatusList);
          break;

        case ModuleStatusId.StatusTeds:
          // The raw 64-bit value is converted to a sensor-ID validation state after the channel
          // has been resolved.
          var tedsStateValueAsUInt64 = statusElement.GetElementValue<UInt64>("Value");

          var connectorPosition = statusElement.GetElementValue<int>("Connector");
          // Sensor-ID states are only looked up on analog-in connectors. If the channel cannot be
          // found, the message is dropped and no status is added.
          var connector = FindConnector(connectorPosition, typeof(QuantumXAnalogInConnector));

          var feChannel = statusElement.GetElementValue<int>("Channel");
          var channel = FindChannel(connector, feChannel);
          if (channel == null)
          {
            break;
          }

          var tedsStateValueAsDeviceStatusValue =
            EnumConverter<TedsValidation>.ToAdditionalValueFromValue((int)tedsStateValueAsUInt64);

          var tedsState = (TedsValidationValueType)tedsStateValueAsDeviceStatusValue;

          // A sensor ID that is connected while the channel's usage mode is Off is reported as
          // validated but deactivated, so the status matches the channel setting and not the raw
          // module value.
          if (tedsState.IsTedsConnected() && channel.TedsUsageMode == TedsUsageMode.Off)
          {
            tedsState = TedsValidationValueType.TedsValidatedButDeactivated;
          }

          // The list for each status type is created on first use, so callers only find keys for
          // status types that actually occurred.
          if (deviceStatusList.ContainsKey(StatusType.TedsState) == false)
          {
            deviceStatusList.Add(StatusType.TedsState, new List<DeviceStatus>());
          }

          deviceStatusList[StatusType.TedsState]
            .Add(new ChannelTedsStatus((int)statusId, tedsState, channel));
          break;

        case ModuleStatusId.StatusIdBitsConnector:
          this.ParseStatusBitsAndAddToList(statusElement, deviceStatusList);
          break;
      }
    }

    private void AddDeviceBusyStateChangeToDeviceStatus(XElement statusElement, Dictionary<StatusType, List<DeviceStatus>> deviceStatus)
    {
      var deviceBusyAsUInt64 = statusElement.GetElementValue<UInt64>("Value");

      if (deviceStatus.ContainsKey(StatusType.DeviceBusyState) == false)
      {
        deviceStatus.Add(StatusType.DeviceBusyState, new List<DeviceStatus>());
      }

      // Any nonzero module value means the device is busy; only zero clears the UI blocking layer.
      // The status code passed here is fixed and never taken from the message.
      deviceStatus[StatusType.DeviceBusyState].Add(new DeviceBusyStatus(
              0x400000,
              deviceBusyAsUInt64 == 0
                ? DeviceBusyValueType.ClearUiBlockingLayer
                : DeviceBusyValueType.DeviceIsBusy));
    }
  }
}
