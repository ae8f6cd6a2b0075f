using Seldavik.Api.Mgc.Enums;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.Mgc.Utils
{
    /// <summary>
    /// Maps the codes of the sensor adaptation reply (adaptation code, additional function code)
    /// to SensorDB sensor settings.
    /// </summary>
    internal static class MgcSensorMapper
    {
        #region consts

        /// <summary>
        /// Adaptation code of a 3-wire connection (any other code is 4-wire).
        /// </summary>
        private const int WIRING_3L = (int)Wiring.Wiring3L;

        #endregion

        /// <summary>
        /// Sensor type of an additional function code.
        /// </summary>
        internal static SensorType GetSensorTypeFromSAD(int sensorAdditionalFunctionCode)
        {
            switch (sensorAdditionalFunctionCode)
            {
                case 425:
                case 426:
                    return SensorType.Voltage;
                case 427:
                case 435:
                    return SensorType.Current;
                case 350:
                case 351:
                case 352:
                case 356:
                case 357:
                    return SensorType.Bridge;
                case 358:
                    return SensorType.LVDT;
                case 380:
                case 381:
                case 382:
                case 383:
                case 384:
                case 386:
                case 387:
                case 388:
                    return SensorType.ThermoCouple;
                case 385:
                    return SensorType.Potentiometer;
                case 390:
                case 391:
                    return SensorType.PT;
                case 395:
                    return SensorType.Resistance;
                case 440:
                    return SensorType.IEPE;
                case 445:
                    return SensorType.PassivePiezo;
                case 520:
                case 521:
                case 537:
                    return SensorType.ActiveFrequency;
                case 525:
                case 530:
                case 531:
                case 532:
                case 538:
                    return SensorType.Counter;
                case 527:
                    return SensorType.PWM;
                default:
                    return SensorType.Unknown;
            }
        }

        /// <summary>
        /// Electrical input range of an additional function code, in the electrical unit of the
        /// scaling (V, mA, mV/V, Hz, pulses, %, Ohm, pC).
        /// </summary>
        internal static void GetMinAndMaxElectrical(int sensorAdditionalFunctionCode, out decimal minElectrical, out decimal maxElectrical,
            AmplifierType amplifierType, BridgeSensor bridgeSensor, ConnectionBoardType connectionBoardType)
        {
            switch (GetSensorTypeFromSAD(sensorAdditionalFunctionCode))
            {
                case SensorType.Current:
                    minElectrical = sensorAdditionalFunctionCode == 435 ? 4 : -20;
                    maxElectrical = 20;
                    break;
                case SensorType.Bridge:
                    // inductive bridges and those without carrier measure up to 100 mV/V, the others 4 mV/V
                    maxElectrical = (bridgeSensor != null && (bridgeSensor.IsInductive || GetCarrierFrequency(amplifierType) == 0)) ? 100 : 4;
                    minElectrical = -maxElectrical;
                    break;
                case SensorType.LVDT:
                    minElectrical = -100;
                    maxElectrical = 100;
                    break;
                case SensorType.Potentiometer:
                    minElectrical = 0;
                    maxElectrical = 1000;
                    break;
                case SensorType.Resistance:
                    minElectrical = 0;
                    maxElectrical = 5000;
                    break;
                case SensorType.PassivePiezo:
                    minElectrical = -1000000;
                    maxElectrical = 1000000;
                    break;
                case SensorType.ActiveFrequency:
                    minElectrical = 0;
                    maxElectrical = 1000000;
                    break;
                case SensorType.Counter:
                    // the ML460 counts with 32 bits, the other amplifiers with 24 bits
                    maxElectrical = amplifierType == AmplifierType.ML460 ? 2147483647 : 8388607;
                    minElectrical = -maxElectrical;
                    break;
                case SensorType.PWM:
                    minElectrical = 0;
                    maxElectrical = 100;
                    break;
                default:
                    minElectrical = -10;
                    maxElectrical = 10;
                    break;
            }
        }

        /// <summary>
        /// Bridge type of an additional function code.
        /// </summary>
        internal static BridgeType GetBridgeType(int sensorAdditionalFunctionCode)
        {
            switch (sensorAdditionalFunctionCode)
            {
                case 351:
                case 357:
                    return BridgeType.HalfBridge;
                case 352:
                    return BridgeType.QuarterBridge;
                default:
                    return BridgeType.FullBridge;
            }
        }

        /// <summary>
        /// Wiring of a bridge: full bridges are wired with 6 wires, half bridges with 5, quarter
        /// bridges with 3 or 4 wires as the adaptation code says.
        /// </summary>
        internal static BridgeSensorWiring GetBridgeSensorWiring(int sensorAdaptationCode, int sensorAdditionalFunctionCode)
        {
            switch (GetBridgeType(sensorAdditionalFunctionCode))
            {
                case BridgeType.HalfBridge:
                    return BridgeSensorWiring.FiveWire;
                case BridgeType.QuarterBridge:
                    return sensorAdaptationCode == WIRING_3L ? BridgeSensorWiring.ThreeWire : BridgeSensorWiring.FourWire;
                default:
                    return BridgeSensorWiring.SixWire;
            }
        }

        /// <summary>
        /// Carrier frequency in Hz of an amplifier; 0 for DC amplifiers.
        /// </summary>
        internal static decimal GetCarrierFrequency(AmplifierType amplifierType)
        {
            switch (amplifierType)
            {
                case AmplifierType.ML30:
                    return 600;
                case AmplifierType.ML50:
                case AmplifierType.ML51:
                case AmplifierType.ML55:
                case AmplifierType.ML55S6:
                    return 4800;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// True for the inductive bridges and the LVDT.
        /// </summary>
        internal static bool IsInductive(int sensorAdditionalFunctionCode)
        {
            return sensorAdditionalFunctionCode == 356 || sensorAdditionalFunctionCode == 357 || sensorAdditionalFunctionCode == 358;
        }

        /// <summary>
        /// Nominal resistance in Ohm of a bridge or PT sensor.
        /// </summary>
        internal static decimal GetImpedance(int sensorAdditionalFunctionCode)
        {
            switch (sensorAdditionalFunctionCode)
            {
                case 390:
                    return 100;
                case 391:
                    return 1000;
                case 352:
                    return 120;
                default:
                    return 350;
            }
        }

        /// <summary>
        /// Thermocouple type letter of an additional function code.
        /// </summary>
        internal static string GetThermoCoupleType(int sensorAdditionalFunctionCode)
        {
            switch (sensorAdditionalFunctionCode)
            {
                case 381:
                    return "J";
                case 382:
                    return "T";
                case 383:
                    return "E";
                case 384:
                    return "N";
                case 386:
                    return "R";
                case 387:
                    return "S";
                case 388:
                    return "B";
                default:
                    return "K";
            }
        }

        /// <summary>
        /// Wiring of a PT sensor from the adaptation code.
        /// </summary>
        internal static PtSensorWiring GetPtSensorWiring(int sensorAdaptationCode)
        {
            return sensorAdaptationCode == WIRING_3L ? PtSensorWiring.ThreeWire : PtSensorWiring.FourWire;
        }

        /// <summary>
        /// Wiring of a resistance sensor from the adaptation code.
        /// </summary>
        internal static ResistanceSensorWiring GetResistanceSensorWiring(int sensorAdaptationCode)
        {
            return sensorAdaptationCode == WIRING_3L ? ResistanceSensorWiring.ThreeWire : ResistanceSensorWiring.FourWire;
        }
    }
}
