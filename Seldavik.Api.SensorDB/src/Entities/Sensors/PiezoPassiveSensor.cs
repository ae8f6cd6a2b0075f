/*
 * Defines the PiezoPassive sensor type with a settable DischargeTimeType. The constructor presets
 * that setting to Slow, the electrical unit to "nC" and the scaling to TwoPointScaling(0, 1, "%",
 * 0, 100).
 */
using System;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;

namespace Seldavik.Api.SensorDB.Entities.Sensors
{
    [Serializable]
    public class PiezoPassiveSensor : Sensor
    {
        public PiezoPassiveSensor()
        {
            DischargeTimeType = DischargeTimeType.Slow;
            ElectricalUnit = "nC";
            Scaling = new TwoPointScaling(0, 1, "%", 0, 100);
        }

        public override SensorType SensorType => 
            SensorType.PiezoPassive;

        public DischargeTimeType DischargeTimeType { get; set; }
    }
}
