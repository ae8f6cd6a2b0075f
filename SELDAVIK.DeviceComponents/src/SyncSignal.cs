/*
 * Holds the name and output rate of a channel's synchronous signal and writes both as entries of a
 * SyncSignal element. ConvertFromXML clears them to null and 0, checks that SyncSignal is the
 * root, then reads each entry with XMLTool2. An entry that is absent keeps its cleared value.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents.BaseClasses;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Synchronous signal of a channel: its name and output rate in Hz.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<SyncSignal>))]
    public class SyncSignal : XmlParamBase
    {
        #region Constructors

        public SyncSignal()
            : this(null)
        {
        }

        public SyncSignal(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        private string mSignalName;

        [LocalizedCategory("SyncSignal"), LocalizedDescription("SyncSignal.SignalName.Description"), LocalizedDisplayName("SyncSignal.SignalName.DisplayName"), SELDAVIKPropertyOrder(0)]
        public string SignalName
        {
            get { return mSignalName; }
            set { mSignalName = value; }
        }

        /// <summary>
        /// In Hz. 0 is both the default and what a missing rate gives, so the two cases look the
        /// same.
        /// </summary>
        private double mOutputRate;

        [LocalizedCategory("SyncSignal"), LocalizedDescription("SyncSignal.OutputRate.Description"), LocalizedDisplayName("SyncSignal.OutputRate.DisplayName"), SELDAVIKPropertyOrder(1)]
        public double OutputRate
        {
            get { return mOutputRate; }
            set { mOutputRate = value; }
        }

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("SyncSignal");
            sb.AppendElement("SignalName", mSignalName);
            sb.AppendElement("OutputRate", mOutputRate);
            sb.AppendElementEnd("SyncSignal");
            return sb.ToString();
        }

        public override void ConvertFromXML(string XMLString)
        {
            mSignalName = null;
            mOutputRate = 0.0;
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    if (!xmlTool.SelectSurroundingNode("SyncSignal"))
                    {
                        return;
                    }
                    // The name is read before the rate. A rate that is not a '.'-decimal number
                    // therefore throws after the name is already set, leaving a name with rate 0.
                    xmlTool.GetEntryValue("SignalName", ref mSignalName, 0);
                    xmlTool.GetEntryValue("OutputRate", ref mOutputRate);
                }
            }
            catch (Exception ex)
            {
                // The exception does not leave the method; it is written to the log only when
                // CUtil.UseTraceLog is set.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "SyncSignal.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
