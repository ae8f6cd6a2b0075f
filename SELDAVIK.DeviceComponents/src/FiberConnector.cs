/*
 * Holds a detection threshold and an array of FiberChannel objects, stored as a Fiber element.
 * ConvertToXML writes the threshold and then the XML of the whole channel array. ConvertFromXML
 * always sets the threshold to zero. It resets the channel array only when the input is empty, so
 * if the input lacks a Fiber node the array keeps its previous contents. Parse exceptions are
 * caught and logged only when trace logging is on.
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
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<FiberConnector>))]
    [LocalizedCategory("FiberConnector")]
    [LocalizedDescription("FiberConnector.Description")]
    [LocalizedDisplayName("FiberConnector.DisplayName")]
    public class FiberConnector : XmlParamBase
    {
        #region Constructors

        public FiberConnector()
            : this((string)null)
        {
        }

        public FiberConnector(string xml)
            : base(xml)
        {
        }

        #endregion Constructors

        #region Properties

        [LocalizedCategory("FiberConnector")]
        [LocalizedDescription("FiberConnector.DetectionThreshold.Description")]
        [LocalizedDisplayName("FiberConnector.DetectionThreshold.DisplayName")]
        [SELDAVIKPropertyOrder(0)]
        public double DetectionThreshold
        {
            get
            {
                return mDetectionThreshold;
            }

            set
            {
                mDetectionThreshold = value;
            }
        }

        double mDetectionThreshold;

        /// <summary>
        /// Starts as an empty array rather than null, so a new object serializes with no channels.
        /// </summary>
        private FiberChannel[] mFiberChannels = new FiberChannel[0];

        [Editor(typeof(SELDAVIKDisabledCollectionEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(SELDAVIKCollectionConverter<FiberChannel>))]
        [LocalizedCategory("FiberConnector")]
        [LocalizedDescription("FiberConnector.FiberChannels.Description")]
        [LocalizedDisplayName("FiberConnector.FiberChannels.DisplayName")]
        [SELDAVIKPropertyOrder(3)]
        public FiberChannel[] FiberChannels
        {
            get
            {
                return mFiberChannels;
            }
            set
            {
                mFiberChannels = value;
            }
        }
       
        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("Fiber");
            sb.AppendElement("DetectionThreshold", mDetectionThreshold);
            // Every channel in the array is written, in array order.
            sb.AppendObjectXML(mFiberChannels);
            sb.AppendElementEnd("Fiber");

            return sb.ToString();
        }

        /// <summary>
        /// Read xml.
        /// </summary>
        public override void ConvertFromXML(string XMLString)
        {
            // Only the threshold is reset here; the channel array is handled separately below.
            mDetectionThreshold = 0;
           
            if (string.IsNullOrEmpty(XMLString))
            {
                // This empty-input path is the only one that resets the channel array.
                CUtil.Reset<FiberChannel>(ref mFiberChannels);
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // If the Fiber element is missing, the threshold is 0 but the channel array is
                    // left as it was.
                    if (!xmlTool.SelectSurroundingNode("Fiber"))
                    {
                        return;
                    }
                    xmlTool.GetEntryValue("DetectionThreshold", ref mDetectionThreshold);
                    // The channel array is filled from the FiberChannel entries inside the Fiber
                    // element.
                    xmlTool.GetEntryObject("FiberChannel", ref mFiberChannels);
                }
            }
            catch (Exception ex)
            {
                if (CUtil.UseTraceLog)
                {
                    // The log prefix reads Fiber.ConvertFromXML rather than the class name, so
                    // search the trace log for that text.
                    CUtil.WriteLog(eTraceType.Error, 0, "Fiber.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
