using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;

namespace Seldavik.Api.SensorDB.Utils
{
    /// <summary>
    /// This class provides method for getting min and max engineering ranges of thermocouple sensors and of pt100 sensors.
    /// <para>
    /// The values are <link href="http://www.peacesensors.com/TC_def.htm">taken from this website</link>
    /// </para>
    /// </summary>
    public static class ThermoSensorRangesaa
    {
        #region PRIVATE Static FIELD declarations
        /* We refer to SI standard and use "°C" for degree Celsius according to http://www.unitjuggler.com/en/convert-degree%20c-from-k.html & https://en.wikipedia.org/wiki/Degree_Celsius */
        private const string DEGREE_CELSIUS = "°C"; // same as ALT+0176
        /// <summary>
        /// Units are compared as exact, case-sensitive strings. Only these two symbols trigger a
        /// conversion in GetTemperatureFromDegreeCelsius.
        /// </summary>
        private const string DEGREE_FAHRENHEIT = "°F";
        private const string KELVIN = "K"; // SI standard

        /// <summary>
        /// Min value of PT sensors in °C.
        /// </summary>
        private static readonly decimal MIN_ENGINEERING_PT_IN_CELSIUS = -240m;

        /// <summary>
        /// Max value of PT sensors in °C.
        /// </summary>
        private static readonly decimal MAX_ENGINEERING_PT_IN_CELSIUS = 1100m;
        #endregion

        #region PUBLIC Static METHOD declarations
        /// <summary>
        /// Gets the minimum engineering range for a thermo couple sensor depending on the thermocouple type and the engineering unit.
        /// </summary>
        /// <param name="thermoCoupleSensor">The thermo couple sensor.</param>
        /// <returns>Minimum engineering range depending on thermoCouple Sensor type.</returns>
        public static decimal GetMinEngineeringOfThermoCouple(ThermoCoupleSensor thermoCoupleSensor)
        {
            decimal minTemperatureInC;
            // The type letter is trimmed and upper-cased, so " k" and "K" give the same limit. Any
            // letter not listed throws ArgumentException. ThermoCoupleType and Scaling must be
            // non-null.
            switch (thermoCoupleSensor.ThermoCoupleType.Trim().ToUpper())
            {
                case "A":
                    minTemperatureInC = 0m;
                    break;
                case "B":
                    minTemperatureInC = 570m;
                    break;
                case "C":
                    minTemperatureInC = 0m;
                    break;
                case "E":
                    minTemperatureInC = -161m;
                    break;
                case "J":
                    minTemperatureInC = -167m;
                    break;
                case "K":
                    minTemperatureInC = -158m;
                    break;
                case "N":
                    minTemperatureInC = -186m;
                    break;
                case "R":
                    minTemperatureInC = 178m;
                    break;
                case "S":
                    minTemperatureInC = 181m;
                    break;
                case "T":
                    minTemperatureInC = -210m;
                    break;
                default:
                    throw new System.ArgumentException("ThermoCoupleSensor.ThermoCoupleType");
            }

            // The limit is tabulated in °C and converted to the scaling's unit. For example, type
            // K minimum -158 °C becomes -252.4 °F or 115.15 K.
            return GetTemperatureFromDegreeCelsius(minTemperatureInC, thermoCoupleSensor.Scaling.EngineeringUnit);
        }

        /// <summary>
        /// Gets the maximum engineering range for a thermo couple sensor depending on the thermocouple type and the engineering unit.
        /// </summary>
        /// <param name="thermoCoupleSensor">The thermo couple sensor.</param>
        /// <returns>Maximum engineering range depending on thermoCouple Sensor type.</returns>
        public static decimal GetMaxEngineeringOfThermoCouple(ThermoCoupleSensor thermoCoupleSensor)
        {
            // This table must list the same letters as the minimum table, so both methods accept
            // and reject the same types.
            decimal maxTemperatureInC;
            switch (thermoCoupleSensor.ThermoCoupleType.Trim().ToUpper())
            {
                case "A":
                    maxTemperatureInC = 2500m;
                    break;
                case "B":
                    maxTemperatureInC = 1814m;
                    break;
                case "C":
                    maxTemperatureInC = 2315m;
                    break;
                case "E":
                    maxTemperatureInC = 1005m;
                    break;
                case "J":
                    maxTemperatureInC = 1192m;
                    break;
                case "K":
                    maxTemperatureInC = 1414m;
                    break;
                case "N":
                    maxTemperatureInC = 1300m;
                    break;
                case "R":
                    maxTemperatureInC = 1769m;
                    break;
                case "S":
                    maxTemperatureInC = 1755m;
                    break;
                case "T":
                    maxTemperatureInC = 393m;
                    break;
                default:
                    throw new System.ArgumentException("ThermoCoupleSensor.ThermoCoupleType");
            }

            // For example, type T maximum 393 °C becomes 739.4 °F or 666.15 K.
            return GetTemperatureFromDegreeCelsius(maxTemperatureInC, thermoCoupleSensor.Scaling.EngineeringUnit);
        }

        /// <summary>
        /// Gets the temperature from degree Celsius, depending on the demanded unit.
        /// </summary>
        /// <param name="valueInDegreeCelcius">The value in degree Celcius, which shall be converted.</param>
        /// <param name="demandedUnit">The demanded unit, as a String, that represents the demanded unit.</param>
        /// <returns>The converted temperature respectively.</returns>
        public static decimal GetTemperatureFromDegreeCelsius(decimal valueInDegreeCelcius, string demandedUnit)
        {
            // Only "°F" and "K" convert. "°C", null, an empty string or any other text returns the
            // Celsius value unchanged. For example, 100 °C gives 212 °F.
            if (demandedUnit == DEGREE_FAHRENHEIT)
                return (valueInDegreeCelcius * 1.8m + 32); //Conversion from Celsius to Fahrenheit: T °F = T °C × 9/5 + 32 => https://www.mathsisfun.com/temperature-conversion.html
            if (demandedUnit == KELVIN)
                return (valueInDegreeCelcius + (decimal)273.15); //Conversion from Celsius to Kelvin: T K = T °C + 273.15  => https://www.mathsisfun.com/temperature-conversion.html

            return valueInDegreeCelcius; //It's about function when engineering unit is not °F or K. So instead of a switch-case it is about if-else for sure.
        }

        /// <summary>
        /// Gets the minimum engineering range for a pt sensor depending on the engineering unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <returns>Minimum engineering range depending on PT Sensor type.</returns>
        public static decimal GetMinEngineeringOfPt(string unit)
        {
            // -240 °C gives -400 °F or 33.15 K. Any other unit leaves it at -240.
            var minTemperature = GetTemperatureFromDegreeCelsius(MIN_ENGINEERING_PT_IN_CELSIUS, unit);

            return minTemperature;
        }

        /// <summary>
        /// Gets the maximum engineering range for a pt sensor depending on the engineering unit.
        /// </summary>
        /// <param name="unit">The unit.</param>
        /// <returns>Maximum engineering range depending on PT Sensor type.</returns>
        public static decimal GetMaxEngineeringOfPt(string unit)
        {
            // 1100 °C gives 2012 °F or 1373.15 K.
            var maxTemperature = GetTemperatureFromDegreeCelsius(MAX_ENGINEERING_PT_IN_CELSIUS, unit);

            return maxTemperature;
        }
        #endregion
    }
}
