// Stand-in for VistaDB.DDA.VistaDBEngine of the VistaDB 5 engine (not served): the entry to direct
// data access. Packing copies the file to "<name>.bak" when a backup is asked and then runs SQLite's
// VACUUM on it through Mono.Data.Sqlite.
using System.IO;
using Mono.Data.Sqlite;

namespace VistaDB.DDA
{
    /// <summary>
    /// Entry to the engine's direct data access.
    /// </summary>
    public static class VistaDBEngine
    {
        /// <summary>
        /// Opens direct data access objects.
        /// </summary>
        public static readonly Engine Connections = new Engine();

        /// <summary>
        /// Opens direct data access objects.
        /// </summary>
        public sealed class Engine
        {
            internal Engine()
            {
            }

            /// <summary>
            /// Opens a direct data access object.
            /// </summary>
            public IVistaDBDDA OpenDDA()
            {
                return new Dda();
            }
        }

        private sealed class Dda : IVistaDBDDA
        {
            public void PackDatabase(string fileName, string encryptionPhrase, bool backup, OperationCallbackDelegate operationCallback)
            {
                if (!File.Exists(fileName))
                {
                    throw new FileNotFoundException("Database file not found.", fileName);
                }
                Report(operationCallback, 0, fileName, "Pack started");
                if (backup)
                {
                    File.Copy(fileName, Path.ChangeExtension(fileName, ".bak"), true);
                    Report(operationCallback, 10, fileName, "Backup written");
                }
                using (var connection = new SqliteConnection(string.Format("Data Source={0};Pooling=false;", fileName)))
                {
                    connection.Open();
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "VACUUM";
                        command.ExecuteNonQuery();
                    }
                }
                Report(operationCallback, 100, fileName, "Pack finished");
            }

            private static void Report(OperationCallbackDelegate operationCallback, int progress, string fileName, string message)
            {
                if (operationCallback != null)
                {
                    operationCallback(new Status { Progress = progress, Operation = "Pack", ObjectName = Path.GetFileName(fileName), Message = message });
                }
            }
        }

        private sealed class Status : IVistaDBOperationCallbackStatus
        {
            public int Progress { get; set; }
            public string Operation { get; set; }
            public string ObjectName { get; set; }
            public string Message { get; set; }
        }
    }
}
