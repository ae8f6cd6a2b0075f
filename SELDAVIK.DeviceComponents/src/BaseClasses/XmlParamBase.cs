using System;

namespace SELDAVIK.DeviceComponents.BaseClasses
{
    /// <summary>
    /// This class is documented in <see cref="NamespaceDoc"/>.
    /// </summary>
    public abstract class XmlParamBase : IXmlParamSupport, ICloneable
	{
		#region Construction
		
		/// <param name="xml">This parameter can be null; the object is then initialized
		/// by calling Init instead of ConvertFromXML</param>
		public XmlParamBase(string xml)
		{
			// Init and ConvertFromXML are virtual and run before any derived constructor body, so
			// fields set there still hold their defaults.
			if (xml == null)
			{
				Init(); // leave method
                return;
			}
			ConvertFromXML(xml);
		}

		/// <summary>
		/// Does nothing by default; runs when the object is built without XML.
		/// </summary>
		protected internal virtual void Init() {}
		
		#endregion
		
		/// <summary>
		/// Creates a new object instance and copies all values into the new object
		/// instance.
		/// </summary>
		/// <returns>a new object instance of the same type of this object.</returns>
		/// <remarks>Usage in DataTypes: Not specified</remarks>
		public virtual object Clone()
		{
            // Cloning round-trips through XML: the concrete type needs a public constructor taking
            // a string, and state ConvertToXML leaves out is not copied.
            var type = this.GetType();
		    var ci = type.GetConstructor(new Type[] {typeof(System.String)});
            if (ci == null)
                throw new InvalidOperationException("No constructor with string parameter found for " + type.FullName);

            return (XmlParamBase) ci.Invoke(new object[] {this.ConvertToXML()});
		}

		/// <summary>
		/// This method must use the information in this object to generate an XML-
		/// serialized version.
		/// </summary>
		/// <returns>the textual representation as XML string</returns>
		/// <remarks>Usage in DataTypes: Not specified</remarks>
		public abstract string ConvertToXML();
		
		/// <summary>
		/// This method must take as parameter the textual representation of this object as
		/// XML-string and update all member variables of the object.
		/// </summary>
		/// <remarks>Usage in DataTypes: Not specified</remarks>
		public abstract void ConvertFromXML(string xml); 
	}
}
