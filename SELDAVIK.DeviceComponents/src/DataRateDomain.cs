using System;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Provides settings and properties which specify the data rate of an module.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<DataRateDomain>))]
    public class DataRateDomain : ICloneable
    {
        private eDataRateDomain mRequest;
        private eDataRateDomain mCurrentState;

        /// <summary>
        /// Creates a data rate domain with default settings.
        /// </summary>
        public DataRateDomain()
        {
            // A new domain requests CLASSIC while its current state stays UNKNOWN until set
            // internally.
            mRequest = eDataRateDomain.CLASSIC;
            mCurrentState = eDataRateDomain.UNKNOWN;
        }

        /// <summary>
        /// Creates a data rate domain from an XML string.
        /// </summary>
        /// <param name="XMLString">String for filling the DataRateDomain</param>
        public DataRateDomain(string XMLString)
        {
            ConvertFromXML(XMLString);
        }

        /// <summary>
        /// Specifies the data rate mode.
        /// </summary>
        [SELDAVIKPropertyOrder(0)]
        [LocalizedDescription("DataRateDomain.Request.Description")]
        [LocalizedDisplayName("DataRateDomain.Request.DisplayName")]
        [LocalizedCategory("DataRateDomain")]
        public eDataRateDomain Request
        {
            get { return mRequest; }
            set { mRequest = value; }
        }
        /// <summary>
        /// Provides the current data rate mode.
        /// </summary>
        [LocalizedDescription("DataRateDomain.CurrentState.Description")]
        [LocalizedDisplayName("DataRateDomain.CurrentState.DisplayName")]
        [LocalizedCategory("DataRateDomain")]
        [SELDAVIKPropertyOrder(1)]
        public eDataRateDomain CurrentState
        {
            get { return mCurrentState; }
            internal set { mCurrentState = value; }
        }

        #region ICloneable Members
        /// <summary>
        /// Clones this object.
        /// </summary>
        public object Clone()
        {
            // Cloning goes through the XML round trip, so the copy holds exactly what ConvertToXML
            // writes and ConvertFromXML reads back.
            return new DataRateDomain(ConvertToXML());
        }
        #endregion

        /// <summary>
        /// Converts this object to an XML object.
        /// </summary>
        public string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("<{0}>", "DataRateDomain");

            // Values are written as their integer codes, e.g. DECIMAL as 2 and UNKNOWN as -1,
            // matching the Int32.Parse on load.
            sb.AppendFormat("<{0}>{1}</{0}>", "Request", (int)mRequest);
            sb.AppendFormat("<{0}>{1}</{0}>", "CurrentState", (int)mCurrentState);

            sb.AppendFormat("</{0}>", "DataRateDomain");
            return sb.ToString();
        }

        /// <summary>
        /// Converts an XML string to the object parameters.
        /// </summary>
        /// <param name="XMLString">xml string for conversion</param>
        public void ConvertFromXML(string XMLString)
        {
            // Both fields are reset to UNKNOWN first, so an empty string, a missing DataRateDomain
            // node or a parse failure leaves UNKNOWN rather than the previous values.
            mRequest = eDataRateDomain.UNKNOWN;
            mCurrentState = eDataRateDomain.UNKNOWN;
            if (string.IsNullOrEmpty(XMLString))
                return;

            String value = null;
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // Without the surrounding node the method returns with both values left at
                    // UNKNOWN.
                    if (!xmlTool.SelectSurroundingNode("DataRateDomain"))
                        return;
                    value = xmlTool.GetEntry("Request");
                    if (!string.IsNullOrEmpty(value))
                        mRequest = (eDataRateDomain)Int32.Parse(value);
                    value = xmlTool.GetEntry("CurrentState");
                    if (!string.IsNullOrEmpty(value))
                        mCurrentState = (eDataRateDomain)Int32.Parse(value);
                }
            }
            catch (Exception ex)
            {
                // Any parse or XML error is only logged, and only when tracing is on; fields read
                // before the failure keep their new values, the rest stay UNKNOWN.
                if (CUtil.UseTraceLog) CUtil.WriteLog(eTraceType.Error, 0, "DataRateDomain.ConvertFromXML() - " + ex.Message);
            }
        }
    }

    #region defined enums
    [TypeConverter(typeof(LocalizedEnumConverter<eDataRateDomain>))]
    public enum eDataRateDomain : int
    {
        /// <summary>
        /// UNKNOWN is hidden from the property grid, so users can only pick CLASSIC or DECIMAL.
        /// </summary>
        [Browsable(false)]
        UNKNOWN     = -1,
        CLASSIC     = 0,
        DECIMAL     = 2
    }
    #endregion
}
