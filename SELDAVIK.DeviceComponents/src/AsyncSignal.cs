/*
 * Holds a channel's maximum repetition time and moves it to and from an XML fragment wrapped in an
 * AsyncSignal element. ConvertToXML and ConvertFromXML use the same element names, so a fragment
 * written by one is read back by the other. Read errors are caught and traced, not thrown.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents.BaseClasses;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Asynchronous signal of a channel: the longest time between two values, in seconds.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<AsyncSignal>))]
    public class AsyncSignal : XmlParamBase
    {
        #region Constructors

        public AsyncSignal()
            : this(null)
        {
        }

        /// <summary>
        /// The text is handed to the base constructor unchanged; the parameterless constructor
        /// passes null here.
        /// </summary>
        public AsyncSignal(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        private double mMaxRepTime;

        [LocalizedCategory("AsyncSignal"), LocalizedDescription("AsyncSignal.MaxRepTime.Description"), LocalizedDisplayName("AsyncSignal.MaxRepTime.DisplayName"), SELDAVIKPropertyOrder(0)]
        public double MaxRepTime
        {
            get { return mMaxRepTime; }
            set { mMaxRepTime = value; }
        }

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("AsyncSignal");
            // The element names written here must match the ones ConvertFromXML selects, or a
            // saved value will not load back.
            sb.AppendElement("MaxRepTime", mMaxRepTime);
            sb.AppendElementEnd("AsyncSignal");
            return sb.ToString();
        }

        public override void ConvertFromXML(string XMLString)
        {
            // Reset first, so an empty string or a fragment without an AsyncSignal node leaves 0.0
            // instead of the value held before.
            mMaxRepTime = 0.0;
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // A fragment wrapped in another element is ignored and the value stays at the
                    // reset 0.0.
                    if (!xmlTool.SelectSurroundingNode("AsyncSignal"))
                    {
                        return;
                    }
                    xmlTool.GetEntryValue("MaxRepTime", ref mMaxRepTime);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed; it reaches the trace log only when CUtil.UseTraceLog
                // is set, otherwise the failure is silent.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "AsyncSignal.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
