using System;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;

namespace SELDAVIK
{
    /// <summary>
    /// Collection editor whose elements can be edited but not added or removed; the count is set
    /// by the owning object.
    /// </summary>
    [ComVisible(false)]
    public class SELDAVIKDisabledCollectionEditor : CollectionEditor
    {
        #region Construction

        /// <summary>
        /// Creates the editor for the collection type.
        /// </summary>
        public SELDAVIKDisabledCollectionEditor(Type type)
            : base(type)
        {
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// No element can be removed.
        /// </summary>
        protected override bool CanRemoveInstance(object value)
        {
            return false;
        }

        /// <summary>
        /// No type is offered for new elements, so none can be added.
        /// </summary>
        protected override Type[] CreateNewItemTypes()
        {
            return new Type[0];
        }

        #endregion
    }
}
