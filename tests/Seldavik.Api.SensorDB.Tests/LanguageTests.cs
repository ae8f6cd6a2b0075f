/*
 * Tests languages on a fresh database whose only language is English, which is also the fallback.
 * Adding a language copies the fallback texts into it, and those translations can then be edited.
 * SetActiveLanguage decides which text GetSensor and GetCategory return. The second test checks
 * that the fallback language cannot be deleted until another language takes over that role.
 */
using System.Linq;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Sensors;
using Seldavik.Api.SensorDB.Exceptions;
using Xunit;

namespace Seldavik.Api.SensorDB.Tests
{
    /// <summary>
    /// Languages and translations through SensorDBManager.
    /// </summary>
    public class LanguageTests
    {
        [Fact]
        public void NewLanguageGetsTheFallbackTextsAndCanBeTranslated()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                var root = db.GetCategories().Single();
                var sensor = new VoltageSensor { Description = "Voltage input", Category = root };
                db.InsertSensor(sensor);

                db.InsertLanguage(new Language("de", "Deutsch"));
                // English plus the new German.
                Assert.Equal(2, db.GetLanguages().Count);
                var german = db.GetTranslations(sensor).Single(t => t.TwoLetterISOLanguageName == "de");
                // The German text starts as a copy of the English one.
                Assert.Equal("Voltage input", german.Description);

                german.Description = "Spannungseingang";
                db.UpdateTranslation(german);
                // The root category gets its German text through a Translation built by hand from
                // an existing TranslationID.
                db.UpdateTranslation(new Translation(db.GetTranslations(root).First().TranslationID, "de", "Sensoren"));

                // True means the language was found and is now active.
                Assert.True(db.SetActiveLanguage("de"));
                Assert.Equal("Spannungseingang", db.GetSensor(sensor.SensorID).Description);
                Assert.Equal("Sensoren", db.GetCategory(root.CategoryID).Description);

                // A sensor inserted later gets its description in every language.
                var second = new VoltageSensor { Description = "Zweiter", Category = root };
                db.InsertSensor(second);
                Assert.Equal(new[] { "de", "en" }, db.GetTranslations(second).Select(t => t.TwoLetterISOLanguageName).OrderBy(n => n));

                // The language name is matched and used in any case.
                Assert.True(db.SetActiveLanguage("DE"));
                Assert.Equal("Spannungseingang", db.GetSensor(sensor.SensorID).Description);

                // An unknown name returns false, and the active language is English again rather
                // than the German set before.
                Assert.False(db.SetActiveLanguage("fr"));
                Assert.Equal("en", db.GetActiveLanguage().TwoLetterISOLanguageName);
                Assert.Equal("Voltage input", db.GetSensor(sensor.SensorID).Description);
            }
        }

        [Fact]
        public void FallbackLanguageCannotBeDeletedAndUnknownLanguageIsRefused()
        {
            using (var database = new TestDatabase())
            {
                var db = database.Db;
                db.InsertLanguage(new Language("de", "Deutsch"));

                Assert.Throws<FallbackLanguageDeleteException>(() => db.DeleteLanguage("en"));
                // An unknown language cannot become the fallback, and the fallback stays English.
                Assert.Throws<LanguageNotFoundException>(() => db.SetFallbackLanguage(new Language("fr", "Français")));
                Assert.Equal("en", db.GetFallbackLanguage().TwoLetterISOLanguageName);

                db.SetFallbackLanguage(new Language("de", "Deutsch"));
                // Once German is the fallback, English can be deleted.
                db.DeleteLanguage("en");
                Assert.Equal("de", db.GetLanguages().Single().TwoLetterISOLanguageName);
                // The root category was never translated, so its German text is still the copied
                // English "Sensors".
                Assert.Equal("Sensors", db.GetTranslations(db.GetCategories().Single()).Single().Description);
            }
        }
    }
}
