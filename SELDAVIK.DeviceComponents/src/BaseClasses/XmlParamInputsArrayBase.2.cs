using System.Windows.Forms;

namespace SELDAVIK.DeviceComponents.BaseClasses
{
    /// <summary>
    /// Base for parameters having an array of sources
    /// </summary>
    public abstract class XmlParamInputsArrayBase : XmlParamBase
    {
        #region Fields
        /// <summary>
        /// Stores the accepted source signal formats.
        /// </summary>
        private readonly eSourceSignalFormats mAcceptedSourceSignalFormats;

        /// <summary>
        /// The source array
        /// </summary>
        protected internal Input[] mInputs;

        /// <summary>
        /// When an xml stream is passed to this class and the elemewnts of the array are not available yet,
        /// the default element count provides the count of array elements.
        /// </summary>
        private readonly int mDefaultInputsArrayLength;
        #endregion

        #region Constructors
        /// <summary>
        /// The base constructor calls ConvertFromXML before the default length and accepted formats
        /// are set here, so both are still zero then.
        /// </summary>
        protected XmlParamInputsArrayBase(string xml, int defaultInputArrayLength, eSourceSignalFormats acceptedSourceSignalFormats)
            : base(xml)
        {
            this.mDefaultInputsArrayLength = defaultInputArrayLength;
            this.mAcceptedSourceSignalFormats = acceptedSourceSignalFormats;

            if (xml == null)
            {
                // reset to default use default no xml array count !
                ResetInputs();
            }
            else
            {
                // With XML given, the array read during loading is kept and only its accepted
                // formats are updated.
                ConfigInputs();
            }
        }
        #endregion

        #region Methods

        protected internal void ResetInputs()
        {
            // Refills the array with the default count of fresh inputs.
            CUtil.Reset(ref mInputs, mDefaultInputsArrayLength);
            ConfigInputs();
        }

        protected internal void ResizeInputs(int count)
        {
            CUtil.Resize(ref mInputs, count);
            // Formats must be applied again because resizing can add new inputs.
            ConfigInputs();
        }

        protected internal void SetInputs(Input[] inputs)
        {
            // The array is resized to the source length first so that the loop below matches it
            // one for one.
            this.ResizeInputs(inputs != null ? inputs.Length : 0);

            for (int i = 0; i < mInputs.Length; i++)
            {
                // Each input is copied through XML, so the caller's objects are not shared.
                mInputs[i].ConvertFromXML(inputs[i].ConvertToXML());
            }
        }

        /// <summary>
        /// Setups all inputs in internal array
        /// </summary>
        protected internal void ConfigInputs()
        {
            // update all inputs with the actual set of accepted signal formats
            foreach (Input input in mInputs)
            {
                // Every element must be non-null here, or this throws.
                input.AcceptedSourceSignalFormats = this.mAcceptedSourceSignalFormats;
            }
        }

        /// <summary>
        /// Reads the source nodes out of the passed xml tool
        /// </summary>
        /// <param name="xmlTool"></param>
        protected internal void GetInputs(XMLTool2 xmlTool, uint maxLength = 0U)
        {
            // If the XML holds fewer inputs, the default length applies; maxLength 0 is passed on
            // as given.
            xmlTool.GetEntryObject("Input", ref mInputs, mDefaultInputsArrayLength, maxLength);
            ConfigInputs();
        }
        #endregion
    }
}
