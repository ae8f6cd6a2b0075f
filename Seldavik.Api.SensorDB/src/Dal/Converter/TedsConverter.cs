/*
 * Translates a sensor entity to and from the parameter structures of the TEDS library, and those
 * structures to and from a binary TEDS image through TedsApi. GetSensor decodes the image, picks
 * the concrete sensor class from the generic type, copies the identification and type-specific
 * fields, and replaces the factory's default scaling when the TEDS holds a mapped one.
 * GetBinaryTedsImage fills the same structures in the reverse direction and hands them to TedsApi
 * to encode. The private helpers map each scaling type to a TEDS scaling and back. The two
 * directions mirror each other, so a change to one mapping needs the matching change in the other.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SELDAVIK.TEDS;
using SELDAVIK.TEDS.Data_Types;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Scaling = Seldavik.Api.SensorDB.Entities.Scaling;
using Sensor = Seldavik.Api.SensorDB.Entities.Sensor;
using TedsScaling = SELDAVIK.TEDS.Data_Types.Scaling;
using TedsSensor = SELDAVIK.TEDS.Data_Types.Sensor;

namespace Seldavik.Api.SensorDB.Dal.Converter
{
    /// <summary>
    /// Converts between a sensor and the binary TEDS image of a TEDS chip, through the TEDS library (SELDAVIK.TEDS).
    /// </summary>
    /// <remarks>
    /// The TEDS holds the sensor type as generic type and its sub type (bridge type, current type or thermocouple type)
    /// as sensor type. A two-point or table scaling is held as table, zero span, polynomial and gage factor scalings
    /// as themselves; other scalings keep the sensor type's default scaling when read back.
    /// </remarks>
    public class TedsConverter
    {
        #region Constants declarations
        /// <summary>
        /// Calibration dates are written and parsed with this exact format and the invariant
        /// culture, so they do not depend on the machine culture. A TEDS date in any other form is
        /// ignored when read.
        /// </summary>
        private const string DATE_FORMAT = "yyyy-MM-dd";
        #endregion

        #region PUBLIC METHOD declarations
        /// <summary>
        /// Gets the sensor held in a binary TEDS image.
        /// </summary>
        /// <param name="teds">The binary TEDS image.</param>
        /// <param name="tid">The TID of the TEDS chip the image was read from.</param>
        /// <returns>The sensor, or <see langword="null" /> when the TEDS holds no sensor type known here.</returns>
        /// <exception cref="TedsException">thrown when the image is refused, e.g. because it is damaged.</exception>
        public Sensor GetSensor(byte[] teds, string tid)
        {
            // Decoding is done entirely by the TEDS library; the tid is passed to it along with
            // the image.
            SensorParameters parameters = TedsApi.GetSensorParameters(teds, tid);
            TedsSensor tedsSensor = parameters.Sensor;

            // Both checks are needed because Enum.TryParse also accepts numeric strings: "99"
            // parses to an undefined SensorType, and IsDefined rejects it. An unknown generic type
            // yields null rather than an exception.
            if (!Enum.TryParse(tedsSensor.GenericType, out SensorType sensorType) || !Enum.IsDefined(typeof(SensorType), sensorType))
            {
                return null;
            }

            // The factory supplies a sensor of the concrete class with a default scaling. That
            // scaling is kept below when the TEDS scaling is not mapped here.
            Sensor sensor = SensorFactory.CreateSensor(sensorType);
            Identification identification = parameters.Identification;
            sensor.ManufacturerName = identification.Manufacturer;
            sensor.ModelName = identification.Model;
            sensor.SerialNumber = identification.SerialNumber;
            sensor.CalibratedBy = identification.CalInitials;
            sensor.StorageLocation = identification.LocationId;
            sensor.PreferredChannelName = identification.ChannelName;
            // The period is read only when the date parses, because the expiration date is derived
            // as date plus period days. For example, a period of "365" puts the expiration 365
            // days after the calibration date. A missing or malformed date leaves both dates
            // unset.
            if (DateTime.TryParseExact(identification.CalDate, DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime calibrationDate))
            {
                sensor.CalibrationDate = calibrationDate;
                if (int.TryParse(identification.CalPeriod, NumberStyles.Integer, CultureInfo.InvariantCulture, out int calibrationPeriod))
                {
                    sensor.CalibrationExpirationDate = calibrationDate.AddDays(calibrationPeriod);
                }
            }

            // Type-specific fields are copied according to the runtime class; any other sensor
            // class keeps only the common data.
            switch (sensor)
            {
                case BridgeSensor bridgeSensor:
                    // A bridge type that does not parse leaves the factory value in place, while
                    // the three numeric fields are copied as decimals either way.
                    if (Enum.TryParse(tedsSensor.SensorType, out BridgeType bridgeType))
                    {
                        bridgeSensor.BridgeType = bridgeType;
                    }
                    bridgeSensor.PreferredExcitationVoltage = (decimal)tedsSensor.ExcitationAmpl;
                    bridgeSensor.CarrierFrequencyValue = (decimal)tedsSensor.ExcitationFreq;
                    bridgeSensor.Impedance = (decimal)tedsSensor.Impedance;
                    break;
                case VoltageSensor voltageSensor:
                    if (Enum.TryParse(tedsSensor.SensorType, out CurrentType currentType))
                    {
                        voltageSensor.CurrentType = currentType;
                    }
                    voltageSensor.ActiveSupplyValue = (decimal)tedsSensor.Supply;
                    break;
                case ThermoCoupleSensor thermoCoupleSensor:
                    // The thermocouple type is copied as plain text and is not checked against the
                    // database list of thermocouple types.
                    thermoCoupleSensor.ThermoCoupleType = tedsSensor.SensorType;
                    break;
            }

            // GetScaling returns null for scaling types not mapped here, so the sensor keeps the
            // factory scaling. The engineering unit is then set on whichever scaling results.
            sensor.Scaling = GetScaling(parameters.Scaling) ?? sensor.Scaling;
            sensor.Scaling.EngineeringUnit = tedsSensor.PhysUnit;
            return sensor;
        }

        /// <summary>
        /// Gets the binary TEDS image of a sensor.
        /// </summary>
        /// <param name="tid">The TID of the TEDS chip the image is written to.</param>
        /// <param name="sensorId">The id of the sensor, written as user defined id.</param>
        /// <param name="sensor">The sensor.</param>
        /// <param name="writeChannelName">Whether <paramref name="channelName"/> is written into the TEDS (Channel TEDS option).</param>
        /// <param name="channelName">Name of the channel to receive the TEDS-Template information.</param>
        /// <returns>The binary TEDS image.</returns>
        /// <exception cref="TedsException">thrown when the TEDS library refuses a value of the sensor.</exception>
        public byte[] GetBinaryTedsImage(string tid, string sensorId, Sensor sensor, bool writeChannelName, string channelName)
        {
            // The image is built from three parts (identification, sensor data and scaling) and
            // encoded in a single call at the end.
            SensorParameters parameters = new SensorParameters();
            parameters.Identification = new Identification
            {
                TID = tid,
                UserDefinedId = sensorId,
                ChannelName = writeChannelName ? channelName : null,
                Manufacturer = sensor.ManufacturerName,
                Model = sensor.ModelName,
                SerialNumber = sensor.SerialNumber,
                CalDate = sensor.CalibrationDate?.ToString(DATE_FORMAT, CultureInfo.InvariantCulture),
                CalInitials = sensor.CalibratedBy,
                LocationId = sensor.StorageLocation
            };
            // The period is stored as whole days between the two dates, with time parts dropped,
            // so it can only be written when both dates exist. For example, an expiration 365 days
            // after calibration gives "365", which GetSensor adds back to the calibration date.
            if (sensor.CalibrationDate.HasValue && sensor.CalibrationExpirationDate.HasValue)
            {
                int days = (sensor.CalibrationExpirationDate.Value.Date - sensor.CalibrationDate.Value.Date).Days;
                parameters.Identification.CalPeriod = days.ToString(CultureInfo.InvariantCulture);
            }

            // The generic type is the enum name, which GetSensor parses back with Enum.TryParse. A
            // null scaling leaves PhysUnit null.
            TedsSensor tedsSensor = new TedsSensor
            {
                GenericType = sensor.SensorType.ToString(),
                ElecUnit = sensor.ElectricalUnit,
                PhysUnit = sensor.Scaling?.EngineeringUnit
            };
            // The sub type goes into SensorType as an enum name, or as thermocouple text,
            // mirroring the switch in GetSensor.
            switch (sensor)
            {
                case BridgeSensor bridgeSensor:
                    tedsSensor.SensorType = bridgeSensor.BridgeType.ToString();
                    tedsSensor.ExcitationAmpl = (double)bridgeSensor.PreferredExcitationVoltage;
                    tedsSensor.ExcitationFreq = (double)bridgeSensor.CarrierFrequencyValue;
                    tedsSensor.Impedance = (double)bridgeSensor.Impedance;
                    break;
                case VoltageSensor voltageSensor:
                    tedsSensor.SensorType = voltageSensor.CurrentType.ToString();
                    tedsSensor.Supply = (double)voltageSensor.ActiveSupplyValue;
                    break;
                case ThermoCoupleSensor thermoCoupleSensor:
                    tedsSensor.SensorType = thermoCoupleSensor.ThermoCoupleType;
                    break;
            }
            parameters.Sensor = tedsSensor;
            // A null scaling, or one without a mapping, becomes a TEDS scaling of type None.
            parameters.Scaling = GetTedsScaling(sensor.Scaling);

            return TedsApi.GetBinaryTedsImage(parameters);
        }
        #endregion

        #region PRIVATE METHOD declarations
        private static TedsScaling GetTedsScaling(Scaling scaling)
        {
            // Starting from None means any scaling not matched by the switch, including null,
            // yields a None scaling instead of an empty object.
            TedsScaling tedsScaling = new TedsScaling { ScalingType = eScalingType.None };

            switch (scaling)
            {
                // A two-point scaling is written as a two-point table. GetScaling reads a table of
                // exactly two points back as a TwoPointScaling, so the type survives the round
                // trip.
                case TwoPointScaling twoPointScaling:
                    tedsScaling.ScalingType = eScalingType.LinTable;
                    tedsScaling.LinTable = GetLinTable(new List<ScalingPoint>
                    {
                        new ScalingPoint(twoPointScaling.ElectricalP1, twoPointScaling.EngineeringP1),
                        new ScalingPoint(twoPointScaling.ElectricalP2, twoPointScaling.EngineeringP2)
                    });
                    break;
                case TableScaling tableScaling:
                    tedsScaling.ScalingType = eScalingType.LinTable;
                    tedsScaling.LinTable = GetLinTable(tableScaling.ScalingPoints);
                    break;
                // The TEDS holds the span as an absolute electrical value, so zero plus
                // sensitivity is stored. For example, zero 0.1 and sensitivity 2 give ElecSpan
                // 2.1, which GetScaling turns back into 2.1 − 0.1 = 2.
                case ZeroSpanScaling zeroSpanScaling:
                    tedsScaling.ScalingType = eScalingType.ZeroSpan;
                    tedsScaling.ZeroSpan = new ZeroSpan
                    {
                        ElecZero = (double)zeroSpanScaling.ElectricalZero,
                        ElecSpan = (double)(zeroSpanScaling.ElectricalZero + zeroSpanScaling.ElectricalSensitivity),
                        PhysSpan = (double)zeroSpanScaling.EngineeringNominal
                    };
                    break;
                case PolynomialScaling polynomialScaling:
                    tedsScaling.ScalingType = eScalingType.Polynomial;
                    // SegmentCount is a byte, so the segment count has to stay within 0 to 255 to
                    // be stored as given. The segment array is handed to the library through Set.
                    Segment[] segments = polynomialScaling.PolynomialSegments.Select(GetSegment).ToArray();
                    tedsScaling.Polynomial = new Polynomial { SegmentCount = (byte)segments.Length, Segments = new SegmentArray() };
                    tedsScaling.Polynomial.Segments.Set(ref segments);
                    break;
                case GageFactorScaling gageFactorScaling:
                    tedsScaling.ScalingType = eScalingType.Straingage;
                    tedsScaling.Straingage = new Straingage
                    {
                        kFactor = (double)gageFactorScaling.GageFactor,
                        BridgeFactor = (double)gageFactorScaling.BridgeFactor
                    };
                    break;
            }

            return tedsScaling;
        }

        private static LinTable GetLinTable(List<ScalingPoint> points)
        {
            // Splits the points into two parallel arrays, converted to double and kept in list
            // order; PointCount is a byte as well.
            double[] x = points.Select(p => (double)p.X).ToArray();
            double[] y = points.Select(p => (double)p.Y).ToArray();
            LinTable linTable = new LinTable { PointCount = (byte)points.Count, X = new DoubleArray(), Y = new DoubleArray() };
            linTable.X.Set(ref x);
            linTable.Y.Set(ref y);
            return linTable;
        }

        private static Segment GetSegment(PolynomialSegment polynomialSegment)
        {
            // The coefficients are indexed by exponent; exponents without a term get 0.
            int degree = polynomialSegment.PolynomialTerms.Count == 0 ? 0 : polynomialSegment.PolynomialTerms.Max(t => t.Exponent);
            // For example, terms 3·x² and 1.5·x⁰ give degree 2 and coefficients [1.5, 0, 3]. Terms
            // with the same exponent are summed, and no terms gives a single zero coefficient.
            double[] coefficients = new double[degree + 1];
            foreach (PolynomialTerm term in polynomialSegment.PolynomialTerms)
            {
                coefficients[term.Exponent] += (double)term.Coefficient;
            }

            // The degree is stored as a byte next to a coefficient array of length degree + 1.
            Segment segment = new Segment { Start = polynomialSegment.StartX, PolynomialDegree = (byte)degree, CoeffFactors = new DoubleArray() };
            segment.CoeffFactors.Set(ref coefficients);
            return segment;
        }

        /// <summary>
        /// Gets the scaling held in the TEDS, or null for none that is held here.
        /// </summary>
        private static Scaling GetScaling(TedsScaling tedsScaling)
        {
            // Any TEDS scaling type other than the four handled here returns null, so GetSensor
            // keeps the default scaling.
            switch (tedsScaling.ScalingType)
            {
                case eScalingType.LinTable:
                    double[] x = tedsScaling.LinTable.X.Get();
                    double[] y = tedsScaling.LinTable.Y.Get();
                    // The stored point count, not the array length, selects the branch. Exactly
                    // two points become a TwoPointScaling built from x[0], x[1], y[0] and y[1];
                    // any other count becomes a table whose points Zip pairs up to the length of
                    // the shorter array.
                    if (tedsScaling.LinTable.PointCount == 2)
                    {
                        return new TwoPointScaling((decimal)x[0], (decimal)x[1], null, (decimal)y[0], (decimal)y[1]);
                    }
                    return new TableScaling
                    {
                        ScalingPoints = x.Zip(y, (px, py) => new ScalingPoint((decimal)px, (decimal)py)).ToList()
                    };
                case eScalingType.ZeroSpan:
                    decimal electricalZero = (decimal)tedsScaling.ZeroSpan.ElecZero;
                    return new ZeroSpanScaling
                    {
                        ElectricalZero = electricalZero,
                        ElectricalSensitivity = (decimal)tedsScaling.ZeroSpan.ElecSpan - electricalZero,
                        EngineeringNominal = (decimal)tedsScaling.ZeroSpan.PhysSpan
                    };
                case eScalingType.Polynomial:
                    PolynomialScaling polynomialScaling = new PolynomialScaling();
                    // Zero coefficients are dropped when read, so a term written with coefficient
                    // 0 does not come back. For example, [1.5, 0, 3] becomes the terms 1.5·x⁰ and
                    // 3·x².
                    foreach (Segment segment in tedsScaling.Polynomial.Segments.Get())
                    {
                        PolynomialSegment polynomialSegment = new PolynomialSegment(segment.Start);
                        double[] coefficients = segment.CoeffFactors.Get();
                        for (int exponent = 0; exponent < coefficients.Length; exponent++)
                        {
                            if (coefficients[exponent] != 0)
                            {
                                polynomialSegment.PolynomialTerms.Add(new PolynomialTerm((decimal)coefficients[exponent], exponent));
                            }
                        }
                        polynomialScaling.PolynomialSegments.Add(polynomialSegment);
                    }
                    return polynomialScaling;
                case eScalingType.Straingage:
                    return new GageFactorScaling
                    {
                        GageFactor = (decimal)tedsScaling.Straingage.kFactor,
                        BridgeFactor = (decimal)tedsScaling.Straingage.BridgeFactor
                    };
                // Covers None and any TEDS scaling type without a mapping here.
                default:
                    return null;
            }
        }
        #endregion
    }
}
