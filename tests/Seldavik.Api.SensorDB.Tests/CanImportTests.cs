/*
 * Writes CAN database text to uniquely named temporary files, imports them under the database's
 * single root category through ImportCANDatabase, and checks the category tree and CanBusSensor
 * fields read back through GetCategories and GetSensors. Each test builds its own TestDatabase and
 * deletes its temporary file in finally, so a failing assertion leaves no file behind. The cases
 * cover a full import, a signal range larger than decimal can hold, and malformed input that must
 * be refused and rolled back.
 */
using System;
using System.IO;
using System.Linq;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.SensorDB.Exceptions;
using Xunit;

namespace Seldavik.Api.SensorDB.Tests
{
    /// <summary>
    /// Import of a CAN database (.dbc) through SensorDBManager.
    /// </summary>
    public class CanImportTests
    {
        private const string DBC = @"VERSION """"

BO_ 291 Engine: 8 ECU
 SG_ Speed : 0|16@1+ (0.5,-40) [-40|200] ""km/h"" Dashboard
 SG_ Temperature : 16|8@0- (1,0) [-50|150] ""°C"" Dashboard
BO_ 2147484160 Gearbox: 4 TCU
 SG_ Mode M : 0|8@1+ (1,0) [0|255] """" Dashboard
 SG_ Pressure m1 : 8|16@1+ (0.1,0) [0|100] ""bar"" Dashboard

SIG_VALTYPE_ 291 Speed : 1;
SIG_VALTYPE_ 2147484160 Pressure : 2;
";

        [Fact]
        public void ImportCreatesOneCategoryPerMessageAndOneSensorPerSignal()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var file = Path.Combine(Path.GetTempPath(), "vehicle-" + Guid.NewGuid().ToString("N") + ".dbc");
                File.WriteAllText(file, DBC);
                try
                {
                    // A fresh database holds exactly one category, so Single both finds the root
                    // and checks that precondition.
                    var root = db.GetCategories().Single();
                    db.ImportCANDatabase(file, root, true);

                    // The import adds one category named after the file beneath the target, and
                    // the message categories beneath that one.
                    var fileCategory = db.GetCategories().Single(c => c.ParentCategoryID == root.CategoryID);
                    Assert.Equal(Path.GetFileName(file), fileCategory.Description);
                    var messages = db.GetCategories().Where(c => c.ParentCategoryID == fileCategory.CategoryID).OrderBy(c => c.PositionNo).ToList();
                    // Message categories are described as the message name with its transmitter in
                    // brackets, in file order.
                    Assert.Equal(new[] { "Engine (ECU)", "Gearbox (TCU)" }, messages.Select(c => c.Description));

                    var engine = db.GetSensors(messages[0]).Cast<CanBusSensor>().ToList();
                    // Sensor descriptions join the message name and the signal name with an
                    // underscore.
                    Assert.Equal(new[] { "Engine_Speed", "Engine_Temperature" }, engine.Select(s => s.Description));
                    var speed = engine[0];
                    Assert.Equal(291, speed.MessageID);
                    Assert.Equal(RawValueFormat.Float32, speed.RawValueFormat);
                    Assert.Equal(BitSequence.Intel, speed.BitSequence);
                    var scaling = (CanBusScaling)speed.Scaling;
                    // Factor and offset come from "(0.5,-40)", so a raw value of 100 reads as 100
                    // × 0.5 − 40 = 10 km/h.
                    Assert.Equal(0.5m, scaling.Factor);
                    Assert.Equal(-40m, scaling.Offset);
                    Assert.Equal("km/h", scaling.EngineeringUnit);
                    Assert.Equal(RawValueFormat.SignedInt32, engine[1].RawValueFormat);
                    Assert.Equal(BitSequence.Motorola, engine[1].BitSequence);
                    Assert.Equal("°C", engine[1].Scaling.EngineeringUnit);

                    var gearbox = db.GetSensors(messages[1]).Cast<CanBusSensor>().ToList();
                    // 2147484160 is 0x80000200; the test expects the top bit to set the
                    // extended-frame flag and 0x200 to remain as the message ID.
                    Assert.True(gearbox.All(s => s.IsExtendedFrameFormat && s.MessageID == 0x200));
                    Assert.Equal(CanSignalType.Mode, gearbox[0].SignalType);
                    Assert.Equal(CanSignalType.ModeDependent, gearbox[1].SignalType);
                    Assert.Equal(1, gearbox[1].ModeSignalModeValue);
                    // The bit count is the 8-bit length of the Mode multiplexor signal, not the 16
                    // bits of Pressure itself.
                    Assert.Equal(8, gearbox[1].ModeSignalBitCount);
                    Assert.Equal(RawValueFormat.Float64, gearbox[1].RawValueFormat);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void FloatSignalWithRangeBeyondDecimalIsImported()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var file = Path.Combine(Path.GetTempPath(), "float-" + Guid.NewGuid().ToString("N") + ".dbc");
                // The ±3.4E+038 range exceeds what decimal can hold, yet the import must still
                // succeed.
                File.WriteAllText(file, "VERSION \"\"\nBO_ 291 Engine: 8 ECU\n SG_ Speed : 0|32@1- (1,0) [-3.4E+038|3.4E+038] \"km/h\" Dashboard\n");
                try
                {
                    db.ImportCANDatabase(file, db.GetCategories().Single(), false);
                    // Root, file and the Engine message make three categories.
                    Assert.Equal(3, db.GetCategories().Count);
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }

        [Fact]
        public void InvalidFileIsRefusedAndLeavesNothingBehind()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var file = Path.Combine(Path.GetTempPath(), "invalid-" + Guid.NewGuid().ToString("N") + ".dbc");
                // Without the leading VERSION line the file is refused before anything is written.
                File.WriteAllText(file, "BO_ 291 Engine: 8 ECU\n");
                try
                {
                    var exception = Assert.Throws<SensorDBDataException>(() => db.ImportCANDatabase(file, db.GetCategories().Single(), false));
                    Assert.IsType<InvalidCANFileFormatException>(exception.InnerException);

                    // A signal line that cannot be read rolls the whole import back.
                    File.WriteAllText(file, "VERSION \"\"\nBO_ 291 Engine: 8 ECU\n SG_ Speed : 0|16@1+\n");
                    Assert.Throws<SensorDBDataException>(() => db.ImportCANDatabase(file, db.GetCategories().Single(), false));
                    // Only the root category remains and no sensor exists, so the message category
                    // created before the unreadable signal line is gone too.
                    Assert.Single(db.GetCategories());
                    Assert.Empty(db.GetSensors());
                }
                finally
                {
                    File.Delete(file);
                }
            }
        }
    }
}
