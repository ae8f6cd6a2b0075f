/*
 * Declares the public contract for a sensor database. It covers connection settings, two
 * maintenance calls, and create, read, update and delete operations for categories, sensors,
 * descriptors with binary attachments, thermocouple type names, languages and translations, plus
 * version info and CAN database import. Most entities are addressed by integer ID, but sensors can
 * also be fetched by unique name, and languages are keyed by their two-letter ISO name.
 */
using System.Collections.Generic;
using Seldavik.Api.SensorDB.Entities;

namespace Seldavik.Api.SensorDB
{
    /// <summary>
    /// Access to the sensor database.
    /// </summary>
    public interface ISensorDB
    {
        /// <summary>
        /// Connection string of the database.
        /// </summary>
        string ConnectionString { get; set; }

        /// <summary>
        /// Invariant name of the database provider.
        /// </summary>
        string ProviderInvariantName { get; set; }

        /// <summary>
        /// Maximum length of an attachment.
        /// </summary>
        int MaxAttachmentLength { get; }

        void ClearConnectionPool();

        void ShrinkDatabase();

        bool CategoryExist(int categoryId);

        Category GetCategory(int categoryID);

        /// <summary>
        /// Categories have two separate integer keys, so this lookup uses the internal ID rather
        /// than the category ID used by GetCategory.
        /// </summary>
        Category GetCategoryByInternalID(int internalID);

        List<Category> GetCategories();

        List<HierarchicalCategory> GetHierarchicalCategories();

        void InsertCategory(Category category);

        void UpdateCategory(Category category);

        void DeleteCategory(int categoryID);

        void DeleteCategories(List<int> categoryIds);

        bool SensorExist(int sensorId);

        Sensor GetSensor(int sensorID);

        Sensor GetSensor(string uniqueName);

        bool HasChangedInDB(Sensor sensor);

        List<Sensor> GetSensors();

        List<Sensor> GetSensors(Category category);

        List<Sensor> GetSensorsBase();

        void InsertSensor(Sensor sensor);

        void UpdateSensor(Sensor sensor);

        void UpdateCategoryOfSensors(List<Sensor> sensors);

        void DeleteSensor(int sensorID);

        void DeleteSensors(List<int> sensorIds);

        Descriptor GetDescriptor(int descriptorID);

        /// <summary>
        /// Attachment bytes are fetched on their own by descriptor ID, apart from GetDescriptor;
        /// MaxAttachmentLength gives their maximum length.
        /// </summary>
        byte[] GetAttachment(int descriptorID);

        List<Descriptor> GetDescriptors();

        List<Descriptor> GetDescriptors(Sensor sensor);

        void InsertDescriptor(Descriptor descriptor);

        /// <summary>
        /// Overload of the attachment-free InsertDescriptor that also passes the attachment as a
        /// raw byte array.
        /// </summary>
        void InsertDescriptor(Descriptor descriptor, byte[] attachment);

        void UpdateDescriptor(Descriptor descriptor);

        void UpdateDescriptor(Descriptor descriptor, byte[] attachment);

        void DeleteDescriptor(int descriptorID);

        List<string> GetThermoCoupleTypes();

        void InsertThermoCoupleType(string thermoCoupleType);

        void DeleteThermoCoupleType(string thermoCoupleType);

        Language GetLanguage(string twoLetterISOLanguageName);

        List<Language> GetLanguages();

        Language GetFallbackLanguage();

        void SetFallbackLanguage(Language fallbackLanguage);

        Language GetActiveLanguage();

        /// <summary>
        /// Unlike the other setters, this one returns a bool, so the caller can check the outcome
        /// for the given two-letter name.
        /// </summary>
        bool SetActiveLanguage(string twoLetterISOLanguageName);

        void InsertLanguage(Language language);

        void UpdateLanguage(Language language);

        void DeleteLanguage(string twoLetterISOLanguageName);

        List<Translation> GetTranslations(Sensor sensor);

        List<Translation> GetTranslations(Category category);

        void UpdateTranslation(Translation translation);

        VersionInfo GetVersionInfo();

        void SaveVersion(VersionInfo versionInfo);

        /// <summary>
        /// Takes the CAN database by file path, together with a root Category and a compound-name
        /// flag.
        /// </summary>
        void ImportCANDatabase(string filename, Category rootCategory, bool useCompoundNames);
    }
}
