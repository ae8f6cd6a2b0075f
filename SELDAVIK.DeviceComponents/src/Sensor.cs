/*
 * Holds the reference wavelength of an optical channel's sensor and moves it through XML as a
 * single RefWavelength entry inside a Sensor element. ConvertFromXML resets the value to 0 and
 * then reads it with XMLTool2, so a missing entry leaves 0.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents.BaseClasses;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Sensor of an optical (FBG) channel: its reference wavelength in nm.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<Sensor>))]
    public class Sensor : XmlParamBase
    {
        #region Constructors

        public Sensor()
            : this(null)
        {
        }

        public Sensor(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        private double mRefWavelength;

        [LocalizedCategory("Sensor"), LocalizedDescription("Sensor.RefWavelength.Description"), LocalizedDisplayName("Sensor.RefWavelength.DisplayName"), SELDAVIKPropertyOrder(0)]
        public double RefWavelength
        {
            get { return mRefWavelength; }
            set { mRefWavelength = value; }
        }

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("Sensor");
            sb.AppendElement("RefWavelength", mRefWavelength);
            sb.AppendElementEnd("Sensor");
            return sb.ToString();
        }

        public override void ConvertFromXML(string XMLString)
        {
            // Resetting first means a reused object never keeps the wavelength from an earlier
            // read; null or empty XML returns with 0.
            mRefWavelength = 0.0;
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // SelectSurroundingNode searches from the document, so Sensor must be the
                    // root. A Sensor root without the entry also keeps 0.
                    if (!xmlTool.SelectSurroundingNode("Sensor"))
                    {
                        return;
                    }
                    xmlTool.GetEntryValue("RefWavelength", ref mRefWavelength);
                }
            }
            catch (Exception ex)
            {
                // Both malformed XML, thrown by the XMLTool2 constructor, and a wavelength that
                // does not parse with '.' as decimal point land here. The error is logged only
                // when tracing is on, and the value stays 0.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "Sensor.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
