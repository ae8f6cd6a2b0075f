// Stand-in for VistaDB.DDA.IVistaDBDDA of the VistaDB 5 engine (not served): direct data access to
// a database file; only packing is held.
namespace VistaDB.DDA
{
    /// <summary>
    /// Direct data access to database files.
    /// </summary>
    public interface IVistaDBDDA
    {
        /// <summary>
        /// Packs (compacts) a database file, after copying it to a backup file if asked.
        /// </summary>
        void PackDatabase(string fileName, string encryptionPhrase, bool backup, OperationCallbackDelegate operationCallback);
    }
}
