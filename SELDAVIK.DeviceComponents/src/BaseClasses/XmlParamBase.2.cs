using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;


namespace SELDAVIK.DeviceComponents.BaseClasses
{
    /// <summary>
    /// all calculation params use thiss base
    /// </summary>
    public abstract class XmlParamBase : IXmlParamSupport
    {
        #region Public Methods

        /// <summary>
        /// Converts to XML.
        /// </summary>
        /// <returns></returns>
        public abstract string ConvertToXML();

        /// <summary>
        /// Converts from XML.
        /// </summary>
        /// <param name="xml">The XML.</param>
        public abstract void ConvertFromXML(string xml);
        #endregion

        #region cons

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParamBase"/> class.
        /// </summary>
        /// <param name="xml"></param>
        public XmlParamBase(string xml)
        {
            // Null means a default-built object; anything else, including an empty string, goes to
            // ConvertFromXML.
            if (xml == null)
            {
                Init();
            }
            else
            {
                // This virtual call runs before derived constructors and field initialisers of
                // derived classes, so overrides must not depend on them.
                ConvertFromXML(xml);
            }
        }

        #endregion cons

        #region Protected Methods

        /// <summary>
        /// Called by ConvertFromXML() and default cons to inialize memebers to default.
        /// </summary>
        protected internal virtual void Init()
        {
        }

        #region ICloneable Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance using the ConvertToXml and ConvertFromXml class virtuals
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public virtual object Clone()
        {
            Type t = this.GetType();
            // Cloning needs a public constructor taking a single string; a derived class without
            // one fails here.
            var c = t.GetConstructor(new Type[] { typeof(string) });

            if (c == null)
            {
                throw new System.InvalidOperationException("No constructor with string parameter found for " + t.FullName);
            }

            // The copy is rebuilt from this object's XML, so only state written by ConvertToXML
            // carries over.
            return c.Invoke(new object[] { this.ConvertToXML() }) as XmlParamBase;
        }

        #endregion
        #endregion
    }
}
