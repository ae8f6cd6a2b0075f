/*
 * Creates a uniquely named VistaDB file in the temp folder and runs the whole schema script
 * through one command. It then opens a SensorDBManager on the same connection string. Dispose
 * clears connection pools and deletes the file and its .bak sibling.
 */
using System;
using System.IO;
using VistaDB.Provider;

namespace Seldavik.Api.SensorDB.Tests
{
    /// <summary>
    /// A new sensor database file made from the shipped schema (Schema/SELDAVIKSensorDatabase.sql),
    /// opened through SensorDBManager with the VistaDB provider name; deleted on dispose.
    /// </summary>
    public sealed class TestDatabase : IDisposable
    {
        public TestDatabase(string language = "en")
        {
            // The "N" GUID format gives 32 hex digits without dashes, so concurrent tests get
            // distinct files.
            FileName = Path.Combine(Path.GetTempPath(), "sensordb-" + Guid.NewGuid().ToString("N") + ".vdb5");
            ConnectionString = string.Format("Data Source={0};Pooling=true;Open Mode=NonExclusiveReadWrite;", FileName);
            // The schema is read from the output directory, so the script must be copied next to
            // the test binaries.
            var schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Schema", "SELDAVIKSensorDatabase.sql"));
            using (var connection = new VistaDBConnection { ConnectionString = ConnectionString })
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = schema;
                    command.ExecuteNonQuery();
                }
            }
            Manager = new SensorDBManager(language, ConnectionString, "System.Data.VistaDB5");
            // Db exposes the same manager instance through the ISensorDB interface.
            Db = Manager;
        }

        public string FileName { get; }

        public string ConnectionString { get; }

        public SensorDBManager Manager { get; }

        public ISensorDB Db { get; }

        public void Dispose()
        {
            // With Pooling=true, pooled connections can keep the file open; clearing them first
            // lets File.Delete succeed.
            VistaDBConnection.ClearAllPools();
            File.Delete(FileName);
            File.Delete(Path.ChangeExtension(FileName, ".bak"));
        }
    }
}
