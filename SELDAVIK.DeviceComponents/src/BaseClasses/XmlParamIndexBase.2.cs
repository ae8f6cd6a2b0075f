using System.Windows.Forms;

namespace SELDAVIK.DeviceComponents.BaseClasses
{
    /// <summary>
    /// used as base class for params with index member
    /// </summary>
    public abstract class XmlParamIndexBase : XmlParamBase
    {
        #region Public Fields

        /// <summary>
        /// Gets/sets the index.
        /// </summary>
        protected internal int mIndex;
        #endregion Public Fields

        #region Cons/Des


        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParamIndexBase"/> class.
        /// </summary>
        public XmlParamIndexBase(string xml) : base(xml)
        {
        }

        #endregion Cons/Des

        #region more cons

        /// <summary>
        /// Initializes a new instance of the <see cref="XmlParamIndexBase"/> class.
        /// </summary>
        /// <param name="index">The index.</param>
        public XmlParamIndexBase(int index) : this((string)null)
        {
            // The index is set only after the base constructor has run Init, so Init cannot see
            // the index value.
            mIndex = index;
        }
        #endregion more cons
    }
}
