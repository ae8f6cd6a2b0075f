using System;

namespace Seldavik.Api.SensorDB.Entities
{
    /// <summary>
    /// Version information of the database.
    /// </summary>
    [Serializable]
    public class VersionInfo
    {
        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="VersionInfo"/> class.
        /// </summary>
        public VersionInfo()
        {
        }
        #endregion

        #region Public PROPERTY declarations
        /// <summary>
        /// Gets the internal version number (M.m.p.ppp) of the database.
        /// </summary>
        public string VersionNumber { get; set; }

        /// <summary>
        /// Gets a description of the database.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets a value indicating whether this database is a factory default database.
        /// </summary>
        public bool IsSeldavikDb { get; set; }
        #endregion
    }
}
