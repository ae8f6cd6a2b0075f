using System;
using SELDAVIK.DeviceComponents.Common;
using SELDAVIK.TechnicalSOFT.TEDS;

namespace SELDAVIK.DeviceComponents.BaseClasses
{
    /// <summary>
    /// Base class for all inputs that are accessible by the 2nd index ("param level") of the device.
    /// </summary>
    public abstract class XmlParamIndexInputBase : XmlParamInputBase
    {
        #region members
        /// <summary>
        /// Index of this input on the underlying device. The index is also called "param level". 
        /// It is 1 based.
        /// </summary>
        protected internal int mIndex;
        #endregion members

        #region ctor
        /// <summary>
        /// Constructor for persistence. DO NOT REMOVE.
        /// </summary>
        protected XmlParamIndexInputBase(string xml, 
            eSourceSignalFormats acceptedSourceSignalFormats)
            : base(xml, acceptedSourceSignalFormats)
        {
        }

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="index">Index of input on device. 1-based</param>
        public XmlParamIndexInputBase(int index, 
            eSourceSignalFormats acceptedSourceSignalFormats)
            : this((string)null, acceptedSourceSignalFormats)
        {
            // Set only after the chained constructor has run with null xml, so anything run during
            // base construction still sees 0. The value is stored as given, with no check that it
            // is one-based; the persistence constructor leaves it 0.
            mIndex = index;
        }
        #endregion ctor
    }
}
