/*
 * Holds a low and a high wavelength and converts them to and from an XML fragment wrapped in a
 * DetectionRange element. ConvertToXML writes both values as child elements. ConvertFromXML first
 * sets both to zero, then reads them back only when the input is non-empty and contains a
 * DetectionRange node, so an empty input or a missing node leaves zeros. Parse exceptions are
 * caught and are logged only when trace logging is on.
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
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<DetectionRange>))]
    public class DetectionRange : XmlParamBase
    {
        #region Constructors

        /// <summary>
        /// Passes a null string to the string constructor, so both constructors go through the same
        /// base path.
        /// </summary>
        public DetectionRange()
            : this((string)null)
        {
        }

        public DetectionRange(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        [LocalizedCategory("DetectionRange")]
        [LocalizedDescription("DetectionRange.WavelengthLow.Description")]
        [LocalizedDisplayName("DetectionRange.WavelengthLow.DisplayName")]
        [SELDAVIKPropertyOrder(0)]
        public double WavelengthLow
        {
            get
            {
                return mWavelengthLow;
            }
            set
            {
                mWavelengthLow = value;
            }
        }

        double mWavelengthLow;

        [LocalizedCategory("DetectionRange")]
        [LocalizedDescription("DetectionRange.WavelengthHigh.Description")]
        [LocalizedDisplayName("DetectionRange.WavelengthHigh.DisplayName")]
        [SELDAVIKPropertyOrder(1)]
        public double WavelengthHigh
        {
            get
            {
                return mWavelengthHigh;
            }
            set
            {
                mWavelengthHigh = value;
            }
        }

        double mWavelengthHigh;

        #endregion Properties

        #region Methods

        /// <summary>
        /// write Xml
        /// </summary>
        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            // The element names written here must match the names ConvertFromXML looks for, or a
            // written value will not read back.
            sb.AppendElementStart("DetectionRange");
            sb.AppendElement("WavelengthLow", mWavelengthLow);
            sb.AppendElement("WavelengthHigh", mWavelengthHigh);
            sb.AppendElementEnd("DetectionRange");

            return sb.ToString();
        }

        /// <summary>
        /// Read Xml.
        /// </summary>
        public override void ConvertFromXML(string XMLString)
        {
            // Reset before any check, so every early return below leaves both wavelengths at 0
            // rather than keeping values from an earlier read.
            mWavelengthHigh = 0;
            mWavelengthLow = 0;

            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // Without a DetectionRange element both values stay at the zeros set above.
                    if (!xmlTool.SelectSurroundingNode("DetectionRange"))
                    {
                        return;
                    }
                    xmlTool.GetEntryValue("WavelengthLow", ref mWavelengthLow);
                    xmlTool.GetEntryValue("WavelengthHigh", ref mWavelengthHigh);
                }
            }
            catch (Exception ex)
            {
                // The exception is swallowed, so fields already read keep their new values; for
                // example, a failure after WavelengthLow is read leaves that value set and
                // WavelengthHigh at 0.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "DetectionRange.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
