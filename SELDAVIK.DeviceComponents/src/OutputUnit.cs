/*
 * Stores the free text of a channel's output unit and serializes it as an XML fragment wrapped in
 * an OutputUnit element, which ConvertFromXML reads back under the same names. Reading clears the
 * text first, so an empty or foreign fragment leaves it null. Exceptions are traced, not thrown.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents.BaseClasses;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Unit of the values a channel outputs.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<OutputUnit>))]
    public class OutputUnit : XmlParamBase
    {
        #region Constructors

        public OutputUnit()
            : this(null)
        {
        }

        /// <summary>
        /// The text is handed to the base constructor unchanged; the parameterless constructor
        /// passes null.
        /// </summary>
        public OutputUnit(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        private string mUserText;

        [LocalizedCategory("OutputUnit"), LocalizedDescription("OutputUnit.UserText.Description"), LocalizedDisplayName("OutputUnit.UserText.DisplayName"), SELDAVIKPropertyOrder(0)]
        public string UserText
        {
            get { return mUserText; }
            set { mUserText = value; }
        }

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("OutputUnit");
            // The element name must match the one ConvertFromXML reads, or a saved unit text will
            // not load back.
            sb.AppendElement("UserText", mUserText);
            sb.AppendElementEnd("OutputUnit");
            return sb.ToString();
        }

        public override void ConvertFromXML(string XMLString)
        {
            // Reset before parsing, so the previous text never survives a load from empty input.
            mUserText = null;
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // Without an OutputUnit node the text stays null.
                    if (!xmlTool.SelectSurroundingNode("OutputUnit"))
                    {
                        return;
                    }
                    xmlTool.GetEntryValue("UserText", ref mUserText, 0);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed; it is written to the trace log only when
                // CUtil.UseTraceLog is set.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "OutputUnit.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
