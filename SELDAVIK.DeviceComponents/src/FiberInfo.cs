/*
 * Holds descriptive fiber hardware data: a type, a hardware revision, an FPGA version and an FPGA
 * date. All setters are internal, so code outside this assembly can only read them. The three
 * revision fields are written inside a Fiber element, the same element name FiberConnector uses.
 * ConvertFromXML resets them to empty strings and then reads the entries straight from the input
 * without selecting a surrounding node. Type is neither written nor read here.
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
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<FiberInfo>))]
    public class FiberInfo : XmlParamBase
    {
        #region Constructors

        public FiberInfo()
            : this((string)null)
        {
        }

        public FiberInfo(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Type is not part of the XML round trip, and ConvertFromXML does not reset it, so it
        /// keeps whatever the assembly last assigned.
        /// </summary>
        [LocalizedCategory("FiberInfo")]
        [LocalizedDescription("FiberInfo.Type.Description")]
        [LocalizedDisplayName("FiberInfo.Type.DisplayName")]
        [SELDAVIKPropertyOrder(1)]
        public string Type
        {
            get
            {
                return mType;
            }
            internal set
            {
                mType = value;
            }
        }
        string mType;

        [LocalizedCategory("FiberInfo")]
        [LocalizedDescription("FiberInfo.HardwareRevision.Description")]
        [LocalizedDisplayName("FiberInfo.HardwareRevision.DisplayName")]
        [SELDAVIKPropertyOrder(7)]
        public string HardwareRevision
        {
            get
            {
                return mHardwareRevision;
            }
            internal set
            {
                mHardwareRevision = value;
            }
        }

        private string mHardwareRevision;

        [LocalizedCategory("FiberInfo")]
        [LocalizedDescription("FiberInfo.FPGAVersion.Description")]
        [LocalizedDisplayName("FiberInfo.FPGAVersion.DisplayName")]
        [SELDAVIKPropertyOrder(6)]
        public string FPGAVersion
        {
            get
            {
                return mFPGAVersion;
            }
            internal set
            {
                mFPGAVersion = value;
            }
        }
        private string mFPGAVersion;

        /// <summary>
        /// This property has the same order value, 6, as FPGAVersion.
        /// </summary>
        [LocalizedCategory("FiberInfo")]
        [LocalizedDescription("FiberInfo.FPGADate.Description")]
        [LocalizedDisplayName("FiberInfo.FPGADate.DisplayName")]
        [SELDAVIKPropertyOrder(6)]
        public string FPGADate
        {
            get
            {
                return mFPGADate;
            }
            internal set
            {
                mFPGADate = value;
            }
        }
        private string mFPGADate;

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            // Only the three revision fields are written; Type is left out.
            sb.AppendElementStart("Fiber");
            sb.AppendElement("HardwareRevision", mHardwareRevision);
            sb.AppendElement("FPGAVersion", mFPGAVersion);
            sb.AppendElement("FPGADate", mFPGADate);
            sb.AppendElementEnd("Fiber");

            return sb.ToString();
        }

        /// <summary>
        /// Read xml.
        /// </summary>
        public override void ConvertFromXML(string XMLString)
        {
            // The fields are reset to empty strings, not null, so after an empty input these
            // properties return "".
            mHardwareRevision = string.Empty;
            mFPGAVersion = string.Empty;
            mFPGADate = string.Empty;

            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                // Unlike the other readers here, this one does not select a Fiber node first, so
                // the entries are looked up in the input as given.
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    xmlTool.GetEntryValue("HardwareRevision", ref mHardwareRevision, 0);
                    xmlTool.GetEntryValue("FPGAVersion", ref mFPGAVersion, 0);
                    xmlTool.GetEntryValue("FPGADate", ref mFPGADate, 0);
                }
            }
            catch (Exception ex)
            {
                // Fields read before a failure keep their values; the rest stay empty.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "FiberInfo.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
