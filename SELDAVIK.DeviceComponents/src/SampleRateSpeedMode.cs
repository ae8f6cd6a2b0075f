/*
 * Pairs a requested speed-mode setting with a read-only current state and stores them as a
 * SpeedMode element with Request and Current children. ConvertToXML passes those child names to
 * AppendObjectXML, and ConvertFromXML resets both objects and then reads them back by the same
 * names. Because the setting class accepts either Request or Current as its surrounding node, one
 * parser serves both children. Parse exceptions are caught and logged only when trace logging is
 * on.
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
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<SampleRateSpeedMode>))]
    public class SampleRateSpeedMode : XmlParamBase
    {
        #region Constructors

        public SampleRateSpeedMode()
            : this((string)null)
        {
        }

        public SampleRateSpeedMode(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        [LocalizedCategory("SampleRateSpeedMode")]
        [LocalizedDescription("SampleRateSpeedMode.Request.Description")]
        [LocalizedDisplayName("SampleRateSpeedMode.Request.DisplayName")]
        [SELDAVIKPropertyOrder(0)]
        public SampleRateSpeedModeSetting Request
        {
            get
            {
                return mRequest;
            }
            set
            {
                mRequest = value;
            }
        }

        /// <summary>
        /// The instance exists from construction, so ConvertFromXML can reset it without first
        /// assigning one.
        /// </summary>
        private SampleRateSpeedModeSetting mRequest = new SampleRateSpeedModeSetting();

        [LocalizedCategory("SampleRateSpeedMode")]
        [LocalizedDescription("SampleRateSpeedMode.CurrentState.Description")]
        [LocalizedDisplayName("SampleRateSpeedMode.CurrentState.DisplayName")]
        [SELDAVIKPropertyOrder(1)]
        public SampleRateSpeedModeSettingReadonly CurrentState
        {
            get
            {
                return mCurrentState;
            }
            // Only code in this assembly can replace the current-state object.
            internal set
            {
                mCurrentState = value;
            }
        }

        private SampleRateSpeedModeSettingReadonly mCurrentState = new SampleRateSpeedModeSettingReadonly();

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("SpeedMode");
            // The names "Request" and "Current" must match the entry names read back below and the
            // node names SampleRateSpeedModeSetting selects.
            sb.AppendObjectXML(mRequest, "Request");
            sb.AppendObjectXML(mCurrentState, "Current");
            sb.AppendElementEnd("SpeedMode");

            return sb.ToString();
        }

        /// <summary>
        /// Read xml.
        /// </summary>
        public override void ConvertFromXML(string XMLString)
        {
            // Both nested objects are reset first, so every early return leaves mode UNKNOWN and
            // MaxChannels 0 in each.
            mRequest.ConvertFromXML(null);
            mCurrentState.ConvertFromXML(null);

            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // Without a SpeedMode element both nested objects keep the reset defaults.
                    if (!xmlTool.SelectSurroundingNode("SpeedMode"))
                    {
                        return;
                    }
                    xmlTool.GetEntryObject("Request", ref mRequest);
                    xmlTool.GetEntryObject("Current", ref mCurrentState);
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                {
                    // The current state is read after the request, so a failure while reading the
                    // request leaves the current state at its defaults.
                    CUtil.WriteLog(eTraceType.Error, 0, "SampleRateSpeedMode.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
