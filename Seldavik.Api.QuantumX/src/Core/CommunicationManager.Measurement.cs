/*
 * Writes sensor, unit, zero-balance, calibration, time-source and fiber settings to a QuantumX
 * device, and reads measurement values and status back from it. Each write method builds an XPath
 * and an XML fragment through the XML data managers, sends both with
 * FrameworkDllWrapper.WriteXmlSection for the device Uuid, and merges the returned problems into
 * one list through AddToProblemList. Null arguments throw, but most unsupported types and unset
 * connector positions are reported as Problem entries instead. Several methods change the local
 * channel or connector model only after the write added no error. The read methods share the
 * _snapshotSignalList and _snapshotValuesBuffer fields, which are refilled on each snapshot read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Seldavik.Api.Common;
using Seldavik.Api.Common.Entities;
using Seldavik.Api.Common.Entities.Channels;
using Seldavik.Api.Common.Entities.Connectors;
using Seldavik.Api.Common.Entities.Problems;
using Seldavik.Api.Common.Entities.Signals;
using Seldavik.Api.Common.Enums;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.QuantumX.Channels;
using Seldavik.Api.QuantumX.Connectors;
using Seldavik.Api.QuantumX.Core.Entities;
using Seldavik.Api.QuantumX.Core.Xml;
using Seldavik.Api.QuantumX.Core.Xml.Converter;
using Seldavik.Api.QuantumX.Enums;
using Seldavik.Api.QuantumX.Signals;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Device = Seldavik.Api.Common.Entities.Device;

namespace Seldavik.Api.QuantumX.Core
{
    /// <summary>
    /// QuantumX communication manager for internal use only.
    /// </summary>
    internal partial class CommunicationManager
    {
        #region methods

        /// <summary>
        /// Builds one channel XML section for the connector's type, writes it, then reads the
        /// module data back. Problems from XML generation, the write and the readback all end up in
        /// the returned list.
        /// </summary>
        internal List<Problem> WriteSensor(IQuantumXConnector connector, Sensor sensor, AutoCalibrationMode autoCalibrationMode = AutoCalibrationMode.Automatic, TedsUsageMode tedsUsageMode = TedsUsageMode.NoChange)
        {
            // A missing connector, sensor or scaling throws here; device-side issues found later
            // are returned as problems instead.
            if (connector == null) throw new ArgumentNullException("connector");
            if (sensor == null) throw new ArgumentNullException("sensor");
            if (sensor.Scaling == null) throw new ArgumentNullException("Scaling");
            // This list is passed into the XML generators so they can add problems while building
            // the data.
            var problems = new List<Problem>();

            // A position of 0 or less means the connector has no place on the device, so nothing
            // is written and a ValueNotSetError is returned.
            if (connector.Position > 0)
            {
                // create XPath and xml data
                string xPath = null;
                string data = null;

                if (connector is AnalogInConnector)
                {
                    // For analog inputs the XPath comes from the connector alone, and the sensor
                    // XML is wrapped in an AnalogInChannel element.
                    xPath = _xmlChannelDataManager.GetAnalogInChannelXPath(connector);
                    var strBuilder = new StringBuilder();
                    strBuilder.Append(TagConverter.ToStartTag("AnalogInChannel"));
                    strBuilder.Append(_xmlSensorDataManager.GenerateSensorXml(sensor, autoCalibrationMode, tedsUsageMode, problems));
                    // only special sensors need a unit
                    if (sensor is ThermoCoupleSensor || sensor is PtSensor)
                    {
                        // Only thermocouple and Pt sensors add an output unit element, placed
                        // after the sensor XML inside the channel element.
                        strBuilder.Append(_xmlChannelDataManager.GenerateOutputUnitXml(sensor, problems));
                    }
                    strBuilder.Append(TagConverter.ToEndTag("AnalogInChannel"));
                    data = strBuilder.ToString();
                }
                else if (connector is FbgConnector)
                {
                    // note! - same connector, maybe multiple channels per connector, MultiFbgChannel
                    xPath = XmlChannelDataManager.GetFbgChannelXPath(_device.FindChannel(sensor) as QuantumXFbgChannel, connector);
                    var strBuilder = new StringBuilder();
                    strBuilder.Append(TagConverter.ToStartTag("FiberChannel"));
                    // Fiber sensors are always written with NoChange for both modes, whatever the
                    // caller passed.
                    strBuilder.Append(_xmlSensorDataManager.GenerateSensorXml(sensor, AutoCalibrationMode.NoChange, TedsUsageMode.NoChange, problems));
                    strBuilder.Append(_xmlChannelDataManager.GenerateOutputUnitXml(sensor, problems));
                    strBuilder.Append(TagConverter.ToEndTag("FiberChannel"));
                    data = strBuilder.ToString();
                }
                else if (connector is CanConnector)
                {
                    // note! - same connector, maybe multiple channels per connector, CanInChannel
                    var channel = _device.FindChannel(sensor) as QuantumXCanInChannel;
                    xPath = _xmlChannelDataManager.GetCanInChannelXPath(channel);
                    var strBuilder = new StringBuilder();
                    strBuilder.Append(TagConverter.ToStartTag("CanInChannel",
                        "address",
                        channel.XmlAddressPosition.ToString()));
                    strBuilder.Append(_xmlSensorDataManager.GenerateSensorXml(sensor, autoCalibrationMode, tedsUsageMode, problems));
                    // Only the channel's first signal is written into the CAN channel XML.
                    strBuilder.Append(_xmlSignalDataManager.GenerateCanInSignalXml(channel.Signals[0] as QuantumXCanInSignal, problems));
                    strBuilder.Append(TagConverter.ToEndTag("CanInChannel"));
                    data = strBuilder.ToString();
                }

                // If generation added an error, nothing is sent to the device and the readback is
                // skipped.
                if (!problems.HasError())
                {
                    // write xml
                    var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xPath, data);
                    // create null instead of channel and signal to avoid creating some - not existing channels and signals
                    AddToProblemList(problems, writeProblems, ProblemContextType.SensorAssignment, connector, null);

                    // Runs after any write, even one that returned problems, so the model reflects
                    // what the module now reports.
                    ReadAndReflectSensorModuleData(connector, sensor, problems);
                }
            }
            else
            {
                problems.Add(new ValueNotSetError(_device, connector as Connector, SettingType.Device, "Position", "> 0")
                {
                    OriginalMessage = "Connector position is missing. The sensor cannot be assigned."
                });
            }

            return problems;
        }

        /// <summary>
        /// Delegates to WriteSensor with its defaults, so the CAN sensor is written with Automatic
        /// calibration and NoChange TEDS usage.
        /// </summary>
        internal List<Problem> WriteCanBusSensor(IQuantumXConnector connector, Sensor sensor)
        {
            return WriteSensor(connector, sensor);
        }

        /// <summary>
        /// Assigns an engineering unit by channel type. Analog-in and fiber channels get a full
        /// sensor rewrite. CAN-in channels get a unit-only XML write. Output, digital and CAN-out
        /// channels get a warning, and any other type gets an error.
        /// </summary>
        internal List<Problem> WriteEngineeringUnit(IQuantumXChannel channel, string unit)
        {
            if (channel == null) throw new ArgumentNullException("channel");

            var problems = new List<Problem>();
            // The connector comes from the device model; if it is not an IQuantumXConnector, a
            // TypeNotSupportedError is returned.
            var connector = _device.FindConnector((Channel)channel);

            // checks
            var iConnector = connector as IQuantumXConnector;
            if (iConnector != null)
            {
                if (iConnector.Position > 0)
                {
                    string xPath = null;
                    string data = null;

                    // one special case: AnalogInChannel, unit is assigned with sensor xml
                    if (channel is QuantumXAnalogInChannel)
                    {
                        ((channel as QuantumXAnalogInChannel).Sensor.Scaling.EngineeringUnit) = unit;
                        // Returns early with WriteSensor's problems, so the rest of this method is
                        // not used for analog inputs.
                        return WriteSensor(iConnector, (channel as QuantumXAnalogInChannel).Sensor, AutoCalibrationMode.Automatic);
                    }
                    if (channel is QuantumXFbgChannel)
                    {
                        (channel as QuantumXFbgChannel).Sensor.Scaling.EngineeringUnit = unit;
                        // Same path as analog inputs; for fiber sensors WriteSensor also always
                        // writes the output unit element.
                        return WriteSensor(iConnector, (channel as QuantumXFbgChannel).Sensor, AutoCalibrationMode.Automatic);
                    }
                    if (channel is QuantumXAnalogOutChannel)
                    {
                        // The warning branches leave data null, so the write below is skipped for
                        // these channel types.
                        problems.Add(new Warning(_device, channel as Channel, SettingType.Channel, "Unit")
                        {
                            OriginalMessage = "A QuantumX AnalogOutChannel has no unit. The unit cannot be assigned."
                        });
                    }
                    else if (channel is QuantumXDigitalChannel)
                    {
                        problems.Add(new Warning(_device, channel as Channel, SettingType.Channel, "Unit")
                        {
                            OriginalMessage = "A QuantumX DigitalChannel has no unit. The unit cannot be assigned."
                        });
                    }
                    else if (channel is QuantumXCanInChannel)
                    {
                        // This is the only branch that sets data, so only CAN-in channels reach
                        // the write below.
                        xPath = _xmlChannelDataManager.GetCanInChannelXPath(channel as QuantumXCanInChannel);
                        data = _xmlChannelDataManager.GenerateCanInChannelUnitXml(channel as QuantumXCanInChannel, unit, problems);
                    }
                    else if (channel is QuantumXCanOutChannel)
                    {
                        problems.Add(new Warning(_device, channel as Channel, SettingType.Channel, "Unit")
                        {
                            OriginalMessage = "A QuantumX CanOutChannel has no unit. The unit cannot be assigned."
                        });
                    }
                    else
                    {
                        problems.Add(new OperationFailedError(_device, SettingType.Channel, channel.GetType().Name)
                        {
                            OriginalMessage = " virtual channels are not yet implemented"
                        });
                    }

                    // Empty or null data means there is nothing to send, which covers every
                    // warning and error branch above and an empty generator result.
                    if (!string.IsNullOrEmpty(data))
                    {
                        // write xml
                        var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, iConnector.XmlView, xPath, data);
                        // create null instead of channel and signal to avoid creating some - not existing channels and signals
                        AddToProblemList(problems, writeProblems, ProblemContextType.ChannelAssignment, iConnector, null);
                        // The local unit changes only after a write without errors; the cast holds
                        // because only the CAN-in branch produces data.
                        if (!problems.HasError())
                        {
                            (channel as QuantumXCanInChannel).Sensor.Scaling.EngineeringUnit = unit;
                        }
                    }
                }
                else
                {
                    problems.Add(new ValueNotSetError(_device, connector, SettingType.Device, "Position", "> 0")
                    {
                        OriginalMessage = "Connector position is missing. The channel name cannot be assigned."
                    });
                }
            }
            else
            {
                problems.Add(new TypeNotSupportedError(_device, connector, SettingType.Device, "IQuantumXConnector")
                {
                    OriginalMessage = "Connector is not of type IQuantumXConnector. The channel name cannot be assigned."
                });
            }
            return problems;
        }

        /// <summary>
        /// Sends zero-balance XML for analog-in and fiber channels. The data is the same for both,
        /// but the XPath and the XML view differ.
        /// </summary>
        internal List<Problem> WriteZeroBalancing(IQuantumXChannel channel, Zero zero)
        {
            if (channel == null) throw new ArgumentNullException("channel");
            if (zero == null) throw new ArgumentNullException("zero");
            var problems = new List<Problem>();

            // zero balance for AnalogInChannels and FbgChannels only, for other types, return
            if (!(channel is QuantumXAnalogInChannel) && !(channel is QuantumXFbgChannel))
            {
                // Other channel types get a ValueNotSetError under the Zero setting and no write.
                problems.Add(new ValueNotSetError(_device, channel as Channel, SettingType.Zero, "Zero", "")
                {
                    OriginalMessage = "Channel does not support Zero!"
                });
                return problems;
            }

            var xPath = "";
            var data = "";
            // The connector is found from the channel and is needed by both XPath builders.
            var iConnector = _device.FindConnector(channel as Channel) as IQuantumXConnector;

            // create xml data
            data = _xmlZeroBalanceDataManager.GenerateZeroBalancingXml(zero);

            if (channel is QuantumXAnalogInChannel)
            {
                xPath = _xmlZeroBalanceDataManager.GetAnalogInZeroBalancingXPath(iConnector);
                // Analog-in zero balancing lives in the Connector view, and its XPath depends on
                // the connector alone.
                var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, XmlViewType.Connector, xPath, data);
                AddToProblemList(problems, writeProblems, ProblemContextType.ZeroBalanceAssignment, iConnector, null);
            }
            else
            {
                xPath = _xmlZeroBalanceDataManager.GetFbgZeroBalancingXPath(iConnector, channel);
                // Fiber zero balancing lives in the AdditionalConnector view, and its XPath needs
                // both connector and channel.
                var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, XmlViewType.AdditionalConnector, xPath, data);
                AddToProblemList(problems, writeProblems, ProblemContextType.ZeroBalanceAssignment, iConnector, null);
            }
            return problems;
        }

        /// <summary>
        /// Writes a device-wide data rate domain into the System view; the problems carry no
        /// connector context and no local model is changed.
        /// </summary>
        internal List<Problem> WriteDataRateDomain(DataRateDomainType dataRateDomain)
        {
            var problems = new List<Problem>();
            // create XPath and xml data
            var xPath = _xmlDeviceDataManager.GetDataRateDomainXPath();
            var data = _xmlDeviceDataManager.GenerateDataRateDomainRequestXml(dataRateDomain);
            // write xml
            var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, XmlViewType.System, xPath, data);
            AddToProblemList(problems, writeProblems, ProblemContextType.AdditionalFeature, null, null);
            return problems;
        }

        /// <summary>
        /// Writes the auto-calibration (drift compensation) mode that is already stored on the
        /// channel, so callers set AutoCalibrationMode on the channel before calling this.
        /// </summary>
        internal List<Problem> WriteAutoCalibrationMode(Channel channel)
        {
            if (channel == null) throw new ArgumentNullException("channel");

            var problems = new List<Problem>();
            // checks
            var iConnector = _device.FindConnector(channel) as IQuantumXConnector;
            if (iConnector != null)
            {
                var analogInChannel = channel as AnalogInChannel;
                if (analogInChannel != null)
                {
                    // The XPath depends on the connector and on the channel's sensor.
                    var xPath = _xmlSensorDataManager.GetDriftCompensationXPath(iConnector, analogInChannel.Sensor);
                    var data = _xmlSensorDataManager.GenerateDriftCompensationXml(analogInChannel.AutoCalibrationMode);
                    // write xml
                    var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, XmlViewType.Connector, xPath, data);
                    // create null instead of channel and signal to avoid creating some - not existing channels and signals
                    AddToProblemList(problems, writeProblems, ProblemContextType.ChannelAssignment, iConnector, null);
                }
                else
                {
                    // Channels other than AnalogInChannel cannot carry this setting, so nothing is
                    // written.
                    problems.Add(new TypeNotSupportedError(_device, SettingType.Channel, "AnalogInChannel")
                    {
                        OriginalMessage = "Channel is not of type AnalogInChannel. The auto-calibration mode cannot be assigned."
                    });
                }
            }
            else
            {
                problems.Add(new TypeNotSupportedError(_device, SettingType.Device, "IQuantumXConnector")
                {
                    OriginalMessage = "Connector is not of type IQuantumXConnector. The auto-calibration mode cannot be assigned."
                });
            }
            return problems;
        }

        /// <summary>
        /// Takes no arguments: the device data manager builds the time source XML and may add
        /// problems to the list before the System-view write.
        /// </summary>
        internal List<Problem> WriteTimeSource()
        {
            var problems = new List<Problem>();
            // create XPath and xml data
            var xPath = _xmlDeviceDataManager.GetTimeSourceXPath();
            var data = _xmlDeviceDataManager.GenerateTimeSourceXml(problems);
            // write xml
            var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, XmlViewType.System, xPath, data);
            AddToProblemList(problems, writeProblems, ProblemContextType.AdditionalFeature, null, null);
            return problems;
        }

        /// <summary>
        /// Writes the fiber peak detection threshold. It accepts only a QuantumXFbgConnector and
        /// throws, rather than returning a problem, for any other FbgConnector.
        /// </summary>
        internal List<Problem> WriteFbgThreshold(FbgConnector fbgConnector, double detectionThreshold)
        {
            if (fbgConnector == null) throw new ArgumentNullException("fbgConnector");

            var quantumXFbgConnector = fbgConnector as QuantumXFbgConnector;
            if (quantumXFbgConnector == null) throw new InvalidOperationException("The provided connector is not a QuantumXFbgConnector.");

            var problems = new List<Problem>();
            var xPath = _xmlConnectorDataManager.GetAdditionalConnectorXPath(quantumXFbgConnector);
            var data = _xmlConnectorDataManager.GenerateFbgConnectorThresholdXml(quantumXFbgConnector, detectionThreshold, problems);
            var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, quantumXFbgConnector.XmlView, xPath, data);
            AddToProblemList(problems, writeProblems, ProblemContextType.ConnectorAssignment, quantumXFbgConnector, null);

            // The connector's DetectionThreshold in the model changes only when no error was
            // added.
            if (!problems.HasError())
            {
                fbgConnector.DetectionThreshold = detectionThreshold;
            }
            return problems;
        }

        /// <summary>
        /// Writes activation for all given fiber channels in one AdditionalConnector section, so
        /// the device gets a single write whatever the list length.
        /// </summary>
        internal List<Problem> WriteFbgChannelActivation(List<QuantumXFbgChannel> quantumXFbgChannels, bool activate)
        {
            if (quantumXFbgChannels == null) throw new ArgumentNullException("quantumXFbgChannels");

            var problems = new List<Problem>();

            // The per-channel XML is wrapped in literal AdditionalConnector tags to match the root
            // XPath used below.
            var data = "<AdditionalConnector>" + GenerateFbgChannelActivationXml(quantumXFbgChannels, activate, problems) + "</AdditionalConnector>";
            // The XPath is the root element name itself, so the whole AdditionalConnector section
            // is the write target.
            var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, XmlViewType.AdditionalConnector, "AdditionalConnector", data);
            AddToProblemList(problems, writeProblems, ProblemContextType.AdditionalFeature, null, null);

            if (problems.HasError())
            {
                // On any error, no channel's IsActivated is changed, so the model keeps its
                // previous state for the whole list.
                return problems;
            }
            // successfully done, so update all channels
            foreach (var channel in quantumXFbgChannels)
            {
                channel.IsActivated = activate;
            }
            return problems;
        }

        /// <summary>
        /// Writes a fiber channel's low and high wavelength bounds. It needs a QuantumXFbgConnector
        /// with a position above 0.
        /// </summary>
        internal List<Problem> WriteFbgChannelDetectionRange(FbgChannel fbgChannel, double wavelengthLow, double wavelengthHigh)
        {
            if (fbgChannel == null) throw new ArgumentNullException("fbgChannel");

            var problems = new List<Problem>();
            // checks
            var connector = _device.FindConnector(fbgChannel) as QuantumXFbgConnector;
            if (connector != null)
            {
                if (connector.Position > 0)
                {
                    // create XPath and xml data
                    var xPath = XmlChannelDataManager.GetFbgChannelXPath(fbgChannel as QuantumXFbgChannel, connector);
                    var data = _xmlChannelDataManager.GenerateFbgChannelDetectionRangeXml(fbgChannel as QuantumXFbgChannel, wavelengthLow, wavelengthHigh, problems);
                    // If the generator returns empty data, nothing is written and the model's
                    // detection range is left unchanged.
                    if (!string.IsNullOrEmpty(data))
                    {
                        // write xml
                        var writeProblems = FrameworkDllWrapper.WriteXmlSection(_device.Uuid, connector.XmlView, xPath, data);
                        // create null instead of channel and signal to avoid creating some - not existing channels and signals
                        AddToProblemList(problems, writeProblems, ProblemContextType.ChannelAssignment, connector, null);
                        if (!problems.HasError())
                        {
                            // Both bounds are copied into the model only after a write without
                            // errors.
                            fbgChannel.DetectionRange.WavelengthLow = wavelengthLow;
                            fbgChannel.DetectionRange.WavelengthHigh = wavelengthHigh;
                        }
                    }
                }
                else
                {
                    problems.Add(new ValueNotSetError(_device, connector, SettingType.Device, "Position", "> 0")
                    {
                        OriginalMessage = "Connector position is missing. The detection ranges of the channel could not be assigned."
                    });
                }
            }
            else
            {
                problems.Add(new TypeNotSupportedError(_device, connector, SettingType.Device, "IQuantumXConnector")
                {
                    OriginalMessage = "Connector is not of type QuantumXFbgConnector. The detection ranges of the channel could not be assigned."
                });
            }
            return problems;
        }
        #endregion

        #region...read

        /// <summary>
        /// Refreshes the map from signal unique ID to buffer index, reads one snapshot of all
        /// values into _snapshotValuesBuffer, then gives each matching signal its value with one
        /// shared timestamp. Signals missing from the map are skipped and keep their previous
        /// value.
        /// </summary>
        internal void ReadSingleMeasurementValues(List<Signal> measurementSignals)
        {
            // fetch Signal PositionList
            _snapshotSignalList = ReadSnapshotSignalList();
            // If the device lists no snapshot signals, no values are read and no warning is
            // logged.
            if (_snapshotSignalList.Count > 0)
            {
                int readCount;
                // The buffer is passed by reference so the wrapper can fill or replace the shared
                // array, and readCount tells how many values arrived.
                FrameworkDllWrapper.ReadSingleMeasurementValueForSignals(_device.Uuid, ref _snapshotValuesBuffer, out readCount);

                if (readCount > 0)
                {
                    // The timestamp is the seconds since the device's NtpStartDate in UTC; for
                    // example, a start date 12.5 seconds earlier gives 12.5.
                    var timestamp = DateTime.Now.ToUniversalTime().Subtract(_device.NtpStartDate).TotalSeconds;

                    if (Logger.IsTraceEnabled)
                    {
                        Logger.TraceFormat(this._logContextMeasurementsSingle, "[{0:0.000}] {1} values read.", timestamp, readCount);
                    }

                    foreach (var signal in measurementSignals)
                    {
                        var uuid = signal.GetUniqueID();
                        if (_snapshotSignalList.ContainsKey(uuid))
                        {
                            var index = _snapshotSignalList[uuid];
                            var value = _snapshotValuesBuffer[index];

                            // Values at or above this threshold are marked Overflow and stored as
                            // Device.Overflow; for example 2.0E+15 becomes Overflow, while 1.5E+15
                            // is kept as Ok.
                            MeasurementValueState state = (value >= 1.999999973982208E+15) ? MeasurementValueState.Overflow : MeasurementValueState.Ok;
                            signal.SetSingleMeasurementValue(timestamp, (state == MeasurementValueState.Ok) ? value : Device.Overflow, state);
                        }
                    }
                }
                else
                {
                    // A read count of 0 or less leaves every signal unchanged; the lambda formats
                    // the message only if warnings are logged.
                    Logger.Warn(this._logContextMeasurementsSingle, () => string.Format("No measurement values read. Signal count: {0}.", measurementSignals.Count));
                }
            }
        }

        /// <summary>
        /// Reads one electrical (unscaled) value for a signal. The direct casts throw if the
        /// connector or signal is not a QuantumX type.
        /// </summary>
        internal double ReadSingleElectricalValue(Signal signal)
        {
            double value = 0;
            var connector = (IQuantumXConnector)_device.FindConnector(signal);
            // The wrapper is given the connector's XML address position and the signal's position,
            // and fills value by reference from its initial 0.
            FrameworkDllWrapper.ReadSingleElectricalValueForSignal(_device.Uuid, connector.XmlAddressPosition, ((IQuantumXSignal)signal).Position, ref value);
            return value;
        }

        /// <summary>
        /// Parses the device status XML and passes every Status element, at any depth, to the
        /// parser, which adds it to the dictionary by status type.
        /// </summary>
        internal void ReadDeviceStatusList(Dictionary<StatusType, List<DeviceStatus>> deviceStatuses)
        {
            // XDocument.Parse throws if the returned status text is not well-formed XML.
            var xmlStatusDoc = XDocument.Parse(FrameworkDllWrapper.ReadDeviceStatusXml(_device.Uuid));
            foreach (var xElement in xmlStatusDoc.Descendants("Status"))
            {
                ParseStatusElementAndAddToList(xElement, deviceStatuses);
            }
        }

        #endregion
    }
}
