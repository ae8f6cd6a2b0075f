using System;
using System.Diagnostics.CodeAnalysis;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.SensorDB.Utils;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    /// <summary>
    /// This is a Pt resistance thermometer (Pt100, Pt1000, ...).
    /// </summary>
    [Serializable]
    public class PtSensor : Sensor
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="PtSensor"/> class.
        /// </summary>
        public PtSensor()
        {
            // Defaults for a new Pt sensor: a Pt100 in four-wire connection, measured in °C.
            NominalResistance = 100;
            Wiring = PtSensorWiring.FourWire;
            ElectricalUnit = "°C";
            Scaling = new InternalScaling() { EngineeringUnit = "°C" };
        }
        #endregion

        #region Public ReadOnly PROPERTY declarations
        /// <summary>
        /// Gets the type of the sensor (PT).
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1065:DoNotRaiseExceptionsInUnexpectedLocations")]
        public override SensorType SensorType { get { return SensorType.Pt; } }
        #endregion

        #region PUBLIC PROPERTY declarations
        /// <summary>
        /// Gets or sets the nominal resistance in Ohm at 0 °C (100 for a Pt100).
        /// </summary>
        public int NominalResistance { get; set; }

        /// <summary>
        /// Gets or sets the wiring of the sensor.
        /// </summary>
        public PtSensorWiring Wiring { get; set; }
        #endregion

        #region PUBLIC METHOD declarations
        /// <summary>
        /// Gets the minimum engineering value of Pt sensors in the scaling's unit.
        /// </summary>
        public decimal GetMinEngineeringOfPt()
        {
            return ThermoSensorRangesaa.GetMinEngineeringOfPt(Scaling.EngineeringUnit);
        }

        /// <summary>
        /// Gets the maximum engineering value of Pt sensors in the scaling's unit.
        /// </summary>
        public decimal GetMaxEngineeringOfPt()
        {
            return ThermoSensorRangesaa.GetMaxEngineeringOfPt(Scaling.EngineeringUnit);
        }
        #endregion
    }
}
