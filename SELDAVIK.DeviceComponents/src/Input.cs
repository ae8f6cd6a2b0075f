/*
 * Keeps the reference of the signal an output reads and moves it to and from an XML fragment
 * wrapped in an Input element. ConvertToXML and ConvertFromXML use the same element names, so a
 * fragment written by one is read by the other. The accepted formats sit beside the reference but
 * are never serialized, and ConvertFromXML leaves them as they were.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using SELDAVIK.DeviceComponents.BaseClasses;

namespace SELDAVIK.DeviceComponents
{
    /// <summary>
    /// Source of an output: the reference of the signal it reads.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [TypeConverter(typeof(SELDAVIKExpandableObjectConverter<Input>))]
    public class Input : XmlParamBase
    {
        #region Constructors

        public Input()
            : this(null)
        {
        }

        /// <summary>
        /// The text is handed to the base constructor unchanged; the parameterless constructor
        /// passes null.
        /// </summary>
        public Input(string XMLString)
            : base(XMLString)
        {
        }

        #endregion Constructors

        #region Properties

        private string mSignalReference;

        [LocalizedCategory("Input"), LocalizedDescription("Input.SignalReference.Description"), LocalizedDisplayName("Input.SignalReference.DisplayName"), SELDAVIKPropertyOrder(0)]
        public string SignalReference
        {
            get { return mSignalReference; }
            set { mSignalReference = value; }
        }

        /// <summary>
        /// The formats the owning output accepts; set by the owner, not written to XML.
        /// </summary>
        [Browsable(false)]
        public eSourceSignalFormats AcceptedSourceSignalFormats { get; set; }

        #endregion Properties

        #region Methods

        public override string ConvertToXML()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendElementStart("Input");
            // Only the reference is written; AcceptedSourceSignalFormats stays out of the fragment
            // and must be set by the owner.
            sb.AppendElement("SignalReference", mSignalReference);
            sb.AppendElementEnd("Input");
            return sb.ToString();
        }

        public override void ConvertFromXML(string XMLString)
        {
            // Cleared to null first, so empty input or a fragment without an Input node yields no
            // reference rather than the previous one.
            mSignalReference = null;
            if (string.IsNullOrEmpty(XMLString))
            {
                return;
            }
            try
            {
                using (XMLTool2 xmlTool = new XMLTool2(XMLString))
                {
                    // A fragment whose surrounding node is not Input is ignored and the reference
                    // stays null.
                    if (!xmlTool.SelectSurroundingNode("Input"))
                    {
                        return;
                    }
                    xmlTool.GetEntryValue("SignalReference", ref mSignalReference, 0);
                }
            }
            catch (Exception ex)
            {
                // Errors are not rethrown, so the caller gets no exception; the message is traced
                // only when CUtil.UseTraceLog is on.
                if (CUtil.UseTraceLog)
                {
                    CUtil.WriteLog(eTraceType.Error, 0, "Input.ConvertFromXML() - " + ex.Message);
                }
            }
        }

        #endregion Methods
    }
}
