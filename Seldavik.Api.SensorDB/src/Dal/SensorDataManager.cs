/*
 * Reads and writes sensors in a SensorDB database through ADO.NET commands whose values are passed
 * as parameters. Each public operation opens its own connection. Reads load the Sensor rows
 * through ReadSensorRows, then attach category, scaling, type settings and descriptors using the
 * helper data managers on that same connection. Writes run through ExecuteInTransaction, so
 * translations, the Sensor row, the SensorProperty rows and the scaling data commit or roll back
 * together. Type-specific settings are not columns: they are found by reflection on the concrete
 * sensor class, stored as name/value text rows, and applied back the same way when read. Database
 * failures are rethrown as DataException with a context message.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using Seldavik.Api.SensorDB.Dal.Utils;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Enums;

#endregion

namespace Seldavik.Api.SensorDB.Dal
{
    /// <summary>
    /// Contains read and write access to the sensor part of a SensorDB database: the Sensor row
    /// (common data, description through Translation), the settings of the concrete sensor type
    /// (SensorProperty, one row per property), the scaling (through ScalingDataManager), the
    /// descriptors and the list of thermocouple types.
    /// </summary>
    internal class SensorDataManager : DataManagerBase
    {
        private const string SENSOR_COLUMNS = "SensorTypeID, UniqueName, TranslationID, CategoryID, CategoryPositionNo, ManufacturerName, IsUserDefined, ModelName, " +
                                              "CalibrationDate, CalibrationExpirationDate, CalibratedBy, StorageLocation, IsSingleUse, SerialNumber, Comment, " +
                                              "PreferredChannelName, Info, ExpectedShuntValue, NeedsScalingAdaptation, LastModifiedDate";

        /// <summary>
        /// The helper managers are built with this manager's connection info. Their methods that
        /// take a connection are called with the connection (and transaction) opened here, so one
        /// operation stays on one connection.
        /// </summary>
        private readonly ScalingDataManager _scalingDataManager;
        private readonly CategoryDataManager _categoryDataManager;
        private readonly DescriptorDataManager _descriptorDataManager;
        private readonly TranslationDataManager _translationDataManager;

        #region Constructor

        internal SensorDataManager(ConnectionInfo connectionInfo, string logDbBaseCategory)
            : base(connectionInfo, logDbBaseCategory)
        {
            _scalingDataManager = new ScalingDataManager(connectionInfo, logDbBaseCategory);
            _categoryDataManager = new CategoryDataManager(connectionInfo, logDbBaseCategory);
            _descriptorDataManager = new DescriptorDataManager(connectionInfo, logDbBaseCategory);
            _translationDataManager = new TranslationDataManager(connectionInfo, logDbBaseCategory);
        }

        #endregion

        #region Read access

        internal bool SensorExist(int sensorId)
        {
            DbConnection conn = null;
            try
            {
                conn = CreateDbConnection();
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    // Any count above zero means the sensor exists.
                    cmd.CommandText = "SELECT COUNT(*) FROM Sensor WHERE SensorID = @SENSORID";
                    cmd.AddParameter("@SENSORID", DbType.Int32, sensorId);
                    return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error checking if sensor with id {0} exist.", sensorId), ex);
            }
            finally
            {
                CloseConnection(conn);
            }
        }

        /// <summary>
        /// Gets the sensor with all its data, or null when no sensor has the id.
        /// </summary>
        internal Sensor GetSensor(int sensorID)
        {
            // The where clause text is fixed here and the key is bound as @KEY, so the caller's
            // value never becomes part of the SQL text.
            return GetSensor("S.SensorID = @KEY", DbType.Int32, sensorID);
        }

        /// <summary>
        /// Gets the sensor with all its data, or null when no sensor has the unique name.
        /// </summary>
        internal Sensor GetSensor(string uniqueName)
        {
            return GetSensor("S.UniqueName = @KEY", DbType.String, uniqueName);
        }

        internal List<Sensor> GetSensors()
        {
            // A null category makes GetSensors read every sensor.
            return GetSensors(null);
        }

        /// <summary>
        /// Gets the sensors of one category (all sensors for a null category) with all their data,
        /// ordered by category and position in the category.
        /// </summary>
        internal List<Sensor> GetSensors(Category category)
        {
            DbConnection conn = null;
            try
            {
                conn = CreateDbConnection();
                conn.Open();

                // Categories, scalings, properties and descriptors are each read once, for all
                // sensors, and matched in memory instead of being queried per sensor. Categories
                // are keyed by CategoryID; scalings and properties are keyed by SensorID.
                var categories = _categoryDataManager.GetCategories(conn).ToDictionary(c => c.CategoryID);
                var scalings = _scalingDataManager.GetScalings(conn);
                var properties = GetSensorProperties(conn, null);
                var descriptors = _descriptorDataManager.GetDescriptors(conn, null);

                // The lookups above cover all sensors even when only one category's rows are read.
                var rows = category == null
                    ? ReadSensorRows(conn, null, DbType.Int32, null)
                    : ReadSensorRows(conn, "S.CategoryID = @KEY", DbType.Int32, category.CategoryID);

                var sensors = new List<Sensor>();
                foreach (var row in rows)
                {
                    var sensor = row.Key;
                    Category sensorCategory;
                    // A CategoryID with no matching category leaves the sensor's Category unset
                    // instead of failing.
                    if (categories.TryGetValue(row.Value, out sensorCategory))
                    {
                        sensor.Category = sensorCategory;
                    }

                    Scaling scaling;
                    // A sensor with no stored scaling keeps the scaling SensorFactory gave it.
                    if (scalings.TryGetValue(sensor.SensorID, out scaling))
                    {
                        sensor.Scaling = scaling;
                    }

                    Dictionary<string, string> values;
                    if (properties.TryGetValue(sensor.SensorID, out values))
                    {
                        // The empty prefix makes top-level keys match the property names of the
                        // concrete sensor class directly.
                        ApplyProperties(sensor, string.Empty, values);
                    }

                    // Descriptors arrive as one list and are filtered per sensor here, so this
                    // step costs sensors times descriptors comparisons.
                    sensor.Descriptors = new ReadOnlyCollection<Descriptor>(descriptors.Where(d => d.SensorID == sensor.SensorID).ToList());
                    sensors.Add(sensor);
                }
                return sensors;
            }
            catch (Exception ex)
            {
                // The error message names the category id only when a category was requested.
                if (category == null)
                {
                    throw new DataException("Error reading all sensor data.", ex);
                }
                throw new DataException(string.Format("Error reading sensor data for category id {0}.", category.CategoryID), ex);
            }
            finally
            {
                CloseConnection(conn);
            }
        }

        /// <summary>
        /// Gets all sensors with their common data and category only; scaling, type settings and
        /// descriptors are not read (the sensors keep their defaults).
        /// </summary>
        internal List<Sensor> GetSensorsBase()
        {
            DbConnection conn = null;
            try
            {
                conn = CreateDbConnection();
                conn.Open();

                // Only categories are attached here; each sensor keeps the scaling, settings and
                // descriptors it was created with.
                var categories = _categoryDataManager.GetCategories(conn).ToDictionary(c => c.CategoryID);
                var sensors = new List<Sensor>();
                foreach (var row in ReadSensorRows(conn, null, DbType.Int32, null))
                {
                    Category sensorCategory;
                    if (categories.TryGetValue(row.Value, out sensorCategory))
                    {
                        row.Key.Category = sensorCategory;
                    }
                    sensors.Add(row.Key);
                }
                return sensors;
            }
            catch (Exception ex)
            {
                throw new DataException("Error reading base data of all sensors.", ex);
            }
            finally
            {
                CloseConnection(conn);
            }
        }

        /// <summary>
        /// A sensor has changed in the database when its stored last modified date differs from
        /// the one of the given sensor, or when it is no longer stored.
        /// </summary>
        internal bool HasChangedInDB(Sensor sensor)
        {
            // The check sits before the try, so a null argument surfaces as ArgumentNullException
            // and is not wrapped in DataException.
            if (sensor == null)
            {
                throw new ArgumentNullException("sensor");
            }

            DbConnection conn = null;
            try
            {
                conn = CreateDbConnection();
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT LastModifiedDate FROM Sensor WHERE SensorID = @SENSORID";
                    cmd.AddParameter("@SENSORID", DbType.Int32, sensor.SensorID);
                    var stored = cmd.ExecuteScalar().ToNullIfDBNull();
                    // A null result, as for a sensor that is no longer stored, counts as changed.
                    // Otherwise the stored date is compared with LastModifiedDate by exact
                    // equality, which is why InsertSensor and UpdateSensor set that date on the
                    // object before writing it.
                    return stored == null || Convert.ToDateTime(stored, CultureInfo.InvariantCulture) != sensor.LastModifiedDate;
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error checking for changes of sensor id {0}.", sensor.SensorID), ex);
            }
            finally
            {
                CloseConnection(conn);
            }
        }

        internal int GetTranslationID(int sensorID)
        {
            DbConnection conn = null;
            try
            {
                conn = CreateDbConnection();
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT TranslationID FROM Sensor WHERE SensorID = @SENSORID";
                    cmd.AddParameter("@SENSORID", DbType.Int32, sensorID);
                    // For an unknown sensor id no row matches, ExecuteScalar returns null, and
                    // Convert.ToInt32 turns that into 0 instead of throwing.
                    return Convert.ToInt32(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading translation id for sensor id {0}.", sensorID), ex);
            }
            finally
            {
                CloseConnection(conn);
            }
        }

        #endregion

        #region Write access

        /// <summary>
        /// Inserts translations, the sensor row, its type settings and its scaling in one
        /// transaction; the new id is set on the sensor after the commit.
        /// </summary>
        internal void InsertSensor(Sensor sensor)
        {
            if (sensor == null)
            {
                throw new ArgumentNullException("sensor");
            }

            // The id is captured inside the lambda and assigned to the sensor only after
            // ExecuteInTransaction returns, that is, after the commit. On rollback the method
            // throws and the sensor keeps its previous id.
            var sensorID = 0;
            ExecuteInTransaction(string.Format("Error inserting sensor with UniqueName {0}", sensor.UniqueName), (conn, trans) =>
            {
                // Languages are read inside the same transaction, so a translation row is inserted
                // for each language known at that moment.
                sensorID = InsertSensor(conn, trans, _translationDataManager.GetLanguages(conn, trans), sensor);
            });
            sensor.SensorID = sensorID;
        }

        /// <summary>
        /// Updates the description in the active language, the sensor row, its type settings and
        /// its scaling in one transaction.
        /// </summary>
        internal void UpdateSensor(Sensor sensor)
        {
            if (sensor == null)
            {
                throw new ArgumentNullException("sensor");
            }

            // Read on its own connection before the transaction starts. The same id is written
            // back into the row, so the sensor keeps its translation entry.
            var translationID = GetTranslationID(sensor.SensorID);

            ExecuteInTransaction(string.Format("Error updating sensor id {0}", sensor.SensorID), (conn, trans) =>
            {
                // Only the text for the current language (TwoLetterISOLanguageName) is updated;
                // descriptions in other languages stay as stored.
                _translationDataManager.UpdateTranslation(conn, trans, new Translation(translationID, TwoLetterISOLanguageName, sensor.Description));

                // Set on the caller's object before the row is written, so HasChangedInDB compares
                // against the value just stored. If the transaction then rolls back, the object
                // still carries the new time.
                sensor.LastModifiedDate = DateTime.Now;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = trans;
                    var builder = new StringBuilder();
                    builder.Append("UPDATE Sensor ");
                    builder.Append("SET SensorTypeID = @SENSORTYPEID, UniqueName = @UNIQUENAME, TranslationID = @TRANSLATIONID, CategoryID = @CATEGORYID, ");
                    builder.Append("    CategoryPositionNo = @CATEGORYPOSITIONNO, ManufacturerName = @MANUFACTURERNAME, IsUserDefined = @ISUSERDEFINED, ");
                    builder.Append("    ModelName = @MODELNAME, CalibrationDate = @CALIBRATIONDATE, CalibrationExpirationDate = @CALIBRATIONEXPIRATIONDATE, ");
                    builder.Append("    CalibratedBy = @CALIBRATEDBY, StorageLocation = @STORAGELOCATION, IsSingleUse = @ISSINGLEUSE, SerialNumber = @SERIALNUMBER, ");
                    builder.Append("    Comment = @COMMENT, PreferredChannelName = @PREFERREDCHANNELNAME, Info = @INFO, ExpectedShuntValue = @EXPECTEDSHUNTVALUE, ");
                    builder.Append("    NeedsScalingAdaptation = @NEEDSSCALINGADAPTATION, LastModifiedDate = @LASTMODIFIEDDATE ");
                    builder.Append("WHERE SensorID = @SENSORID");
                    cmd.CommandText = builder.ToString();
                    AddSensorParameters(cmd, sensor, translationID);
                    cmd.AddParameter("@SENSORID", DbType.Int32, sensor.SensorID);
                    cmd.ExecuteNonQuery();
                }

                // Type settings are replaced wholesale: all old rows are deleted and the current
                // values inserted, so properties that no longer exist leave no rows behind.
                ExecuteNonQuery(conn, trans, "DELETE FROM SensorProperty WHERE SensorID = @SENSORID", "@SENSORID", sensor.SensorID);
                InsertSensorProperties(conn, trans, sensor.SensorID, sensor);
                // The scaling is updated in the same transaction, so a failure there also undoes
                // the row and settings changes.
                _scalingDataManager.UpdateScalingData(conn, trans, sensor.SensorID, sensor.Scaling);
            });
        }

        /// <summary>
        /// Writes category and position of each sensor; returns the number of updated rows.
        /// </summary>
        internal int UpdateCategoryOfSensors(List<Sensor> sensors)
        {
            // The counter is filled inside the lambda and returned only after the commit; a
            // failure throws instead.
            var numberOfUpdatedRows = 0;
            ExecuteInTransaction("Error updating category of sensors", (conn, trans) =>
            {
                foreach (var sensor in sensors)
                {
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.Transaction = trans;
                        cmd.CommandText = "UPDATE Sensor SET CategoryID = @CATEGORYID, CategoryPositionNo = @CATEGORYPOSITIONNO WHERE SensorID = @SENSORID";
                        // Each sensor's Category must be set. Every sensor is updated by its own
                        // command within the shared transaction.
                        cmd.AddParameter("@CATEGORYID", DbType.Int32, sensor.Category.CategoryID);
                        cmd.AddParameter("@CATEGORYPOSITIONNO", DbType.Int32, sensor.CategoryPositionNo);
                        cmd.AddParameter("@SENSORID", DbType.Int32, sensor.SensorID);
                        // Affected rows are summed, so an id with no row adds 0 and the total can
                        // be smaller than the list size.
                        numberOfUpdatedRows += cmd.ExecuteNonQuery();
                    }
                }
            });
            return numberOfUpdatedRows;
        }

        internal void DeleteSensor(int sensorID)
        {
            DeleteSensors(new List<int> { sensorID });
        }

        /// <summary>
        /// Deletes the sensors with their scalings, type settings, descriptors and translations;
        /// returns the number of deleted sensor rows.
        /// </summary>
        internal int DeleteSensors(List<int> sensorIds)
        {
            var numberOfDeletedRows = 0;
            // An empty list returns 0 before any connection is opened, which also avoids building
            // an empty IN () list.
            if (sensorIds.Count == 0)
            {
                return numberOfDeletedRows;
            }

            ExecuteInTransaction("Error deleting sensors", (conn, trans) =>
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = trans;
                    // Each id gets its own parameter, so the IN list holds only parameter names.
                    // For example, ids [7, 9] give "@SENSORID_1, @SENSORID_2".
                    var parameterNames = new List<string>();
                    foreach (var id in sensorIds)
                    {
                        var parameterName = string.Format("@SENSORID_{0}", parameterNames.Count + 1);
                        parameterNames.Add(parameterName);
                        cmd.AddParameter(parameterName, DbType.Int32, id);
                    }
                    var idList = string.Join(", ", parameterNames);
                    // The concrete scaling tables are cleared sensor by sensor, inside the
                    // transaction, before the batch below deletes the shared Scaling rows.
                    foreach (var id in sensorIds)
                    {
                        _scalingDataManager.DeleteSensorDataFromAllConcreteScalingTables(conn, trans, id);
                    }

                    var builder = new StringBuilder();
                    builder.AppendFormat("DELETE FROM Scaling WHERE SensorID IN ({0}); ", idList);
                    builder.AppendFormat("DELETE FROM Descriptor WHERE SensorID IN ({0}); ", idList);
                    builder.AppendFormat("DELETE FROM SensorProperty WHERE SensorID IN ({0}); ", idList);
                    // Translations must be deleted before the Sensor rows, because the subquery
                    // finds their TranslationID through Sensor; once the sensors are gone it would
                    // match nothing.
                    builder.AppendFormat("DELETE FROM Translation WHERE TranslationID IN (SELECT TranslationID FROM Sensor WHERE SensorID IN ({0})); ", idList);
                    cmd.CommandText = builder.ToString();
                    // The four deletes run as one batch on this command. Its parameter set is then
                    // reused, unchanged, for the final Sensor delete.
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = string.Format("DELETE FROM Sensor WHERE SensorID IN ({0});", idList);
                    // Only the row count of the Sensor delete is returned; the batch above returns
                    // no count.
                    numberOfDeletedRows = cmd.ExecuteNonQuery();
                }
            });
            return numberOfDeletedRows;
        }

        /// <summary>
        /// Inserts the categories of a CAN import and then their sensors (whose Category points at
        /// those categories) in one transaction.
        /// </summary>
        internal void BulkInsert(List<Category> categories, List<Sensor> sensors)
        {
            // Ids are collected in insertion order, so index i matches sensors[i] when they are
            // assigned after the commit.
            var sensorIds = new List<int>();
            ExecuteInTransaction("Error bulk inserting categories and sensors", (conn, trans) =>
            {
                var languages = _translationDataManager.GetLanguages(conn, trans);
                foreach (var category in categories)
                {
                    // Each category gets a new translation id found inside the transaction.
                    // Categories are inserted before the sensors, whose rows take their CategoryID
                    // from sensor.Category.
                    var translationID = _translationDataManager.FindNewTranslationID(conn, trans);
                    _categoryDataManager.BulkInsertCategory(conn, trans, translationID, languages, category);
                }

                foreach (var sensor in sensors)
                {
                    sensorIds.Add(InsertSensor(conn, trans, languages, sensor));
                }
            });
            // Ids are assigned only after a successful commit. A failure throws before this loop,
            // so no sensor gets a partial id.
            for (var i = 0; i < sensors.Count; i++)
            {
                sensors[i].SensorID = sensorIds[i];
            }
        }

        #endregion

        #region ThermoCoupleType handling

        internal List<string> GetThermoCoupleTypes()
        {
            DbConnection conn = null;
            try
            {
                conn = CreateDbConnection();
                conn.Open();

                var result = new List<string>();
                using (var cmd = conn.CreateCommand())
                {
                    // The list order comes from the ORDER BY, ascending by type name.
                    cmd.CommandText = "SELECT ThermoCoupleType FROM ThermoCoupleType ORDER BY ThermoCoupleType ASC";
                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            result.Add((string)reader["ThermoCoupleType"]);
                        }
                        reader.Close();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                throw new DataException("Error reading thermocouple types.", ex);
            }
            finally
            {
                CloseConnection(conn);
            }
        }

        internal void InsertThermoCoupleType(string thermoCoupleType)
        {
            ExecuteInTransaction(string.Format("Error inserting thermocouple type {0}", thermoCoupleType), (conn, trans) =>
            {
                // ExecuteNonQuery binds the value as DbType.String because it is not an int.
                ExecuteNonQuery(conn, trans, "INSERT INTO ThermoCoupleType (ThermoCoupleType) VALUES (@THERMOCOUPLETYPE)", "@THERMOCOUPLETYPE", thermoCoupleType);
            });
        }

        internal void DeleteThermoCoupleType(string thermoCoupleType)
        {
            ExecuteInTransaction(string.Format("Error deleting thermocouple type {0}", thermoCoupleType), (conn, trans) =>
            {
                // Deleting a type that is not stored affects no rows and raises no error here.
                ExecuteNonQuery(conn, trans, "DELETE FROM ThermoCoupleType WHERE ThermoCoupleType = @THERMOCOUPLETYPE", "@THERMOCOUPLETYPE", thermoCoupleType);
            });
        }

        #endregion

        #region Non public methods

        /// <summary>
        /// Shared by both GetSensor overloads. Only the first matching row is used, first in
        /// category and position order.
        /// </summary>
        private Sensor GetSensor(string whereClause, DbType keyType, object key)
        {
            DbConnection conn = null;
            try
            {
                conn = CreateDbConnection();
                conn.Open();

                // FirstOrDefault on an empty list gives a default KeyValuePair whose Key is null;
                // that is how a missing sensor becomes a null result.
                var row = ReadSensorRows(conn, whereClause, keyType, key).FirstOrDefault();
                var sensor = row.Key;
                if (sensor != null)
                {
                    // Unlike GetSensors, each part is read with its own query limited to this
                    // sensor.
                    sensor.Category = _categoryDataManager.GetCategory(conn, row.Value);
                    sensor.Scaling = _scalingDataManager.GetScaling(conn, sensor.SensorID);

                    Dictionary<string, string> values;
                    // With the id filter, the dictionary holds at most this sensor's entry. A
                    // sensor with no property rows keeps its class defaults.
                    if (GetSensorProperties(conn, sensor.SensorID).TryGetValue(sensor.SensorID, out values))
                    {
                        ApplyProperties(sensor, string.Empty, values);
                    }

                    sensor.Descriptors = new ReadOnlyCollection<Descriptor>(_descriptorDataManager.GetDescriptors(conn, sensor));
                }
                return sensor;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading sensor data for {0}", key), ex);
            }
            finally
            {
                CloseConnection(conn);
            }
        }

        /// <summary>
        /// Reads the common data of the sensors matching the where clause (all for null), each
        /// paired with its CategoryID. The reader is closed before the caller reads anything else.
        /// </summary>
        private List<KeyValuePair<Sensor, int>> ReadSensorRows(DbConnection conn, string whereClause, DbType keyType, object key)
        {
            // Each sensor is paired with its CategoryID, so callers can attach the Category object
            // without another query per sensor.
            var rows = new List<KeyValuePair<Sensor, int>>();
            using (var cmd = conn.CreateCommand())
            {
                var builder = new StringBuilder();
                builder.Append("SELECT S.*, T.Description AS Description ");
                builder.Append("FROM Sensor S ");
                // The join matches on both translation id and language. A sensor without a
                // description in the current language still returns one row, with a NULL
                // Description, instead of being dropped.
                builder.Append("LEFT OUTER JOIN Translation T ON ((S.TranslationID = T.TranslationID) AND (T.IsoCode = @ISOCODE)) ");
                if (whereClause != null)
                {
                    builder.AppendFormat("WHERE {0} ", whereClause);
                    // @KEY is added only when a where clause is given, so the clause has to use
                    // @KEY as its placeholder.
                    cmd.AddParameter("@KEY", keyType, key);
                }
                // This ordering is what makes GetSensors return sensors grouped by category and
                // ordered by position within it.
                builder.Append("ORDER BY S.CategoryID ASC, S.CategoryPositionNo ASC ");
                cmd.CommandText = builder.ToString();
                cmd.AddParameter("@ISOCODE", DbType.String, TwoLetterISOLanguageName);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        rows.Add(new KeyValuePair<Sensor, int>(MapDbToSensor(reader), (int)reader["CategoryID"]));
                    }
                    // All rows are buffered and the reader closed before returning, so callers can
                    // run further commands on the same connection afterwards.
                    reader.Close();
                }
            }
            return rows;
        }

        private Sensor MapDbToSensor(DbDataReader dr)
        {
            // Declared outside the try so the error message can name the id once it has been read;
            // it stays 0 if reading SensorID itself fails.
            var sensorID = 0;
            try
            {
                sensorID = (int)dr["SensorID"];
                // The stored integer SensorTypeID selects the concrete sensor class through
                // SensorFactory.
                var sensor = SensorFactory.CreateSensor(ConvertToEnum<SensorType>((int)dr["SensorTypeID"]));
                sensor.SensorID = sensorID;
                sensor.UniqueName = (string)dr["UniqueName"];
                sensor.Description = (string)dr["Description"].ToNullIfDBNull();
                // A missing or blank translation is shown as the NOT_TRANSLATED text rather than
                // as null or empty.
                if (string.IsNullOrWhiteSpace(sensor.Description))
                {
                    sensor.Description = DalConstants.NOT_TRANSLATED;
                }
                sensor.CategoryPositionNo = (int)dr["CategoryPositionNo"];
                sensor.ManufacturerName = (string)dr["ManufacturerName"].ToNullIfDBNull();
                sensor.IsUserDefined = (bool)dr["IsUserDefined"];
                sensor.ModelName = (string)dr["ModelName"].ToNullIfDBNull();
                sensor.CalibrationDate = (DateTime?)dr["CalibrationDate"].ToNullIfDBNull();
                sensor.CalibrationExpirationDate = (DateTime?)dr["CalibrationExpirationDate"].ToNullIfDBNull();
                sensor.CalibratedBy = (string)dr["CalibratedBy"].ToNullIfDBNull();
                sensor.StorageLocation = (string)dr["StorageLocation"].ToNullIfDBNull();
                sensor.IsSingleUse = (bool)dr["IsSingleUse"];
                sensor.SerialNumber = (string)dr["SerialNumber"].ToNullIfDBNull();
                sensor.Comment = (string)dr["Comment"].ToNullIfDBNull();
                sensor.PreferredChannelName = (string)dr["PreferredChannelName"].ToNullIfDBNull();
                sensor.Info = (string)dr["Info"].ToNullIfDBNull();
                // The non-nullable columns are cast directly, so a NULL in any of them throws and
                // is wrapped in the DataException below.
                sensor.ExpectedShuntValue = (decimal)dr["ExpectedShuntValue"];
                sensor.NeedsScalingAdaptation = (bool)dr["NeedsScalingAdaptation"];
                sensor.LastModifiedDate = (DateTime)dr["LastModifiedDate"];
                return sensor;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error mapping data from repository into sensor instance for SensorID {0}", sensorID), ex);
            }
        }

        /// <summary>
        /// Inserts translations (for the given languages), the sensor row, its type settings and
        /// its scaling; returns the new SensorID.
        /// </summary>
        private int InsertSensor(DbConnection conn, DbTransaction trans, List<Language> languages, Sensor sensor)
        {
            // The translation id is found and its texts inserted for every given language before
            // the Sensor row, which refers to that id.
            var translationID = _translationDataManager.FindNewTranslationID(conn, trans);
            _translationDataManager.InsertTranslations(conn, trans, translationID, languages, sensor.Description);

            // Set on the object before the insert, so the stored value and the object's value
            // match for HasChangedInDB.
            sensor.LastModifiedDate = DateTime.Now;
            int sensorID;
            using (var cmd = conn.CreateCommand())
            {
                cmd.Transaction = trans;
                var builder = new StringBuilder();
                builder.AppendFormat("INSERT INTO Sensor ({0}) ", SENSOR_COLUMNS);
                builder.Append("VALUES (@SENSORTYPEID, @UNIQUENAME, @TRANSLATIONID, @CATEGORYID, @CATEGORYPOSITIONNO, @MANUFACTURERNAME, @ISUSERDEFINED, @MODELNAME, ");
                builder.Append("        @CALIBRATIONDATE, @CALIBRATIONEXPIRATIONDATE, @CALIBRATEDBY, @STORAGELOCATION, @ISSINGLEUSE, @SERIALNUMBER, @COMMENT, ");
                builder.Append("        @PREFERREDCHANNELNAME, @INFO, @EXPECTEDSHUNTVALUE, @NEEDSSCALINGADAPTATION, @LASTMODIFIEDDATE); ");
                // SELECT @@IDENTITY in the same batch returns the identity value generated by the
                // insert, which ExecuteScalar reads as the new SensorID.
                builder.Append("SELECT @@IDENTITY ");
                cmd.CommandText = builder.ToString();
                AddSensorParameters(cmd, sensor, translationID);
                sensorID = Convert.ToInt32(cmd.ExecuteScalar());
            }

            // Settings and scaling are stored under the new id inside the caller's transaction.
            InsertSensorProperties(conn, trans, sensorID, sensor);
            _scalingDataManager.InsertScalingData(conn, trans, sensorID, sensor.Scaling);
            return sensorID;
        }

        private void AddSensorParameters(DbCommand cmd, Sensor sensor, int translationID)
        {
            // The enum's integer value is stored; MapDbToSensor converts it back with
            // ConvertToEnum.
            cmd.AddParameter("@SENSORTYPEID", DbType.Int32, (int)sensor.SensorType);
            cmd.AddParameter("@UNIQUENAME", DbType.String, sensor.UniqueName);
            cmd.AddParameter("@TRANSLATIONID", DbType.Int32, translationID);
            // sensor.Category must be non-null here, for inserts and for updates alike.
            cmd.AddParameter("@CATEGORYID", DbType.Int32, sensor.Category.CategoryID);
            cmd.AddParameter("@CATEGORYPOSITIONNO", DbType.Int32, sensor.CategoryPositionNo);
            cmd.AddParameter("@MANUFACTURERNAME", DbType.String, sensor.ManufacturerName);
            cmd.AddParameter("@ISUSERDEFINED", DbType.Boolean, sensor.IsUserDefined);
            cmd.AddParameter("@MODELNAME", DbType.String, sensor.ModelName);
            cmd.AddParameter("@CALIBRATIONDATE", DbType.DateTime, sensor.CalibrationDate);
            cmd.AddParameter("@CALIBRATIONEXPIRATIONDATE", DbType.DateTime, sensor.CalibrationExpirationDate);
            cmd.AddParameter("@CALIBRATEDBY", DbType.String, sensor.CalibratedBy);
            cmd.AddParameter("@STORAGELOCATION", DbType.String, sensor.StorageLocation);
            cmd.AddParameter("@ISSINGLEUSE", DbType.Boolean, sensor.IsSingleUse);
            cmd.AddParameter("@SERIALNUMBER", DbType.String, sensor.SerialNumber);
            cmd.AddParameter("@COMMENT", DbType.String, sensor.Comment);
            cmd.AddParameter("@PREFERREDCHANNELNAME", DbType.String, sensor.PreferredChannelName);
            cmd.AddParameter("@INFO", DbType.String, sensor.Info);
            cmd.AddParameter("@EXPECTEDSHUNTVALUE", DbType.Decimal, sensor.ExpectedShuntValue);
            cmd.AddParameter("@NEEDSSCALINGADAPTATION", DbType.Boolean, sensor.NeedsScalingAdaptation);
            // The value set just before this call is the one HasChangedInDB later compares
            // against.
            cmd.AddParameter("@LASTMODIFIEDDATE", DbType.DateTime, sensor.LastModifiedDate);
        }

        /// <summary>
        /// Reads the type settings of one sensor (all sensors for null), keyed by SensorID and
        /// property name.
        /// </summary>
        private Dictionary<int, Dictionary<string, string>> GetSensorProperties(DbConnection conn, int? sensorID)
        {
            // The outer key is SensorID and the inner key is the property name, with dotted
            // prefixes for nested objects. For example, a row (5, "BridgeType", "2") lands at
            // result[5]["BridgeType"].
            var result = new Dictionary<int, Dictionary<string, string>>();
            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "SELECT SensorID, Name, Value FROM SensorProperty";
                if (sensorID.HasValue)
                {
                    cmd.CommandText += " WHERE SensorID = @SENSORID";
                    cmd.AddParameter("@SENSORID", DbType.Int32, sensorID.Value);
                }

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var id = (int)reader["SensorID"];
                        Dictionary<string, string> values;
                        if (!result.TryGetValue(id, out values))
                        {
                            values = new Dictionary<string, string>();
                            result.Add(id, values);
                        }
                        // A later row with the same name overwrites an earlier one, and a NULL
                        // Value is kept as a null string.
                        values[(string)reader["Name"]] = (string)reader["Value"].ToNullIfDBNull();
                    }
                    reader.Close();
                }
            }
            return result;
        }

        private void InsertSensorProperties(DbConnection conn, DbTransaction trans, int sensorID, Sensor sensor)
        {
            // The sensor's settings are flattened into name/text pairs first, then inserted with
            // one command per pair.
            var values = new Dictionary<string, string>();
            CollectProperties(sensor, string.Empty, values);
            foreach (var value in values)
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = trans;
                    cmd.CommandText = "INSERT INTO SensorProperty (SensorID, Name, Value) VALUES (@SENSORID, @NAME, @VALUE)";
                    cmd.AddParameter("@SENSORID", DbType.Int32, sensorID);
                    cmd.AddParameter("@NAME", DbType.String, value.Key);
                    cmd.AddParameter("@VALUE", DbType.String, value.Value);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// The settings of a sensor type are the public read/write properties its class adds to
        /// Sensor; a property holding an object (e.g. an FBG calibration) is stored by its own
        /// properties as "Property.SubProperty".
        /// </summary>
        private static IEnumerable<PropertyInfo> GetSettingProperties(object owner)
        {
            // Properties declared on Sensor itself are excluded because they are columns of the
            // Sensor row. Properties that are read-only, have no public setter, or are indexers
            // are skipped. A nested object passed in as owner is not a Sensor, so every one of its
            // public read/write properties passes this filter.
            return owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.DeclaringType != typeof(Sensor) && p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0);
        }

        private static bool IsSimpleType(Type type)
        {
            // Nullable<T> is treated like T, so a property of type int? counts as simple.
            type = Nullable.GetUnderlyingType(type) ?? type;
            // Simple values are stored as text in one row each; any other type is walked into as a
            // nested object.
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
        }

        private static void CollectProperties(object owner, string prefix, Dictionary<string, string> values)
        {
            foreach (var property in GetSettingProperties(owner))
            {
                var value = property.GetValue(owner, null);
                if (IsSimpleType(property.PropertyType))
                {
                    string text = null;
                    if (value is Enum)
                    {
                        // An enum is stored as its numeric value, for example "2" for a member
                        // with value 2, so renaming a member does not change the stored text.
                        text = Convert.ToInt64(value).ToString(CultureInfo.InvariantCulture);
                    }
                    else if (value is double || value is float)
                    {
                        // The round-trip format "R" keeps the full precision of double and float,
                        // so ApplyProperties parses back the same value.
                        text = ((IFormattable)value).ToString("R", CultureInfo.InvariantCulture);
                    }
                    else if (value != null)
                    {
                        text = Convert.ToString(value, CultureInfo.InvariantCulture);
                    }
                    // A null simple value is still written, as a null Value, so reading it back
                    // sets the property to null.
                    values[prefix + property.Name] = text;
                }
                else if (value != null)
                {
                    // A nested object adds its property name and a dot to the prefix; for example,
                    // property P holding an object with property Q yields the key "P.Q". A null
                    // object writes no rows.
                    CollectProperties(value, prefix + property.Name + ".", values);
                }
            }
        }

        private static void ApplyProperties(object owner, string prefix, Dictionary<string, string> values)
        {
            foreach (var property in GetSettingProperties(owner))
            {
                var name = prefix + property.Name;
                if (IsSimpleType(property.PropertyType))
                {
                    string text;
                    // A property with no stored row keeps the value the object already has, which
                    // on a freshly created sensor is the class default.
                    if (values.TryGetValue(name, out text))
                    {
                        var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                        object value = null;
                        if (text != null)
                        {
                            // Enums are rebuilt from the stored number, and other simple types are
                            // converted with Convert.ChangeType and the invariant culture,
                            // matching how CollectProperties wrote them.
                            value = type.IsEnum
                                ? Enum.ToObject(type, long.Parse(text, CultureInfo.InvariantCulture))
                                : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
                        }
                        property.SetValue(owner, value, null);
                    }
                }
                else if (values.Keys.Any(k => k.StartsWith(name + ".", StringComparison.Ordinal)))
                {
                    // The existing object is filled in place. When it is null, a new one is
                    // created with the type's parameterless constructor, filled, and then assigned
                    // back.
                    var value = property.GetValue(owner, null) ?? Activator.CreateInstance(property.PropertyType);
                    ApplyProperties(value, name + ".", values);
                    property.SetValue(owner, value, null);
                }
            }
        }

        private void ExecuteNonQuery(DbConnection conn, DbTransaction trans, string commandText, string parameterName, object value)
        {
            using (var cmd = conn.CreateCommand())
            {
                cmd.Transaction = trans;
                cmd.CommandText = commandText;
                // The DbType follows the runtime type: an int value is bound as Int32, anything
                // else as String.
                cmd.AddParameter(parameterName, value is int ? DbType.Int32 : DbType.String, value);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the work in one transaction on a new connection: committed when it returns,
        /// rolled back and wrapped in a DataException with the message when it throws.
        /// </summary>
        private void ExecuteInTransaction(string message, Action<DbConnection, DbTransaction> work)
        {
            DbConnection conn = null;
            DbTransaction trans = null;
            try
            {
                conn = CreateDbConnection();
                conn.Open();
                // Commands created inside the work set cmd.Transaction to this transaction so they
                // take part in it.
                trans = conn.BeginTransaction();

                work(conn, trans);

                // The commit runs only when the work returns normally; any exception skips it.
                trans.Commit();
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    // Rollback happens only if a transaction was begun; a failure while creating,
                    // opening or beginning leaves trans null.
                    trans.Rollback();
                }

                // The original exception is kept as the InnerException.
                throw new DataException(message, ex);
            }
            finally
            {
                if (trans != null)
                {
                    // The transaction is disposed after the commit or rollback and before its
                    // connection is closed.
                    trans.Dispose();
                }
                CloseConnection(conn);
            }
        }

        private static void CloseConnection(DbConnection conn)
        {
            // Null is accepted so finally blocks can call this even when creating the connection
            // failed.
            if (conn != null)
            {
                conn.Close();
                conn.Dispose();
            }
        }

        #endregion
    }
}
