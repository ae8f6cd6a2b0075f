using System;
using System.Collections.Generic;

namespace Seldavik.Api.SensorDB.Entities
{
    /// <summary>
    /// This class is for internal usage only.
    /// </summary>
    [Serializable]
    public class HierarchicalCategory
    {
        #region PUBLIC_FIELD_DECLARATIONS
        /// <summary>
        /// Default constructor.
        /// </summary>      
        public HierarchicalCategory()
        {
            // The parameterless constructor leaves Category and ParentHierarchicalCategory null.
            // The initializing constructor replaces this -1 with the given level.
            this.Level = -1; // we uses negative numbers for level because of the root
            // Both lists start empty rather than null, so children and sensors can be added
            // without checks.
            this.HierarchicalCategoryChilds = new List<HierarchicalCategory>();
            this.Sensors = new List<Sensor>();
        }

        /// <summary>
        /// Constructor with initialization
        /// </summary>        
        public HierarchicalCategory(Category category, int hierarchicalLevel)
            : this()
        {
            // this() has already run here, so the lists exist before Category and Level are
            // assigned.
            this.Category = category;
            this.Level = hierarchicalLevel;
        }

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        public Category Category { get; set; }

        /// <summary>
        /// Gets or sets the level.
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Gets or sets the parent hierarchical category.
        /// </summary>
        public HierarchicalCategory ParentHierarchicalCategory { get; set; }

        /// <summary>
        /// Gets or sets the hierarchical child category collection.
        /// </summary>
        public List<HierarchicalCategory> HierarchicalCategoryChilds { get; set; }

        /// <summary>
        /// Gets or sets the sensors collection.
        /// </summary>
        public List<Sensor> Sensors { get; set; }
        #endregion
    }
}
