namespace Seldavik.Api.QuantumX.Core.Xml
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;

    using Seldavik.Api.Common.Entities;
    using Seldavik.Api.Common.Entities.Channels;
    using Seldavik.Api.Common.Entities.Problems;
    using Seldavik.Api.Common.Enums;
    using Seldavik.Api.Logging;
    using Seldavik.Api.Logging.Logger;
    using Seldavik.Api.QuantumX.Channels;
    using Seldavik.Api.QuantumX.Connectors;
    using Seldavik.Api.QuantumX.Core.Xml.Converter;
    using Seldavik.Api.QuantumX.Enums;
    using Seldavik.Api.QuantumX.Utils;
    using Seldavik.Api.SensorDB;
    using Seldavik.Api.SensorDB.Entities;
    using Seldavik.Api.SensorDB.Entities.Scalings;
    using Seldavik.Api.SensorDB.Entities.Sensors;
    using Seldavik.Api.SensorDB.Enums;
    using Seldavik.Api.Utils;

    using CarrierFrequencyType = Seldavik.Api.SensorDB.Enums.CarrierFrequencyType;

    /// <summary>
    /// Provides methods to read and write <see cref="XmlSensorDataManager"/> xml data.
    /// </summary>
    internal partial class XmlSensorDataManager : XmlDataManager
    {
        /// <summary>
        /// Logger of this class.
        /// </summary>
        private static readonly ILogger _Logger = LogManager.CreateLogger("Seldavik.Api.QuantumX.Core.XmlSensorDataManager");

        /// <summary>
        /// Manager to read and write scaling xml data.
        /// </summary>
        private readonly XmlScalingDataManager _xmlScalingDataManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlSensorDataManager"/> class.
        /// </summary>
        /// <param name="device">
        /// The device.
        /// </param>
        internal XmlSensorDataManager(QuantumXDevice device)
            : base(device)
        {
            this._xmlScalingDataManager = new XmlScalingDataManager(this._device);
        }

        /// <summary>
        /// Reads the sensor from the specified xml.
        /// </summary>
        /// <param name="sensorRootElement">
        /// Xml of sensor.
        /// </param>
        /// <returns>
        /// Sensor that is read from specified xml.
        /// </returns>
        internal Sensor ReadSensor(XElement sensorRootElement)
        {
            AutoCalibrationMode autoCalibrationMode;
            TedsUsageMode tedsUsageMode;
            return this.ReadSensor(sensorRootElement, out autoCalibrationMode, out tedsUsageMode);
        }

        /// <summary>
        /// Reads the sensor from the specified xml.
        /// </summary>
        /// <param name="sensorRootElement">
        /// Xml of sensor.
        /// </param> 
        /// <param name="detectionRange">
        /// Detection range of connected sensor.
        /// </param>
        /// <returns>
        /// Sensor that is read from specified xml.
        /// </returns>
        internal Sensor ReadSensor(XElement sensorRootElement, DetectionRange detectionRange)
        {
            AutoCalibrationMode autoCalibrationMode;
            TedsUsageMode tedsUsageMode;
            return this.ReadSensor(sensorRootElement, detectionRange, out autoCalibrationMode, out tedsUsageMode);
        }

        /// <summary>
        /// Reads the sensor from the specified xml.
        /// </summary>
        /// <param name="sensorRootElement">
        /// Xml of sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// Auto calibration mode to be read out.
        /// </param>
        /// <param name="tedsUsageMode">
        /// TEDS usage mode to be read out.
        /// </param>
        /// <returns>
        /// Sensor that is read from specified xml.
        /// </returns>
        internal Sensor ReadSensor(XElement sensorRootElement, out AutoCalibrationMode autoCalibrationMode, out TedsUsageMode tedsUsageMode)
        {
            return this.ReadSensor(sensorRootElement, null, out autoCalibrationMode, out tedsUsageMode);
        }

        /// <summary>
        /// Reads the sensor from the specified xml.
        /// </summary>
        /// <param name="sensorRootElement">
        /// Xml of sensor, or of the CAN channel that holds the CanSensor element.
        /// </param>
        /// <param name="detectionRange">
        /// Detection range of connected sensor (FBG only).
        /// </param>
        /// <param name="autoCalibrationMode">
        /// Auto calibration mode to be read out.
        /// </param>
        /// <param name="tedsUsageMode">
        /// TEDS usage mode to be read out.
        /// </param>
        /// <returns>
        /// Sensor that is read from specified xml.
        /// </returns>
        internal Sensor ReadSensor(XElement sensorRootElement, DetectionRange detectionRange, out AutoCalibrationMode autoCalibrationMode, out TedsUsageMode tedsUsageMode)
        {
            autoCalibrationMode = AutoCalibrationMode.Unknown;
            tedsUsageMode = TedsUsageMode.Undefined;

            // CAN sensors stand without the Sensortype choice; their scaling is part of the
            // CanSensor element (see GenerateCanSensorXml).
            XElement canSensorElement = sensorRootElement.Element("CanSensor");
            if (canSensorElement != null)
            {
                CanBusSensor canSensor = this.ReadCanSensor(canSensorElement);
                canSensor.Scaling = this._xmlScalingDataManager.ReadScaling(canSensorElement, canSensor, detectionRange);
                return canSensor;
            }

            XElement sensorElement = sensorRootElement.GetElementByChoice("Sensortype", "choice");
            Sensor sensor;

            // The tag names are the ones of GetSensorTypeTagName.
            switch (sensorElement.GetName())
            {
                case "IndBridge":
                    sensor = this.ReadBridgeSensor(sensorElement, true);
                    break;
                case "Bridge":
                    sensor = this.ReadBridgeSensor(sensorElement, false);
                    break;
                case "IndCounter":
                    sensor = this.ReadCounterSensor(sensorElement, true);
                    break;
                case "Counter":
                    sensor = this.ReadCounterSensor(sensorElement, false);
                    break;
                case "Current":
                    sensor = this.ReadCurrentSensor(sensorElement);
                    break;
                case "IndFrequency":
                    sensor = this.ReadFrequencySensor(sensorElement, true);
                    break;
                case "Frequency":
                    sensor = this.ReadFrequencySensor(sensorElement, false);
                    break;
                case "IEPE":
                    sensor = this.ReadIepeSensor(sensorElement);
                    break;
                case "LVDT":
                    sensor = this.ReadLvdtSensor(sensorElement);
                    break;
                case "Potentiometer":
                    sensor = this.ReadPotentiometerSensor(sensorElement);
                    break;
                case "Pt":
                    sensor = this.ReadPtSensor(sensorElement);
                    break;
                case "Pwm":
                    sensor = this.ReadPwmSensor(sensorElement, PwmType.General);
                    break;
                case "PulseWidth":
                    sensor = this.ReadPwmSensor(sensorElement, PwmType.PulseWidth);
                    break;
                case "Period":
                    sensor = this.ReadPwmSensor(sensorElement, PwmType.Period);
                    break;
                case "Resistor":
                    sensor = this.ReadResistanceSensor(sensorElement);
                    break;
                case "SSI":
                    sensor = this.ReadSsiSensor(sensorElement);
                    break;
                case "Thermocouple":
                    sensor = this.ReadThermoCoupleSensor(sensorElement);
                    break;
                case "Voltage":
                    sensor = this.ReadVoltageSensor(sensorElement);
                    break;
                case "FBGGeneric":
                    sensor = this.ReadFbgGenericSensor(sensorElement);
                    break;
                case "FBGStraingage":
                    sensor = this.ReadFbgStraingageSensor(sensorElement);
                    break;
                case "FBGTemperatureSensor":
                    sensor = this.ReadFbgThermocoupleSensor(sensorElement);
                    break;
                case "FBGWavelength":
                    sensor = this.ReadFbgWavelengthSensor(sensorElement);
                    break;
                case "FBGAccelerometer":
                    sensor = this.ReadFbgAccelerometerSensor(sensorElement);
                    break;
                default:
                    sensor = new NotSupportedSensor();
                    break;
            }

            // The FBG ranges are computed from the reference wavelength, so it is read before the
            // scaling.
            var fbgSensor = sensor as FbgSensor;
            if (fbgSensor != null && sensorRootElement.HasElement("RefWavelength"))
            {
                fbgSensor.ReferenceWavelength = sensorRootElement.GetElementValue<double>("RefWavelength");
            }

            sensor.Scaling = this._xmlScalingDataManager.ReadScaling(sensorRootElement, sensor, detectionRange);
            this.FillSensorIdentification(sensorRootElement, sensor);
            tedsUsageMode = ReadTedsUsageMode(sensorRootElement);
            autoCalibrationMode = this.ReadDriftCompensationPrivate(sensorElement);

            return sensor;
        }

        /// <summary>
        /// Generates sensor xml data.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="tedsUsageMode">
        /// The teds usage mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <returns>
        /// Sensor xml data.
        /// </returns>
        internal string GenerateSensorXml(
            Sensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            TedsUsageMode tedsUsageMode,
            List<Problem> problems)
        {
            if (sensor == null)
            {
                throw new ArgumentNullException("sensor");
            }

            if (sensor.Scaling == null)
            {
                throw new ArgumentNullException("scaling");
            }

            // A sensor of type None stops here with a warning and an empty string. In that case
            // the concrete generators and scaling generation never run.
            if (sensor.SensorType == SensorType.None)
            {
                problems.Add(
                    new ValueNotAssignedWarning(this._device, sensor, SettingType.Sensor)
                    {
                        OriginalMessage = "Not supported sensor types cannot be assigned!"
                    });
                return string.Empty;
            }

            string activeSupplyVoltageXml;
            // This call has to come first. The concrete generators can adapt values on the sensor,
            // such as the carrier frequency and the excitation voltage, and they set
            // activeSupplyVoltageXml, which is appended further down.
            string sensorXml = this.GenerateConcreteSensorXml(sensor, autoCalibrationMode, problems, out activeSupplyVoltageXml);
            var sb = new StringBuilder();

            // CAN sensors are written without the surrounding Sensor element, the Sensortype
            // choice, the supply, the TEDS options and the identification. GenerateCanSensorXml
            // embeds its own scaling instead.
            if (!(sensor is CanBusSensor))
            {
                // Open sensor tab
                sb.Append(TagConverter.ToStartTag("Sensor"));

                // Sensor data
                sb.Append(sensorXml);

                // FBG only
                var fbgSensor = sensor as FbgSensor;
                if (fbgSensor != null)
                {
                    // The reference wavelength is written directly after the sensor type data and
                    // before the scaling. The order of these elements is part of the file layout.
                    sb.Append(TagConverter.ToElement("RefWavelength", fbgSensor.ReferenceWavelength));
                }

                // Scaling data
                sb.Append(this._xmlScalingDataManager.GenerateScalingXml(sensor, problems));
                // Thermocouple and Pt sensors use the thermo-specific common scaling block instead
                // of the one derived from the sensor's own scaling.
                if (sensor is ThermoCoupleSensor || sensor is PtSensor)
                {
                    sb.Append(this._xmlScalingDataManager.GenerateCommonThermoRelatedScalingDataXml());
                }
                else
                {
                    sb.Append(this._xmlScalingDataManager.GenerateCommonScalingDataXml(sensor.Scaling));
                }

                // Sensor data
                if (!(sensor is FbgSensor))
                {
                    sb.Append(activeSupplyVoltageXml);
                    sb.Append(this.GenerateTedsOptionsXml(tedsUsageMode));
                }

                // Identification
                sb.Append(this.GenerateSensorIdentificationXml(sensor));

                // Close sensor tab
                sb.Append(TagConverter.ToEndTag("Sensor"));
            }
            else
            {
                // Sensor data
                sb.Append(sensorXml);
            }

            return sb.ToString();
        }

        /// <summary>
        /// The adapt min engineering range for asymetrical sensors.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        private void AdaptMinEngineeringRangeForAsymetricalSensors(Sensor sensor, List<Problem> problems = null)
        {
            // Frequency, resistance and PWM scalings are asymmetrical: the lowest input is 0, not
            // minus the maximum. The minimum engineering value is therefore the scaling evaluated
            // at an electrical 0. For example, if the scaling maps 0 to 10 and 1000 to 110, the
            // minimum becomes 10.
            if (sensor.SensorType == SensorType.Frequency ||
                        sensor.SensorType == SensorType.Resistance ||
                        sensor.SensorType == SensorType.Pwm)
            {
                var newEngMin = ((IScalingCalculation)sensor.Scaling).CalculateEngineeringValue(decimal.Zero);
                // For a rising scaling, the minimum is only raised, never lowered. For a falling
                // scaling (max not above min), it is only lowered. Either way it is clamped toward
                // the value at an electrical 0.
                if (sensor.Scaling.MaxEngineeringRange > sensor.Scaling.MinEngineeringRange)
                {
                    if (newEngMin > sensor.Scaling.MinEngineeringRange)
                    {
                        // With no problem list, the adaptation is still applied but nothing is
                        // reported.
                        if (problems != null)
                        {
                            problems.Add(new ValueAdaptedWarning(this._device, sensor, SettingType.Scaling, "MinEngineeringRange", sensor.Scaling.MinEngineeringRange.ToString(), newEngMin.ToString()));
                        }

                        sensor.Scaling.MinEngineeringRange = newEngMin;
                    }
                }
                else 
                {
                    if (newEngMin < sensor.Scaling.MinEngineeringRange)
                    {
                        if (problems != null)
                        {
                            problems.Add(new ValueAdaptedWarning(this._device, sensor, SettingType.Scaling, "MinEngineeringRange", sensor.Scaling.MinEngineeringRange.ToString(), newEngMin.ToString()));
                        }

                        sensor.Scaling.MinEngineeringRange = newEngMin;
                    }
                }

                // The hardware minimum is always set exactly to the value at an electrical 0,
                // whichever direction it has to move.
                if (newEngMin != sensor.Scaling.MinHardwareEngineeringRange)
                {
                    if (problems != null)
                    {
                        problems.Add(new ValueAdaptedWarning(this._device, sensor, SettingType.Scaling, "MinHardwareEngineeringRange", sensor.Scaling.MinHardwareEngineeringRange.ToString(), newEngMin.ToString()));
                    }

                    sensor.Scaling.MinHardwareEngineeringRange = newEngMin;
                }
            }
        }

        /// <summary>
        /// The adapt engineering ranges for asymmetrical sensors.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        private void AdaptEngineeringRangesForAsymmetricalSensors(Sensor sensor, List<Problem> problems = null)
        {
            // Frequency is not handled in this switch, although
            // AdaptMinEngineeringRangeForAsymetricalSensors would accept it.
            switch (sensor.SensorType)
            {
                case SensorType.Resistance:
                case SensorType.Pwm:
                    this.AdaptMinEngineeringRangeForAsymetricalSensors(sensor, problems);
                    break;

                case SensorType.ThermoCouple:
                    var thermoCoupleSensor = sensor as ThermoCoupleSensor;
                    // A sensor that reports ThermoCouple but is another class is left unchanged.
                    if (thermoCoupleSensor == null)
                    {
                        break;
                    }

                    // The thermocouple and Pt ranges are replaced with fixed limits taken from the
                    // sensor itself, whatever the user set, and the hardware range is set to
                    // match.
                    thermoCoupleSensor.Scaling.MinEngineeringRange = thermoCoupleSensor.GetMinEngineering();
                    thermoCoupleSensor.Scaling.MaxEngineeringRange = thermoCoupleSensor.GetMaxEngineering();

                    thermoCoupleSensor.Scaling.MinHardwareEngineeringRange =
                        thermoCoupleSensor.Scaling.MinEngineeringRange;
                    thermoCoupleSensor.Scaling.MaxHardwareEngineeringRange =
                        thermoCoupleSensor.Scaling.MaxEngineeringRange;
                    break;

                case SensorType.Pt:
                    var ptSensor = sensor as PtSensor;
                    if (ptSensor == null)
                    {
                        break;
                    }

                    ptSensor.Scaling.MinEngineeringRange = ptSensor.GetMinEngineeringOfPt();
                    ptSensor.Scaling.MaxEngineeringRange = ptSensor.GetMaxEngineeringOfPt();

                    ptSensor.Scaling.MinHardwareEngineeringRange = ptSensor.Scaling.MinEngineeringRange;
                    ptSensor.Scaling.MaxHardwareEngineeringRange = ptSensor.Scaling.MaxEngineeringRange;
                    break;
            }
        }

        /// <summary>
        /// The get sensor xpath by connector.
        /// </summary>
        /// <param name="connector">
        /// The connector.
        /// </param>
        /// <returns>
        /// The sensor xpath.
        /// </returns>
        internal string GetSensorXPath(IQuantumXConnector connector)
        {
            // The path always points under /Amplifier with the connector position appended
            // directly to the name, for example /Amplifier/Connector3/Mode/AnalogInChannel/Sensor
            // for position 3.
            return string.Format("/{0}/{1}{2}/{3}/{4}/{5}", "Amplifier", "Connector", connector.Position, "Mode", "AnalogInChannel", "Sensor");
        }

        internal string GetCanBusSensorXPath(QuantumXCanInChannel channel)
        {
            var connector = this._device.FindConnector(channel) as IQuantumXConnector;
            // If the channel's connector is not found, or is not a QuantumX connector, an empty
            // path is returned instead of an exception.
            if (connector == null)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder(); 
            // Connectors in the Connector view live under /Amplifier and are addressed by name
            // suffix. The others live under AdditionalConnector and are selected by an address
            // attribute.
            if(connector.XmlView == XmlViewType.Connector)
            {
                sb.AppendFormat("/{0}/{1}{2}/{3}", "Amplifier", "Connector", connector.XmlAddressPosition, "Mode");
            }
            else
            {
                sb.AppendFormat("/{0}/{1}[@{2}=\"{3}\"]/{4}", "AdditionalConnector", "Connector", "address", connector.XmlAddressPosition, "Mode");
            }

            sb.AppendFormat("/{0}/{1}[@{2}=\"{3}\"]/{4}", "CanBus", "CanInChannel", "address", channel.XmlAddressPosition, "CanSensor");

            return sb.ToString();
        }

        /// <summary>
        /// The generate drift compensation xml.
        /// </summary>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="repetitionTime">
        /// The repetition time.
        /// </param>
        /// <returns>
        /// The drift compensation xml.
        /// </returns>
        internal string GenerateDriftCompensationXml(AutoCalibrationMode autoCalibrationMode, uint repetitionTime = 0)
        {
            return this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode, repetitionTime);
        }

        /// <summary>
        /// Returns xpath for drift compensation element.
        /// </summary>
        /// <param name="connector">Parent connector.</param>
        /// <param name="sensor">Correspondent sensor.</param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        internal string GetDriftCompensationXPath(IQuantumXConnector connector, Sensor sensor)
        {
            // The sensor type tag is used twice, once as the choice attribute value and once as
            // the element name. This matches the layout written by GenerateConcreteSensorXml.
            return string.Format("{0}/{1}[@{2}=\"{3}\"]/{3}/{4}",
                this.GetSensorXPath(connector),
                "Sensortype",
                "choice",
                this.GetSensorTypeTagName(sensor),
                "DriftCompensation");
        }

        /// <summary>
        /// Reads the auto calibration mode from the specified sensor xml element.
        /// </summary>
        /// <param name="sensorElement">
        /// The specified sensor xml element.
        /// </param>
        /// <returns>
        /// The <see cref="AutoCalibrationMode"/> that was read out.
        /// </returns>
        internal AutoCalibrationMode ReadDriftCompensation(XElement sensorElement)
        {
            return this.ReadDriftCompensationPrivate(sensorElement);
        }

        internal string GetTedsUsageModeXPath(IQuantumXConnector connector)
        {
            return string.Concat(this.GetSensorXPath(connector), "/", "TedsOptions");
        }

        /// <summary>
        /// Generates the TEDS usage mode XML.
        /// </summary>
        /// <param name="channel">
        /// The channel.
        /// </param>
        /// <returns>
        /// The teds usage mode xml.
        /// </returns>
        internal string GenerateTedsUsageModeXml(Channel channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            // Only analog input channels carry TEDS options. Any other channel type is rejected
            // before XML is generated.
            var qxAnalogInChannel = channel as QuantumXAnalogInChannel;
            if (qxAnalogInChannel == null)
            {
                throw new ArgumentException("GenerateTedsUsageModeXml only allows QuantumXAnalogInChannel", "channel");
            }

            return this.GenerateTedsOptionsXml(channel.TedsUsageMode);
        }

        /// <summary>
        /// Fills the sensor identification.
        /// </summary>
        /// <param name="sensorRootElement">
        /// The sensor xml element.
        /// </param>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        private void FillSensorIdentification(XElement sensorRootElement, Sensor sensor)
        {
            var identification = sensorRootElement.Element("Identification");
            if (identification != null)
            {
                sensor.UniqueName = identification.GetElementValue("SensorId");
                sensor.Description = identification.GetElementValue("SensorName");
                sensor.ManufacturerName = identification.GetElementValue("ManuName");
                sensor.SerialNumber = identification.GetElementValue("SerialNumber");
                sensor.ModelName = identification.GetElementValue("TypeName");
                sensor.CalibrationDate = DateTimeConverter.ToDateTime(identification.GetElementValue("CalDate"));

                // CalPeriod is stored as a period relative to CalDate. The expiration date is
                // rebuilt from the two, and GenerateSensorIdentificationXml reverses this
                // calculation.
                var calPeriod = identification.GetElementValue<int>("CalPeriod");
                sensor.CalibrationExpirationDate = DateTimeConverter.CalculateCalibrationExpirationDate(sensor.CalibrationDate, calPeriod);

                // Trimming removes padding around the initials. A missing element stays null.
                sensor.CalibratedBy = identification.GetElementValue("CalInitials")?.Trim();
                sensor.StorageLocation = identification.GetElementValue("Location");
            }
        }

        /// <summary>
        /// The generate sensor identification xml.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <returns>
        /// The sensor identification xml.
        /// </returns>
        private string GenerateSensorIdentificationXml(Sensor sensor)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(TagConverter.ToStartTag("Identification"));

            // Sensor Id
            sb.Append(TagConverter.ToElement("SensorId", sensor.UniqueName));

            // Sensor name
            sb.Append(TagConverter.ToElement("SensorName", sensor.Description));

            // Manufacturer name
            sb.Append(TagConverter.ToElement("ManuName", sensor.ManufacturerName));

            // Serial number
            sb.Append(TagConverter.ToElement("SerialNumber", sensor.SerialNumber));

            // Type name
            sb.Append(TagConverter.ToElement("TypeName", sensor.ModelName));

            // Calibration date
            sb.Append(
                TagConverter.ToElement(
                    "CalDate",
                    DateTimeConverter.ToString(sensor.CalibrationDate)));

            // CalibrationExpirationDate
            int period = DateTimeConverter.CalculateCalibrationExpirationPeriod(
                                        sensor.CalibrationDate,
                                        sensor.CalibrationExpirationDate);
            sb.Append(
                TagConverter.ToElement(
                    "CalPeriod",
                    Convert.ToString(period)));

            // CalibratedBy
            sb.Append(TagConverter.ToElement("CalInitials", sensor.CalibratedBy));

            // StorageLocation
            sb.Append(TagConverter.ToElement("Location", sensor.StorageLocation));

            sb.Append(TagConverter.ToEndTag("Identification"));
            return sb.ToString();
        }

        /// <summary>
        /// The generate concrete sensor xml.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="activeSupplyVoltageXml">
        /// The active supply voltage xml.
        /// </param>
        /// <returns>
        /// The sensor concreate xml.
        /// </returns>
        private string GenerateConcreteSensorXml(Sensor sensor, 
            AutoCalibrationMode autoCalibrationMode, 
            List<Problem> problems,
            out string activeSupplyVoltageXml)
        {
            bool isTypeOfCan = sensor.SensorType == SensorType.Can;

            // Types without an active supply keep this default, Supply = 0. Only Counter, Current,
            // Frequency, PWM, SSI and Voltage replace it.
            activeSupplyVoltageXml = TagConverter.ToElement("Supply", 0);
            string sensorTypeTagName;
            string concreteSensorXml = string.Empty;

            switch (sensor.SensorType)
            {
                // Unsupported types still produce an empty Sensortype element, using the enum name
                // as the choice, and an error is added to problems.
                case SensorType.None:
                case SensorType.Digital:
                case SensorType.GpGps:
                case SensorType.GpGpsPosime:
                    problems.Add(new TypeNotSupportedError(this._device, SettingType.Sensor, sensor.SensorType.ToString()) { PropertyName = "SensorType", OriginalMessage = "Not supported sensor type" });
                    sensorTypeTagName = sensor.SensorType.ToString();
                    concreteSensorXml = string.Empty;
                    break;

                case SensorType.Bridge:
                    concreteSensorXml = this.GenerateBridgeSensorXml(sensor as BridgeSensor, autoCalibrationMode, problems, out sensorTypeTagName);
                    break;

                case SensorType.Can:
                    concreteSensorXml = this.GenerateCanSensorXml(sensor as CanBusSensor, problems, out sensorTypeTagName);
                    break;

                case SensorType.Counter:
                    concreteSensorXml = this.GenerateCounterSensorXml(sensor as CounterSensor, autoCalibrationMode, problems, out sensorTypeTagName, out activeSupplyVoltageXml);
                    break;

                case SensorType.Current:
                    concreteSensorXml = this.GenerateCurrentSensorXml(sensor as CurrentSensor, autoCalibrationMode, problems, out sensorTypeTagName, out activeSupplyVoltageXml);
                    break;

                case SensorType.Frequency:
                    concreteSensorXml = this.GenerateFrequencySensorXml(sensor as FrequencySensor, autoCalibrationMode, problems, out sensorTypeTagName, out activeSupplyVoltageXml);
                    break;

                case SensorType.Iepe:
                    concreteSensorXml = this.GenerateIepeSensorXml(sensor as IepeSensor, autoCalibrationMode, problems, out sensorTypeTagName);
                    break;

                case SensorType.Lvdt:
                    concreteSensorXml = this.GenerateLvdtSensorXml(sensor as LvdtSensor, autoCalibrationMode, problems, out sensorTypeTagName);
                    break;

                case SensorType.Potentiometer:
                    concreteSensorXml = this.GeneratePotentiometerSensorXml(sensor as PotentiometerSensor, autoCalibrationMode, problems, out sensorTypeTagName);
                    break;

                case SensorType.Pt:
                    concreteSensorXml = this.GeneratePtSensorXml(sensor as PtSensor, autoCalibrationMode, problems, out sensorTypeTagName);
                    break;

                case SensorType.Pwm:
                    concreteSensorXml = this.GeneratePwmSensorXml(sensor as PwmSensor, autoCalibrationMode, problems, out sensorTypeTagName, out activeSupplyVoltageXml);
                    break;

                case SensorType.Resistance:
                    concreteSensorXml = this.GenerateResistanceSensorXml(sensor as ResistanceSensor, autoCalibrationMode, problems, out sensorTypeTagName);
                    break;

                case SensorType.Ssi:
                    concreteSensorXml = this.GenerateSsiSensorXml(sensor as SsiSensor, autoCalibrationMode, problems, out sensorTypeTagName, out activeSupplyVoltageXml);
                    break;

                case SensorType.ThermoCouple:
                    concreteSensorXml = this.GenerateThermoCoupleSensorXml(sensor as ThermoCoupleSensor, autoCalibrationMode, problems, out sensorTypeTagName);
                    break;

                case SensorType.Voltage:
                    concreteSensorXml = this.GenerateVoltageSensorXml(sensor as VoltageSensor, autoCalibrationMode, problems, out sensorTypeTagName, out activeSupplyVoltageXml);
                    break;

                // FBG
                case SensorType.FbgGeneric:
                    concreteSensorXml = this.GenerateFbgGenericSensorXml(sensor as FbgGenericSensor, problems, out sensorTypeTagName);
                    break;

                case SensorType.FbgStraingage:
                    concreteSensorXml = this.GenerateFbgStraingageSensorXml(sensor as FbgStrainGageSensor, problems, out sensorTypeTagName);
                    break;

                case SensorType.FbgTemperatureSensor:
                    concreteSensorXml = this.GenerateFbgThermocoupleSensorXml(sensor as FbgTemperatureSensor, problems, out sensorTypeTagName);
                    break;

                case SensorType.FbgWavelength:
                    concreteSensorXml = this.GenerateFbgWavelengthSensorXml(sensor as FbgWavelengthSensor, problems, out sensorTypeTagName);
                    break;

                case SensorType.FbgAccelerometer:
                    concreteSensorXml = this.GenerateFbgAccelerometerSensorXml(sensor as FbgAccelerometerSensor, problems, out sensorTypeTagName);
                    break;

                default:
                    problems.Add(new TypeNotSupportedError(this._device, SettingType.Sensor, sensor.SensorType.ToString()) { PropertyName = "SensorType", OriginalMessage = "Unknown sensor type" });
                    sensorTypeTagName = sensor.SensorType.ToString();
                    concreteSensorXml = string.Empty;
                    break;
            }

            StringBuilder sensorXmlBuilder = new StringBuilder();
            // CAN sensor XML goes into the CAN channel path, which has no Sensortype choice
            // wrapper. The other types are wrapped so the choice attribute names the sensor type
            // tag.
            if (!isTypeOfCan)
            {
                sensorXmlBuilder.Append(TagConverter.ToStartTag("Sensortype", "choice", sensorTypeTagName));
            }

            sensorXmlBuilder.Append(concreteSensorXml);
            if (!isTypeOfCan)
            {
                sensorXmlBuilder.Append(TagConverter.ToEndTag("Sensortype"));
            }

            return sensorXmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="BridgeSensor"/> from the sensorElement using the isInductive flag to read proper.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <param name="isInductive">
        /// The is Inductive.
        /// </param>
        /// <returns>
        /// The <see cref="BridgeSensor"/>.
        /// </returns>
        private BridgeSensor ReadBridgeSensor(XElement sensorElement, bool isInductive)
        {
            var bridgeSensor = (BridgeSensor)SensorFactory.CreateSensor(SensorType.Bridge);
            bridgeSensor.IsInductive = isInductive;
            bridgeSensor.PreferredExcitationVoltage = sensorElement.GetElementValue<decimal>("ExciteAmpl");
            CarrierFrequencyType carrierFrequencyType;
            decimal carrierFrequencyValue;
            this.ReadCarrierFrequency(sensorElement, "ExciteFreq", out carrierFrequencyType, out carrierFrequencyValue);
            bridgeSensor.CarrierFrequencyType = carrierFrequencyType;
            bridgeSensor.CarrierFrequencyValue = carrierFrequencyValue;

            var bridgeTypeInt = sensorElement.GetElementValue<int>("BridgeType");
            // The device's bridge type number is mapped to the API bridge type through the enum's
            // additional value. GenerateBridgeSensorXml maps it back the same way.
            bridgeSensor.BridgeType = (BridgeType)EnumConverter<QuantumXBridgeType>.ToAdditionalValueFromValue(bridgeTypeInt);
            var wiringInt = sensorElement.GetElementValue<int>("Wiring");
            bridgeSensor.Wiring = EnumConverter<BridgeSensorWiring>.ToEnumFromValue(wiringInt, default(BridgeSensorWiring));

            // Inductive bridges have no Impedance element. Their impedance is left at the factory
            // default, and it is also never written.
            if (!isInductive)
            {
                bridgeSensor.Impedance = sensorElement.GetElementValue<decimal>("Impedance");
            }

            // The device stores only one excitation voltage, so the preferred, minimum and maximum
            // values are all set to it.
            bridgeSensor.MaxExcitationVoltage = bridgeSensor.PreferredExcitationVoltage;
            bridgeSensor.MinExcitationVoltage = bridgeSensor.PreferredExcitationVoltage;

            return bridgeSensor;
        }

        /// <summary>
        /// Generates the Bridge/Inductive Bridge Sensor XML Tag.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The Bridge sensor XML.
        /// </returns>
        private string GenerateBridgeSensorXml(BridgeSensor sensor, 
            AutoCalibrationMode autoCalibrationMode, 
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);

            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(this._xmlScalingDataManager.GenerateMaxElectricalXml(sensor, problems));
            xmlBuilder.Append(TagConverter.ToElement("ExciteAmpl", sensor.PreferredExcitationVoltage));
            xmlBuilder.Append(this.GenerateCarrierFrequencyXml(sensor, problems));
            int bridgeTypeInt = (int)sensor.BridgeType.GetValue();
            // A bridge type with no device equivalent leaves out BridgeType completely and records
            // an error. The rest of the element is still written.
            if (EnumConverter<QuantumXBridgeType>.HasAdditionalValue(bridgeTypeInt))
            {
                int quantumXBridgeTypeValue = (int)EnumConverter<QuantumXBridgeType>.ToValueFromAdditionalValue(bridgeTypeInt);
                xmlBuilder.Append(TagConverter.ToElement("BridgeType", quantumXBridgeTypeValue));
            }
            else
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "BridgeType", bridgeTypeInt.ToString()));
            }

            xmlBuilder.Append(TagConverter.ToElement("Wiring", (int)sensor.Wiring));

            if (!sensor.IsInductive)
            {
                xmlBuilder.Append(TagConverter.ToElement("Impedance", sensor.Impedance));
            }

            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));

            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Generates the Carrier Frequency XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The Bridge Sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <returns>
        /// The Carrier Frequency XML.
        /// </returns>
        private string GenerateCarrierFrequencyXml(BridgeSensor sensor,
            List<Problem> problems)
        {
            int carrierFrequency;
            // For the 10 kHz type, the specific frequency value is what gets encoded, not the
            // type. Every other type is encoded by the type alone, and CarrierFrequencyValue is
            // ignored.
            if (sensor.CarrierFrequencyType == CarrierFrequencyType.KHz10)
            {
                decimal carrierFrequencyValueInt = sensor.CarrierFrequencyValue;
                if (EnumConverter<QuantumXCarrierFrequencyValue>.HasAdditionalValue(carrierFrequencyValueInt))
                {
                    carrierFrequency =
                        (int)
                        EnumConverter<QuantumXCarrierFrequencyValue>.ToValueFromAdditionalValue(carrierFrequencyValueInt);
                }
                else
                {
                    // An unmappable value still writes ExciteFrequency as 0. The sensor is also
                    // switched to DC with a zero value, so the object stays consistent with what
                    // was reported in the warning.
                    carrierFrequency = 0;
                    problems.Add(new ValueAdaptedWarning(
                        this._device,
                        sensor,
                        SettingType.Sensor,
                        "CarrierFrequencyValue",
                        carrierFrequencyValueInt.ToString(),
                        (Seldavik.Api.SensorDB.Enums.CarrierFrequencyType.Dc).ToString()));

                    // The sensor passed in is changed here, so the caller's object no longer holds
                    // what it held before GenerateSensorXml ran.
                    sensor.CarrierFrequencyType = Seldavik.Api.SensorDB.Enums.CarrierFrequencyType.Dc;
                    sensor.CarrierFrequencyValue = decimal.Zero;
                }
            }
            else
            {
                int carrierFrequencyTypeInt = (int)sensor.CarrierFrequencyType.GetValue();
                if (EnumConverter<QuantumXCarrierFrequencyType>.HasAdditionalValue(carrierFrequencyTypeInt))
                {
                    var xmlValue = EnumConverter<QuantumXCarrierFrequencyType>.ToValueFromAdditionalValue(carrierFrequencyTypeInt);
                    carrierFrequency = (int)xmlValue;
                }
                else
                {
                    // Same fallback as the 10 kHz branch: write 0, warn that the value was adapted
                    // to DC, and reset the sensor to DC with a zero value.
                    carrierFrequency = 0;
                    problems.Add(new ValueAdaptedWarning(
                        this._device,
                        sensor,
                        SettingType.Sensor,
                        "CarrierFrequencyType",
                        carrierFrequencyTypeInt.ToString(),
                        (Seldavik.Api.SensorDB.Enums.CarrierFrequencyType.Dc).ToString()));

                    sensor.CarrierFrequencyType = Seldavik.Api.SensorDB.Enums.CarrierFrequencyType.Dc;
                    sensor.CarrierFrequencyValue = decimal.Zero;
                }
            }

            return TagConverter.ToElement("ExciteFreq", carrierFrequency);
        }

        /// <summary>
        /// Reads a <see cref="CanBusSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="CanBusSensor"/>.
        /// </returns>
        private CanBusSensor ReadCanSensor(XElement sensorElement)
        {
            var canSensor = (CanBusSensor)SensorFactory.CreateSensor(SensorType.Can);
            canSensor.MessageID = sensorElement.GetElementValue<int>("Identifier");
            canSensor.IsExtendedFrameFormat = sensorElement.GetElementValue<bool>("ExtendedFrame");

            var bitSequenceInt = sensorElement.GetElementValue<int>("BitSequence");
            canSensor.BitSequence = this.GetApiBitSequenceEnumValue(bitSequenceInt);

            var rawValueFormatInt = sensorElement.GetElementValue<int>("RawValueFormat");
            canSensor.RawValueFormat = EnumConverter<RawValueFormat>.ToEnumFromValue(rawValueFormatInt);

            var signalTypeInt = sensorElement.GetElementValue<int>("SignalType");
            canSensor.SignalType = EnumConverter<CanSignalType>.ToEnumFromValue(signalTypeInt);

            canSensor.StartBit = sensorElement.GetElementValue<int>("StartBit");
            canSensor.SignalLength = sensorElement.GetElementValue<int>("SignalLength");

            try
            {
              // An unconvertible ModeValueFormat is logged and replaced with the enum default
              // instead of failing the whole CAN sensor read.
              canSensor.ModeSignalRawValueFormat = EnumConverter<RawValueFormat>.ToEnumFromValue(sensorElement.GetElementValue<int>("ModeValueFormat"));
            }
            catch(Exception exception)
            {
              _Logger.ErrorFormat(exception,
                "Device ({0}, {1}): Could not convert {2} for <ModeValueFormat> to valid ModeSignalRawValueFormat settings for CAN sensor. Value has been set to 'UnsignedInt32' instead!",
                this._device.Name,
                this._device.Uuid,
                sensorElement.GetElementValue<int>("ModeValueFormat"));
              canSensor.ModeSignalRawValueFormat = default(RawValueFormat);
            }

            var modeBitSequenceInt = sensorElement.GetElementValue<int>("ModeBitSequence");
            canSensor.ModeSignalBitSequence = this.GetApiBitSequenceEnumValue(modeBitSequenceInt);

            canSensor.ModeSignalModeValue = sensorElement.GetElementValue<int>("ModeValue");
            canSensor.ModeSignalStartBit = sensorElement.GetElementValue<int>("ModeStartbit");
            canSensor.ModeSignalBitCount = sensorElement.GetElementValue<int>("ModeLength");
            // CAN sensors have no supply on this device, so the value is fixed at 0.
            canSensor.ActiveSupplyVoltage = 0.0M;

            return canSensor;
        }

        /// <summary>
        /// The generate can sensor xml.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The sensor type tag name.
        /// </param>
        /// <returns>
        /// The generate can sensor xml.
        /// </returns>
        private string GenerateCanSensorXml(CanBusSensor sensor,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            string signalName = string.Empty;
            var canInChannel = this._device.FindChannel(sensor) as CanInChannel;
            if (canInChannel != null)
            {
                // The signal name is taken from the channel's first signal. With no usable first
                // signal, an empty name is written and an error is recorded.
                if (canInChannel.Signals != null && canInChannel.Signals.Count != 0 && canInChannel.Signals[0] != null)
                {
                    signalName = canInChannel.Signals[0].Name;
                }
                else
                {
                    problems.Add(new ValueNotSetError(this._device, canInChannel, SettingType.Sensor, "SignalName", "Signals[0] != null"));
                }
            }
            else
            {
                problems.Add(new TypeNotSupportedError(this._device, canInChannel, SettingType.Channel, "CanBusSensor"));
            }

            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(TagConverter.ToElement("Identifier", sensor.MessageID));
            xmlBuilder.Append(TagConverter.ToElement("SignalName", signalName));
            xmlBuilder.Append(TagConverter.ToElement("ExtendedFrame", sensor.IsExtendedFrameFormat));
            xmlBuilder.Append(TagConverter.ToElement("BitSequence", this.GetQuantumXBitSequenceValueFromEnum(sensor.BitSequence)));
            xmlBuilder.Append(TagConverter.ToElement("RawValueFormat", (int)sensor.RawValueFormat));
            xmlBuilder.Append(TagConverter.ToElement("SignalType", (int)sensor.SignalType));
            xmlBuilder.Append(TagConverter.ToElement("StartBit", sensor.StartBit));
            xmlBuilder.Append(TagConverter.ToElement("SignalLength", sensor.SignalLength));
            xmlBuilder.Append(TagConverter.ToElement("ModeValueFormat", (int)sensor.ModeSignalRawValueFormat));
            xmlBuilder.Append(TagConverter.ToElement("ModeBitSequence", this.GetQuantumXBitSequenceValueFromEnum(sensor.ModeSignalBitSequence)));
            xmlBuilder.Append(TagConverter.ToElement("ModeValue", sensor.ModeSignalModeValue));
            xmlBuilder.Append(TagConverter.ToElement("ModeStartbit", sensor.ModeSignalStartBit));
            xmlBuilder.Append(TagConverter.ToElement("ModeLength", sensor.ModeSignalBitCount));
            xmlBuilder.Append(this._xmlScalingDataManager.GenerateScalingXml(sensor, problems));
            xmlBuilder.Append(this._xmlScalingDataManager.GenerateCommonScalingDataXml(sensor.Scaling));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="CounterSensor"/> from the sensorElement using the isInductive flag to read proper.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <param name="isInductive">
        /// The is inductive.
        /// </param>
        /// <returns>
        /// The <see cref="CounterSensor"/>.
        /// </returns>
        private CounterSensor ReadCounterSensor(XElement sensorElement, bool isInductive)
        {
            var counter = (CounterSensor)SensorFactory.CreateSensor(SensorType.Counter);
            counter.IsInductive = isInductive;
            // Only non-inductive counters have the reference pulse, signal 2 and quad-frequency
            // settings. Inductive counters keep the factory defaults for these.
            if (!isInductive)
            {
                counter.UseReferencePulse = sensorElement.GetElementValue<bool>("IndexEnbl");
                counter.ReferencePulseDivisor = sensorElement.GetElementValue<int>("IndexDivisor");
                counter.Signal2Type = this.ReadSignal2Type(sensorElement, "S2Enbl");
                counter.IsQuadFrequencyEnabled = sensorElement.GetElementValue<bool>("F4Enbl");

                // PulsesPerRound is optional in the file. When it is missing, the factory default
                // is kept.
                if (sensorElement.HasElement("PulsesPerRound"))
                {
                    counter.PulsesPerRound = sensorElement.GetElementValue<int>("PulsesPerRound");
                }
            }

            counter = this.FillCounterSensorSpecialParameters(sensorElement, counter);
            // The device supports only a low-active digital input and a battery or service supply,
            // so these are fixed on read. The generators warn when a caller changes them.
            counter.DigitalInputType = Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive;
            counter.ActiveSupplyValue = ReadActiveSupplyVoltage(sensorElement);
            counter.ActiveSupplyType = Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService;
            return counter;
        }

        /// <summary>
        /// The fill counter sensor special parameters.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <returns>
        /// The <see cref="CounterSensor"/>.
        /// </returns>
        private CounterSensor FillCounterSensorSpecialParameters(XElement sensorElement, CounterSensor sensor)
        {
            if (sensorElement.HasElement("SpecialParameters"))
            {
                var specialParams = sensorElement.Element("SpecialParameters");
                if (specialParams.HasElement("GlitchFilter"))
                {
                    var filter = specialParams.GetElementValue<long>("GlitchFilter");
                    // GlitchFilter is read as a long and narrowed. A value outside the int range
                    // makes Convert.ToInt32 throw an OverflowException.
                    sensor.GlitchFilter = Convert.ToInt32(filter);
                }

                if (specialParams.HasElement("Polarity"))
                {
                    var polarityInt = specialParams.GetElementValue<int>("Polarity");
                    sensor.Polarity = (PolarityType)EnumConverter<QuantumXPolarityType>.ToAdditionalValueFromValue(polarityInt);
                }

                if (specialParams.HasElement("Termination"))
                {
                    sensor.IsTerminationEnabled = specialParams.GetElementValue<bool>("Termination");
                }
            }

            return sensor;
        }

        /// <summary>
        /// Generates the Counter/Inductive Counter Sensor Xml
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <param name="activeSupplyVoltageXml">
        /// The active supply voltage xml.
        /// </param>
        /// <returns>
        /// The Counter sensor Xml.
        /// </returns>
        private string GenerateCounterSensorXml(CounterSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName,
            out string activeSupplyVoltageXml)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(this._xmlScalingDataManager.GenerateMaxElectricalXml(sensor, problems));
            if (!sensor.IsInductive)
            {
                xmlBuilder.Append(TagConverter.ToElement("IndexEnbl", sensor.UseReferencePulse));
                xmlBuilder.Append(TagConverter.ToElement("IndexDivisor", sensor.ReferencePulseDivisor));

                // Signal2Type
                int signal2Type = (int)sensor.Signal2Type.GetValue();
                if (EnumConverter<QuantumXSignal2Type>.HasAdditionalValue(signal2Type))
                {
                    int s2Enable = (int)EnumConverter<QuantumXSignal2Type>.ToValueFromAdditionalValue(signal2Type);
                    xmlBuilder.Append(TagConverter.ToElement("S2Enbl", s2Enable));
                }
                else
                {
                    // Invalid enum value
                    problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "Signal2Type", sensor.Signal2Type.GetValue().ToString()));
                }
                
                xmlBuilder.Append(TagConverter.ToElement("F4Enbl", sensor.IsQuadFrequencyEnabled));
                xmlBuilder.Append(TagConverter.ToElement("PulsesPerRound", sensor.PulsesPerRound));

            }

            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));
            xmlBuilder.Append(this.GenerateCounterSensorSpecialParameterXml(sensor, problems));

            // Any other input type is reported and reset to LowActive on the caller's sensor,
            // because the device supports only that type.
            if (sensor.DigitalInputType != Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive)
            {
                problems.Add(new ValueAdaptedWarning(this._device, SettingType.Sensor, "DigitalInputType", sensor.DigitalInputType.ToString(), (Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive.ToString())));
                sensor.DigitalInputType = Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive;
            }

            activeSupplyVoltageXml = TagConverter.ToElement("Supply", sensor.ActiveSupplyValue);
            // A supply type other than BattService is reported as not set, but the supply voltage
            // is still written.
            if (sensor.ActiveSupplyType != Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService)
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "ActiveSupplyType", sensor.ActiveSupplyType.ToString()));
            }

            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// The generate counter sensor special parameter xml.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <returns>
        /// The generate counter sensor special parameter xml.
        /// </returns>
        private string GenerateCounterSensorSpecialParameterXml(CounterSensor sensor, List<Problem> problems)
        {
            StringBuilder xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag("SpecialParameters"));

            if (!sensor.IsInductive)
            {
                // IndexShift and InterpolationEnbl are always written as 0. They are not kept on
                // the sensor.
                xmlBuilder.Append(TagConverter.ToElement("IndexShift", 0));
            }

            xmlBuilder.Append(TagConverter.ToElement("InterpolationEnbl", 0));
            
            xmlBuilder.Append(TagConverter.ToElement("GlitchFilter", sensor.GlitchFilter));

            // A polarity with no device equivalent leaves out Polarity and records an error.
            if (EnumConverter<QuantumXPolarityType>.HasAdditionalValue(sensor.Polarity.GetValue()))
            {
                var polarity = (int)EnumConverter<QuantumXPolarityType>.ToValueFromAdditionalValue(sensor.Polarity.GetValue());
                xmlBuilder.Append(TagConverter.ToElement("Polarity", polarity));
            }
            else
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "Polarity", sensor.Polarity.ToString()));
            }

            if (!sensor.IsInductive)
            {
                xmlBuilder.Append(TagConverter.ToElement("Termination", sensor.IsTerminationEnabled));
            }

            xmlBuilder.Append(TagConverter.ToEndTag("SpecialParameters"));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="CurrentSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="CurrentSensor"/>.
        /// </returns>
        private CurrentSensor ReadCurrentSensor(XElement sensorElement)
        {
            var sensor = (CurrentSensor)SensorFactory.CreateSensor(SensorType.Current);
            // The device's current input is single-ended only, so the type is fixed on read.
            sensor.CurrentType = CurrentType.SingleEnded;
            sensor.ActiveSupplyValue = ReadActiveSupplyVoltage(sensorElement);
            sensor.ActiveSupplyType = Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService;
            return sensor;
        }

        /// <summary>
        /// Generates the Current Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The Current sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <param name="activeSupplyVoltageXml">
        /// The active supply voltage xml.
        /// </param>
        /// <returns>
        /// The current sensor Xml.
        /// </returns>
        private string GenerateCurrentSensorXml(CurrentSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName,
            out string activeSupplyVoltageXml)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(this._xmlScalingDataManager.GenerateMaxElectricalXml(sensor, problems));
            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));

            activeSupplyVoltageXml = TagConverter.ToElement("Supply", sensor.ActiveSupplyValue);
            if (sensor.ActiveSupplyType != Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService)
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "ActiveSupplyType", sensor.ActiveSupplyType.ToString()));
            }

            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="FrequencySensor"/> from the sensorElement using the isInductive flag to read proper.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <param name="isInductive">
        /// The is inductive flag.
        /// </param>
        /// <returns>
        /// The <see cref="FrequencySensor"/>.
        /// </returns>
        private FrequencySensor ReadFrequencySensor(XElement sensorElement, bool isInductive)
        {
            var frequency = (FrequencySensor)SensorFactory.CreateSensor(SensorType.Frequency);
            frequency.IsInductive = isInductive;
            // Inductive frequency sensors have no second signal and no quad-frequency mode, so
            // these are forced off instead of being read.
            if (isInductive)
            {
                frequency.Signal2Type = Seldavik.Api.SensorDB.Enums.Signal2Type.None;
                frequency.IsQuadFrequencyEnabled = false;
            }
            else
            {
                frequency.Signal2Type = this.ReadSignal2Type(sensorElement, "S2Enbl");
                frequency.IsQuadFrequencyEnabled = sensorElement.GetElementValue<bool>("F4Enbl");
            }

            frequency = this.FillFrequencySensorSpecialParameters(sensorElement, frequency);
            frequency.DigitalInputType = Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive;
            frequency.ActiveSupplyValue = ReadActiveSupplyVoltage(sensorElement);
            frequency.ActiveSupplyType = Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService;
            return frequency;
        }

        /// <summary>
        /// The fill frequency sensor special parameters.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <returns>
        /// The <see cref="FrequencySensor"/>.
        /// </returns>
        private FrequencySensor FillFrequencySensorSpecialParameters(XElement sensorElement, FrequencySensor sensor)
        {
            if (sensorElement.HasElement("SpecialParameters"))
            {
                var specialParams = sensorElement.Element("SpecialParameters");
                if (specialParams.HasElement("GlitchFilter"))
                {
                    var filter = specialParams.GetElementValue<long>("GlitchFilter");
                    sensor.GlitchFilter = Convert.ToInt32(filter);
                }

                if (specialParams.HasElement("Polarity"))
                {
                    var polarityInt = specialParams.GetElementValue<int>("Polarity");
                    sensor.Polarity = (PolarityType)EnumConverter<QuantumXPolarityType>.ToAdditionalValueFromValue(polarityInt);
                }

                if (specialParams.HasElement("Termination"))
                {
                    sensor.IsTerminationEnabled = specialParams.GetElementValue<bool>("Termination");
                }
            }

            return sensor;
        }

        /// <summary>
        /// Generates the Frequency/Inductive Frequency Sensor Xml
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <param name="activeSupplyVoltageXml">
        /// The active supply voltage xml
        /// </param>
        /// <returns>
        /// The Frequency sensor Xml.
        /// </returns>
        private string GenerateFrequencySensorXml(FrequencySensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName,
            out string activeSupplyVoltageXml)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);

            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(this._xmlScalingDataManager.GenerateMaxElectricalXml(sensor, problems));
            if (!sensor.IsInductive)
            {
                // Signal2Type
                int signal2Type = (int)sensor.Signal2Type.GetValue();
                if (EnumConverter<QuantumXSignal2Type>.HasAdditionalValue(signal2Type))
                {
                    int s2Enable = (int)EnumConverter<QuantumXSignal2Type>.ToValueFromAdditionalValue(signal2Type);
                    xmlBuilder.Append(TagConverter.ToElement("S2Enbl", s2Enable));
                }
                else
                {
                    // Invalid enum value
                    problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "Signal2Type", sensor.Signal2Type.GetValue().ToString()));
                }
                xmlBuilder.Append(TagConverter.ToElement("F4Enbl", sensor.IsQuadFrequencyEnabled));
            }

            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));
            xmlBuilder.Append(this.GenerateFrequencySensorSpecialParameterXml(sensor, problems));

            if (sensor.DigitalInputType != Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive)
            {
                problems.Add(new ValueAdaptedWarning(this._device, SettingType.Sensor, "DigitalInputType", sensor.DigitalInputType.ToString(), (Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive.ToString())));
                sensor.DigitalInputType = Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive;
            }

            activeSupplyVoltageXml = TagConverter.ToElement("Supply", sensor.ActiveSupplyValue);
            if (sensor.ActiveSupplyType != Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService)
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "ActiveSupplyType", sensor.ActiveSupplyType.ToString()));
            }

            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// The generate frequency sensor special parameter xml.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <returns>
        /// The generate frequency sensor special parameter xml.
        /// </returns>
        private string GenerateFrequencySensorSpecialParameterXml(FrequencySensor sensor, List<Problem> problems)
        {
            StringBuilder xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag("SpecialParameters"));
            xmlBuilder.Append(TagConverter.ToElement("GlitchFilter", sensor.GlitchFilter));

            // Inductive frequency sensors write only GlitchFilter under SpecialParameters.
            // Polarity and termination are left out.
            if (!sensor.IsInductive)
            {
                if (EnumConverter<QuantumXPolarityType>.HasAdditionalValue(sensor.Polarity.GetValue()))
                {
                    var polarity = (int)EnumConverter<QuantumXPolarityType>.ToValueFromAdditionalValue(sensor.Polarity.GetValue());
                    xmlBuilder.Append(TagConverter.ToElement("Polarity", polarity));
                }
                else
                {
                    problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "Polarity", sensor.Polarity.ToString()));
                }

                xmlBuilder.Append(TagConverter.ToElement("Termination", sensor.IsTerminationEnabled));
            }

            xmlBuilder.Append(TagConverter.ToEndTag("SpecialParameters"));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="IepeSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="IepeSensor"/>.
        /// </returns>
        private IepeSensor ReadIepeSensor(XElement sensorElement)
        {
            return (IepeSensor)SensorFactory.CreateSensor(SensorType.Iepe);
        }

        /// <summary>
        /// Generates the Iepe Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The Iepe sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The iepe sensor xml.
        /// </returns>
        private string GenerateIepeSensorXml(IepeSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(this._xmlScalingDataManager.GenerateMaxElectricalXml(sensor, problems));
            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="LvdtSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="LvdtSensor"/>.
        /// </returns>
        private LvdtSensor ReadLvdtSensor(XElement sensorElement)
        {
            return (LvdtSensor)SensorFactory.CreateSensor(SensorType.Lvdt);
        }

        /// <summary>
        /// Generates the LVDT Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The lvdt sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The LVDT Sensor XML
        /// </returns>
        private string GenerateLvdtSensorXml(LvdtSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(this._xmlScalingDataManager.GenerateMaxElectricalXml(sensor, problems));
            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="PotentiometerSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="PotentiometerSensor"/>.
        /// </returns>
        private PotentiometerSensor ReadPotentiometerSensor(XElement sensorElement)
        {
            var potentiometer = (PotentiometerSensor)SensorFactory.CreateSensor(SensorType.Potentiometer);
            potentiometer.NominalResistance = sensorElement.GetElementValue<decimal>("Resistance");
            var wiringInt = sensorElement.GetElementValue<int>("Wiring");
            potentiometer.Wiring = EnumConverter<PotentiometerSensorWiring>.ToEnumFromValue(wiringInt, default(PotentiometerSensorWiring));
            // The device supports only a 2.5 V excitation, so it is not read from the file.
            potentiometer.PreferredExcitationVoltage = 2.5M;
            return potentiometer;
        }

        /// <summary>
        /// Generates the Potentiometer Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The potentiometer sensor Xml.
        /// </returns>
        private string GeneratePotentiometerSensorXml(PotentiometerSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(TagConverter.ToElement("Resistance", sensor.NominalResistance));
            xmlBuilder.Append(TagConverter.ToElement("Wiring", (int)sensor.Wiring));
            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));
            // The XML has no excitation element. A different voltage on the sensor is only reset
            // to 2.5 V and reported, never sent.
            if (sensor.PreferredExcitationVoltage != 2.5m)
            {
                problems.Add(new ValueAdaptedWarning(this._device, SettingType.Sensor, "PreferredExcitationVoltage", sensor.PreferredExcitationVoltage.ToString(), "2.5") { OriginalMessage = "Only 2.5V possible for excitation voltage!" });
                sensor.PreferredExcitationVoltage = 2.5m;
            }

            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="PtSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="PtSensor"/>.
        /// </returns>
        private PtSensor ReadPtSensor(XElement sensorElement)
        {
            var pt = (PtSensor)SensorFactory.CreateSensor(SensorType.Pt);
            var pTypeInt = sensorElement.GetElementValue<int>("PtType");
            // The PtType code maps to the nominal resistance through the enum's additional value.
            // GeneratePtSensorXml converts it back the same way.
            pt.NominalResistance = (int)EnumConverter<QuantumXPtType>.ToAdditionalValueFromValue(pTypeInt);
            var wiringInt = sensorElement.GetElementValue<int>("Wiring");
            pt.Wiring = EnumConverter<PtSensorWiring>.ToEnumFromValue(wiringInt, default(PtSensorWiring));
            return pt;
        }

        /// <summary>
        /// Generates the Pt Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The pt sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The Pt Sensor XML.
        /// </returns>
        private string GeneratePtSensorXml(PtSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));

            if (EnumConverter<QuantumXPtType>.HasAdditionalValue(sensor.NominalResistance))
            {
                int ptType = (int)EnumConverter<QuantumXPtType>.ToValueFromAdditionalValue(sensor.NominalResistance);
                xmlBuilder.Append(TagConverter.ToElement("PtType", ptType));
            }
            else
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "NominalResistance", sensor.NominalResistance.ToString()));
            }

            xmlBuilder.Append(TagConverter.ToElement("Wiring", (int)sensor.Wiring));
            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="PwmSensor"/> from the sensorElement using the PwmType instead of any flags.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <param name="pwmType">
        /// The pwm type to fill the <see cref="PwmSensor"/> with.
        /// </param>
        /// <returns>
        /// The <see cref="PwmSensor"/>.
        /// </returns>
        private Sensor ReadPwmSensor(XElement sensorElement, PwmType pwmType)
        {
            var pwm = (PwmSensor)SensorFactory.CreateSensor(SensorType.Pwm);
            pwm.PwmType = pwmType;
            pwm = this.FillPwmSensorSpecialParameters(sensorElement, pwm);
            pwm.DigitalInputType = Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive;
            pwm.ActiveSupplyValue = ReadActiveSupplyVoltage(sensorElement);
            pwm.ActiveSupplyType = Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService;
            return pwm;
        }

        /// <summary>
        /// The fill pwm sensor special parameters.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <returns>
        /// The <see cref="PwmSensor"/>.
        /// </returns>
        private PwmSensor FillPwmSensorSpecialParameters(XElement sensorElement, PwmSensor sensor)
        {
            if (sensorElement.HasElement("SpecialParameters"))
            {
                var specialParams = sensorElement.Element("SpecialParameters");
                if (specialParams.HasElement("GlitchFilter"))
                {
                    var filter = specialParams.GetElementValue<long>("GlitchFilter");
                    sensor.GlitchFilter = Convert.ToInt32(filter);
                }

                if (specialParams.HasElement("Polarity"))
                {
                    var polarityInt = specialParams.GetElementValue<int>("Polarity");
                    sensor.Polarity = (PolarityType)EnumConverter<QuantumXPolarityType>.ToAdditionalValueFromValue(polarityInt);
                }

                if (specialParams.HasElement("Termination"))
                {
                    sensor.IsTerminationEnabled = specialParams.GetElementValue<bool>("Termination");
                }
            }

            return sensor;
        }

        /// <summary>
        /// Generates the Generic PWM Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The PWM sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <param name="activeSupplyVoltageXml">
        /// The active supply voltage xml.
        /// </param>
        /// <returns>
        /// The PWM sensor Xml.
        /// </returns>
        private string GeneratePwmSensorXml(PwmSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName,
            out string activeSupplyVoltageXml)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(this._xmlScalingDataManager.GenerateMaxElectricalXml(sensor, problems));
            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));

            xmlBuilder.Append(this.GeneratePwmSensorSpecialParameterXml(sensor, problems));

            if (sensor.DigitalInputType != Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive)
            {
                problems.Add(new ValueAdaptedWarning(this._device, SettingType.Sensor, "DigitalInputType", sensor.DigitalInputType.ToString(), (Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive.ToString())));
                sensor.DigitalInputType = Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive;
            }

            activeSupplyVoltageXml = TagConverter.ToElement("Supply", sensor.ActiveSupplyValue);
            if (sensor.ActiveSupplyType != Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService)
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "ActiveSupplyType", sensor.ActiveSupplyType.ToString()));
            }

            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// The generate pwm sensor special parameter xml.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <returns>
        /// The generate pwm sensor special parameter xml.
        /// </returns>
        private string GeneratePwmSensorSpecialParameterXml(PwmSensor sensor, List<Problem> problems)
        {
            StringBuilder xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag("SpecialParameters"));
            xmlBuilder.Append(TagConverter.ToElement("GlitchFilter", sensor.GlitchFilter));

            if (EnumConverter<QuantumXPolarityType>.HasAdditionalValue(sensor.Polarity.GetValue()))
            {
                var polarity = (int)EnumConverter<QuantumXPolarityType>.ToValueFromAdditionalValue(sensor.Polarity.GetValue());
                xmlBuilder.Append(TagConverter.ToElement("Polarity", polarity));
            }
            else
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "Polarity", sensor.Polarity.ToString()));
            }

            xmlBuilder.Append(TagConverter.ToElement("Termination", sensor.IsTerminationEnabled));
            xmlBuilder.Append(TagConverter.ToEndTag("SpecialParameters"));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="ResistanceSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="ResistanceSensor"/>.
        /// </returns>
        private ResistanceSensor ReadResistanceSensor(XElement sensorElement)
        {
            var resistance = (ResistanceSensor)SensorFactory.CreateSensor(SensorType.Resistance);
            // The nominal resistance is taken from MaxElectrical and converted to a whole number.
            // Convert.ToInt32 rounds half values to the nearest even number, so 100.5 becomes 100.
            resistance.NominalResistance = Convert.ToInt32(sensorElement.GetElementValue<double>("MaxElectrical"));
            var wiringInt = sensorElement.GetElementValue<int>("Wiring");
            resistance.Wiring = EnumConverter<ResistanceSensorWiring>.ToEnumFromValue(wiringInt, default(ResistanceSensorWiring));
            return resistance;
        }

        /// <summary>
        /// Generates the Resistance Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The resistance sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The Resistance Sensor XML.
        /// </returns>
        private string GenerateResistanceSensorXml(ResistanceSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            // MaxElectrical is written empty for resistors, so the nominal resistance is not sent
            // back.
            xmlBuilder.Append(TagConverter.ToEmptyElement("MaxElectrical"));
            xmlBuilder.Append(TagConverter.ToElement("Wiring", (int)sensor.Wiring));
            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="SsiSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="SsiSensor"/>.
        /// </returns>
        private SsiSensor ReadSsiSensor(XElement sensorElement)
        {
            var ssi = (SsiSensor)SensorFactory.CreateSensor(SensorType.Ssi);
            // The file stores the clock in Hz and the sensor keeps kHz. For example, 250000 Hz is
            // read as 250 kHz. Integer division drops any remainder, so 1500 Hz becomes 1 kHz.
            ssi.ClockFrequency = sensorElement.GetElementValue<int>("SsiClockFreq") / 1000;
            ssi.ResolutionBits = sensorElement.GetElementValue<int>("SsiResolution");
            var ssiCodingInt = sensorElement.GetElementValue<int>("SsiCoding");
            ssi.CodingType = (SsiCodingType)EnumConverter<QuantumXSsiCodingType>.ToAdditionalValueFromValue(ssiCodingInt);
            ssi.IsTerminationEnabled = false;
            ssi.DigitalInputType = Seldavik.Api.SensorDB.Enums.DigitalInputType.LowActive;
            ssi.ActiveSupplyValue = ReadActiveSupplyVoltage(sensorElement);
            ssi.ActiveSupplyType = Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService;
            return ssi;
        }

        /// <summary>
        /// Generates the Ssi Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The ssi sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <param name="activeSupplyVoltageXml">
        /// The active supply voltage xml.
        /// </param>
        /// <returns>
        /// The SSI sensor Xml.
        /// </returns>
        private string GenerateSsiSensorXml(SsiSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName,
            out string activeSupplyVoltageXml)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            // kHz is converted back to Hz, so 250 kHz is written as 250000.
            int frequencyInHz = sensor.ClockFrequency * 1000;
            xmlBuilder.Append(TagConverter.ToElement("SsiClockFreq", frequencyInHz));
            xmlBuilder.Append(TagConverter.ToElement("SsiResolution", sensor.ResolutionBits));
            int ssiCodingInt = (int)sensor.CodingType.GetValue();
            if (EnumConverter<QuantumXSsiCodingType>.HasAdditionalValue(ssiCodingInt))
            {
                int ssiCoding = (int)EnumConverter<QuantumXSsiCodingType>.ToValueFromAdditionalValue(ssiCodingInt);
                xmlBuilder.Append(TagConverter.ToElement("SsiCoding", ssiCoding));
            }
            else
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "CodingType", sensor.CodingType.ToString()));
            }

            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));

            // SSI termination is not supported. An enabled setting is reported and reset to false.
            if (sensor.IsTerminationEnabled)
            {
                problems.Add(new ValueAdaptedWarning(this._device, SettingType.Sensor, "IsTerminationEnabled", "true", "false"));
                sensor.IsTerminationEnabled = false;
            }

            activeSupplyVoltageXml = TagConverter.ToElement("Supply", sensor.ActiveSupplyValue);
            if (sensor.ActiveSupplyType != Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService)
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "ActiveSupplyType", sensor.ActiveSupplyType.ToString()));
            }

            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="ThermoCoupleSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="ThermoCoupleSensor"/>.
        /// </returns>
        private ThermoCoupleSensor ReadThermoCoupleSensor(XElement sensorElement)
        {
            var thermoCouple = (ThermoCoupleSensor)SensorFactory.CreateSensor(SensorType.ThermoCouple);
            var thermoCoupleTypeInt = sensorElement.GetElementValue<int>("ThermocoupleType");
            // The thermocouple type is held as a string, which the device code maps through the
            // enum's additional value.
            thermoCouple.ThermoCoupleType = (string)EnumConverter<QuantumXThermoCoupleType>.ToAdditionalValueFromValue(thermoCoupleTypeInt);
            return thermoCouple;
        }

        /// <summary>
        /// Generates the Thermo Couple Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The thermo couple sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The Thermo Couple sensor xml.
        /// </returns>
        private string GenerateThermoCoupleSensorXml(ThermoCoupleSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            StringBuilder xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            if (EnumConverter<QuantumXThermoCoupleType>.HasAdditionalValue(sensor.ThermoCoupleType))
            {
                var thermoCouple = (int)EnumConverter<QuantumXThermoCoupleType>.ToValueFromAdditionalValue(sensor.ThermoCoupleType);
                xmlBuilder.Append(TagConverter.ToElement("ThermocoupleType", thermoCouple));
            }
            else
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "ThermoCoupleType", sensor.ThermoCoupleType));
            }

            // Resistance is always written as 0 for thermocouples.
            xmlBuilder.Append(TagConverter.ToElement("Resistance", 0));

            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="VoltageSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="VoltageSensor"/>.
        /// </returns>
        private VoltageSensor ReadVoltageSensor(XElement sensorElement)
        {
            var voltage = (VoltageSensor)SensorFactory.CreateSensor(SensorType.Voltage);
            voltage.CurrentType = CurrentType.SingleEnded;
            voltage.ActiveSupplyValue = ReadActiveSupplyVoltage(sensorElement);
            voltage.ActiveSupplyType = Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService;
            return voltage;
        }

        /// <summary>
        /// Generates the Voltage Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The voltage sensor.
        /// </param>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <param name="activeSupplyVoltageXml">
        /// The active supply voltage xml.
        /// </param>
        /// <returns>
        /// The Voltage Sensor Xml.
        /// </returns>
        private string GenerateVoltageSensorXml(VoltageSensor sensor,
            AutoCalibrationMode autoCalibrationMode,
            List<Problem> problems,
            out string sensorTypeTagName,
            out string activeSupplyVoltageXml)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(this._xmlScalingDataManager.GenerateMaxElectricalXml(sensor, problems));
            xmlBuilder.Append(this.GenerateDriftCompensationXmlPrivate(autoCalibrationMode));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));

            activeSupplyVoltageXml = TagConverter.ToElement("Supply", sensor.ActiveSupplyValue);
            if (sensor.ActiveSupplyType != Seldavik.Api.SensorDB.Enums.ActiveSupplyType.BattService)
            {
                problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "ActiveSupplyType", sensor.ActiveSupplyType.ToString()));
            }

            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="FbgGenericSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="FbgGenericSensor"/>.
        /// </returns>
        private FbgGenericSensor ReadFbgGenericSensor(XElement sensorElement)
        {
            var generic = (FbgGenericSensor)SensorFactory.CreateSensor(SensorType.FbgGeneric);
            generic.FbgGenericType = sensorElement.GetElementValue<string>("Type");
            generic.FbgMultiFactorCalibration.CalibrationFactorX0 = sensorElement.GetElementValue<double>("CalibrationFactorS0");
            generic.FbgMultiFactorCalibration.CalibrationFactorX1 = sensorElement.GetElementValue<double>("CalibrationFactorS1");
            generic.FbgMultiFactorCalibration.CalibrationFactorX2 = sensorElement.GetElementValue<double>("CalibrationFactorS2");
            return generic;
        }

        /// <summary>
        /// Generates the FBG Generic Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The FBG Generic sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The FBG generic sensor Xml.
        /// </returns>
        private string GenerateFbgGenericSensorXml(FbgGenericSensor sensor,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(TagConverter.ToElement("Type", sensor.FbgGenericType));
            xmlBuilder.Append(TagConverter.ToElement("CalibrationFactorS0", sensor.FbgMultiFactorCalibration.CalibrationFactorX0));
            xmlBuilder.Append(TagConverter.ToElement("CalibrationFactorS1", sensor.FbgMultiFactorCalibration.CalibrationFactorX1));
            xmlBuilder.Append(TagConverter.ToElement("CalibrationFactorS2", sensor.FbgMultiFactorCalibration.CalibrationFactorX2));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="FbgStrainGageSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="FbgStrainGageSensor"/>.
        /// </returns>
        private FbgStrainGageSensor ReadFbgStraingageSensor(XElement sensorElement)
        {
            var strainGage = (FbgStrainGageSensor)SensorFactory.CreateSensor(SensorType.FbgStraingage);
            strainGage.FbgSingleFactorCalibration.CalibrationFactor = sensorElement.GetElementValue<double>("kFactor");
            return strainGage;
        }

        /// <summary>
        /// Generates the FBG Straingage Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The FBG Straingage sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The FBG Straingage sensor Xml.
        /// </returns>
        private string GenerateFbgStraingageSensorXml(FbgStrainGageSensor sensor,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(TagConverter.ToElement("kFactor", sensor.FbgSingleFactorCalibration.CalibrationFactor));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="FbgTemperatureSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="FbgTemperatureSensor"/>.
        /// </returns>
        private FbgTemperatureSensor ReadFbgThermocoupleSensor(XElement sensorElement)
        {
            var thermocouple = (FbgTemperatureSensor)SensorFactory.CreateSensor(SensorType.FbgTemperatureSensor);
            thermocouple.FbgMultiFactorCalibration.CalibrationFactorX0 = sensorElement.GetElementValue<double>("CalibrationFactorS0");
            thermocouple.FbgMultiFactorCalibration.CalibrationFactorX1 = sensorElement.GetElementValue<double>("CalibrationFactorS1");
            thermocouple.FbgMultiFactorCalibration.CalibrationFactorX2 = sensorElement.GetElementValue<double>("CalibrationFactorS2");
            return thermocouple;
        }

        /// <summary>
        /// Generates the FBG Thermocouple Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The FBG Thermocouple sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The FBG Thermocouple sensor Xml.
        /// </returns>
        private string GenerateFbgThermocoupleSensorXml(FbgTemperatureSensor sensor,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(TagConverter.ToElement("CalibrationFactorS0", sensor.FbgMultiFactorCalibration.CalibrationFactorX0));
            xmlBuilder.Append(TagConverter.ToElement("CalibrationFactorS1", sensor.FbgMultiFactorCalibration.CalibrationFactorX1));
            xmlBuilder.Append(TagConverter.ToElement("CalibrationFactorS2", sensor.FbgMultiFactorCalibration.CalibrationFactorX2));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="FbgWavelengthSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="FbgWavelengthSensor"/>.
        /// </returns>
        private FbgWavelengthSensor ReadFbgWavelengthSensor(XElement sensorElement)
        {
            var wavelength = (FbgWavelengthSensor)SensorFactory.CreateSensor(SensorType.FbgWavelength);
            // The Type element of an FBG wavelength sensor is read as a boolean that selects
            // absolute mode.
            wavelength.IsAbsolute = sensorElement.GetElementValue<bool>("Type");
            return wavelength;
        }

        /// <summary>
        /// Generates the FBG Wavelength Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The FBG Wavelength sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The FBG Wavelength sensor Xml.
        /// </returns>
        private string GenerateFbgWavelengthSensorXml(FbgWavelengthSensor sensor,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(TagConverter.ToElement("Type", sensor.IsAbsolute));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads a <see cref="FbgAccelerometerSensor"/> from the sensorElement.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="FbgAccelerometerSensor"/>.
        /// </returns>
        private FbgAccelerometerSensor ReadFbgAccelerometerSensor(XElement sensorElement)
        {
            var accelerometer = (FbgAccelerometerSensor)SensorFactory.CreateSensor(SensorType.FbgAccelerometer);
            accelerometer.FbgSingleFactorCalibration.CalibrationFactor = sensorElement.GetElementValue<double>("CalibrationFactorS");
            return accelerometer;
        }

        /// <summary>
        /// Generates the FBG Accelerometer Sensor XML tags.
        /// </summary>
        /// <param name="sensor">
        /// The FBG Accelerometer sensor.
        /// </param>
        /// <param name="problems">
        /// All problems.
        /// </param>
        /// <param name="sensorTypeTagName">
        /// The name of the sensor type XML tag.
        /// </param>
        /// <returns>
        /// The FBG Accelerometer sensor Xml.
        /// </returns>
        private string GenerateFbgAccelerometerSensorXml(FbgAccelerometerSensor sensor,
            List<Problem> problems,
            out string sensorTypeTagName)
        {
            sensorTypeTagName = this.GetSensorTypeTagName(sensor, problems);
            var xmlBuilder = new StringBuilder();

            xmlBuilder.Append(TagConverter.ToStartTag(sensorTypeTagName));
            xmlBuilder.Append(TagConverter.ToElement("CalibrationFactorS", sensor.FbgSingleFactorCalibration.CalibrationFactor));
            xmlBuilder.Append(TagConverter.ToEndTag(sensorTypeTagName));
            return xmlBuilder.ToString();
        }

        /// <summary>
        /// The generate drift compensation xml.
        /// </summary>
        /// <param name="autoCalibrationMode">
        /// The auto calibration mode.
        /// </param>
        /// <param name="repetitionTime">
        /// The repetition time.
        /// </param>
        /// <returns>
        /// The drift compensation xml.
        /// </returns>
        private string GenerateDriftCompensationXmlPrivate(AutoCalibrationMode autoCalibrationMode, uint repetitionTime = 0)
        {
            string autoCalType = string.Empty;
            StringBuilder xmlInternalDataBuilder = new StringBuilder();
            switch (autoCalibrationMode)
            {
                case AutoCalibrationMode.AutoAdjust:
                    autoCalType = "AutoAdjust";
                    // A repetition time of 0 means the caller gave none. AutoAdjust then defaults
                    // to 30 and AutoCalibrate defaults to 300, so a 0 is never written for these
                    // modes.
                    if (repetitionTime == 0)
                    {
                        repetitionTime = 30;
                    }

                    xmlInternalDataBuilder.Append(TagConverter.ToStartTag(autoCalType));
                    xmlInternalDataBuilder.Append(TagConverter.ToElement("RepetitionTime", repetitionTime));
                    xmlInternalDataBuilder.Append(TagConverter.ToEndTag(autoCalType));
                    break;
                case AutoCalibrationMode.AutoCalibrate:
                    autoCalType = "AutoCal";
                    if (repetitionTime == 0)
                    {
                        repetitionTime = 300;
                    }

                    xmlInternalDataBuilder.Append(TagConverter.ToStartTag(autoCalType));
                    xmlInternalDataBuilder.Append(TagConverter.ToElement("RepetitionTime", repetitionTime));
                    xmlInternalDataBuilder.Append(TagConverter.ToEndTag(autoCalType));
                    break;
                case AutoCalibrationMode.Off:
                    autoCalType = "CalOff";
                    xmlInternalDataBuilder.Append(TagConverter.ToEmptyElement(autoCalType));
                    break;
                // Any mode other than the three handled above, including Unknown, is written as
                // the Default choice. Reading that back gives AutoCalibrationMode.Default, not the
                // value that was passed in.
                default:
                    autoCalType = "Default";
                    xmlInternalDataBuilder.Append(TagConverter.ToEmptyElement(autoCalType));
                    break;
            }

            StringBuilder xmlBuilder = new StringBuilder();
            xmlBuilder.Append(TagConverter.ToStartTag("DriftCompensation"));
            // The choice attribute must match the name of the inner element.
            // ReadDriftCompensationPrivate selects the child by this attribute, and
            // GetDriftCompensationXPath builds paths from it.
            xmlBuilder.Append(TagConverter.ToStartTag("Request", "choice", autoCalType));
            xmlBuilder.Append(xmlInternalDataBuilder);
            xmlBuilder.Append(TagConverter.ToEndTag("Request"));
            xmlBuilder.Append(TagConverter.ToEndTag("DriftCompensation"));

            return xmlBuilder.ToString();
        }

        /// <summary>
        /// Reads the auto calibration mode from the specified sensor internal data xml element.
        /// </summary>
        /// <param name="sensorElement">
        /// The specified sensor internal data xml element.
        /// </param>
        /// <returns>
        /// The <see cref="AutoCalibrationMode"/> that was read out.
        /// </returns>
        private AutoCalibrationMode ReadDriftCompensationPrivate(XElement sensorElement)
        {
            var driftCompensationElement = sensorElement.Element("DriftCompensation");
            if (driftCompensationElement == null)
            {
                // node not available in xml; nothing to read
                return AutoCalibrationMode.Unknown;
            }

            // Both lookups assume a DriftCompensation element always holds a Request choice and a
            // CurrentState choice. Only a missing DriftCompensation element is handled, and it
            // returns Unknown.
            XElement requestElement = driftCompensationElement.GetElementByChoice(
                XName.Get("Request"),
                XName.Get("choice"));
            XElement currentStateElement = driftCompensationElement.GetElementByChoice(
                XName.Get("CurrentState"),
                XName.Get("choice"));

            // A Default request outranks whatever CurrentState reports. The device state is only
            // looked at when the request is an explicit mode.
            if (requestElement.GetName().Equals("Default", StringComparison.InvariantCultureIgnoreCase))
            {
                // use default
                return AutoCalibrationMode.Default;
            }

            // The mode comes from CurrentState, not Request, so the value read back is the one the
            // device reports as active. This can differ from the last value that was written.
            var modeName = currentStateElement.GetName();
            switch (modeName)
            {
                case "AutoAdjust":
                    return AutoCalibrationMode.AutoAdjust;
                case "AutoCal":
                    return AutoCalibrationMode.AutoCalibrate;
                case "CalOff":
                    return AutoCalibrationMode.Off;
                default:
                    // use default
                    return AutoCalibrationMode.Default;
            }
        }

        /// <summary>
        /// The generate ted usage mode xml.
        /// </summary>
        /// <param name="tedsUsageMode">
        /// The teds usage mode.
        /// </param>
        /// <returns>
        /// The teds usage mode xml.
        /// </returns>
        private string GenerateTedsOptionsXml(TedsUsageMode tedsUsageMode)
        {
            var tedsMode = (int)tedsUsageMode.GetValue();
            // An undefined or unmappable TEDS mode leaves out the whole TedsOptions block. This
            // keeps the device's current setting instead of writing an invalid one.
            if (tedsUsageMode == TedsUsageMode.Undefined ||
                !EnumConverter<QuantumXTedsUsageMode>.HasAdditionalValue(tedsMode))
            {
                return string.Empty;
            }

            var qxTedsMode = (int)EnumConverter<QuantumXTedsUsageMode>.ToValueFromAdditionalValue(tedsMode);
            StringBuilder xmlInternalDataBuilder = new StringBuilder();
            xmlInternalDataBuilder.Append(TagConverter.ToStartTag("TedsOptions"));
            xmlInternalDataBuilder.Append(TagConverter.ToElement("UseTeds", qxTedsMode));
            xmlInternalDataBuilder.Append(TagConverter.ToEndTag("TedsOptions"));
            return xmlInternalDataBuilder.ToString();
        }

        /// <summary>
        /// Reads the TEDS usage mode from the connector data xml element.
        /// </summary>
        /// <param name="sensorRootElement">
        /// The specified connector data xml element.
        /// </param>
        /// <returns>
        /// The <see cref="TedsUsageMode"/> that was read out.
        /// </returns>
        private static TedsUsageMode ReadTedsUsageMode(XElement sensorRootElement)
        {
            var tedsOptionsElement = sensorRootElement.Element("TedsOptions");
            if (tedsOptionsElement != null)
            {
                var tedsUsageNumber = tedsOptionsElement.GetElementValue<int>("UseTeds");
                // An unknown UseTeds number makes the conversion throw. That is caught and treated
                // the same as a missing TedsOptions element, which gives Undefined.
                try
                {
                    return (TedsUsageMode)EnumConverter<QuantumXTedsUsageMode>.ToAdditionalValueFromValue(tedsUsageNumber);
                }
                catch
                {
                    /* ignored */
                }
            }

            return TedsUsageMode.Undefined;
        }

        /// <summary>
        /// The get sensor type tag name.
        /// </summary>
        /// <param name="sensor">
        /// The sensor.
        /// </param>
        /// <param name="problems">
        /// The problems.
        /// </param>
        /// <returns>
        /// The sensor type tag name or an empty string if the sensor type contains no valid xml sensor tag name.
        /// </returns>
        private string GetSensorTypeTagName(Sensor sensor, List<Problem> problems = null)
        {
            // A local list is used when none is given, so the PWM error below can be added without
            // a null check. That error is then discarded.
            if (problems == null)
            {
                problems = new List<Problem>();
            }

            // These names must match the choice values and element names in the device XML.
            // Inductive variants and PWM subtypes each get their own tag.
            switch (sensor.SensorType)
            {
                case SensorType.Bridge:
                    if (((BridgeSensor)sensor).IsInductive)
                    {
                        return "IndBridge";
                    }

                    return "Bridge";
                case SensorType.Can:
                    return "CanSensor";
                case SensorType.Counter:
                    if (((CounterSensor)sensor).IsInductive)
                    {
                        return "IndCounter";
                    }

                    return "Counter";
                case SensorType.Current:
                    return "Current";

                case SensorType.Frequency:
                    if (((FrequencySensor)sensor).IsInductive)
                    {
                        return "IndFrequency";
                    }

                    return "Frequency";

                case SensorType.Iepe:
                    return "IEPE";

                case SensorType.Lvdt:
                    return "LVDT";

                case SensorType.Potentiometer:
                    return "Potentiometer";
                case SensorType.Pt:
                    return "Pt";
                case SensorType.Pwm:
                    switch (((PwmSensor)sensor).PwmType)
                    {
                        case PwmType.General:
                            return "Pwm";
                        case PwmType.PulseWidth:
                            return "PulseWidth";
                        case PwmType.Period:
                            return "Period";
                        // An unknown PWM type falls back to its enum name and is reported.
                        default:
                            problems.Add(new ValueNotSetError(this._device, sensor, SettingType.Sensor, "PwmType", (sensor as PwmSensor).PwmType.ToString()));
                            return ((PwmSensor)sensor).PwmType.ToString();
                    }

                case SensorType.Resistance:
                    return "Resistor";
                case SensorType.Ssi:
                    return "SSI";
                case SensorType.ThermoCouple:
                    return "Thermocouple";
                case SensorType.Voltage:
                    return "Voltage";

                // FBG
                case SensorType.FbgGeneric:
                    return "FBGGeneric";

                case SensorType.FbgStraingage:
                    return "FBGStraingage";

                case SensorType.FbgTemperatureSensor:
                    return "FBGTemperatureSensor";

                case SensorType.FbgWavelength:
                    return "FBGWavelength";

                case SensorType.FbgAccelerometer:
                    return "FBGAccelerometer";

                default:
                    return sensor.SensorType.ToString();
            }
        }

        /// <summary>
        /// The read active supply voltage.
        /// </summary>
        /// <param name="sensorElement">
        /// The sensor element.
        /// </param>
        /// <returns>
        /// The <see cref="decimal"/>.
        /// </returns>
        private static decimal ReadActiveSupplyVoltage(XElement sensorElement)
        {
            // The Supply value is stored on the connector element, two levels above the sensor
            // element (sensor, then Mode, then Connector). An element with no parent has no
            // connector to read from, so 0 is returned.
            var modeElement = sensorElement.Parent;
            if (modeElement == null)
            {
                return decimal.Zero;
            }

            var connectorElement = modeElement.Parent;
            decimal retVal = default(decimal);
            // A connector with no Supply element gives 0 V.
            if (connectorElement.HasElement("Supply"))
            {
                retVal = connectorElement.GetElementValue<decimal>("Supply");
            }

            return retVal;
        }

        private Signal2Type ReadSignal2Type(XElement sensorElement, string s2EnabledXmlTag)
        {
            var s2Enabled = sensorElement.GetElementValue<int>(s2EnabledXmlTag);
            return (Signal2Type)EnumConverter<QuantumXSignal2Type>.ToAdditionalValueFromValue(s2Enabled);
        }

        private void ReadCarrierFrequency(XElement sensorElement, string exciteFrequencyXmlTag, out CarrierFrequencyType carrierFrequencyType, out decimal carrierFrequencyValue)
        {
            int exciteFrequency = sensorElement.GetElementValue<int>(exciteFrequencyXmlTag);
            // An excite frequency code that belongs to the carrier frequency type enum is read as
            // a type, and its numeric value is left at zero. Any other code is read as a specific
            // value of the 10 kHz carrier family. GenerateCarrierFrequencyXml writes the same two
            // groups back out, so both methods must agree on which codes belong to which group.
            if (Enum.GetValues(typeof(QuantumXCarrierFrequencyType)).Cast<int>().Contains(exciteFrequency))
            {
                carrierFrequencyType = (CarrierFrequencyType)EnumConverter<QuantumXCarrierFrequencyType>.ToAdditionalValueFromValue(exciteFrequency);
                carrierFrequencyValue = default(decimal);
            }
            else
            {
                // This branch assumes every code outside the type enum is a valid value code. The
                // additional value lookup is trusted to resolve it, or to throw if it cannot.
                carrierFrequencyType = CarrierFrequencyType.KHz10;
                carrierFrequencyValue = (decimal)EnumConverter<QuantumXCarrierFrequencyValue>.ToAdditionalValueFromValue(exciteFrequency);
            }
        }

        private int GetQuantumXBitSequenceValueFromEnum(BitSequence bitSequence)
        {
            // The device encodes big endian as 0 and little endian as 1. Any other value is passed
            // through as its number. GetApiBitSequenceEnumValue is the reverse of this mapping.
            switch (bitSequence)
            {
                    case BitSequence.LittleEndian:
                    return 1;
                    case BitSequence.BigEndian:
                    return 0;
                default:
                    return (int)bitSequence;
            }
        }

        private BitSequence GetApiBitSequenceEnumValue(int bitSequence)
        {
            switch (bitSequence)
            {
                case 0:
                    return BitSequence.BigEndian;
                case 1:
                    return BitSequence.LittleEndian;
                default:
                    // Numbers other than 0 and 1 go to the generic enum conversion, which may
                    // throw for undefined values.
                    return EnumConverter<BitSequence>.ToEnumFromValue(bitSequence);
            }
        }
    }
}
