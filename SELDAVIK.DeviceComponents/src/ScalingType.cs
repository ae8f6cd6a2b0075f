/*
 * Holds a channel's linear scaling as a gain and an offset and moves it to and from XML.
 * ConvertToXML nests the two numbers as m and b inside Scaling/Scalingtype/Gain, with the choice
 * attribute set to Gain. ConvertFromXML reads them back from that same path with XMLTool2, after
 * first restoring the defaults, so missing or unreadable input leaves gain 1 and offset 0.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents.BaseClasses;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Scaling of a channel, written as the device's "Gain" choice: value = Gain * x + Offset.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<ScalingType>))]
    public class ScalingType : XmlParamBase
    {
        #region Constructors

        public ScalingType()
            : this(null)
        {
        }

        public ScalingType(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Starts at 1 so that, with offset 0, a new scaling passes values through unchanged. With
        /// Gain 2 and Offset 0.5, a raw 3 becomes 2 * 3 + 0.5 = 6.5.
        /// </summary>
        private double mGain = 1.0;

        [LocalizedCategory("ScalingType"), LocalizedDescription("ScalingType.Gain.Description"), LocalizedDisplayName("ScalingType.Gain.DisplayName"), SELDAVIKPropertyOrder(0)]
        public double Gain
        {
            get { return mGain; }
            set { mGain = value; }
        }

        private double mOffset;

        [LocalizedCategory("ScalingType"), LocalizedDescription("ScalingType.Offset.Description"), LocalizedDisplayName("ScalingType.Offset.DisplayName"), SELDAVIKPropertyOrder(1)]
        public double Offset
        {
            get { return mOffset; }
            set { mOffset = value; }
        }

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("Scaling");
            sb.AppendAttributeStart("Scalingtype", "choice", "Gain");
            sb.AppendElementStart("Gain");
            sb.AppendElement("m", mGain);
            sb.AppendElement("b", mOffset);
            sb.AppendElementEnd("Gain");
            sb.AppendAttributeEnd("Scalingtype");
            sb.AppendElementEnd("Scaling");
            return sb.ToString();
        }

        public override void ConvertFromXML(string XMLString)
        {
            // The defaults are set before any check, so null, empty or unmatched XML yields 1 and
            // 0.
            mGain = 1.0;
            mOffset = 0.0;
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // The path is taken from the document root, so the root element must be
                    // Scaling; any other root leaves the defaults.
                    if (!xmlTool.SelectSurroundingNode("Scaling/Scalingtype/Gain"))
                    {
                        return;
                    }
                    // Each entry is read on its own, so a missing m or b keeps its default. Text
                    // that is not a '.'-decimal number throws and ends the read with only the
                    // values parsed so far.
                    xmlTool.GetEntryValue("m", ref mGain);
                    xmlTool.GetEntryValue("b", ref mOffset);
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "ScalingType.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
