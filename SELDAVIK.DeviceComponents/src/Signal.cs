/*
 * Holds the name of a channel's output signal and writes it as a SignalName entry inside a Signal
 * element. ConvertFromXML clears it to null and reads it back with XMLTool2 when Signal is the
 * root.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents.BaseClasses;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Output signal of a channel: its name.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<Signal>))]
    public class Signal : XmlParamBase
    {
        #region Constructors

        public Signal()
            : this(null)
        {
        }

        public Signal(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        private string mSignalName;

        [LocalizedCategory("Signal"), LocalizedDescription("Signal.SignalName.Description"), LocalizedDisplayName("Signal.SignalName.DisplayName"), SELDAVIKPropertyOrder(0)]
        public string SignalName
        {
            get { return mSignalName; }
            set { mSignalName = value; }
        }

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("Signal");
            sb.AppendElement("SignalName", mSignalName);
            sb.AppendElementEnd("Signal");
            return sb.ToString();
        }

        public override void ConvertFromXML(string XMLString)
        {
            // Null marks a name that was not read. An empty SignalName element reads as an empty
            // string instead.
            mSignalName = null;
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    if (!xmlTool.SelectSurroundingNode("Signal"))
                    {
                        return;
                    }
                    // A maxLength of 0 takes the text at full length, and the name is stored
                    // exactly as found, without trimming.
                    xmlTool.GetEntryValue("SignalName", ref mSignalName, 0);
                }
            }
            catch (Exception ex)
            {
                // A failure here comes from loading the XML, since reading a text does no parsing.
                // The name then stays null, and the error is logged only when tracing is on.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "Signal.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
