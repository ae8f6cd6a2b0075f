using System.Windows.Forms;


namespace SELDAVIK.DeviceComponents.BaseClasses
{
    /// <summary>
    /// Base for parameters having a source 
    /// </summary>
    public abstract class XmlParamInputBase : XmlParamBase
    {
        #region Fields
        /// <summary>
        /// Accepted source signal formats.
        /// </summary>
        private readonly eSourceSignalFormats mAcceptedSourceSignalFormats;
        /// <summary>
        /// The source 
        /// </summary>
        protected internal Input mInput = new Input();
        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor reads the XML first; the accepted formats are applied afterwards
        /// and overwrite what the input got from the XML.
        /// </summary>
        protected XmlParamInputBase(string xml, eSourceSignalFormats acceptedSourceSignalFormats)
            : base(xml)
        {
            this.mAcceptedSourceSignalFormats = acceptedSourceSignalFormats;
            this.ConfigInput();
        }
        #endregion

        #region Methods

        protected void SetInput(Input input)
        {
            // The input is copied through its XML, so mInput keeps its own object; a null argument
            // passes null, which resets it to defaults.
            this.mInput?.ConvertFromXML(input?.ConvertToXML());
        }

        /// <summary>
        /// Setups the input
        /// </summary>
        private void ConfigInput()
        {
            if (null == mInput)
            {
                return;
            }

            // update the accepted signal formats
            this.mInput.AcceptedSourceSignalFormats = mAcceptedSourceSignalFormats;
        }
        #endregion
    }
}
