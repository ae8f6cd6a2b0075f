/*
 * Exposes the sensor database through the ISensorDB interface. Each member checks its arguments
 * and hands the work to a SensorDBDataManager. When that fails, the exception is wrapped in a
 * SensorDBDataException whose message names the affected ids, logged under the database log
 * context and rethrown. The constructor builds one ConnectionInfo holding the connection string,
 * provider name and active language name, passes it to a database-specific command handler and to
 * the data manager, and then picks the active language from the database. Category trees are
 * assembled in memory from the flat category and sensor lists; batch category deletion checks
 * those trees for sensors or subcategories left outside the request, then groups the ids by tree
 * depth for the data manager. Several batch operations compare the count returned with the
 * expected count and, on a difference, shrink the database and repeat the call once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Seldavik.Api.SensorDB.Dal;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.SensorDB.Exceptions;
using Seldavik.Api.SensorDB.Entities;
using System.ComponentModel;
using Seldavik.Api.SensorDB.DbSpecific;
using System.Threading;
using Seldavik.Api.SensorDB.Utils;
using Seldavik.Api.Logging;
using Logger = Seldavik.Api.Logging.Logger;
using Seldavik.Api.SensorDB.Helper;
using System.Reflection;

namespace Seldavik.Api.SensorDB
{
    /// <summary>
    /// Every ISensorDB member is implemented explicitly, so outside code reaches them only through
    /// an ISensorDB reference. Being sealed, the class cannot be subclassed to change the wrapping
    /// and logging done here.
    /// </summary>
    public sealed class SensorDBManager : ISensorDB
    {
        /// <summary>
        /// Used together with DEFAULT_PROVIDER_INVARIANT_NAME whenever a constructor other than the
        /// three-argument one is called. The data source is a bare file name, with pooling on and a
        /// non-exclusive read-write open mode.
        /// </summary>
        private const string DEFAULT_CONNECTION_STRING = "Data Source=SELDAVIKSensorDatabase.vdb5;Pooling=true;Open Mode=NonExclusiveReadWrite;";
        private const string DEFAULT_PROVIDER_INVARIANT_NAME = "System.Data.VistaDB5";
        /// <summary>
        /// 5 * 1024 * 1024 = 5242880 bytes. The attachment overloads of InsertDescriptor and
        /// UpdateDescriptor refuse only lengths greater than this, so an attachment of exactly
        /// 5242880 bytes is accepted and one of 5242881 is refused.
        /// </summary>
        private const int MAX_ATTACHMENT_LENGTH = 5242880;

        /// <summary>
        /// One logger is shared by all instances. It is named after the declaring type's full name,
        /// found through reflection when the type is initialized.
        /// </summary>
        private static readonly Logger.ILogger _logger = LogManager.CreateLogger(MethodBase.GetCurrentMethod().DeclaringType.FullName);

        /// <summary>
        /// The reference never changes, but the constructor may replace its Category with
        /// "Database." plus the command handler's suffix. Every error and debug entry written by
        /// this class goes through this context.
        /// </summary>
        private readonly Logger.LogContext _logContextDatabase = new Logger.LogContext("Database");
        /// <summary>
        /// Receives the reads and writes. It is created only after the log category is final, so it
        /// logs under the same category as this class.
        /// </summary>
        private SensorDBDataManager _sensorDBDataManager;
        /// <summary>
        /// Shared state: the same instance is passed to the command handler factory and to the data
        /// manager. It also holds the active language name, which SetActiveLanguage changes and
        /// GetActiveLanguage reads.
        /// </summary>
        private ConnectionInfo _connectionInfo;
        /// <summary>
        /// Chosen by DbSpecificCommandFactory from the connection info. Here it is used only for
        /// pool clearing, shrinking and the log suffix.
        /// </summary>
        private ISpecificDbCommand _specificCommandHandler;

        /// <summary>
        /// Takes the language from the current thread's culture, lower-cased; for example a German
        /// culture gives "de". The default connection string and provider then apply.
        /// </summary>
        public SensorDBManager()
            : this(Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName.ToLower())
        {
        }

        /// <summary>
        /// Uses the default connection string and provider with the given language name.
        /// </summary>
        public SensorDBManager(string twoLetterISOLanguageName)
            : this(twoLetterISOLanguageName, DEFAULT_CONNECTION_STRING, DEFAULT_PROVIDER_INVARIANT_NAME)
        {
        }

        /// <summary>
        /// Construction order matters. The ConnectionInfo must be filled before the factory reads
        /// it, and the log category must be settled before the data manager receives it. The data
        /// manager must also exist before SetActiveLanguage reads the languages. Because of that
        /// last call, constructing an instance already queries the database, and a failure there
        /// escapes the constructor as a SensorDBDataException.
        /// </summary>
        public SensorDBManager(string twoLetterISOLanguageName, string connectionString, string providerInvariantName)
        {
            _connectionInfo = new ConnectionInfo();
            _connectionInfo.ConnectionString = connectionString;
            _connectionInfo.ProviderInvariantName = providerInvariantName;
            _connectionInfo.TwoLetterISOLanguageName = twoLetterISOLanguageName;

            // An empty or null LogSuffix keeps the plain "Database" category; a suffix "X" would
            // give "Database.X".
            _specificCommandHandler = DbSpecificCommandFactory.CreateSpecificCommandHandler(_connectionInfo);
            if (!string.IsNullOrEmpty(_specificCommandHandler.LogSuffix))
            {
                _logContextDatabase.Category = string.Format("Database.{0}", _specificCommandHandler.LogSuffix);
            }

            // Receives the category as a string value, so a later change to
            // _logContextDatabase.Category would not reach the data manager.
            _sensorDBDataManager = new SensorDBDataManager(_connectionInfo, _logContextDatabase.Category);
            // The boolean result is ignored. If the requested language is missing, the fallback
            // language's name is stored instead. If there is no fallback either, the name assigned
            // above stays as passed, without lower-casing.
            ThisInterface.SetActiveLanguage(_connectionInfo.TwoLetterISOLanguageName);
        }

        /// <summary>
        /// Explicitly implemented members can only be called through the interface type. Internal
        /// calls such as ThisInterface.GetCategories() therefore go through this cast and get the
        /// same wrapping and logging as outside calls.
        /// </summary>
        private ISensorDB ThisInterface
        {
            get
            {
                return this;
            }
        }

        #region Interface implementation ISensorDB

        /// <summary>
        /// Reads and writes the shared ConnectionInfo. The command handler chosen in the
        /// constructor is not re-created when this value changes.
        /// </summary>
        string ISensorDB.ConnectionString
        {
            get
            {
                return _connectionInfo.ConnectionString;
            }
            set
            {
                _connectionInfo.ConnectionString = value;
            }
        }

        /// <summary>
        /// Changing this does not run DbSpecificCommandFactory again, so the command handler stays
        /// the one chosen for the provider given at construction.
        /// </summary>
        string ISensorDB.ProviderInvariantName
        {
            get
            {
                return _connectionInfo.ProviderInvariantName;
            }
            set
            {
                _connectionInfo.ProviderInvariantName = value;
            }
        }

        /// <summary>
        /// Exposes the same limit that the attachment overloads enforce, so callers can check sizes
        /// before sending.
        /// </summary>
        int ISensorDB.MaxAttachmentLength
        {
            get
            {
                return MAX_ATTACHMENT_LENGTH;
            }
        }

        /// <summary>
        /// The handler is assigned in the constructor; when it is null the call does nothing.
        /// </summary>
        void ISensorDB.ClearConnectionPool()
        {
            if (_specificCommandHandler != null)
            {
                _specificCommandHandler.ClearConnectionPool();
            }
        }

        /// <summary>
        /// Also called by DeleteCategories, UpdateCategoryOfSensors and DeleteSensors before they
        /// repeat a batch call whose returned count did not match.
        /// </summary>
        void ISensorDB.ShrinkDatabase()
        {
            if (_specificCommandHandler != null)
            {
                _specificCommandHandler.ShrinkDatabase();
            }
        }

        /// <summary>
        /// There is no try/catch here, so a failure from the data manager reaches the caller
        /// unwrapped and unlogged. SensorExist behaves the same way.
        /// </summary>
        bool ISensorDB.CategoryExist(int categoryId)
        {
            return _sensorDBDataManager.CategoryExist(categoryId);
        }

        /// <summary>
        /// This is the pattern most members below follow. Any exception from the data manager
        /// becomes the inner exception of a SensorDBDataException whose message carries the id; it
        /// is logged once here and then thrown.
        /// </summary>
        Category ISensorDB.GetCategory(int categoryID)
        {
            try
            {
                return _sensorDBDataManager.GetCategory(categoryID);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading category data for category id {0}", categoryID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Same wrap-and-log handling as GetCategory, but the lookup key and the error message use
        /// the internal id.
        /// </summary>
        Category ISensorDB.GetCategoryByInternalID(int internalID)
        {
            try
            {
                return _sensorDBDataManager.GetCategoryByInternalID(internalID);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading category data for internal id {0}", internalID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        List<Category> ISensorDB.GetCategories()
        {
            try
            {
                return _sensorDBDataManager.GetCategories();
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading all category data."), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Builds one tree per root category, a root being a category with no ParentCategoryID.
        /// Roots come in the order GetCategories returns them, and inside each tree children are
        /// ordered by PositionNo. Categories whose parent id matches no category hang under no root
        /// and are left out of the result.
        /// </summary>
        List<HierarchicalCategory> ISensorDB.GetHierarchicalCategories()
        {
            try
            {
                // Both lists are read once and the trees are built from them in memory, so the
                // recursion below makes no further database calls. Failures here arrive already
                // wrapped and logged by those members, and are wrapped and logged once more below.
                List<Category> categories = ThisInterface.GetCategories();
                List<Sensor> sensors = ThisInterface.GetSensors();

                // ParentCategoryID is nullable; a missing value marks a root.
                List<Category> rootCategories = categories.Where(c => !c.ParentCategoryID.HasValue).ToList();

                if (rootCategories.Count == 0)
                {
                    // Thrown inside the try, so the caller receives it as the inner exception of
                    // the SensorDBDataException built in the catch below.
                    throw new SensorDBDataException("No root category available");
                }

                List<HierarchicalCategory> hierarchicalCategories = new List<HierarchicalCategory>();
                foreach (Category rootCategory in rootCategories)
                {
                    // Roots start at level 0 and each step down adds one.
                    // BuildOrderedDeleteCategoryIdListInForeignKeyOrder later uses this level as
                    // its key.
                    HierarchicalCategory hc = CreateHierarchicalCategory(0, rootCategory, categories, sensors);
                    hierarchicalCategories.Add(hc);
                }

                return hierarchicalCategories;
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException("Error reading all hierarchical categories", thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.InsertCategory(Category category)
        {
            // Argument checks sit outside the try, so the caller receives the
            // ArgumentNullException itself rather than a wrapped one; it is still logged first.
            // Every null check below uses the same layout.
            if (category == null)
            {
                ArgumentNullException ex = new ArgumentNullException("category");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                _sensorDBDataManager.InsertCategory(category);
            }
            catch (Exception thrownException)
            {
                // The failure message identifies the category by its description, since a new
                // category may not have a meaningful id yet.
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error inserting category data for category with description {0} ", category.Description), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.UpdateCategory(Category category)
        {
            if (category == null)
            {
                ArgumentNullException ex = new ArgumentNullException("category");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                _sensorDBDataManager.UpdateCategory(category);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error updating category data for category with description {0} and id {1} ", category.Description, category.CategoryID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Refuses the delete while the category still owns sensors or direct subcategories.
        /// Sensors are checked first, so a category with both reports the sensors.
        /// </summary>
        void ISensorDB.DeleteCategory(int categoryID)
        {
            try
            {
                // Reads every sensor through GetSensorsBase and compares each sensor's category id
                // with the one being deleted.
                if (ThisInterface.GetSensorsBase().Exists(s => s.Category.CategoryID == categoryID))
                {
                    throw new CategoryHasChildsException("Category cannot be deleted because it contains sensors.");
                }

                // The lifted comparison on the nullable ParentCategoryID is false for roots, so
                // only direct children of categoryID count.
                if (ThisInterface.GetCategories().Exists(c => c.ParentCategoryID == categoryID))
                {
                    throw new CategoryHasChildsException("Category cannot be deleted because it contains categories.");
                }

                // Reached only after both checks pass.
                _sensorDBDataManager.DeleteCategory(categoryID);
            }
            catch (CategoryHasChildsException thrownException)
            {
                // The refusal is logged and rethrown as is, keeping its stack trace, so callers
                // can catch CategoryHasChildsException directly. Other failures fall to the next
                // catch and are wrapped.
                _logger.Error(_logContextDatabase, thrownException, thrownException.Message);
                throw;
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error deleting category with category id {0}", categoryID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Deletes several categories at once. Duplicate ids are dropped first, and an empty list
        /// does nothing. A single id goes through DeleteCategory and its checks. For two or more ids
        /// a child check runs over all root trees first; then, one root tree at a time, the
        /// per-level delete lists are built and passed to the data manager.
        /// </summary>
        void ISensorDB.DeleteCategories(List<int> categoryIds)
        {
            if (categoryIds == null)
            {
                ArgumentNullException ex = new ArgumentNullException("categoryIds");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                // Duplicates are removed while first-seen order is kept; for example [4, 2, 4]
                // becomes [4, 2], which then takes the batch path with two ids.
                List<int> distinctedCategoryIds = categoryIds.Distinct().ToList();
                if (distinctedCategoryIds.Count > 0)
                {
                    if (distinctedCategoryIds.Count == 1)
                    {
                        // A single id uses the checks in DeleteCategory. Its
                        // CategoryHasChildsException is caught below, logged again and rethrown;
                        // its SensorDBDataException is wrapped a second time.
                        ThisInterface.DeleteCategory(distinctedCategoryIds[0]);
                    }
                    else
                    {
                        // The trees are loaded once and used both for the check and for building
                        // the delete lists, so nothing is reloaded between the check and the
                        // delete.
                        List<HierarchicalCategory> allHierarchicalCategories = ThisInterface.GetHierarchicalCategories();
                        Category invalidDeleteOfCategory = null;
                        foreach (HierarchicalCategory categoryTreeToCheck in allHierarchicalCategories)
                        {
                            // pre-check if there will be any orphan categories/sensors
                            CheckForInvalidChildCategoryDeletion(distinctedCategoryIds, categoryTreeToCheck, ref invalidDeleteOfCategory);
                        }

                        // All root trees are checked before the first delete, so a refusal deletes
                        // nothing.
                        if (invalidDeleteOfCategory != null)
                        {
                            // The message lists the ids as passed, duplicates included, plus the
                            // id and description of the first category found to block the delete.
                            throw new CategoryHasChildsException(string.Format("Error deleting categories with category ids: {0}. Category with id {1} ({2}) has either sensors or sub categories which are not in deletion list.", string.Join(", ", categoryIds), invalidDeleteOfCategory.CategoryID, invalidDeleteOfCategory.Description));
                        }

                        foreach (HierarchicalCategory hierarchicalCategory in allHierarchicalCategories)
                        {
                            // Each root tree yields its own level-keyed dictionary holding only
                            // the requested ids found in that tree. A tree containing none of them
                            // yields an empty dictionary, which is still passed on.
                            System.Collections.Generic.SortedDictionary<int, List<int>> orderedListOfIdsToDelete = BuildOrderedDeleteCategoryIdListInForeignKeyOrder(hierarchicalCategory, distinctedCategoryIds);
                            // The count returned for this tree is compared with the number of
                            // distinct requested ids across the whole request.
                            Int32 retVal = _sensorDBDataManager.DeleteCategories(orderedListOfIdsToDelete);
                            if (retVal != distinctedCategoryIds.Count)
                            {
                                _logger.DebugFormat(_logContextDatabase, "** Workaround where in bug: 'Categories to delete'={0}, 'Deleted categories'={1}", categoryIds.Count, retVal);
                                // On a count difference the database is shrunk and the same
                                // dictionary is sent once more. The second count is only written
                                // to the debug log and is not checked again.
                                ThisInterface.ShrinkDatabase();
                                retVal = _sensorDBDataManager.DeleteCategories(orderedListOfIdsToDelete);
                                _logger.DebugFormat(_logContextDatabase, "** Workaround where in bug (After Shrink): 'Categories to delete'={0}, 'Deleted categories'={1}", categoryIds.Count, retVal);
                            }
                        }
                    }
                }
            }
            catch (CategoryHasChildsException thrownException)
            {
                // Covers both the refusal found by the tree check and the one rethrown from
                // DeleteCategory on the single-id path.
                _logger.Error(_logContextDatabase, thrownException, thrownException.Message);
                throw;
            }
            catch (Exception thrownException)
            {
                // Any other failure is wrapped again with the requested ids in the message,
                // including failures already wrapped by the interface calls above.
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error deleting categories with category ids: {0}", string.Join(", ", categoryIds)), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        bool ISensorDB.SensorExist(int sensorId)
        {
            return _sensorDBDataManager.SensorExist(sensorId);
        }

        /// <summary>
        /// Reads one sensor by numeric id. The overload below does the same by unique name and puts
        /// that name in its error message.
        /// </summary>
        Sensor ISensorDB.GetSensor(int sensorID)
        {
            try
            {
                return _sensorDBDataManager.GetSensor(sensorID);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading sensor data for sensor id {0}", sensorID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        Sensor ISensorDB.GetSensor(string uniqueName)
        {
            try
            {
                return _sensorDBDataManager.GetSensor(uniqueName);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading sensor data for unique name {0}", uniqueName), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        List<Sensor> ISensorDB.GetSensors()
        {
            try
            {
                return _sensorDBDataManager.GetSensors();
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading all sensor data."), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Null is checked before the try so that the failure message can read the category id.
        /// </summary>
        List<Sensor> ISensorDB.GetSensors(Category category)
        {
            if (category == null)
            {
                ArgumentNullException ex = new ArgumentNullException("category");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                return _sensorDBDataManager.GetSensors(category);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading all sensor data of category with id: {0}.", category.CategoryID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// DeleteCategory uses this sensor list for its child check, whereas the tree builder uses
        /// GetSensors.
        /// </summary>
        List<Sensor> ISensorDB.GetSensorsBase()
        {
            try
            {
                return _sensorDBDataManager.GetSensorsBase();
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading all sensor data."), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Asks the data manager whether the stored sensor differs from this instance. The failure
        /// message reads UniqueName and SensorID from the argument.
        /// </summary>
        bool ISensorDB.HasChangedInDB(Sensor sensor)
        {
            try
            {
                return _sensorDBDataManager.HasChangedInDB(sensor); 
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error checking for changes for sensor with UniqueName {0} and sensor id {1}.", sensor.UniqueName, sensor.SensorID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// The sensor is validated in a fixed order before any database call: null sensor,
        /// unsupported sensor type, missing category, missing scaling, unsupported scaling type,
        /// then the sensor and scaling pairing. The first failed check decides which exception the
        /// caller sees. Each is logged and thrown outside the try, so none of them is wrapped.
        /// </summary>
        void ISensorDB.InsertSensor(Sensor sensor)
        {
            if (sensor == null)
            {
                ArgumentNullException ex = new ArgumentNullException("sensor");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }
            if (sensor.SensorType == SensorType.NotSupported)
            {
                SensorNotSupportedException ex = new SensorNotSupportedException("The sensor type is not supported.");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }
            // Checked before Scaling, so a sensor lacking both reports the missing category.
            if (sensor.Category == null)
            {
                CategoryNotAssignedException ex = new CategoryNotAssignedException("Sensor has no category instance assigned.");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }
            if (sensor.Scaling == null)
            {
                ScalingNotAssignedException ex = new ScalingNotAssignedException("Sensor has no scaling instance assigned.");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }
            // This read depends on the null check above. With the two checks swapped, a missing
            // scaling would raise a NullReferenceException instead of ScalingNotAssignedException.
            if (sensor.Scaling.ScalingType == ScalingType.NotSupported)
            {
                ScalingNotSupportedException ex = new ScalingNotSupportedException("The scaling of the sensor is not supported.");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }
            // The pairing rule works both ways: a CanBus sensor needs a CanBus scaling, and any
            // other sensor type may not use one. A CanBus sensor with any other scaling type fails
            // on this branch.
            if (sensor.SensorType == SensorType.CanBus)
            {
                if (sensor.Scaling.ScalingType != ScalingType.CanBus)
                {
                    ScalingNotSupportedException ex = new ScalingNotSupportedException("The scaling of the sensor is not supported.");
                    _logger.Error(_logContextDatabase, ex, ex.Message);
                    throw ex;
                }
            }
            else
            {
                // Non-CanBus sensors reach here. Both mismatches raise the same exception with the
                // same message, so the message alone does not tell which direction failed.
                if (sensor.Scaling.ScalingType == ScalingType.CanBus)
                {
                    ScalingNotSupportedException ex = new ScalingNotSupportedException("The scaling of the sensor is not supported.");
                    _logger.Error(_logContextDatabase, ex, ex.Message);
                    throw ex;
                }
            }

            // Only the data manager call is inside the try, so the validation exceptions above
            // keep their own types.
            try
            {
                _sensorDBDataManager.InsertSensor(sensor);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error inserting sensor with UniqueName {0} and sensor id {1}.", sensor.UniqueName, sensor.SensorID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Runs the same validation chain as InsertSensor, in the same order and with the same
        /// exceptions, before handing the sensor to the data manager for an update.
        /// </summary>
        void ISensorDB.UpdateSensor(Sensor sensor)
        {
            if (sensor == null)
            {
                ArgumentNullException ex = new ArgumentNullException("sensor");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }
            if (sensor.SensorType == SensorType.NotSupported)
            {
                SensorNotSupportedException ex = new SensorNotSupportedException("The sensor type is not supported.");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }
            if (sensor.Category == null)
            {
                CategoryNotAssignedException ex = new CategoryNotAssignedException("Sensor has no category instance assigned.");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }
            if (sensor.Scaling == null)
            {
                ScalingNotAssignedException ex = new ScalingNotAssignedException("Sensor has no scaling instance assigned.");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }
            if (sensor.Scaling.ScalingType == ScalingType.NotSupported)
            {
                ScalingNotSupportedException ex = new ScalingNotSupportedException("The scaling of the sensor is not supported.");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }
            if (sensor.SensorType == SensorType.CanBus)
            {
                if (sensor.Scaling.ScalingType != ScalingType.CanBus)
                {
                    ScalingNotSupportedException ex = new ScalingNotSupportedException("The scaling of the sensor is not supported.");
                    _logger.Error(_logContextDatabase, ex, ex.Message);
                    throw ex;
                }
            }
            else
            {
                if (sensor.Scaling.ScalingType == ScalingType.CanBus)
                {
                    ScalingNotSupportedException ex = new ScalingNotSupportedException("The scaling of the sensor is not supported.");
                    _logger.Error(_logContextDatabase, ex, ex.Message);
                    throw ex;
                }
            }

            try
            {
                _sensorDBDataManager.UpdateSensor(sensor);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error updating sensor with UniqueName {0} and sensor id {1}.", sensor.UniqueName, sensor.SensorID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// An empty list does nothing and never reaches the database; a non-empty list is sent as
        /// one batch.
        /// </summary>
        void ISensorDB.UpdateCategoryOfSensors(List<Sensor> sensors)
        {
            if (sensors == null)
            {
                ArgumentNullException ex = new ArgumentNullException("sensors");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            if (sensors.Count > 0)
            {
                try
                {
                    // The expected count is the list length, so a sensor object listed twice
                    // counts twice toward that number.
                    int retVal = _sensorDBDataManager.UpdateCategoryOfSensors(sensors);
                    if (retVal != sensors.Count)
                    {
                        _logger.DebugFormat(_logContextDatabase, "** Workaround where in bug: 'Sensor to update'={0}, 'Updated sensors'={1}", sensors.Count, retVal);
                        ThisInterface.ShrinkDatabase();
                        // On a difference the database is shrunk and the same list is sent again;
                        // the second count is logged only.
                        retVal = _sensorDBDataManager.UpdateCategoryOfSensors(sensors);
                        _logger.DebugFormat(_logContextDatabase, "** Workaround where in bug (After Shrink): 'Sensor to update'={0}, 'Updated sensors'={1}", sensors.Count, retVal);
                    }
                }
                catch (Exception thrownException)
                {
                    SensorDBDataException sensorDBException = new SensorDBDataException("Error updating category of sensors.", thrownException);
                    _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                    throw sensorDBException;
                }
            }
        }

        /// <summary>
        /// Removes one sensor. Unlike DeleteCategory, no child check is made here.
        /// </summary>
        void ISensorDB.DeleteSensor(int sensorID)
        {
            try
            {
                _sensorDBDataManager.DeleteSensor(sensorID);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error deleting sensor with sensor id {0}", sensorID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Unlike UpdateCategoryOfSensors, an empty list is still passed to the data manager. The
        /// ids are not de-duplicated either, so [7, 7] expects a count of 2.
        /// </summary>
        void ISensorDB.DeleteSensors(List<int> sensorIds)
        {
            if (sensorIds == null)
            {
                ArgumentNullException ex = new ArgumentNullException("sensorIds");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                int retVal = _sensorDBDataManager.DeleteSensors(sensorIds);
                if (retVal != sensorIds.Count)
                {
                    _logger.DebugFormat(_logContextDatabase, "** Workaround where in bug: 'Sensor to delete'={0}, 'Deleted sensors'={1}", sensorIds.Count, retVal);
                    ThisInterface.ShrinkDatabase();
                    // Same shrink-and-repeat as in UpdateCategoryOfSensors; the second count is
                    // logged but not compared.
                    retVal = _sensorDBDataManager.DeleteSensors(sensorIds);
                    _logger.DebugFormat(_logContextDatabase, "** Workaround where in bug (After Shrink): 'Sensor to delete'={0}, 'Deleted sensors'={1}", sensorIds.Count, retVal);
                }
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException("Error deleting sensors.", thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        Descriptor ISensorDB.GetDescriptor(int descriptorID)
        {
            try
            {
                return _sensorDBDataManager.GetDescriptor(descriptorID);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading descriptor with descriptor id {0}.", descriptorID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Reads the attachment bytes separately from the descriptor; no size check is applied when
        /// reading.
        /// </summary>
        byte[] ISensorDB.GetAttachment(int descriptorID)
        {
            try
            {
                return _sensorDBDataManager.GetAttachment(descriptorID);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading descriptor attachment for descriptor id {0}.", descriptorID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        List<Descriptor> ISensorDB.GetDescriptors()
        {
            try
            {
                return _sensorDBDataManager.GetDescriptors();
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading all descriptors."), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Null is checked before the try so that the failure message can read the sensor id.
        /// </summary>
        List<Descriptor> ISensorDB.GetDescriptors(Sensor sensor)
        {
            if (sensor == null)
            {
                ArgumentNullException ex = new ArgumentNullException("sensor");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                return _sensorDBDataManager.GetDescriptors(sensor);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading all descriptors for sensor id {0}.", sensor.SensorID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Passes null as the attachment to the data manager. Only the two-argument overload checks
        /// and sends bytes.
        /// </summary>
        void ISensorDB.InsertDescriptor(Descriptor descriptor)
        {
            if (descriptor == null)
            {
                ArgumentNullException ex = new ArgumentNullException("descriptor");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                _sensorDBDataManager.InsertDescriptor(descriptor, null);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error inserting descriptor with descriptor id {0} / description {1}.", descriptor.DescriptorID, descriptor.Description), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.InsertDescriptor(Descriptor descriptor, byte[] attachment)
        {
            if (descriptor == null)
            {
                ArgumentNullException ex = new ArgumentNullException("descriptor");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            // This overload requires an attachment. An empty array passes both checks, because
            // only null and lengths above MAX_ATTACHMENT_LENGTH are refused.
            if (attachment == null)
            {
                ArgumentNullException ex = new ArgumentNullException("attachment");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            // The size message names the descriptor's FileName. Like the null checks, this
            // exception is thrown outside the try and is not wrapped.
            if (attachment.Length > MAX_ATTACHMENT_LENGTH)
            {
                AttachmentToLargeException ex = new AttachmentToLargeException(string.Format("The attachment {0} is too large.", descriptor.FileName));
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                _sensorDBDataManager.InsertDescriptor(descriptor, attachment);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error inserting descriptor including attachment for descriptor id {0} / description {1}.", descriptor.DescriptorID, descriptor.Description), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.UpdateDescriptor(Descriptor descriptor)
        {
            if (descriptor == null)
            {
                ArgumentNullException ex = new ArgumentNullException("descriptor");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                // As in InsertDescriptor without an attachment, null is passed for the bytes.
                _sensorDBDataManager.UpdateDescriptor(descriptor, null);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error updating descriptor with descriptor id {0} / description {1}.", descriptor.DescriptorID, descriptor.Description), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Applies the same null and size checks as the attachment overload of InsertDescriptor
        /// before updating.
        /// </summary>
        void ISensorDB.UpdateDescriptor(Descriptor descriptor, byte[] attachment)
        {
            if (descriptor == null)
            {
                ArgumentNullException ex = new ArgumentNullException("descriptor");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            if (attachment == null)
            {
                ArgumentNullException ex = new ArgumentNullException("attachment");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            if (attachment.Length > MAX_ATTACHMENT_LENGTH)
            {
                AttachmentToLargeException ex = new AttachmentToLargeException(string.Format("The attachment {0} is too large.", descriptor.FileName));
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                _sensorDBDataManager.UpdateDescriptor(descriptor, attachment);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error updating descriptor including attachment for descriptor id {0} / description {1}.", descriptor.DescriptorID, descriptor.Description), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.DeleteDescriptor(int descriptorID)
        {
            try
            {
                _sensorDBDataManager.DeleteDescriptor(descriptorID);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error deleting descriptor with descriptor id {0}.", descriptorID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        List<string> ISensorDB.GetThermoCoupleTypes()
        {
            try
            {
                return _sensorDBDataManager.GetThermoCoupleTypes();
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException("Error reading all thermocouple types", thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// The type name is passed on without a null or empty check.
        /// </summary>
        void ISensorDB.InsertThermoCoupleType(string thermoCoupleType)
        {
            try
            {
                _sensorDBDataManager.InsertThermoCoupleType(thermoCoupleType);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error saving thermocouple type {0}.", thermoCoupleType), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.DeleteThermoCoupleType(string thermoCoupleType)
        {
            try
            {
                _sensorDBDataManager.DeleteThermoCoupleType(thermoCoupleType);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error deleting thermocouple type {0}.", thermoCoupleType), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Compares each stored name with the lower-cased argument using ==, so stored names must
        /// already be lower case to match. "EN" finds a stored "en", but no argument can find a
        /// stored "EN".
        /// </summary>
        Language ISensorDB.GetLanguage(string twoLetterISOLanguageName)
        {
            try
            {
                // SingleOrDefault returns null when no language matches and throws when two match.
                // That exception is wrapped below, as is the one from a null argument failing on
                // ToLower when at least one language exists.
                return ThisInterface.GetLanguages().Where(l => l.TwoLetterISOLanguageName == twoLetterISOLanguageName.ToLower()).SingleOrDefault();
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading language with twoLetterISOLanguageName {0}", twoLetterISOLanguageName), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        List<Language> ISensorDB.GetLanguages()
        {
            try
            {
                return _sensorDBDataManager.GetLanguages();
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException("Error reading all languages", thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// SetActiveLanguage uses this to pick a replacement when the requested language is
        /// missing.
        /// </summary>
        Language ISensorDB.GetFallbackLanguage()
        {        
            try
            {
                return _sensorDBDataManager.GetFallbackLanguage();
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException("Error reading fallback language", thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.SetFallbackLanguage(Language fallbackLanguage)
        {
            if (fallbackLanguage == null)
            {
                ArgumentNullException ex = new ArgumentNullException("fallbackLanguage");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                // The language must already exist, matched by its lower-cased name against the
                // stored names. Otherwise LanguageNotFoundException is logged and rethrown
                // unwrapped.
                if (!ThisInterface.GetLanguages().Exists(l => l.TwoLetterISOLanguageName == fallbackLanguage.TwoLetterISOLanguageName.ToLower()))
                {
                    throw new LanguageNotFoundException("The fallback language does not exist in the database");
                }

                // Reached only once the existence check has passed; the caller's Language object
                // is what gets handed on.
                _sensorDBDataManager.SetFallbackLanguage(fallbackLanguage);
            }
            catch (LanguageNotFoundException thrownException)
            {
                _logger.Error(_logContextDatabase, thrownException, thrownException.Message);
                throw;
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error setting language with twoLetterISOLanguageName {0} as fallback language", fallbackLanguage.TwoLetterISOLanguageName), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        Language ISensorDB.GetActiveLanguage()
        {
            try
            {
                // Looks the stored name up through GetLanguage, so the result is null when that
                // name has no row. This happens, for example, when both the requested language and
                // the fallback were missing. A failure inside GetLanguage is wrapped there and
                // then again here.
                return ThisInterface.GetLanguage(_connectionInfo.TwoLetterISOLanguageName);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException("Error getting active language", thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Returns true only when the requested language exists. In that case the name is stored
        /// in its lower-case form, the form the comparison and the stored translations use.
        /// Otherwise the fallback language's name is stored and the method returns false. If there
        /// is no fallback either, the previous name is kept. A null name throws inside the try and
        /// is wrapped.
        /// </summary>
        bool ISensorDB.SetActiveLanguage(string twoLetterISOLanguageName)
        {
            try
            {
                bool retVal = false;

                // String Equals is ordinal, so the stored name must equal the lower-cased argument
                // exactly; "DE" becomes "de" and matches a stored "de". With an empty languages
                // table the lambda never runs, so a null argument then takes the fallback branch
                // instead of throwing.
                if (ThisInterface.GetLanguages().Exists(l => l.TwoLetterISOLanguageName.Equals(twoLetterISOLanguageName.ToLower())))
                {
                    _connectionInfo.TwoLetterISOLanguageName = twoLetterISOLanguageName.ToLower();
                    retVal = true;
                }
                else
                {
                    Language fallbackLanguage = ThisInterface.GetFallbackLanguage();
                    if (fallbackLanguage != null)
                    {
                        // The fallback name is stored exactly as read, without lower-casing.
                        // retVal stays false, so the caller learns that the request was not met.
                        _connectionInfo.TwoLetterISOLanguageName = fallbackLanguage.TwoLetterISOLanguageName;
                    }
                }

                return retVal;
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error setting language with twoLetterISOLanguageName {0} as active language", twoLetterISOLanguageName), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.InsertLanguage(Language language)
        {
            if (language == null)
            {
                ArgumentNullException ex = new ArgumentNullException("language");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                _sensorDBDataManager.InsertLanguage(language);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error inserting language with twoLetterISOLanguageName {0}.", language.TwoLetterISOLanguageName), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.UpdateLanguage(Language language)
        {
            if (language == null)
            {
                ArgumentNullException ex = new ArgumentNullException("language");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                _sensorDBDataManager.UpdateLanguage(language);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error updating language with twoLetterISOLanguageName {0}.", language.TwoLetterISOLanguageName), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        /// <summary>
        /// Refuses to delete the current fallback language. The comparison here uses the name
        /// exactly as passed, without lower-casing. Without a fallback language, any language may
        /// be deleted.
        /// </summary>
        void ISensorDB.DeleteLanguage(string twoLetterISOLanguageName)
        {
            try
            {
                // The null-conditional yields null when there is no fallback, and a null argument
                // then equals it, so deleting with a null name is refused. A case difference, such
                // as "DE" against a stored "de", gets past this check.
                if (_sensorDBDataManager.GetFallbackLanguage()?.TwoLetterISOLanguageName == twoLetterISOLanguageName)
                {
                    throw new FallbackLanguageDeleteException("The fallback language cannot be deleted. Set another language as fallback language first.");
                }
                // Calls the data manager directly rather than through ThisInterface, so failures
                // are wrapped only once, in the catch below.
                _sensorDBDataManager.DeleteLanguage(twoLetterISOLanguageName);
            }
            catch (FallbackLanguageDeleteException thrownException)
            {
                _logger.Error(_logContextDatabase, thrownException, thrownException.Message);
                throw;
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error deleting language with twoLetterISOLanguageName {0}.", twoLetterISOLanguageName), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        List<Translation> ISensorDB.GetTranslations(Sensor sensor)
        {
            if (sensor == null)
            {
                ArgumentNullException ex = new ArgumentNullException("sensor");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                // Null is checked before the try so that the error message can read
                // sensor.SensorID. The category overload below follows the same layout.
                return _sensorDBDataManager.GetTranslations(sensor);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading translations for sensor id {0}.", sensor.SensorID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        List<Translation> ISensorDB.GetTranslations(Category category)
        {
            if (category == null)
            {
                ArgumentNullException ex = new ArgumentNullException("category");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                return _sensorDBDataManager.GetTranslations(category);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error reading translations for category id {0}.", category.CategoryID), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.UpdateTranslation(Translation translation)
        {
            if (translation == null)
            {
                ArgumentNullException ex = new ArgumentNullException("translation");
                _logger.Error(_logContextDatabase, ex, ex.Message);
                throw ex;
            }

            try
            {
                _sensorDBDataManager.UpdateTranslation(translation);
            }
            catch (Exception thrownException)
            {
                // The failure message names both the translation id and its language name.
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error updating translation with translation id {0} / language {1}.", translation.TranslationID, translation.TwoLetterISOLanguageName), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        VersionInfo ISensorDB.GetVersionInfo()
        {
            try
            {
                return _sensorDBDataManager.GetVersionInfo();
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException("Error reading version info.", thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.SaveVersion(VersionInfo versionInfo)
        {
            try
            {
                // There is no null check; versionInfo goes straight to the data manager.
                _sensorDBDataManager.SaveVersion(versionInfo);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException("Error saving version info.", thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        void ISensorDB.ImportCANDatabase(string filename, Category rootCategory, bool useCompoundNames)
        {
            try
            {
                // Only the file name appears in the error message; rootCategory and
                // useCompoundNames are passed on unchecked.
                _sensorDBDataManager.ImportCANDatabase(filename, rootCategory, useCompoundNames);
            }
            catch (Exception thrownException)
            {
                SensorDBDataException sensorDBException = new SensorDBDataException(string.Format("Error importing can database from file {0}.", filename), thrownException);
                _logger.Error(_logContextDatabase, sensorDBException, sensorDBException.Message);
                throw sensorDBException;
            }
        }

        #endregion

        #region Interface implementation ISerialization

        /// <summary>
        /// EditorBrowsableState.Never hides these from IntelliSense, but they stay public. Each
        /// call rebuilds the extra-type array from the factories, so a new SensorType or
        /// ScalingType value is picked up here as long as its factory can create it.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string XmlSerializeToString<T>(T instance)
        {
            Type[] xmlExtraTypes = GenerateXmlExtraTypes();
            return SerializationHelper.XmlSerializeToString<T>(instance, xmlExtraTypes);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public void XmlSerializeToFile<T>(string filename, T instance)
        {
            Type[] xmlExtraTypes = GenerateXmlExtraTypes();
            SerializationHelper.XmlSerializeToFile<T>(filename, instance, xmlExtraTypes);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public T XmlDeserializeFromString<T>(string xmlContent)
        {
            Type[] xmlExtraTypes = GenerateXmlExtraTypes();
            return SerializationHelper.XmlDeserializeFromString<T>(xmlContent, xmlExtraTypes);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public T XmlDeserializeFromFile<T>(string filename)
        {
            Type[] xmlExtraTypes = GenerateXmlExtraTypes();
            return SerializationHelper.XmlDeserializeFromFile<T>(filename, xmlExtraTypes);
        }

        #endregion

        #region Interface implementation ICleanUp

        /// <summary>
        /// Unlike the ISensorDB members, this has no try/catch, so data manager failures reach the
        /// caller unwrapped and unlogged.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void DeleteOrphanTranslations()
        {
            _sensorDBDataManager.DeleteOrphanTranslations();
        }

        #endregion

        #region private methods

        /// <summary>
        /// Builds the tree recursively, depth first. The node is created with its level, its direct
        /// children are built with level + 1 and linked back through ParentHierarchicalCategory,
        /// and its sensors are attached last. Each node rescans the full category list, so the work
        /// grows with the number of categories squared, but no database calls occur.
        /// </summary>
        private HierarchicalCategory CreateHierarchicalCategory(int currentHierarchicalLevel, Category category, List<Category> allCategories, List<Sensor> allSensors)
        {
            HierarchicalCategory hierarchicalCategory = new HierarchicalCategory(category, currentHierarchicalLevel);

            // Children are sorted by PositionNo. The nullable comparison is false for roots, so a
            // root never appears as anyone's child.
            List<Category> childCategories = allCategories.Where(c => c.ParentCategoryID == category.CategoryID).OrderBy(c => c.PositionNo).ToList();
            foreach (Category childCategory in childCategories)
            {
                HierarchicalCategory childHierarchicalCategory = CreateHierarchicalCategory(currentHierarchicalLevel + 1, childCategory, allCategories, allSensors);
                // The parent link is set after the child's own subtree is complete, so the child's
                // parent is not yet set during the recursive call.
                childHierarchicalCategory.ParentHierarchicalCategory = hierarchicalCategory;
                hierarchicalCategory.HierarchicalCategoryChilds.Add(childHierarchicalCategory);
            }

            // Attached last, after all children are built; the sensor list does not affect the
            // recursion.
            hierarchicalCategory.Sensors = GetSensorsForCategory(category, allSensors);
            return hierarchicalCategory;
        }

        private List<Sensor> GetSensorsForCategory(Category category, List<Sensor> allSensors)
        {
            // Keeps only sensors whose Category is set and carries this category's id, ordered by
            // CategoryPositionNo; sensors with no category appear in no tree.
            return allSensors.Where(s => s.Category != null && s.Category.CategoryID == category.CategoryID).OrderBy(s => s.CategoryPositionNo).ToList();
        }

        /// <summary>
        /// Sensor types fill the front of the array and scaling types follow. For example, 3 sensor
        /// types and 2 scaling types give a 5-element array with the scaling types at indexes 3 and
        /// 4. Duplicate types are not removed.
        /// </summary>
        private Type[] GenerateXmlExtraTypes()
        {
            List<Type> knownSensorTypes = GenerateXmlKnownSensorTypes();
            List<Type> knownScalingTypes = GenerateXmlKnownScalingTypes();

            Type[] xmlExtraTypes = new Type[knownSensorTypes.Count + knownScalingTypes.Count];
            knownSensorTypes.ToArray().CopyTo(xmlExtraTypes, 0);
            knownScalingTypes.ToArray().CopyTo(xmlExtraTypes, knownSensorTypes.Count);
            return xmlExtraTypes;
        }

        private List<Type> GenerateXmlKnownSensorTypes()
        {
            List<Type> knownTypes = new List<Type>();
            foreach (SensorType sensorType in Enum.GetValues(typeof(SensorType)))
            {
                // Enum.GetValues lists every defined value, so SensorFactory.CreateSensor is asked
                // for each one. A value the factory cannot create makes every XML helper call
                // fail.
                Sensor sensor = SensorFactory.CreateSensor(sensorType);
                knownTypes.Add(sensor.GetType());
            }
            return knownTypes;
        }

        private List<Type> GenerateXmlKnownScalingTypes()
        {
            List<Type> knownTypes = new List<Type>();
            foreach (ScalingType scalingType in Enum.GetValues(typeof(ScalingType)))
            {
                // Same approach as for sensors: one ScalingFactory instance per defined
                // ScalingType value, and its runtime type is recorded.
                Scaling scaling = ScalingFactory.CreateScaling(scalingType);
                knownTypes.Add(scaling.GetType());
            }
            return knownTypes;
        }

        /// <summary>
        /// Walks one tree depth first and records in invalidDeleteOfCategory the first requested
        /// category that would leave something behind: either it still has sensors, or one of its
        /// direct children is not in the request. A requested category under an unrequested parent
        /// is allowed, since deleting a child leaves the parent intact.
        /// </summary>
        private void CheckForInvalidChildCategoryDeletion(List<int> deleteCategoryIdsToCheck, HierarchicalCategory categoryToCheck, ref Category invalidDeleteOfCategory)
        {
            // The ref value is shared across all root trees, so once one tree has found a blocker,
            // the remaining calls return at once.
            if (invalidDeleteOfCategory != null)
            {
                return;
            }

            // A requested category with sensors blocks the delete, whether or not its children are
            // requested.
            if (deleteCategoryIdsToCheck.Contains(categoryToCheck.Category.CategoryID) && categoryToCheck.Sensors.Count > 0)
            {
                invalidDeleteOfCategory = categoryToCheck.Category;
                return;
            }

            foreach (HierarchicalCategory childCategory in categoryToCheck.HierarchicalCategoryChilds)
            {
                // Example: the request is {5, 7}, and 5 has children 7 and 8. Child 7 passes and
                // is searched first, then child 8 is not in the request, so 5 is recorded. If 8
                // came before 7 by PositionNo, 5 would be recorded before 7 was visited.
                if (deleteCategoryIdsToCheck.Contains(categoryToCheck.Category.CategoryID) && !deleteCategoryIdsToCheck.Contains(childCategory.Category.CategoryID))
                {
                    invalidDeleteOfCategory = categoryToCheck.Category;
                    return;
                }

                // The recursion also enters children of unrequested categories, since a requested
                // category can sit anywhere below.
                CheckForInvalidChildCategoryDeletion(deleteCategoryIdsToCheck, childCategory, ref invalidDeleteOfCategory);
                if (invalidDeleteOfCategory != null)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the requested ids of one tree grouped by Level. SortedDictionary keeps the keys
        /// ascending, so level 0 comes first when enumerated. Within one level, the ids follow the
        /// left-to-right order of the tree.
        /// </summary>
        public System.Collections.Generic.SortedDictionary<int, List<int>> BuildOrderedDeleteCategoryIdListInForeignKeyOrder(HierarchicalCategory rootCategory, List<int> categoryIdsToPushInDeleteList)
        {
            // A key exists only for levels that hold at least one requested id, so the keys can
            // have gaps, such as 0 and 2 without 1.
            System.Collections.Generic.SortedDictionary<int, List<int>> orderedListOfIdsToDelete = new System.Collections.Generic.SortedDictionary<int, List<int>>();

            // simulate postorder traversal recursion by using a stack

            Stack<HierarchicalCategory> nodes = new Stack<HierarchicalCategory>();
            // Holds the nodes whose children have been pushed. Seeing a node on top of this stack
            // again means all of its children are finished.
            Stack<HierarchicalCategory> visitedNodes = new Stack<HierarchicalCategory>();

            // Trace for root R with children A and B, where A has child C, all four requested. R
            // is expanded, then A; C is recorded, A on its second visit, then B, then R. The
            // result is {0: [R], 1: [A, B], 2: [C]}.
            nodes.Push(rootCategory);

            while (nodes.Count > 0)
            {
                // Peek, not Pop: a node with children stays on the stack until its second visit.
                HierarchicalCategory traversalElement = nodes.Peek();

                if (traversalElement.HierarchicalCategoryChilds.Count > 0) {
                   // On the first visit, the top of visitedNodes is an ancestor or nothing, never
                   // this node. On the second visit, every descendant pushed there has already
                   // been popped, so this node is on top.
                   if (visitedNodes.PeekOrDefault() != traversalElement)
                    {
                        visitedNodes.Push(traversalElement); 
                        // Children are pushed last to first, so the first child ends on top and is
                        // processed first.
                        for (int iterator = traversalElement.HierarchicalCategoryChilds.Count - 1; iterator >= 0; iterator--)
                        {
                            nodes.Push(traversalElement.HierarchicalCategoryChilds[iterator]);
                        }
                        
                        // Skips recording and popping; the node is handled again after its
                        // children.
                        continue;
                    }
                    else
                    {
                        // Second visit: the marker is removed before the node itself is recorded
                        // and popped below.
                        visitedNodes.Pop(); 
                    }
                }

                // Only leaves and fully visited parents reach this point. Unrequested ids are
                // walked through but not recorded.
                if (categoryIdsToPushInDeleteList.Contains(traversalElement.Category.CategoryID))
                {
                    // The list for a level is created the first time a requested id at that level
                    // appears.
                    if (!orderedListOfIdsToDelete.Keys.Contains(traversalElement.Level))
                    {
                        orderedListOfIdsToDelete.Add(traversalElement.Level, new List<int>());
                    }

                    orderedListOfIdsToDelete[traversalElement.Level].Add(traversalElement.Category.CategoryID);
                }

                // Removes the node that was peeked. On this path it is still the top, since any
                // children pushed for it have all been popped.
                nodes.Pop();
            }

            // An empty dictionary means that none of the requested ids lie in this tree.
            return orderedListOfIdsToDelete;
        }
      
        #endregion
    }
}
