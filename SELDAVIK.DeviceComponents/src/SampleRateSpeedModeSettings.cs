/*
 * SampleRateSpeedModeSetting holds a speed mode and a maximum channel count. Its ConvertToXML
 * writes only the two child elements with no surrounding element, while its ConvertFromXML needs a
 * Request or Current node, which SampleRateSpeedMode supplies by name.
 * SampleRateSpeedModeSettingReadonly hides Mode behind a private setter and a ReadOnly(true)
 * attribute, and inherits everything else.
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
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<SampleRateSpeedModeSetting>))]
    public class SampleRateSpeedModeSetting : XmlParamBase
    {
        #region Constructors

        public SampleRateSpeedModeSetting()
            : this((string)null)
        {
        }

        public SampleRateSpeedModeSetting(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        [LocalizedCategory("SampleRateSpeedModeSetting")]
        [LocalizedDescription("SampleRateSpeedModeSetting.Mode.Description")]
        [LocalizedDisplayName("SampleRateSpeedModeSetting.Mode.DisplayName")]
        [SELDAVIKPropertyOrder(0)]
        public eSampleRateSpeedModes Mode
        {
            get
            {
                return mMode;
            }
            set
            {
                mMode = value;
            }
        }

        private eSampleRateSpeedModes mMode;

        [LocalizedCategory("SampleRateSpeedModeSetting")]
        [LocalizedDescription("SampleRateSpeedModeSetting.MaxChannels.Description")]
        [LocalizedDisplayName("SampleRateSpeedModeSetting.MaxChannels.DisplayName")]
        [SELDAVIKPropertyOrder(1)]
        public int MaxChannels
        {
            get
            {
                return mMaxChannels;
            }
            // MaxChannels can be set only inside this assembly, from XML or by internal code.
            internal set
            {
                mMaxChannels = value;
            }
        }

        private int mMaxChannels;

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            // No surrounding element is written, so the caller must give this fragment its Request
            // or Current name.
            sb.AppendElement("Mode", mMode);
            sb.AppendElement("MaxChannels", mMaxChannels);

            return sb.ToString();
        }

        /// <summary>
        /// Read xml.
        /// </summary>
        public override void ConvertFromXML(string XMLString)
        {
            // Reset before the empty check, so an empty input yields UNKNOWN and 0.
            mMode = eSampleRateSpeedModes.UNKNOWN;
            mMaxChannels = 0;
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // Request is tried first, and Current is tried only if Request is missing; an
                    // input holding only a Current element therefore fails the first test and
                    // selects Current.
                    if (!xmlTool.SelectSurroundingNode("Request") 
                        && !xmlTool.SelectSurroundingNode("Current"))
                    {
                        return;
                    }
                    // Both entries are read from whichever node was selected.
                    xmlTool.GetEntryValue("Mode", ref mMode);
                    xmlTool.GetEntryValue("MaxChannels", ref mMaxChannels);
                }
            }
            catch (Exception ex)
            {
                // A failure after Mode is read leaves MaxChannels at 0.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "SampleRateSpeedModeSetting.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }

    /// <summary>
    /// A variant of the setting whose Mode is read-only through this type, used for the reported
    /// current state.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<SampleRateSpeedModeSettingReadonly>))]
    public class SampleRateSpeedModeSettingReadonly : SampleRateSpeedModeSetting
    {
        #region Constructors

        /// <summary>
        /// Implicitly calls the base parameterless constructor, which passes null on to the string
        /// constructor.
        /// </summary>
        public SampleRateSpeedModeSettingReadonly()
        {
        }

        public SampleRateSpeedModeSettingReadonly(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        [LocalizedCategory("SampleRateSpeedModeSetting")]
        [LocalizedDescription("SampleRateSpeedModeSetting.Mode.Description")]
        [LocalizedDisplayName("SampleRateSpeedModeSetting.Mode.DisplayName")]
        [SELDAVIKPropertyOrder(0)]
        [ReadOnly(true)]
        public new eSampleRateSpeedModes Mode
        {
            get
            {
                return base.Mode;
            }
            private set
            {
                base.Mode = value;
            }
        }

        #endregion Properties
    }
}
