/*
 * Holds a positive and a negative fixed value, defaulting to +10 and -10, and converts them to and
 * from a FixValue XML element. ConvertToXML writes both values as child elements of FixValue.
 * ConvertFromXML resets both fields to their defaults and then reads them back from that element,
 * so the two methods share the same element names. The attributes on the properties set their
 * localized category, text and display order.
 */
using System.Text;
using SELDAVIK.DeviceComponents.Base;
using SELDAVIK.DeviceComponents.BaseClasses;
using SELDAVIK.DeviceComponents.BaseClassesBase;
using SELDAVIK.DeviceComponents.SGI;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SELDAVIK.DeviceComponents
{
	[ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<AnalogOutOnErrorFixValue>))]
	public class AnalogOutOnErrorFixValue : XmlParamBase
	{
    public AnalogOutOnErrorFixValue()
			: this((string)null)
		{
		}


		/// <summary>
		/// converting constructor
		/// </summary>		
		public AnalogOutOnErrorFixValue(string XMLString) : base(XMLString)
		{

		}

        #region Properties

        /// <summary>
        /// Default value until it is set or read from XML, and ConvertFromXML restores it on each
        /// call.
        /// </summary>
        double mPosInvalid = +10;

        [LocalizedCategory("FixValue")]
        [LocalizedDescription("FixValue.PosInvalid.Description")]
        [LocalizedDisplayName("FixValue.PosInvalid.DisplayName")]
        [SELDAVIKPropertyOrder(1)]
        public double PosInvalid
        {
            get { return mPosInvalid; }
            set { mPosInvalid = value; }
        }

        double mNegInvalid = -10;

        [LocalizedCategory("FixValue")]
        [LocalizedDescription("FixValue.NegInvalid.Description")]
        [LocalizedDisplayName("FixValue.NegInvalid.DisplayName")]
        [SELDAVIKPropertyOrder(2)]
        public double NegInvalid
        {
            get { return mNegInvalid; }
            set { mNegInvalid = value; }
        }

        #endregion

		#region Methoden

        /// <summary>
        /// converts the object to its XML reresenation
        /// </summary>
        /// <returns>XML representation of the object</returns>
        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            // The element names written here must match those read in ConvertFromXML, or a saved
            // value would come back as its default.
            sb.AppendElementStart("FixValue");
            sb.AppendElement("PosInvalid", mPosInvalid);
            sb.AppendElement("NegInvalid", mNegInvalid);
            sb.AppendElementEnd("FixValue");
            return sb.ToString();
        }

        public override void ConvertFromXML(string XMLString)
		{
            // Resets both fields before parsing, so a null or empty string, or input without a
            // FixValue node, yields +10 and -10 rather than values left from an earlier call.
            mPosInvalid = +10;
            mNegInvalid = -10;
            if (string.IsNullOrEmpty(XMLString)) return;

			using (XMLTool2 XMLLineReader = new XMLTool2(XMLString))
			{
				if (!XMLLineReader.SelectSurroundingNode("FixValue")) return;

				XMLLineReader.GetEntryValue("PosInvalid", ref mPosInvalid);
				XMLLineReader.GetEntryValue("NegInvalid", ref mNegInvalid);				
			}
		}
		#endregion
	}
}
