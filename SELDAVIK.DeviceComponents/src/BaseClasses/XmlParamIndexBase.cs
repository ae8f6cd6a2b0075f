/*
 * Adds an integer index to XmlParamBase; the index constructor goes through Init first, so Init
 * still sees index 0.
 */
namespace SELDAVIK.DeviceComponents.BaseClasses
{
	public abstract class XmlParamIndexBase : XmlParamBase
	{
        protected internal int mIndex;

		public XmlParamIndexBase(string xml) : base(xml) {}
		
		public XmlParamIndexBase(int index) : this(null)
		{
			this.mIndex = index;
		}
	}       
}
