/*
 * Checks that sensors of several concrete types come back intact from SensorDBManager's XML
 * serializers, and that Sensor.Copy makes a new, independent sensor. The round-trip test needs a
 * TestDatabase to get a manager and a temp file name. The copy test uses entities alone. After
 * reading back, the checks compare derived types, unique names and a few type-specific properties.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.FbgCalibration;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Xunit;

namespace Seldavik.Api.SensorDB.Tests
{
    /// <summary>
    /// XML serialization of sensors (every sensor and scaling type known) and cloning.
    /// </summary>
    public class SerializationTests
    {
        /// <summary>
        /// The list is typed as List&lt;Sensor&gt;, so reading it back must restore each derived
        /// type, not just the base fields.
        /// </summary>
        [Fact]
        public void SensorsRoundTripThroughXml()
        {
            using (var database = new TestDatabase())
            {
                var manager = database.Manager;
                var polynomial = new PolynomialScaling { MaxElectricalRange = 2m, EngineeringUnit = "N" };
                // One segment with a single term; evaluating this scaling at 2 gives 4, which the
                // read-back check relies on.
                polynomial.PolynomialSegments.Add(new PolynomialSegment(0) { PolynomialTerms = { new PolynomialTerm(2m, 1) } });
                var sensors = new List<Sensor>
                {
                    new BridgeSensor { Description = "Bridge", Wiring = BridgeSensorWiring.FourWire, Scaling = polynomial },
                    new CounterSensor { Description = "Counter", DigitalInputType = DigitalInputType.ActiveLow, Signal2Type = Signal2Type.Dynamic },
                    new PtSensor { Description = "Pt1000", NominalResistance = 1000, Wiring = PtSensorWiring.ThreeWire },
                    new FbgGenericSensor { Description = "FBG", FbgMultiFactorCalibration = new FbgMultiFactorCalibration { CalibrationFactorX0 = 1.5, CalibrationFactorX1 = 2.5, CalibrationFactorX2 = 3.5 } },
                    new CanBusSensor { Description = "CAN", MessageID = 7, Scaling = new CanBusScaling(1m, 2m, "V", 0m, 10m, false) },
                };

                var xml = manager.XmlSerializeToString(sensors);
                var read = manager.XmlDeserializeFromString<List<Sensor>>(xml);

                // Comparing the type sequences in order shows that both list order and the
                // concrete subclasses survive.
                Assert.Equal(sensors.Select(s => s.GetType()), read.Select(s => s.GetType()));
                Assert.Equal(sensors.Select(s => s.UniqueName), read.Select(s => s.UniqueName));
                // Proves the polynomial's segment and term made the trip: input 2 still yields 4.
                Assert.Equal(4m, ((IScalingCalculation)read[0].Scaling).CalculateEngineeringValue(2m));
                Assert.Equal(DigitalInputType.ActiveLow, ((CounterSensor)read[1]).DigitalInputType);
                Assert.Equal(Signal2Type.Dynamic, ((CounterSensor)read[1]).Signal2Type);
                Assert.Equal(1000, ((PtSensor)read[2]).NominalResistance);
                Assert.Equal(2.5, ((FbgGenericSensor)read[3]).FbgMultiFactorCalibration.CalibrationFactorX1);
                Assert.Equal(2m, ((CanBusScaling)read[4].Scaling).Factor);

                // Reuses the unique temp database path with an .xml suffix. It is deleted here
                // because TestDatabase.Dispose removes only the database file and its .bak.
                var file = database.FileName + ".xml";
                // Serializes a single sensor under the base type Sensor, so the file path must
                // also restore the subclass.
                manager.XmlSerializeToFile(file, sensors[2]);
                Assert.Equal(PtSensorWiring.ThreeWire, ((PtSensor)manager.XmlDeserializeFromFile<Sensor>(file)).Wiring);
                File.Delete(file);
            }
        }

        [Fact]
        public void CopyIsDeepAndNew()
        {
            // Two points, (0,0) and (1,10), so input 1 maps to 10 on the original.
            var table = new TableScaling { ScalingPoints = new List<ScalingPoint> { new ScalingPoint(0, 0), new ScalingPoint(1, 10) } };
            var sensor = new BridgeSensor { SensorID = 5, IsUserDefined = false, Category = new Category { CategoryID = 3 }, Scaling = table };

            var copy = (BridgeSensor)sensor.Copy();

            // The copy does not keep the original's identity: ID reset to 0, marked user-defined,
            // and given a different unique name.
            Assert.Equal(0, copy.SensorID);
            Assert.True(copy.IsUserDefined);
            Assert.NotEqual(sensor.UniqueName, copy.UniqueName);
            Assert.Equal(3, copy.Category.CategoryID);
            // The category keeps its value but is a separate instance.
            Assert.NotSame(sensor.Category, copy.Category);

            ((TableScaling)copy.Scaling).ScalingPoints[1].Y = 20;
            // Editing the copy's point leaves the original at 10, so the scaling points were
            // cloned rather than shared.
            Assert.Equal(10m, table.ScalingPoints[1].Y);
            // With the copy's points now (0,0) and (1,20), input 1 falls exactly on a table point
            // and gives 20.
            Assert.Equal(20m, ((IScalingCalculation)copy.Scaling).CalculateEngineeringValue(1m));
        }
    }
}
