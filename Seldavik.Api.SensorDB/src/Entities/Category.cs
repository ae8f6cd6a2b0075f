using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Seldavik.Api.SensorDB.Entities
{
    /// <summary>
    /// A category represents a node in a tree of sensors.
    /// </summary>
    [Serializable]
    public class Category
    {
        #region Public PROPERTY declarations
        /// <summary>
        /// Gets the category id.
        /// </summary>
        [Key]
        [ReadOnly(true)]
        public int CategoryID { get; set; }

        /// <summary>
        /// Gets the category id of the parent category of this category.
        /// <para/>This property is <code>null</code> for root category of tree;
        /// </summary>
        public int? ParentCategoryID { get; set; }

        /// <summary>
        /// Gets the position number of this category.
        /// <para/>The PositionNo defines the position of a category within it's parent category since the categories has no ordering due to it's key.
        /// </summary>
        public int PositionNo { get; set; }

        /// <summary>
        /// Gets the category description.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets a value indicating whether this category is locked.
        /// <para/>A locked category can not be deleted.
        /// </summary>
        public bool IsLocked { get; set; }

        /// <summary>
        /// Gets a value indicating whether this category is deletable.
        /// </summary>
        public bool IsDeletable { get; set; }

        /// <summary>
        /// Gets the internal categories id, that identifies this category within the sensor database sqlite/vistadb file.
        /// </summary>
        public int? InternalID { get; set; }
        #endregion
    }
}
