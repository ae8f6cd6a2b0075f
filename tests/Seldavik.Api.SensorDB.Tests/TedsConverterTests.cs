/*
 * Tests TedsConverter by writing sensors into binary TEDS images and reading them back with the
 * same TID. A theory feeds bridge, voltage and thermocouple sensors that carry different scaling
 * kinds and share one set of identification fields. It compares the JSON of the written and read
 * sensors. Separate facts check three things: the channel name is stored only when the channel
 * option is set, a flipped bit makes reading fail with ERR_NODES, and an image whose generic type
 * the converter does not map reads back as null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SELDAVIK.TEDS;
using SELDAVIK.TEDS.Data_Types;
using Seldavik.Api.SensorDB.Dal.Converter;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Xunit;
using Sensor = Seldavik.Api.SensorDB.Entities.Sensor;

namespace Seldavik.Api.SensorDB.Tests
{
    public class TedsConverterTests
    {
        /// <summary>
        /// Passed both when building and when reading each image.
        /// </summary>
        private const string TID = "2D00000123456789";

        /// <summary>
        /// Fills the manufacturer, calibration and storage fields on any sensor and returns the
        /// same instance, so it can wrap an object initializer inside a yield.
        /// </summary>
        private static T Identified<T>(T sensor) where T : Sensor
        {
            sensor.ManufacturerName = "Seldavik";
            sensor.ModelName = "U93";
            sensor.SerialNumber = "123456";
            sensor.CalibrationDate = new DateTime(2026, 1, 31);
            sensor.CalibrationExpirationDate = new DateTime(2027, 1, 31);
            sensor.CalibratedBy = "ABC";
            sensor.StorageLocation = "Rack 3";
            return sensor;
        }

        /// <summary>
        /// Builds two segments, constructed with -5 and 0, holding two terms and one term
        /// respectively, so a multi-segment polynomial is exercised.
        /// </summary>
        private static PolynomialScaling NewPolynomial()
        {
            PolynomialSegment low = new PolynomialSegment(-5);
            low.PolynomialTerms.Add(new PolynomialTerm(0.5m, 0));
            low.PolynomialTerms.Add(new PolynomialTerm(2, 2));
            PolynomialSegment high = new PolynomialSegment(0);
            high.PolynomialTerms.Add(new PolynomialTerm(3, 1));
            return new PolynomialScaling { EngineeringUnit = "Nm", PolynomialSegments = new List<PolynomialSegment> { low, high } };
        }

        /// <summary>
        /// Bridge, voltage and thermocouple sensors, each scaling kind the TEDS holds.
        /// </summary>
        public static IEnumerable<object[]> Sensors()
        {
            yield return new object[] { Identified(new BridgeSensor
            {
                BridgeType = BridgeType.HalfBridge, PreferredExcitationVoltage = 5, CarrierFrequencyValue = 600, Impedance = 700,
                Scaling = new TwoPointScaling(0.1m, 2, "kN", 0, 50)
            }) };
            yield return new object[] { Identified(new BridgeSensor
            {
                Scaling = new GageFactorScaling { GageFactor = 2.05m, BridgeFactor = 4, EngineeringUnit = "um/m" }
            }) };
            yield return new object[] { Identified(new VoltageSensor
            {
                CurrentType = CurrentType.AC, ActiveSupplyValue = 12,
                Scaling = new ZeroSpanScaling { ElectricalZero = 0.5m, ElectricalSensitivity = 9.5m, EngineeringNominal = 250, EngineeringUnit = "bar" }
            }) };
            yield return new object[] { Identified(new VoltageSensor
            {
                Scaling = new TableScaling
                {
                    EngineeringUnit = "mm",
                    ScalingPoints = new List<ScalingPoint> { new ScalingPoint(0, 0), new ScalingPoint(5, 20), new ScalingPoint(10, 30) }
                }
            }) };
            yield return new object[] { Identified(new VoltageSensor { Scaling = NewPolynomial() }) };
            // ThermoCoupleSensor comes with a scaling of its own, so only its unit is changed.
            ThermoCoupleSensor thermoCouple = Identified(new ThermoCoupleSensor { ThermoCoupleType = "J" });
            thermoCouple.Scaling.EngineeringUnit = "°F";
            yield return new object[] { thermoCouple };
        }

        [Theory]
        [MemberData(nameof(Sensors))]
        public void SensorComesBackFromItsTedsImage(Sensor written)
        {
            TedsConverter converter = new TedsConverter();

            // The fourth argument is false, so per the channel-name test the "Channel 1" name is
            // not written into the image.
            byte[] image = converter.GetBinaryTedsImage(TID, written.SensorID.ToString(), written, false, "Channel 1");
            Sensor read = converter.GetSensor(image, TID);

            // The type is asserted first because the JSON comparison alone would not catch a
            // different subclass with equal fields.
            Assert.IsType(written.GetType(), read);
            // UniqueName and LastModifiedDate are copied over before comparing, so the JSON match
            // covers every other serialized property.
            read.UniqueName = written.UniqueName;
            read.LastModifiedDate = written.LastModifiedDate;
            Assert.Equal(JsonConvert.SerializeObject(written), JsonConvert.SerializeObject(read));
        }

        [Fact]
        public void ChannelNameIsWrittenOnlyWithTheChannelTedsOption()
        {
            TedsConverter converter = new TedsConverter();
            BridgeSensor sensor = new BridgeSensor();

            // Same sensor and TID; only the channel-option flag differs between the two images.
            Sensor withName = converter.GetSensor(converter.GetBinaryTedsImage(TID, "7", sensor, true, "Force 1"), TID);
            Sensor withoutName = converter.GetSensor(converter.GetBinaryTedsImage(TID, "7", sensor, false, "Force 1"), TID);

            Assert.Equal("Force 1", withName.PreferredChannelName);
            Assert.Null(withoutName.PreferredChannelName);
        }

        [Fact]
        public void DamagedImageIsRefused()
        {
            TedsConverter converter = new TedsConverter();
            byte[] image = converter.GetBinaryTedsImage(TID, "7", Identified(new BridgeSensor()), false, null);
            // XOR with 0x10 flips one bit in the middle byte.
            image[image.Length / 2] ^= 0x10;

            TedsException exception = Assert.Throws<TedsException>(() => converter.GetSensor(image, TID));

            // The damage must surface as ERR_NODES specifically, not as any TedsException.
            Assert.Equal((int)eErrorCode.ERR_NODES, exception.ErrorCode);
        }

        [Fact]
        public void UnknownSensorTypeGivesNoSensor()
        {
            // Writes the image directly through TedsApi, bypassing TedsConverter, with a generic
            // type that GetSensor turns into null instead of throwing.
            byte[] image = TedsApi.GetBinaryTedsImage(new SensorParameters { Sensor = new SELDAVIK.TEDS.Data_Types.Sensor { GenericType = "Microphone" } });

            Assert.Null(new TedsConverter().GetSensor(image, TID));
        }
    }
}
