/*
 * Stores sensors of several kinds in a fresh test database and reads them back field by field. One
 * test walks a bridge sensor through insert, read, update, copy, move between categories and
 * delete. A theory writes a sensor with each scaling type and compares the stored scaling. The
 * rest cover table scalings without points, CAN bus settings, thermocouple types, and the
 * exceptions for a missing or mismatched category and scaling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.SensorDB.Exceptions;
using Xunit;

namespace Seldavik.Api.SensorDB.Tests
{
    /// <summary>
    /// Sensors with their scalings through SensorDBManager.
    /// </summary>
    public class SensorTests
    {
        /// <summary>
        /// Inserts a deletable category directly under the root, the one category without a parent.
        /// </summary>
        private static Category AddCategory(ISensorDB db, string description)
        {
            var category = new Category { Description = description, ParentCategoryID = db.GetCategories().Single(c => !c.ParentCategoryID.HasValue).CategoryID, IsDeletable = true };
            db.InsertCategory(category);
            return category;
        }

        [Fact]
        public void AddReadUpdateCopyMoveAndDeleteSensors()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var bridges = AddCategory(db, "Bridges");
                var others = AddCategory(db, "Others");

                var sensor = new BridgeSensor { Description = "Load cell", Category = bridges, SerialNumber = "SN1", CalibrationDate = new DateTime(2020, 5, 4), ExpectedShuntValue = 1.25m };
                sensor.Wiring = BridgeSensorWiring.FourWire;
                sensor.Impedance = 700m;
                db.InsertSensor(sensor);
                // InsertSensor gives the object its new SensorID.
                Assert.NotEqual(0, sensor.SensorID);
                Assert.True(db.SensorExist(sensor.SensorID));

                // Reads the sensor back by UniqueName; the by-ID overload is used further down.
                var read = (BridgeSensor)db.GetSensor(sensor.UniqueName);
                Assert.Equal(sensor.SensorID, read.SensorID);
                Assert.Equal("Load cell", read.Description);
                Assert.Equal("SN1", read.SerialNumber);
                Assert.Equal(new DateTime(2020, 5, 4), read.CalibrationDate);
                Assert.Equal(1.25m, read.ExpectedShuntValue);
                Assert.Equal(BridgeSensorWiring.FourWire, read.Wiring);
                Assert.Equal(700m, read.Impedance);
                Assert.Equal(bridges.CategoryID, read.Category.CategoryID);
                // A freshly read sensor matches its stored state.
                Assert.False(db.HasChangedInDB(read));

                read.Description = "Load cell 2t";
                read.Impedance = 350m;
                db.UpdateSensor(read);
                // sensor still holds the state from before the update made through read, so it now
                // differs from the database.
                Assert.True(db.HasChangedInDB(sensor));
                var updated = (BridgeSensor)db.GetSensor(sensor.SensorID);
                Assert.Equal("Load cell 2t", updated.Description);
                Assert.Equal(350m, updated.Impedance);

                // The copy has no ID and a new UniqueName, so InsertSensor adds it as a second
                // sensor.
                var copy = updated.Copy();
                Assert.Equal(0, copy.SensorID);
                Assert.NotEqual(updated.UniqueName, copy.UniqueName);
                db.InsertSensor(copy);
                Assert.Equal(2, db.GetSensors(bridges).Count);

                copy.Category = others;
                // Category moves go through UpdateCategoryOfSensors, and both GetSensors(category)
                // and GetSensorsBase then reflect the move.
                db.UpdateCategoryOfSensors(new List<Sensor> { copy });
                Assert.Equal(copy.SensorID, db.GetSensors(others).Single().SensorID);
                Assert.Equal(others.CategoryID, db.GetSensorsBase().Single(s => s.SensorID == copy.SensorID).Category.CategoryID);

                db.DeleteSensor(sensor.SensorID);
                // A deleted ID reads back as null rather than throwing.
                Assert.Null(db.GetSensor(sensor.SensorID));
                db.DeleteSensors(new List<int> { copy.SensorID });
                Assert.Empty(db.GetSensors());
            }
        }

        /// <summary>
        /// Supplies one scaling instance per theory case. The theory overwrites their engineering
        /// ranges.
        /// </summary>
        public static IEnumerable<object[]> Scalings()
        {
            yield return new object[] { new TwoPointScaling(0, 2m, "kg", 0, 100m, true) };
            yield return new object[] { new ZeroSpanScaling { ElectricalZero = 4m, ElectricalSensitivity = 16m, EngineeringNominal = 100m, EngineeringUnit = "bar" } };
            yield return new object[] { new TableScaling { ScalingPoints = new List<ScalingPoint> { new ScalingPoint(0, 0), new ScalingPoint(1, 10), new ScalingPoint(2, 30) }, EngineeringUnit = "N" } };
            var polynomial = new PolynomialScaling { MaxElectricalRange = 5m, EngineeringUnit = "°C" };
            polynomial.PolynomialSegments.Add(new PolynomialSegment(0) { PolynomialTerms = { new PolynomialTerm(0.25m, 0), new PolynomialTerm(1.5m, 1) } });
            polynomial.PolynomialSegments.Add(new PolynomialSegment(2.5) { PolynomialTerms = { new PolynomialTerm(3m, 2) } });
            yield return new object[] { polynomial };
            yield return new object[] { new GageFactorScaling { GageFactor = 2.05m, BridgeFactor = 1m, EngineeringUnit = "µm/m" } };
            yield return new object[] { new InternalScaling { EngineeringUnit = "mV/V" } };
            yield return new object[] { new OffScaling() };
        }

        [Theory]
        [MemberData(nameof(Scalings))]
        public void EveryScalingTypeRoundTrips(Scaling scaling)
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                // These ranges replace whatever each scaling was built with, so the read values
                // can be checked against fixed numbers.
                scaling.MinEngineeringRange = -10m;
                scaling.MaxEngineeringRange = 90m;
                var sensor = new BridgeSensor { Description = "Bridge", Category = AddCategory(db, "C"), Scaling = scaling };
                db.InsertSensor(sensor);

                // Written twice: an update replaces the detail rows of the scaling.
                db.UpdateSensor(sensor);
                // The test database holds only this sensor.
                var read = db.GetSensors().Single().Scaling;

                Assert.Equal(scaling.GetType(), read.GetType());
                Assert.Equal(scaling.EngineeringUnit, read.EngineeringUnit);
                Assert.Equal(-10m, read.MinEngineeringRange);
                Assert.Equal(90m, read.MaxEngineeringRange);
                Assert.Equal(scaling.IsEngineeringRangeRms, read.IsEngineeringRangeRms);
                // Scalings that can calculate are compared at 0.5, 1.5 and 3, so the stored
                // points, segments and terms must survive the round trip. 3 lies above the table's
                // last point and in the polynomial's second segment.
                var calculation = scaling as IScalingCalculation;
                if (calculation != null)
                {
                    foreach (var x in new[] { 0.5m, 1.5m, 3m })
                    {
                        Assert.Equal(calculation.CalculateEngineeringValue(x), ((IScalingCalculation)read).CalculateEngineeringValue(x));
                    }
                }
            }
        }

        [Fact]
        public void TableScalingWithoutPointsIsListed()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                db.InsertSensor(new BridgeSensor { Description = "Bridge", Category = AddCategory(db, "C"), Scaling = new TableScaling { EngineeringUnit = "N" } });

                // A table with no points reads back with an empty list, not null, because
                // Assert.Empty throws on null.
                Assert.Empty(((TableScaling)db.GetSensors().Single().Scaling).ScalingPoints);
            }
        }

        [Fact]
        public void CanBusSensorRoundTripsWithItsScalingAndSettings()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var sensor = new CanBusSensor { Description = "Speed", Category = AddCategory(db, "CAN"), MessageID = 0x123, StartBit = 8, SignalLength = 16, RawValueFormat = RawValueFormat.Float32, BitSequence = BitSequence.Motorola, ActiveQuery = "01 0D" };
                // Offset −40 and factor 0.5 are the first two arguments, as the assertions below
                // show.
                sensor.Scaling = new CanBusScaling(-40m, 0.5m, "km/h", -40m, 200m, false);
                db.InsertSensor(sensor);

                var read = (CanBusSensor)db.GetSensor(sensor.SensorID);
                Assert.Equal(0x123, read.MessageID);
                Assert.Equal(16, read.SignalLength);
                Assert.Equal(RawValueFormat.Float32, read.RawValueFormat);
                Assert.Equal(BitSequence.Motorola, read.BitSequence);
                Assert.Equal("01 0D", read.ActiveQuery);
                var scaling = (CanBusScaling)read.Scaling;
                Assert.Equal(-40m, scaling.Offset);
                Assert.Equal(0.5m, scaling.Factor);
            }
        }

        [Fact]
        public void ThermoCoupleTypesAreListedInsertedAndDeleted()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                db.InsertThermoCoupleType("K");
                db.InsertThermoCoupleType("J");
                // The types were inserted as K then J but are listed sorted.
                Assert.Equal(new[] { "J", "K" }, db.GetThermoCoupleTypes());

                db.DeleteThermoCoupleType("K");
                Assert.Equal(new[] { "J" }, db.GetThermoCoupleTypes());
            }
        }

        [Fact]
        public void SensorsWithMissingOrMismatchedPartsAreRefused()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var category = AddCategory(db, "C");
                // NotSupportedSensor is refused as a type.
                Assert.Throws<SensorNotSupportedException>(() => db.InsertSensor(new NotSupportedSensor { Category = category }));
                // A sensor without a category is refused.
                Assert.Throws<CategoryNotAssignedException>(() => db.InsertSensor(new VoltageSensor()));
                // Here the category is set but the scaling is null.
                Assert.Throws<ScalingNotAssignedException>(() => db.InsertSensor(new VoltageSensor { Category = category, Scaling = null }));
                // A CAN bus scaling on a voltage sensor is refused on insert, and the next line
                // refuses a two-point scaling on a CAN bus sensor on update.
                Assert.Throws<ScalingNotSupportedException>(() => db.InsertSensor(new VoltageSensor { Category = category, Scaling = new CanBusScaling() }));
                Assert.Throws<ScalingNotSupportedException>(() => db.UpdateSensor(new CanBusSensor { Category = category, Scaling = new TwoPointScaling() }));
                // None of the refused sensors was stored.
                Assert.Empty(db.GetSensors());
            }
        }
    }
}
