/*
 * Converts sensor parameters to a binary TEDS image and back by driving one native TEDS node,
 * whose state lives inside the library between calls. Writing resets the node, adds it for the
 * TID, sets the basic info, then sets each property by a dotted path such as "Sensor.Supply".
 * Reading loads an image and queries the same paths. Each public method holds one lock for its
 * whole sequence and initializes the library lazily on first use. Only the scaling kind chosen by
 * ScalingType is written or read, and any negative library result becomes a TedsException through
 * Check.
 */
using System;
using System.IO;
using System.Text;

using SELDAVIK.TEDS.Data_Types;
using SELDAVIK.TEDS.Modules;

namespace SELDAVIK.TEDS
{
    /// <summary>
    /// Converts the parameters of a sensor into a binary TEDS image and back, through the native TEDS library.
    /// </summary>
    /// <remarks>The native library holds one TEDS node at a time, so all calls are serialized.</remarks>
    public static class TedsApi
    {
        #region ## CONSTANTS ##
        /// <summary>
        /// Size of the largest TEDS image the amplifiers read and write.
        /// </summary>
        private const int MAX_IMAGE_SIZE = 496;

        /// <summary>
        /// Capacity of the text buffers handed to the library.
        /// </summary>
        private const int TEXT_SIZE = 256;

        /// <summary>
        /// Largest number of coefficients of a polynomial segment (the degree is a byte).
        /// </summary>
        private const int MAX_COEFFICIENTS = byte.MaxValue + 1;
        #endregion

        #region ## FIELDS ##
        /// <summary>
        /// Guards every native call. The library keeps a single node between calls, so two
        /// interleaved build or read sequences would overwrite each other's state.
        /// </summary>
        private static readonly object _syncLock = new object();
        /// <summary>
        /// Read and written only under _syncLock. It is set only after TEDS_Init succeeds, so a
        /// failed init is tried again on the next call.
        /// </summary>
        private static bool _isInitialized;
        #endregion

        #region ## PUBLIC METHODS ##
        /// <summary>
        /// Creates the binary TEDS image of sensor parameters.
        /// </summary>
        /// <param name="parameters">The sensor parameters; parts that are null are left out of the image</param>
        /// <returns>The binary TEDS image</returns>
        /// <exception cref="TedsException">thrown when the library refuses a value or the image does not fit.</exception>
        public static byte[] GetBinaryTedsImage(SensorParameters parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            lock (_syncLock)
            {
                Initialize();
                // A missing Identification is replaced by an empty one so the node and basic info
                // are still written. Its null text fields are then skipped by SetText.
                Identification identification = parameters.Identification ?? new Identification();

                // Order matters: Reset clears the previous node, AddNode creates the one for this
                // TID, and only then can basic info and properties be set on it.
                Check(NativeMethods.TEDS_Reset(), "TEDS_Reset");
                Check(NativeMethods.TEDS_AddNode(identification.TID), "TEDS_AddNode");
                Check(NativeMethods.TEDS_SetBasicInfo(identification.Manufacturer, identification.Model, identification.SerialNumber,
                    identification.VersionLetter, identification.VersionNumber), "TEDS_SetBasicInfo");
                SetText("Identification.UserDefinedId", identification.UserDefinedId);
                SetText("Identification.ChannelName", identification.ChannelName);
                SetText("Identification.CalDate", identification.CalDate);
                SetText("Identification.CalInitials", identification.CalInitials);
                SetText("Identification.CalPeriod", identification.CalPeriod);
                SetText("Identification.LocationId", identification.LocationId);

                // A null Sensor leaves all of its properties out. For a present Sensor, every
                // number is written, including zeros, while null texts are skipped.
                if (parameters.Sensor != null)
                {
                    Data_Types.Sensor sensor = parameters.Sensor;
                    SetText("Sensor.GenericType", sensor.GenericType);
                    SetText("Sensor.SensorType", sensor.SensorType);
                    SetText("Sensor.ElecUnit", sensor.ElecUnit);
                    SetText("Sensor.PhysUnit", sensor.PhysUnit);
                    SetNumber("Sensor.MaxElectrical", sensor.MaxElectrical);
                    SetNumber("Sensor.ExcitationAmpl", sensor.ExcitationAmpl);
                    SetNumber("Sensor.ExcitationFreq", sensor.ExcitationFreq);
                    SetNumber("Sensor.Impedance", sensor.Impedance);
                    // Booleans are stored as 1 or 0 and enums as their int codes.
                    // GetSensorParameters maps them back with IsZero and casts.
                    SetNumber("Sensor.IndexEnable", sensor.IndexEnable ? 1 : 0);
                    SetNumber("Sensor.S2Enable", (int)sensor.S2Enable);
                    SetNumber("Sensor.F4Enable", sensor.F4Enable ? 1 : 0);
                    SetNumber("Sensor.Supply", sensor.Supply);
                }

                if (parameters.Scaling != null)
                {
                    WriteScaling(parameters.Scaling);
                }

                if (parameters.SignalConditioning != null)
                {
                    SignalConditioning conditioning = parameters.SignalConditioning;
                    SetNumber("SignalConditioning.SignalConditioningUsage", (int)conditioning.SignalConditioningUsage);
                    SetText("SignalConditioning.LowpassFilterCharact", conditioning.LowpassFilterCharact);
                    SetNumber("SignalConditioning.LowpassFilterFreq", conditioning.LowpassFilterFreq);
                    SetNumber("SignalConditioning.HighpassFilterFreq", conditioning.HighpassFilterFreq);
                    SetNumber("SignalConditioning.ZeroValue", conditioning.ZeroValue);
                    SetNumber("SignalConditioning.TaraValue", conditioning.TaraValue);
                }

                // The buffer starts at the largest image size. TEDS_GetBinData returns the number
                // of bytes written as a non-negative result, which Check passes through. The
                // buffer is then trimmed, so 120 bytes written gives a 120-byte array.
                byte[] buffer = new byte[MAX_IMAGE_SIZE];
                int length = Check(NativeMethods.TEDS_GetBinData(buffer, buffer.Length), "TEDS_GetBinData");
                Array.Resize(ref buffer, length);
                return buffer;
            }
        }

        /// <summary>
        /// Reads the sensor parameters of a binary TEDS image.
        /// </summary>
        /// <param name="tedsImage">The binary TEDS image</param>
        /// <param name="tid">The TID of the TEDS chip the image was read from</param>
        /// <returns>The sensor parameters</returns>
        /// <exception cref="TedsException">thrown when the library refuses the image, e.g. a damaged one.</exception>
        public static SensorParameters GetSensorParameters(byte[] tedsImage, string tid)
        {
            if (tedsImage == null)
            {
                throw new ArgumentNullException(nameof(tedsImage));
            }

            lock (_syncLock)
            {
                Initialize();
                // Loads the image into the library's node. Every following property read comes
                // from this image.
                Check(NativeMethods.TEDS_SetBinData(tid, tedsImage, tedsImage.Length, null, null), "TEDS_SetBinData");

                NativeMethods.TEDSBasic basic = new NativeMethods.TEDSBasic();
                Check(NativeMethods.TEDS_GetBasicInfoOnly(ref basic), "TEDS_GetBasicInfoOnly");

                SensorParameters parameters = new SensorParameters();
                // All identification texts are queried. Those the image lacks come back null from
                // GetText.
                parameters.Identification = new Identification
                {
                    TID = tid,
                    Manufacturer = basic.Manufacturer,
                    Model = basic.Model,
                    SerialNumber = basic.SerialNumber,
                    VersionLetter = basic.VersionLetter,
                    VersionNumber = basic.VersionNummer,
                    UserDefinedId = GetText("Identification.UserDefinedId"),
                    ChannelName = GetText("Identification.ChannelName"),
                    CalDate = GetText("Identification.CalDate"),
                    CalInitials = GetText("Identification.CalInitials"),
                    CalPeriod = GetText("Identification.CalPeriod"),
                    LocationId = GetText("Identification.LocationId")
                };
                // Sensor and SignalConditioning are always created, even when the image holds none
                // of their properties. Missing numbers read as 0 and missing texts as null, so
                // writing a null Sensor and reading the image back gives a Sensor of zeros.
                parameters.Sensor = new Data_Types.Sensor
                {
                    GenericType = GetText("Sensor.GenericType"),
                    SensorType = GetText("Sensor.SensorType"),
                    ElecUnit = GetText("Sensor.ElecUnit"),
                    PhysUnit = GetText("Sensor.PhysUnit"),
                    MaxElectrical = GetNumber("Sensor.MaxElectrical"),
                    ExcitationAmpl = GetNumber("Sensor.ExcitationAmpl"),
                    ExcitationFreq = GetNumber("Sensor.ExcitationFreq"),
                    Impedance = GetNumber("Sensor.Impedance"),
                    IndexEnable = !GetNumber("Sensor.IndexEnable").IsZero(),
                    S2Enable = (eS2Enable)(int)GetNumber("Sensor.S2Enable"),
                    F4Enable = !GetNumber("Sensor.F4Enable").IsZero(),
                    Supply = GetNumber("Sensor.Supply")
                };
                parameters.Scaling = ReadScaling();
                parameters.SignalConditioning = new SignalConditioning
                {
                    SignalConditioningUsage = (eSignalConditioningUsage)(int)GetNumber("SignalConditioning.SignalConditioningUsage"),
                    LowpassFilterCharact = GetText("SignalConditioning.LowpassFilterCharact"),
                    LowpassFilterFreq = GetNumber("SignalConditioning.LowpassFilterFreq"),
                    HighpassFilterFreq = GetNumber("SignalConditioning.HighpassFilterFreq"),
                    ZeroValue = GetNumber("SignalConditioning.ZeroValue"),
                    TaraValue = GetNumber("SignalConditioning.TaraValue")
                };

                return parameters;
            }
        }
        #endregion

        #region ## PRIVATE METHODS ##
        /// <summary>
        /// Initializes the library once, with the folder of this assembly as TDL directory.
        /// </summary>
        private static void Initialize()
        {
            if (!_isInitialized)
            {
                // The folder of this assembly's file is passed as the TDL directory.
                string directory = Path.GetDirectoryName(typeof(TedsApi).Assembly.Location);
                Check(NativeMethods.TEDS_Init(directory, NativeMethods.eAccessRights.NormalUser), "TEDS_Init");
                _isInitialized = true;
            }
        }

        /// <summary>
        /// Writes the scaling type first, then only the sub-object matching it; the others are
        /// ignored. The matching sub-object must be set, because it is dereferenced without a
        /// check. A type outside the switch writes only the type number.
        /// </summary>
        private static void WriteScaling(Data_Types.Scaling scaling)
        {
            SetNumber("Scaling.ScalingType", (int)scaling.ScalingType);

            switch (scaling.ScalingType)
            {
                case eScalingType.Gain:
                    SetNumber("Scaling.Gain.m", scaling.Gain.m);
                    SetNumber("Scaling.Gain.b", scaling.Gain.b);
                    break;
                case eScalingType.LinTable:
                    double[] x = scaling.LinTable.X.Get();
                    double[] y = scaling.LinTable.Y.Get();
                    // PointCount is passed beside the X and Y arrays taken from the LinTable.
                    Check(NativeMethods.TEDS_WriteCalTable(scaling.LinTable.PointCount, x, y), "TEDS_WriteCalTable");
                    break;
                case eScalingType.Polynomial:
                    // Runs SegmentCount times over the Segments indexer, so SegmentCount must not
                    // exceed the array's Length. Segments are written in order. The count passed
                    // is degree + 1, so a degree-2 segment hands over 3 coefficients.
                    for (int i = 0; i < scaling.Polynomial.SegmentCount; i++)
                    {
                        Segment segment = scaling.Polynomial.Segments[i];
                        Check(NativeMethods.TEDS_WriteCalPolynom(segment.Start, segment.PolynomialDegree + 1, segment.CoeffFactors.Get(), 1.0, 1.0),
                            "TEDS_WriteCalPolynom");
                    }
                    break;
                case eScalingType.Straingage:
                    SetNumber("Scaling.Straingage.kFactor", scaling.Straingage.kFactor);
                    SetNumber("Scaling.Straingage.BridgeFactor", scaling.Straingage.BridgeFactor);
                    break;
                case eScalingType.ZeroSpan:
                    SetNumber("Scaling.ZeroSpan.ElecZero", scaling.ZeroSpan.ElecZero);
                    SetNumber("Scaling.ZeroSpan.ElecSpan", scaling.ZeroSpan.ElecSpan);
                    SetNumber("Scaling.ZeroSpan.PhysSpan", scaling.ZeroSpan.PhysSpan);
                    break;
            }
        }

        private static Data_Types.Scaling ReadScaling()
        {
            // Only the sub-object for the stored type is built; the other scaling objects stay
            // null. A type outside the switch returns a Scaling holding just the type.
            Data_Types.Scaling scaling = new Data_Types.Scaling { ScalingType = (eScalingType)(int)GetNumber("Scaling.ScalingType") };

            switch (scaling.ScalingType)
            {
                case eScalingType.Gain:
                    scaling.Gain = new Gain { m = GetNumber("Scaling.Gain.m"), b = GetNumber("Scaling.Gain.b") };
                    break;
                case eScalingType.LinTable:
                    // pointCount goes in as the capacity of 255, and the library replaces it with
                    // the number of points it wrote. Both arrays are then trimmed to that count,
                    // so 11 points gives arrays of 11.
                    int pointCount = byte.MaxValue;
                    double[] x = new double[pointCount];
                    double[] y = new double[pointCount];
                    Check(NativeMethods.TEDS_ReadCalTable(ref pointCount, x, y), "TEDS_ReadCalTable");
                    Array.Resize(ref x, pointCount);
                    Array.Resize(ref y, pointCount);
                    scaling.LinTable = new LinTable { PointCount = (byte)pointCount, X = new DoubleArray(), Y = new DoubleArray() };
                    scaling.LinTable.X.Set(ref x);
                    scaling.LinTable.Y.Set(ref y);
                    break;
                case eScalingType.Polynomial:
                    // Each call gives the next segment, until the library has no segment left.
                    Segment[] segments = new Segment[0];
                    double start = 0;
                    // The library overwrites coefficientCount with the segment's count. It must
                    // therefore be reset to the full capacity of 256 before every call, which the
                    // end of the loop body does.
                    int coefficientCount = MAX_COEFFICIENTS;
                    double[] a = new double[MAX_COEFFICIENTS];
                    int result;
                    // The loop stops at the first result other than success.
                    while ((result = NativeMethods.TEDS_ReadCalPolynom(ref start, ref coefficientCount, a, 1.0, 1.0)) == (int)eErrorCode.ERR_SUCCESS)
                    {
                        // The shared buffer a is reused by the next call, so the first
                        // coefficientCount values are copied out. A count of 3 becomes a degree-2
                        // segment.
                        double[] coefficients = new double[coefficientCount];
                        Array.Copy(a, coefficients, coefficientCount);
                        Segment segment = new Segment { Start = start, PolynomialDegree = (byte)(coefficientCount - 1), CoeffFactors = new DoubleArray() };
                        segment.CoeffFactors.Set(ref coefficients);
                        // The array grows by one element for each segment read.
                        Array.Resize(ref segments, segments.Length + 1);
                        segments[segments.Length - 1] = segment;
                        coefficientCount = MAX_COEFFICIENTS;
                    }
                    // NO_PARAMETERS is the normal end when no segment is left. Any other ending
                    // result goes to Check, which throws only if it is negative.
                    if (result != (int)eErrorCode.NO_PARAMETERS)
                    {
                        Check(result, "TEDS_ReadCalPolynom");
                    }
                    // SegmentCount is taken from the number of segments actually read.
                    scaling.Polynomial = new Polynomial { SegmentCount = (byte)segments.Length, Segments = new SegmentArray() };
                    scaling.Polynomial.Segments.Set(ref segments);
                    break;
                case eScalingType.Straingage:
                    scaling.Straingage = new Straingage
                    {
                        kFactor = GetNumber("Scaling.Straingage.kFactor"),
                        BridgeFactor = GetNumber("Scaling.Straingage.BridgeFactor")
                    };
                    break;
                case eScalingType.ZeroSpan:
                    scaling.ZeroSpan = new ZeroSpan
                    {
                        ElecZero = GetNumber("Scaling.ZeroSpan.ElecZero"),
                        ElecSpan = GetNumber("Scaling.ZeroSpan.ElecSpan"),
                        PhysSpan = GetNumber("Scaling.ZeroSpan.PhysSpan")
                    };
                    break;
            }

            return scaling;
        }

        /// <summary>
        /// Sets a text property; a null text is left out of the image.
        /// </summary>
        private static void SetText(string property, string text)
        {
            // Only null is skipped, so an empty string is still written.
            if (text != null)
            {
                // The library writes its error message into errText, up to TEXT_SIZE characters,
                // and Check appends it to the exception text.
                StringBuilder errText = new StringBuilder(TEXT_SIZE);
                Check(NativeMethods.TEDS_SetPropertyW(property, text, errText, errText.Capacity), property, errText);
            }
        }

        private static void SetNumber(string property, double value)
        {
            // Unlike text, numbers are always written, including 0.
            StringBuilder errText = new StringBuilder(TEXT_SIZE);
            Check(NativeMethods.TEDS_SetPropertyNumValue(property, value, errText, errText.Capacity), property, errText);
        }

        /// <summary>
        /// Gets a text property; null when the image does not hold it.
        /// </summary>
        private static string GetText(string property)
        {
            StringBuilder text = new StringBuilder(TEXT_SIZE);
            int result = NativeMethods.TEDS_GetPropertyStringValueW(property, text, text.Capacity);
            // NO_PARAMETERS means the image does not hold the property. This gives null instead of
            // an exception.
            if (result == (int)eErrorCode.NO_PARAMETERS)
            {
                return null;
            }

            Check(result, property);
            return text.ToString();
        }

        /// <summary>
        /// Gets a number property; 0 when the image does not hold it.
        /// </summary>
        private static double GetNumber(string property)
        {
            // A missing property and a stored 0 both return 0 and cannot be told apart.
            double value = 0;
            int result = NativeMethods.TEDS_GetPropertyNumValue(property, ref value);
            if (result == (int)eErrorCode.NO_PARAMETERS)
            {
                return 0;
            }

            Check(result, property);
            return value;
        }

        /// <summary>
        /// Throws a <see cref="TedsException"/> for a negative result of the library.
        /// </summary>
        private static int Check(int result, string what, StringBuilder errText = null)
        {
            // Only negative results are errors. Non-negative ones are returned unchanged, which
            // lets callers use counts such as the image length from TEDS_GetBinData.
            if (result < 0)
            {
                string details = errText != null && errText.Length > 0 ? ": " + errText : string.Empty;
                // The message holds the number, the eErrorCode name, the property or call name,
                // and any library text. A failure at "Sensor.Supply" gives "TEDS error <code>
                // (<name>) at Sensor.Supply: <text>".
                throw new TedsException(string.Format("TEDS error {0} ({1}) at {2}{3}", result, (eErrorCode)result, what, details), result);
            }

            return result;
        }
        #endregion
    }
}
