/*
 * Holds the settings of one fiber channel and moves them to and from XML. Its state is the index
 * `mIndex` taken from the base class, an active state, a name and where the name came from, plus
 * six child objects (output unit, detection range, sensor, sync signal, zero offset and test
 * signal). The attributes show all of these in a property grid. `ConvertToXML` writes them as one
 * `FiberChannel` element, and each child writes its own XML. `ConvertFromXML` first resets every
 * field except the index, then fills in whatever entries it finds.
 */
using System;
using System.Text;

using SELDAVIK.DeviceComponents.BaseClasses;
using System.Runtime.InteropServices;
using System.ComponentModel;

using System.Drawing.Design;

namespace SELDAVIK.DeviceComponents
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<FiberChannel>))]
    [LocalizedDescription("FiberChannel.Description")]
    [LocalizedDisplayName("FiberChannel.DisplayName")]
    public class FiberChannel : XmlParamIndexBase
    {
        #region Constructors

        /// <summary>
        /// Chains to the string constructor with null, so the base class receives no XML.
        /// </summary>
        public FiberChannel()
            : this((string)null)
        {
        }

        /// <summary>
        /// Field initializers run before the base constructor, so the child objects below already
        /// exist when the base class receives this string.
        /// </summary>
        public FiberChannel(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        [LocalizedCategory("FiberChannel")]
        [LocalizedDescription("CanTransmitChannel.Number.Description")]
        [LocalizedDisplayName("CanTransmitChannel.Number.DisplayName")]
        [SELDAVIKPropertyOrder(0)]
        public int Number
        {
            get
            {
                return mIndex;
            }
            set
            {
                mIndex = value;
            }
        }

        [LocalizedCategory("FiberChannel")]
        [LocalizedDescription("CanTransmitChannel.Active.Description")]
        [LocalizedDisplayName("CanTransmitChannel.Active.DisplayName")]
        [SELDAVIKPropertyOrder(1)]
        public eActive Active
        {
            get
            {
                return mActive;
            }
            set
            {
                mActive = value;
            }
        }

        /// <summary>
        /// Starts as UNKNOWN so a new channel that was never read reports no state.
        /// </summary>
        private eActive mActive = eActive.UNKNOWN;

        [LocalizedCategory("FiberChannel")]
        [LocalizedDescription("CanTransmitChannel.ChannelName.Description")]
        [LocalizedDisplayName("CanTransmitChannel.ChannelName.DisplayName")]
        [SELDAVIKPropertyOrder(0)]
        public string ChannelName
        {
            get
            {
                return mChannelName;
            }
            set
            {
                mChannelName = value;
            }
        }

        string mChannelName;

        [LocalizedCategory("FiberChannel")]
        [LocalizedDescription("CanTransmitChannel.OriginOfName.Description")]
        [LocalizedDisplayName("CanTransmitChannel.OriginOfName.DisplayName")]
        [SELDAVIKPropertyOrder(1)]
        [ReadOnly(true)]
        public eOriginOfNameTypes OriginOfName
        {
            get
            {
                return mOriginOfName;
            }
            // Internal setter together with ReadOnly keeps the grid from editing the origin of the
            // name.
            internal set
            {
                mOriginOfName = value;
            }
        }

        private eOriginOfNameTypes mOriginOfName = eOriginOfNameTypes.UNKNOWN;

        [LocalizedCategory("FiberChannel")]
        [LocalizedDescription("OutputUnit.Description")]
        [LocalizedDisplayName("OutputUnit.DisplayName")]
        [SELDAVIKPropertyOrder(2)]
        public OutputUnit OutputUnit
        {
            get
            {
                return mOutputUnit;
            }

            set
            {
                mOutputUnit = value;
            }
        }

        /// <summary>
        /// Created up front so the reset calls in `ConvertFromXML` have an instance to work on.
        /// </summary>
        private OutputUnit mOutputUnit = new OutputUnit();

        [LocalizedCategory("FiberChannel")]
        [LocalizedDescription("DetectionRange.Description")]
        [LocalizedDisplayName("DetectionRange.DisplayName")]
        [SELDAVIKPropertyOrder(3)]
        public DetectionRange DetectionRange
        {
            get
            {
                return mDetectionRange;
            }

            set
            {
                mDetectionRange = value;
            }
        }

        private DetectionRange mDetectionRange = new DetectionRange();

        [LocalizedCategory("FiberChannel")]
        [LocalizedDescription("AnalogInChannel.Sensor.Description")]
        [LocalizedDisplayName("AnalogInChannel.Sensor.DisplayName")]
        [SELDAVIKPropertyOrder(4)]
        public Sensor Sensor
        {
            get
            {
                return mSensor;
            }

            set
            {
                mSensor = value;
            }
        }

        private Sensor mSensor = new Sensor();

        [LocalizedCategory("FiberChannel")]
        [LocalizedDescription("FiberChannel.SyncSignal.Description")]
        [LocalizedDisplayName("FiberChannel.SyncSignal.DisplayName")]
        [SELDAVIKPropertyOrder(5)]
        public SyncSignal SyncSignal
        {
            get
            {
                return mSyncSignal;
            }
            set
            {
                mSyncSignal = value;
            }
        }

        private SyncSignal mSyncSignal = new SyncSignal();

        [LocalizedCategory("FiberChannel")]
        [LocalizedDescription("AnalogInChannel.ZeroOffset.Description")]
        [LocalizedDisplayName("AnalogInChannel.ZeroOffset.DisplayName")]
        [SELDAVIKPropertyOrder(6)]
        public ZeroOffset ZeroOffset
        {
            get
            {
                return mZeroOffset;
            }
            set
            {
                mZeroOffset = value;
            }
        }

        private ZeroOffset mZeroOffset = new ZeroOffset();

        /// <summary>
        /// Order 10 places it after the other grid entries, which use orders 0 to 6.
        /// </summary>
        [LocalizedCategory("FiberChannel")]
        [LocalizedDescription("AnalogInChannel.TestSignal.Description")]
        [LocalizedDisplayName("AnalogInChannel.TestSignal.DisplayName")]
        [SELDAVIKPropertyOrder(10)]
        public TestSignal TestSignal
        {
            get
            {
                return mTestSignal;
            }
            set
            {
                mTestSignal = value;
            }
        }

        /// <summary>
        /// Unlike the other children this has no default instance; it stays null until an entry is
        /// read.
        /// </summary>
        private TestSignal mTestSignal;

        #endregion Properties

        #region Methods

        /// <summary>
        /// Builds the element as a string: an opening tag carrying the address, then the scalar
        /// entries, then each child's own XML, then the closing tag.
        /// </summary>
        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            // Index is stored zero-based and written one-based, so index 2 is written as address
            // 3.
            sb.AppendAttributeStart("FiberChannel", "address", mIndex + 1);
            // Cast to `int`, so the XML holds the enum's numeric value, which `GetEntryValue`
            // reads back into the enum field.
            sb.AppendElement("Active", (int)mActive);
            // AppendElement escapes the name, as it does every string value.
            sb.AppendElement("ChannelName", mChannelName);
            // UNKNOWN is the reset value, so it is left out of the XML, and reading then leaves
            // the field at UNKNOWN.
            if (mOriginOfName != eOriginOfNameTypes.UNKNOWN)
            {
                sb.AppendElement("OriginOfName", (int)mOriginOfName);
            }
            // Each child produces its own nested element; this class only fixes the order in which
            // they appear.
            sb.AppendObjectXML(mOutputUnit);
            sb.AppendObjectXML(mDetectionRange);
            sb.AppendObjectXML(mSensor);
            // Written as ZeroOffset then SyncSignal; reading looks each up by name, so the order
            // need not match.
            sb.AppendObjectXML(mZeroOffset);
            sb.AppendObjectXML(mSyncSignal);
            sb.AppendObjectXML(mTestSignal);
            sb.AppendAttributeEnd("FiberChannel");

            // The result is a fragment for the caller to embed, not a complete document.
            return sb.ToString();
        }

        /// <summary>
        /// Read Xml.
        /// </summary>
        public override void ConvertFromXML(string XMLString)
        {
            // Everything is reset before parsing so that missing entries or a failed parse leave
            // defaults rather than old values.
            mActive = eActive.UNKNOWN;
            mChannelName = null;
            mOriginOfName = eOriginOfNameTypes.UNKNOWN;
            // Passing null to a child's `ConvertFromXML` is the same empty-input path that this
            // method takes, which returns the child to its defaults.
            mOutputUnit.ConvertFromXML(null);
            mDetectionRange.ConvertFromXML(null);
            mSensor.ConvertFromXML(null);
            mZeroOffset.ConvertFromXML(null);
            mSyncSignal.ConvertFromXML(null);
            mOutputUnit.ConvertFromXML(null);
            // Cleared rather than reset in place, because the field may already be null.
            mTestSignal = null;

            // `mIndex` is not part of the reset, so null or empty input leaves `Number` unchanged
            // and every other field at its default.
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // When the surrounding node is absent, the method returns with the defaults
                    // set above and the index untouched.
                    if (!xmlTool.SelectSurroundingNode("FiberChannel"))
                    {
                        return;
                    }
                    // Converts the one-based address back into the zero-based index.
                    xmlTool.GetAttributeValue("address", ref mIndex, true);
                    // Each reader takes its field by ref and writes the value it parses straight
                    // into it.
                    xmlTool.GetEntryValue("Active", ref mActive);
                    xmlTool.GetEntryValue("ChannelName", ref mChannelName, 1024);
                    xmlTool.GetEntryValue("OriginOfName", ref mOriginOfName);
                    // The child fields are passed by ref, so the reader can fill the held instance
                    // or store a different one in the field.
                    xmlTool.GetEntryObject("OutputUnit", ref mOutputUnit);
                    xmlTool.GetEntryObject("DetectionRange", ref mDetectionRange);
                    xmlTool.GetEntryObject("Sensor", ref mSensor);
                    xmlTool.GetEntryObject("SyncSignal", ref mSyncSignal);
                    xmlTool.GetEntryObject("ZeroOffset", ref mZeroOffset);
                    // Since `mTestSignal` was set to null above, it ends up non-null only if the
                    // reader stores an object there.
                    xmlTool.GetEntryObject("TestSignal", ref mTestSignal);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; fields read before the failure keep their new values.
                if (CUtil.UseTraceLog)
                {
                    // When trace logging is off, the exception is dropped without a trace, and the
                    // caller cannot tell a failed parse from a successful one.
                    CUtil.WriteLog(eTraceType.Error, 0, "FiberChannel.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
