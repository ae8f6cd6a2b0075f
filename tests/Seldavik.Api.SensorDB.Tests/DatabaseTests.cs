/*
 * Round-trips the version record of a TestDatabase, packs the file with ShrinkDatabase, and checks
 * that a .bak copy appears and the saved version survives the pack. A second SensorDBManager over
 * the same file, whose connection string puts Data Source in the middle, must pack it as well.
 */
using System.IO;
using Xunit;

namespace Seldavik.Api.SensorDB.Tests
{
    /// <summary>
    /// Open a database made from the shipped schema, read its version, pack it.
    /// </summary>
    public class DatabaseTests
    {
        [Fact]
        public void OpenReadVersionAndPack()
        {
            using (var database = new TestDatabase())
            {
                var version = database.Db.GetVersionInfo();
                // A database fresh from the schema reports version 1.0 and is not marked
                // IsSeldavikDb.
                Assert.Equal("1.0", version.VersionNumber);
                Assert.False(version.IsSeldavikDb);

                version.VersionNumber = "1.1";
                version.IsSeldavikDb = true;
                database.Db.SaveVersion(version);
                database.Db.ShrinkDatabase();

                // Shrinking writes a backup next to the file, with the extension changed to .bak.
                Assert.True(File.Exists(Path.ChangeExtension(database.FileName, ".bak")));
                Assert.Equal("1.1", database.Db.GetVersionInfo().VersionNumber);
                Assert.True(database.Db.GetVersionInfo().IsSeldavikDb);

                // The file is found wherever the data source stands in the connection string.
                File.Delete(Path.ChangeExtension(database.FileName, ".bak"));
                // The backup was deleted first, so the next assertion proves that this second
                // manager wrote one.
                ISensorDB other = new SensorDBManager("en", "Pooling=true;Data Source=" + database.FileName + ";Open Mode=NonExclusiveReadWrite;", "System.Data.VistaDB5");
                other.ShrinkDatabase();
                Assert.True(File.Exists(Path.ChangeExtension(database.FileName, ".bak")));
                Assert.Equal("en", database.Db.GetActiveLanguage().TwoLetterISOLanguageName);
            }
        }
    }
}
