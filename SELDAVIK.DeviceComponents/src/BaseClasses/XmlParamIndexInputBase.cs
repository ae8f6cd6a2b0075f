/*
 * Follows the XmlParamIndexBase pattern on top of XmlParamInputBase, passing the accepted signal
 * formats through.
 */
namespace SELDAVIK.DeviceComponents.BaseClasses
{
	public abstract class XmlParamIndexInputBase : XmlParamInputBase
	{
		protected internal int mIndex;

		protected XmlParamIndexInputBase(string xml, eSourceSignalFormats acceptedSourceSignalFormats) : base(xml, acceptedSourceSignalFormats)
		{}

		/// <summary>
		/// Chaining with null makes the base run Init before mIndex is assigned.
		/// </summary>
		public XmlParamIndexInputBase(int index, eSourceSignalFormats acceptedSourceSignalFormats) : this(null, acceptedSourceSignalFormats)
		{
			this.mIndex = index;
		}
	}
}
