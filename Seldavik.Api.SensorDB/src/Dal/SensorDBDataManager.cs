using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using Seldavik.Api.Logging;
using Seldavik.Api.Logging.Logger;
using Seldavik.Api.SensorDB.Dal.Utils;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Exceptions;

namespace Seldavik.Api.SensorDB.Dal
{
    /// <summary>
    /// Facade over the per-area data managers. Each call goes to exactly one of them, except
    /// GetTranslations, which asks two. Every sub-manager gets the same ConnectionInfo and log
    /// category, so all of them open connections against the same database.
    /// </summary>
    internal class SensorDBDataManager
    {
        private static readonly ILogger _logger = LogManager.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

        private readonly LogContext _logContextDatabase;

        private SensorDataManager _sensorDataManager;
        private CategoryDataManager _categoryDataManager;
        private DescriptorDataManager _descriptorDataManager;
        private TranslationDataManager _translationDataManager;
        private VersionInfoDataManager _versionInfoDataManager;
        private CanImportDataManager _canImportDataManager;

        private ConnectionInfo _connectionInfo;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="connectionInfo"></param>
        /// <param name="logDbBaseCategory"></param>
        internal SensorDBDataManager(ConnectionInfo connectionInfo, string logDbBaseCategory)
        {
            // The connection info is kept so the startup debug message can report the connection
            // string, provider and language it was built with.
            _connectionInfo = connectionInfo;

            _logContextDatabase = new LogContext(logDbBaseCategory);

            // Initialize the data managers
            _sensorDataManager = new SensorDataManager(_connectionInfo, logDbBaseCategory);
            _categoryDataManager = new CategoryDataManager(_connectionInfo, logDbBaseCategory);
            _descriptorDataManager = new DescriptorDataManager(_connectionInfo, logDbBaseCategory);
            _versionInfoDataManager = new VersionInfoDataManager(_connectionInfo, logDbBaseCategory);
            _translationDataManager = new TranslationDataManager(_connectionInfo, logDbBaseCategory);
            _canImportDataManager = new CanImportDataManager(_connectionInfo, logDbBaseCategory);

            VersionInfo version;

            // Reading the version info here makes construction fail at once if the database cannot
            // be opened or read, instead of on the first real call.
            try
            {
                // Get database information
                version = GetVersionInfo();

                // The message is passed as a delegate, so the string is only formatted if the
                // logger calls it.
                _logger.Debug(_logContextDatabase, () => string.Format("SensorDBDataManager initialized:{0}ConnectionString=\"{1}\"{0}ProviderInvariantName={2}{0}TwoLetterISOLanguageName{3}{0}VersionNumber={4}{0}IsSeldavikDb={5}{0}Description={6}",
                    Environment.NewLine, _connectionInfo.ConnectionString, _connectionInfo.ProviderInvariantName, _connectionInfo.TwoLetterISOLanguageName,
                    version.VersionNumber, version.IsSeldavikDb, version.Description));
            }
            catch (Exception ex)
            {
                // Any failure, including a connection error, is wrapped in SensorDBDataException,
                // logged, and then rethrown, so callers see a single exception type from
                // construction.
                SensorDBDataException ex2 = new SensorDBDataException("Error getting information from database: ", ex);

                _logger.Error(_logContextDatabase, ex2, ex2.Message);
                throw ex2;
            }
        }

        #region Public Methods

        #region Category Data Handling

        /// <summary>
        /// Determines wether a category with the specified id exists
        /// </summary>
        /// <param name="categoryId">id of the category</param>
        /// <returns>Flag indicating wether the category id exists or not</returns>
        internal bool CategoryExist(int categoryId)
        {
            return _categoryDataManager.CategoryExist(categoryId);
        }

        /// <summary>
        /// Gets the category with the specified category id
        /// </summary>
        /// <param name="categoryID">category id</param>
        /// <returns>Instance of a category object containing all data</returns>
        internal Category GetCategory(int categoryID)
        {
            return _categoryDataManager.GetCategory(categoryID);
        }

        /// <summary>
        /// Gets the category with the specified internal id
        /// </summary>
        /// <param name="internalID">internal id</param>
        /// <returns>Instance of a category object containing all data</returns>
        internal Category GetCategoryByInternalID(int internalID)
        {
            return _categoryDataManager.GetCategoryByInternalID(internalID);
        }

        /// <summary>
        /// Gets all root category objects
        /// </summary>
        /// <returns>Generic list of category objects</returns>
        internal List<Category> GetCategories()
        {
            return _categoryDataManager.GetCategories();
        }

        /// <summary>
        /// Inserts the category data into the database
        /// </summary>
        /// <param name="category">category data object</param>
        internal void InsertCategory(Category category)
        {
            _categoryDataManager.InsertCategory(category);
        }

        /// <summary>
        /// Updates the category data in the database
        /// </summary>
        /// <param name="category">category data object</param>
        internal void UpdateCategory(Category category)
        {
            _categoryDataManager.UpdateCategory(category);
        }

        /// <summary>
        /// Deletes one category by id. DeleteCategories below handles several levels of a tree in
        /// one call.
        /// </summary>
        internal void DeleteCategory(int categoryID)
        {
            _categoryDataManager.DeleteCategory(categoryID);
        }

        /// <summary>
        /// Deletes the category
        /// </summary>
        /// <param name="orderedListOfDeleteCategories">ordered list containing lists with category ids and there level</param>
        internal int DeleteCategories(SortedDictionary<int, List<int>> orderedListOfDeleteCategories)
        {
            return _categoryDataManager.DeleteCategories(orderedListOfDeleteCategories);
        }

        #endregion

        #region Sensor Data Handling

        /// <summary>
        /// Determines wether a sensor with the specified id exists
        /// </summary>
        /// <param name="sensorId">id of the sensor</param>
        /// <returns>Flag indicating wether the sensor id exists or not</returns>
        internal bool SensorExist(int sensorId)
        {
            return _sensorDataManager.SensorExist(sensorId);
        }

        /// <summary>
        /// Lookup by numeric id. The overload below looks a sensor up by its unique name.
        /// </summary>
        internal Sensor GetSensor(int sensorID)
        {
            Sensor sensor = null;
            sensor = _sensorDataManager.GetSensor(sensorID);

            return sensor;
        }

        internal Sensor GetSensor(string uniqueName)
        {
            Sensor sensor = null;
            sensor = _sensorDataManager.GetSensor(uniqueName);

            return sensor;
        }

        internal List<Sensor> GetSensors()
        {
            return _sensorDataManager.GetSensors();
        }

        internal List<Sensor> GetSensors(Category category)
        {
            return _sensorDataManager.GetSensors(category);
        }

        /// <summary>
        /// Passes straight through to the sensor manager, whose GetSensorsBase is a separate query
        /// from GetSensors.
        /// </summary>
        internal List<Sensor> GetSensorsBase()
        {
            return _sensorDataManager.GetSensorsBase();
        }

        /// <summary>
        /// Compares the given sensor against its stored row. What counts as changed is decided by
        /// the sensor manager.
        /// </summary>
        internal bool HasChangedInDB(Sensor sensor)
        {
            return _sensorDataManager.HasChangedInDB(sensor);
        }

        internal void InsertSensor(Sensor sensor)
        {
            _sensorDataManager.InsertSensor(sensor);
        }

        internal void UpdateSensor(Sensor sensor)
        {
            _sensorDataManager.UpdateSensor(sensor);
        }

        /// <summary>
        /// Returns the int reported by the sensor manager for the batch category update.
        /// </summary>
        internal int UpdateCategoryOfSensors(List<Sensor> sensors)
        {
            return _sensorDataManager.UpdateCategoryOfSensors(sensors);
        }

        internal void DeleteSensor(int sensorID)
        {
            _sensorDataManager.DeleteSensor(sensorID);
        }

        /// <summary>
        /// Returns the int reported by the sensor manager for the batch delete.
        /// </summary>
        internal int DeleteSensors(List<int> sensorIds)
        {
            return _sensorDataManager.DeleteSensors(sensorIds);
        }

        #endregion

        #region Descriptor/Attachment Data Handling

        /// <summary>
        /// Gets the descriptor data
        /// </summary>
        /// <param name="descriptorID">descriptor id</param>
        /// <returns></returns>
        internal Descriptor GetDescriptor(int descriptorID)
        {
            return _descriptorDataManager.GetDescriptor(descriptorID);
        }

        /// <summary>
        /// Gets the attachment
        /// </summary>
        /// <param name="descriptorID"></param>
        /// <returns></returns>
        internal byte[] GetAttachment(int descriptorID)
        {
            return _descriptorDataManager.GetAttachment(descriptorID);
        }

        /// <summary>
        /// Calls the descriptor manager with a null sensor, which is how this overload differs from
        /// the one taking a Sensor.
        /// </summary>
        internal List<Descriptor> GetDescriptors()
        {
            return _descriptorDataManager.GetDescriptors(null);
        }

        internal List<Descriptor> GetDescriptors(Sensor sensor)
        {
            return _descriptorDataManager.GetDescriptors(sensor);
        }

        /// <summary>
        /// The attachment bytes travel separately from the descriptor object and are stored
        /// together with it by the descriptor manager.
        /// </summary>
        internal void InsertDescriptor(Descriptor descriptor, Byte[] attachment)
        {
            _descriptorDataManager.InsertDescriptor(descriptor, attachment);
        }

        internal void UpdateDescriptor(Descriptor descriptor, Byte[] attachment)
        {
            _descriptorDataManager.UpdateDescriptor(descriptor, attachment);
        }

        internal void DeleteDescriptor(int descriptorID)
        {
            _descriptorDataManager.DeleteDescriptor(descriptorID);
        }

        #endregion

        #region ThermoCoupleType Handling

        /// <summary>
        /// Thermocouple types are plain strings and are handled by the sensor manager, not by a
        /// manager of their own.
        /// </summary>
        internal List<String> GetThermoCoupleTypes()
        {
            return _sensorDataManager.GetThermoCoupleTypes();
        }

        internal void InsertThermoCoupleType(String thermoCoupleType)
        {
            _sensorDataManager.InsertThermoCoupleType(thermoCoupleType);
        }

        /// <summary>
        /// The type is identified by its string value, so the caller must pass the exact stored
        /// text.
        /// </summary>
        internal void DeleteThermoCoupleType(String thermoCoupleType)
        {
            _sensorDataManager.DeleteThermoCoupleType(thermoCoupleType);
        }

        #endregion

        #region Translation Data Handling

        internal List<Language> GetLanguages()
        {
            return _translationDataManager.GetLanguages();
        }

        /// <summary>
        /// Gets the sensor db fallback language
        /// </summary>
        /// <returns>Instance of a language object containing all data</returns>
        internal Language GetFallbackLanguage()
        {
            return _translationDataManager.GetFallbackLanguage();
        }

        /// <summary>
        /// Sets the sensor db fallback language
        /// </summary>
        /// <param name="fallbackLanguage">Instance of a language object containing all data</param>
        internal void SetFallbackLanguage(Language fallbackLanguage)
        {
            _translationDataManager.SetFallbackLanguage(fallbackLanguage);
        }

        /// <summary>
        /// Insert the language data into the database
        /// And copies all sensor/category translations from fallback language into the new language
        /// </summary>
        /// <param name="language">language data object</param>
        internal void InsertLanguage(Language language)
        {
            _translationDataManager.InsertLanguage(language);
        }

        internal void UpdateLanguage(Language language)
        {
            _translationDataManager.UpdateLanguage(language);
        }

        /// <summary>
        /// Removes the language row and all of its translation rows together.
        /// </summary>
        internal void DeleteLanguage(string twoLetterISOLanguageName)
        {
            _translationDataManager.DeleteLanguage(twoLetterISOLanguageName);
        }

        /// <summary>
        /// Returns a list of all translations for a sensor
        /// </summary>
        /// <param name="sensor">sensor for wich translations should be returned</param>
        /// <remarks>List works like a dictionary with language as key, translated id
        /// as value to identify the translation for language.</remarks>
        /// <returns>List of all translations for a sensor</returns>
        internal List<Translation> GetTranslations(Sensor sensor)
        {
            // Two steps, each on its own connection and outside any shared transaction: first the
            // sensor's translation id, then every language row stored under that id.
            int translationID = _sensorDataManager.GetTranslationID(sensor.SensorID);
            return _translationDataManager.GetTranslations(translationID);
        }

        /// <summary>
        /// Returns a list of all translations for a category
        /// </summary>
        /// <param name="category">category for wich translations should be returned</param>
        /// <remarks>List works like a dictionary with language as key, translated id
        /// as value to identify the translation for language.</remarks>
        /// <returns>List of all translations for a category</returns>
        internal List<Translation> GetTranslations(Category category)
        {
            // Same two-step lookup as for sensors, going through the category's translation id.
            int translationID = _categoryDataManager.GetTranslationID(category.CategoryID);
            return _translationDataManager.GetTranslations(translationID);
        }

        /// <summary>
        /// Updates the translation in the database
        /// </summary>
        /// <param name="translation">translation data object to be updated</param>
        internal void UpdateTranslation(Translation translation)
        {
            _translationDataManager.UpdateTranslation(translation);
        }

        /// <summary>
        /// Deletes all translations that are not used
        /// </summary>
        internal void DeleteOrphanTranslations()
        {
            // Removes translation ids that no category or sensor refers to any more.
            _translationDataManager.DeleteOrphanTranslations();
        }

        #endregion

        #region Database Info Handling

        /// <summary>
        /// Also called by the constructor, so a failure here surfaces when the object is built.
        /// </summary>
        internal VersionInfo GetVersionInfo()
        {
            return _versionInfoDataManager.GetVersionInfo();
        }

        internal void SaveVersion(VersionInfo versionInfo)
        {
            _versionInfoDataManager.SaveVersion(versionInfo);
        }

        #endregion

        /// <summary>
        /// Imports a CAN database (*.dbc)
        /// </summary>
        /// <param name="filename">import filename</param>
        /// <param name="rootCategory">import's root category</param>
        /// <param name="useCompoundNames">Treat comment for node as prefix for sensor to import</param>
        public void ImportCANDatabase(string filename, Category rootCategory, bool useCompoundNames)
        {
            _canImportDataManager.ImportCANDatabase(filename, rootCategory, useCompoundNames);
        }

        #endregion
    }
}
