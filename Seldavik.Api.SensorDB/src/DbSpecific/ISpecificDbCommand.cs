using System.Data.Common;

namespace Seldavik.Api.SensorDB.DbSpecific
{
    /// <summary>
    /// Interface that defines database specific code handling
    /// </summary>
    internal interface ISpecificDbCommand
    {
        /// <summary>
        /// Gets the log suffix (the part of the operations class name which indicates the used dl specially)
        /// </summary>
        string LogSuffix { get; }

        /// <summary>
        /// Clears the db connection pool (the database can't be accessed e.g. for updates until the pool available connections are closed.
        /// </summary>
        void ClearConnectionPool();

        /// <summary>
        /// Compacts the db (VistaDB: executes the "shrink database" command which deletes unused space inside the database file.
        /// </summary>
        void ShrinkDatabase();
    }
}
