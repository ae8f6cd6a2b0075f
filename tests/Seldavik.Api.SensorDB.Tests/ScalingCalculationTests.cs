/*
 * Calculates electrical and engineering values with each scaling type directly, without a
 * database, and compares them with results worked out by hand. Tables and polynomials are built
 * from plain numbers. Thermocouple and PT sensors come from SensorFactory so their engineering
 * ranges can be checked in a chosen unit.
 */
using System.Collections.Generic;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Xunit;

namespace Seldavik.Api.SensorDB.Tests
{
    /// <summary>
    /// Electrical to physical values and back, for each scaling type, through the scaling
    /// entities as the drivers use them.
    /// </summary>
    public class ScalingCalculationTests
    {
        /// <summary>
        /// Reads xy as pairs of electrical value then engineering value, so it expects an even
        /// count.
        /// </summary>
        private static TableScaling Table(params decimal[] xy)
        {
            var points = new List<ScalingPoint>();
            for (var i = 0; i < xy.Length; i += 2)
            {
                points.Add(new ScalingPoint(xy[i], xy[i + 1]));
            }
            return new TableScaling { ScalingPoints = points };
        }

        [Fact]
        public void LinearScalingsConvertBothWays()
        {
            // Maps 0..2 electrical to 0..100 kg, a slope of 50.
            var twoPoint = new TwoPointScaling(0, 2m, "kg", 0, 100m);
            Assert.Equal(50m, twoPoint.CalculateEngineeringValue(1m));
            Assert.Equal(0.5m, twoPoint.CalculateElectricalValue(25m));
            // 3 lies above the electrical end point and is extrapolated on the same line: 3 × 50 =
            // 150.
            Assert.Equal(150m, twoPoint.CalculateEngineeringValue(3m));
            // One third comes back as 0.333333, rounded to six decimal places.
            Assert.Equal(0.333333m, new TwoPointScaling(0, 3m, "kg", 0, 1m).CalculateEngineeringValue(1m));

            var zeroSpan = new ZeroSpanScaling { ElectricalZero = 4m, ElectricalSensitivity = 16m, EngineeringNominal = 100m };
            // (12 − 4) / 16 × 100 = 50, and in reverse, 4 + 16 × 100 / 100 = 20.
            Assert.Equal(50m, zeroSpan.CalculateEngineeringValue(12m));
            Assert.Equal(20m, zeroSpan.CalculateElectricalValue(100m));

            var gage = new GageFactorScaling { GageFactor = 2m, BridgeFactor = 1m, MinEngineeringRange = -2000m, MaxEngineeringRange = 1000m };
            // 1000 × 2 × 1 / 4000 = 0.5.
            Assert.Equal(0.5m, gage.CalculateElectricalValue(1000m));
            Assert.Equal(1000m, gage.CalculateEngineeringValue(0.5m));
            // The expected 1 is 2000 × 2 / 4000, taken from the magnitude of the minimum (−2000).
            // The maximum (1000) would give 0.5.
            Assert.Equal(1m, gage.MaxElectricalRange);
        }

        [Fact]
        public void TableScalingInterpolatesInsideAndExtrapolatesOutside()
        {
            var rising = Table(0, 0, 1m, 10m, 2m, 30m);
            // 1.5 lies between (1, 10) and (2, 30): 10 + 0.5 × 20 = 20.
            Assert.Equal(20m, rising.CalculateEngineeringValue(1.5m));
            Assert.Equal(1.5m, rising.CalculateElectricalValue(20m));
            // Outside the table the nearest segment's slope continues: 30 + 20 = 50 above the last
            // point, and 0 − 10 = −10 below the first.
            Assert.Equal(50m, rising.CalculateEngineeringValue(3m));
            Assert.Equal(-10m, rising.CalculateEngineeringValue(-1m));

            // The points are given out of electrical order. The expected values hold for them
            // sorted as (0, 100), (1, 80), (2, 0); for example, 1.5 gives 80 − 0.5 × 80 = 40.
            var falling = Table(2m, 0, 0, 100m, 1m, 80m);
            Assert.Equal(40m, falling.CalculateEngineeringValue(1.5m));
            Assert.Equal(90m, falling.CalculateEngineeringValue(0.5m));
            Assert.Equal(0.5m, falling.CalculateElectricalValue(90m));
            Assert.Equal(1.5m, falling.CalculateElectricalValue(40m));
        }

        [Fact]
        public void PolynomialScalingUsesTheSegmentOfTheValue()
        {
            var polynomial = new PolynomialScaling();
            // From electrical 0 the value is 0.25 + 1.5x, and from 2.5 it is 3x².
            polynomial.PolynomialSegments.Add(new PolynomialSegment(0) { PolynomialTerms = { new PolynomialTerm(0.25m, 0), new PolynomialTerm(1.5m, 1) } });
            polynomial.PolynomialSegments.Add(new PolynomialSegment(2.5) { PolynomialTerms = { new PolynomialTerm(3m, 2) } });

            // 2 falls in the first segment: 0.25 + 3 = 3.25. 3 falls in the second: 3 × 9 = 27.
            Assert.Equal(3.25m, polynomial.CalculateEngineeringValue(2m));
            Assert.Equal(27m, polynomial.CalculateEngineeringValue(3m));
            // Below the first segment, and with no segments at all, the result is 0.
            Assert.Equal(0m, polynomial.CalculateEngineeringValue(-1m));
            Assert.Equal(0m, new PolynomialScaling().CalculateEngineeringValue(1m));
        }

        [Fact]
        public void ThermoCoupleAndPtRangesFollowTypeAndUnit()
        {
            var thermoCouple = (ThermoCoupleSensor)SensorFactory.CreateSensor(Enums.SensorType.ThermoCouple);
            // The type is given with a leading space and in lower case, and the expected ranges
            // are in °F.
            thermoCouple.ThermoCoupleType = " k";
            thermoCouple.Scaling.EngineeringUnit = "°F";
            Assert.Equal(-252.4m, thermoCouple.GetMinEngineering());
            Assert.Equal(2577.2m, thermoCouple.GetMaxEngineering());

            var pt = (PtSensor)SensorFactory.CreateSensor(Enums.SensorType.PT);
            // The PT range is asked for in kelvin.
            pt.Scaling.EngineeringUnit = "K";
            Assert.Equal(33.15m, pt.GetMinEngineeringOfPt());
            Assert.Equal(1373.15m, pt.GetMaxEngineeringOfPt());
        }
    }
}
