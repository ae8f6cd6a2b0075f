/*
 * Manages an array of Input objects and gives every element the accepted source signal formats
 * whenever the array is reset, resized or read from XML. The readonly fields are assigned only
 * after base(xml) has already run Init or ConvertFromXML.
 */
namespace SELDAVIK.DeviceComponents.BaseClasses
{
	/// <summary>
	/// Outputs with array of input members.
	/// </summary>
	public abstract class XmlParamInputsArrayBase : XmlParamBase
	{
        protected internal Input[] mInputs;

		private readonly eSourceSignalFormats mAcceptedSourceSignalFormats;
		private readonly int mDefaultInputsArrayLength;

		protected XmlParamInputsArrayBase(string xml, int defaultInputArrayLength, eSourceSignalFormats acceptedSourceSignalFormats) : base(xml)
		{
			this.mDefaultInputsArrayLength = defaultInputArrayLength;
			this.mAcceptedSourceSignalFormats = acceptedSourceSignalFormats;
			// Without XML, Init ran in the base, so the array is rebuilt at the default length;
			// with XML, only the parsed elements get the formats.
			if (xml == null)
			{
				ResetInputs();
				return;
			}
			ConfigInputs();
		}

		protected internal void ResetInputs()
		{
			CUtil.Reset(ref this.mInputs, this.mDefaultInputsArrayLength);
			ConfigInputs();
		}

		protected internal void ResizeInputs(int count)
		{
			CUtil.Resize(ref this.mInputs, count);
			ConfigInputs();
		}

		protected internal void SetInputs(Input[] inputs)
		{
			// Resizes to the source length, 0 for null, then copies each element by XML round-trip
			// so this object keeps its own instances.
			ResizeInputs(inputs?.Length ?? 0);
			for (int i = 0; i < mInputs.Length; i++)
			{
                mInputs[i].ConvertFromXML(inputs[i].ConvertToXML());
			}
		}

		protected internal void ConfigInputs()
		{
			foreach (Input input in this.mInputs)
			{
				input.AcceptedSourceSignalFormats = this.mAcceptedSourceSignalFormats;
			}
		}

		protected internal void GetInputs(XMLTool2 xmlTool, uint maxLength = 0)
		{
			xmlTool.GetEntryObject("Input", ref this.mInputs, this.mDefaultInputsArrayLength, maxLength);
			// Elements just read from XML receive the accepted formats here.
			ConfigInputs();
		}
	}

}
