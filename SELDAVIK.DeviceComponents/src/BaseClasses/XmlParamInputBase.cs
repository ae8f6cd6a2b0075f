/*
 * Holds one Input beside the XML parameters and stamps the accepted source signal formats onto it
 * after base construction has parsed or initialized.
 */
namespace SELDAVIK.DeviceComponents.BaseClasses
{
	/// <summary>
	/// This base class for params with an input included
	/// </summary>
	public abstract class XmlParamInputBase : XmlParamBase 
	{
		/// <summary>
		/// Field initializers run before base(xml), so a subclass's ConvertFromXML or Init can
		/// already fill this Input.
		/// </summary>
		protected internal Input mInput = new Input();

		private readonly eSourceSignalFormats mAcceptedSourceSignalFormats;

		protected XmlParamInputBase(string xml, eSourceSignalFormats acceptedSourceSignalFormats) : base(xml)
		{
			this.mAcceptedSourceSignalFormats = acceptedSourceSignalFormats;
			ConfigInput();
		}
		
		protected void SetInput(Input input)
		{
			// Copies state by XML round-trip, so this object keeps its own Input instance.
			this.mInput?.ConvertFromXML(input?.ConvertToXML() ?? null);
		}
		
		private void ConfigInput()
		{
			if (this.mInput == null)
				return;
			this.mInput.AcceptedSourceSignalFormats = this.mAcceptedSourceSignalFormats;
		}
	}
}
