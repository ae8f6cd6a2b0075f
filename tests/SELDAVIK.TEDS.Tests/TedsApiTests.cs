/*
 * Round-trips a fully filled SensorParameters through a binary TEDS image.
 * TedsApi.GetBinaryTedsImage encodes it, and TedsApi.GetSensorParameters decodes it again for the
 * same TID. The helpers build the typed arrays the data types hold. NewParameters fills
 * identification, a bridge sensor, two-segment polynomial scaling and signal conditioning, so many
 * members take part in one round trip. Equality is judged on the XML serialization of both
 * objects, plus the segment arrays compared entry by entry.
 */
using System;
using SELDAVIK.TEDS.Data_Types;
using Xunit;

namespace SELDAVIK.TEDS.Tests
{
    public class TedsApiTests
    {
        private static DoubleArray Values(params double[] values)
        {
            DoubleArray array = new DoubleArray();
            // DoubleArray.Set takes the array by reference, so the params array is passed in
            // through a local.
            array.Set(ref values);
            return array;
        }

        private static Segment NewSegment(double start, params double[] coefficients)
        {
            // The degree follows from the coefficient count: (-10, 0.5, 2, 0.25) gives three
            // coefficients and degree 2, and (0, 0.5, 3) gives degree 1.
            return new Segment { Start = start, PolynomialDegree = (byte)(coefficients.Length - 1), CoeffFactors = Values(coefficients) };
        }

        private static SensorParameters NewParameters()
        {
            // The segments start at -10 and 0, and SegmentCount below is set to the same count of
            // 2.
            Segment[] segments = { NewSegment(-10, 0.5, 2, 0.25), NewSegment(0, 0.5, 3) };
            SegmentArray segmentArray = new SegmentArray();
            segmentArray.Set(ref segments);

            // The channel name holds a non-ASCII character, so text encoding is part of the round
            // trip.
            return new SensorParameters
            {
                Identification = new Identification
                {
                    TID = "2D00000123456789", Manufacturer = "Seldavik", Model = "K-U93", SerialNumber = "123456",
                    VersionLetter = "A", VersionNumber = "12", ChannelName = "Kraft \u00fcber", CalDate = "2026-01-31",
                    CalInitials = "ABC", CalPeriod = "365", LocationId = "Rack 3"
                },
                Sensor = new Sensor
                {
                    GenericType = "Bridge", SensorType = "FullBridge", ElecUnit = "mV/V", PhysUnit = "kN", MaxElectrical = 2,
                    ExcitationAmpl = 5, ExcitationFreq = 600, Impedance = 350, IndexEnable = true, S2Enable = eS2Enable.Static,
                    Supply = 2.5
                },
                Scaling = new Scaling
                {
                    ScalingType = eScalingType.Polynomial,
                    Polynomial = new Polynomial { SegmentCount = 2, Segments = segmentArray }
                },
                SignalConditioning = new SignalConditioning
                {
                    SignalConditioningUsage = eSignalConditioningUsage.LowPassFilter | eSignalConditioningUsage.ZeroCompensation,
                    LowpassFilterCharact = "Bessel", LowpassFilterFreq = 100, ZeroValue = 0.01
                }
            };
        }

        [Fact]
        public void SensorParametersComeBackFromTheirTedsImage()
        {
            SensorParameters written = NewParameters();

            byte[] image = TedsApi.GetBinaryTedsImage(written);
            // The TID passed here is the one stored in Identification.
            SensorParameters read = TedsApi.GetSensorParameters(image, "2D00000123456789");

            // The XML text holds every member except the contents of the arrays, which are compared one by one.
            Assert.Equal(Utils.Serialize(written, "List", "Elements", "Element"), Utils.Serialize(read, "List", "Elements", "Element"));
            // The decoded polynomial must keep both segments before they are compared pairwise.
            Assert.Equal(2, read.Scaling.Polynomial.Segments.Length);
            for (int i = 0; i < 2; i++)
            {
                Assert.Equal(written.Scaling.Polynomial.Segments[i].Start, read.Scaling.Polynomial.Segments[i].Start);
                // The coefficients are compared as whole arrays taken out through Get.
                Assert.Equal(written.Scaling.Polynomial.Segments[i].CoeffFactors.Get(), read.Scaling.Polynomial.Segments[i].CoeffFactors.Get());
            }
        }
    }
}
