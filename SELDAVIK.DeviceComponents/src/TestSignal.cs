/*
 * Holds whether a channel's test signal is on and writes it as an Active entry in a TestSignal
 * element. ConvertFromXML resets it and reads it back through XMLTool2's enum reader.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents.BaseClasses;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Test signal of a channel: switched on or off.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<TestSignal>))]
    public class TestSignal : XmlParamBase
    {
        #region Constructors

        public TestSignal()
            : this(null)
        {
        }

        public TestSignal(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        private eActive mActive;

        [LocalizedCategory("TestSignal"), LocalizedDescription("TestSignal.Active.Description"), LocalizedDisplayName("TestSignal.Active.DisplayName"), SELDAVIKPropertyOrder(0)]
        public eActive Active
        {
            get { return mActive; }
            set { mActive = value; }
        }

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("TestSignal");
            sb.AppendElement("Active", mActive);
            sb.AppendElementEnd("TestSignal");
            return sb.ToString();
        }

        public override void ConvertFromXML(string XMLString)
        {
            // UNKNOWN (-1) marks a state not read. Null, empty or wrong-rooted XML, or XML without
            // an Active entry, all leave this value.
            mActive = eActive.UNKNOWN;
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    if (!xmlTool.SelectSurroundingNode("TestSignal"))
                    {
                        return;
                    }
                    // Enum.Parse takes the trimmed text as a number or a member name, so 1 and
                    // ACTIVE both give ACTIVE. A number with no member, such as 5, is still
                    // accepted as it stands, and other text throws.
                    xmlTool.GetEntryValue("Active", ref mActive);
                }
            }
            catch (Exception ex)
            {
                // After a throw the state is still UNKNOWN, because the parse fails before the
                // field is assigned.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "TestSignal.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
