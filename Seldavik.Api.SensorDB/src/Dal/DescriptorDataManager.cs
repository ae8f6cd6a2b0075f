/*
 * Reads and writes rows of the Descriptor table, one connection per call. Every method except the
 * GetDescriptors overload that takes a connection gets a connection from the base class's
 * CreateDbConnection, opens it, and runs one parameterised command. It then closes and disposes
 * the connection in finally. Each method rethrows any exception as a DataException that names the
 * descriptor or sensor involved. Metadata and file bytes travel separately: GetDescriptor and
 * GetDescriptors map rows through MapDbToDescriptor, which leaves Content out, while GetAttachment
 * returns only the bytes. InsertDescriptor and UpdateDescriptor take the bytes as an argument of
 * their own.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Seldavik.Api.SensorDB.Dal.Utils;
using Seldavik.Api.SensorDB.Entities;

namespace Seldavik.Api.SensorDB.Dal
{
    internal class DescriptorDataManager : DataManagerBase
    {

        /// <summary>
        /// Hands both arguments to DataManagerBase and keeps no fields of its own, so every call
        /// depends only on the connection settings held by the base class.
        /// </summary>
        internal DescriptorDataManager(ConnectionInfo connectionInfo, string logDbBaseCategory) : base(connectionInfo, logDbBaseCategory)
        { }

        #region Public methods

        /// <summary>
        /// Returns null, not an empty Descriptor, when no row has this id. Content is not selected,
        /// so the file bytes must be fetched separately with GetAttachment.
        /// </summary>
        internal Descriptor GetDescriptor(int descriptorID)
        {
            Descriptor descriptor = null;
            DbConnection conn = null;

            try
            {
                // The connection is assigned inside try, so if CreateDbConnection throws, finally
                // sees null and has nothing to close; if Open throws, finally still closes and
                // disposes the created object.
                conn = CreateDbConnection();
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = new StringBuilder();
                    cmdText.Append("SELECT DescriptorID, SensorID, Description, FileName ");
                    cmdText.Append("FROM Descriptor ");
                    cmdText.Append("WHERE DescriptorID = @DESCRIPTORID ");
                    cmd.CommandText = cmdText.ToString();
                    cmd.AddParameter("@DESCRIPTORID", DbType.Int32, descriptorID);

                    using (var reader = cmd.ExecuteReader())
                    {
                        // Only the first row is mapped; any further row with the same id would be
                        // ignored.
                        if (reader.Read())
                        {
                            descriptor = MapDbToDescriptor(reader);
                        }
                        reader.Close();
                    }
                }

                return descriptor;
            }
            catch (Exception ex)
            {
                // Failures from MapDbToDescriptor already arrive as a DataException and are
                // wrapped once more here, so the column-level message sits one InnerException
                // down.
                throw new DataException(string.Format("Error reading descriptor data for descriptor id {0}", descriptorID), ex);
            }
            finally
            {
                // Close followed by Dispose releases the connection on both the success and the
                // failure path; without it each call would leave a connection open.
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns null both when no row has this id and when the row's Content is DBNull, so the
        /// result alone cannot tell a missing descriptor from one that has no file.
        /// </summary>
        internal byte[] GetAttachment(int descriptorID)
        {
            byte[] attachment = null;
            DbConnection conn = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = new StringBuilder();
                    cmdText.Append("SELECT Content ");
                    cmdText.Append("FROM Descriptor ");
                    cmdText.Append("WHERE DescriptorID = @DESCRIPTORID ");
                    cmd.CommandText = cmdText.ToString();
                    cmd.AddParameter("@DESCRIPTORID", DbType.Int32, descriptorID);

                    using (var reader = cmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            // ToNullIfDBNull turns DBNull into null before the cast, because
                            // casting DBNull.Value to byte[] would throw InvalidCastException,
                            // while casting null succeeds.
                            attachment = (byte[])reader["Content"].ToNullIfDBNull();
                        }
                        reader.Close();
                    }
                }

                return attachment;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading attachment for descriptor id {0}", descriptorID), ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens a connection only to delegate to the overload below. That overload already throws
        /// a DataException naming the sensor, and this catch wraps it again, so the specific
        /// message is found in InnerException.
        /// </summary>
        internal List<Descriptor> GetDescriptors(Sensor sensor = null)
        {
            DbConnection conn = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                return GetDescriptors(conn, sensor);
            }
            catch (Exception ex)
            {
                throw new DataException("Error reading descriptor data.", ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// The caller owns conn: it must already be open, and this method neither opens, closes nor
        /// disposes it, which lets several reads share one connection.
        /// </summary>
        internal List<Descriptor> GetDescriptors(DbConnection conn, Sensor sensor)
        {
            var result = new List<Descriptor>();

            try
            {
                using (var cmd = conn.CreateCommand())
                {
                    // A null sensor selects every descriptor; in both branches the rows come back
                    // sorted by Description in ascending order.
                    if (sensor == null)
                    {
                        var cmdText = new StringBuilder();
                        cmdText.Append("SELECT DescriptorID, SensorID, Description, FileName, Content ");
                        cmdText.Append("FROM Descriptor ");
                        cmdText.Append("ORDER BY Description ASC ");
                        cmd.CommandText = cmdText.ToString();
                    }
                    else
                    {
                        var cmdText = new StringBuilder();
                        cmdText.Append("SELECT DescriptorID, SensorID, Description, FileName, Content ");
                        cmdText.Append("FROM Descriptor ");
                        cmdText.Append("WHERE SensorID = @SENSORID ");
                        cmdText.Append("ORDER BY Description ASC ");
                        cmd.CommandText = cmdText.ToString();
                        cmd.AddParameter("@SENSORID", DbType.String, sensor.SensorID);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        // When no rows match, the result is an empty list, never null.
                        while (reader.Read())
                        {
                            Descriptor descriptor = MapDbToDescriptor(reader);
                            result.Add(descriptor);
                        }
                        reader.Close();
                    }
                }

                return result;
            }
            catch (Exception ex)
            {
                if (sensor == null)
                {
                    throw new DataException("Error reading descriptor data for all sensors", ex);
                }
                else
                {
                    throw new DataException(string.Format("Error reading descriptor data for sensor id {0}.", sensor.SensorID), ex);
                }
            }
        }

        /// <summary>
        /// The Content column and its parameter are included only when attachment is not null, so a
        /// null attachment inserts the row without naming Content. DescriptorID is never written,
        /// and the new id is not read back into descriptor.
        /// </summary>
        internal void InsertDescriptor(Descriptor descriptor, byte[] attachment)
        {
            bool createAttachment = attachment != null;
            DbConnection conn = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    string cmdText;
                    if (createAttachment)
                    {
                        cmdText = "INSERT INTO Descriptor (SensorID, Description, FileName, Content) VALUES (@SENSORID, @DESCRIPTION, @FILENAME, @CONTENT)";
                    }
                    else
                    {
                        cmdText = "INSERT INTO Descriptor (SensorID, Description, FileName) VALUES (@SENSORID, @DESCRIPTION, @FILENAME)";
                    }

                    cmd.CommandText = cmdText;
                    cmd.AddParameter("@SENSORID", DbType.Int32, descriptor.SensorID);
                    cmd.AddParameter("@DESCRIPTION", DbType.String, descriptor.Description);
                    cmd.AddParameter("@FILENAME", DbType.String, descriptor.FileName);

                    if (createAttachment)
                    {
                        cmd.AddParameter("@CONTENT", DbType.Binary, attachment);
                    }
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error inserting new descriptor with file name {0} for sensor id {1}.",
                                                        descriptor.FileName, descriptor.SensorID), ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }            
        }

        /// <summary>
        /// Finds the row by descriptor.DescriptorID and overwrites SensorID, Description and
        /// FileName. A null attachment leaves the stored Content unchanged instead of clearing it,
        /// so this method cannot remove a file.
        /// </summary>
        internal void UpdateDescriptor(Descriptor descriptor, byte[] attachment)
        {
            bool createAttachment = attachment != null;
            DbConnection conn = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    var cmdText = new StringBuilder();
                    cmdText.Append("UPDATE Descriptor ");
                    cmdText.Append("SET SensorID = @SENSORID, ");
                    cmdText.Append("    Description = @DESCRIPTION, ");
                    cmdText.Append("    FileName = @FILENAME ");

                    if (createAttachment)
                    {
                        // The leading comma continues the SET list, giving text such as "FileName
                        // = @FILENAME    , Content = @CONTENT WHERE ...". This line must come
                        // after the FileName line and before the WHERE clause.
                        cmdText.Append("   , Content = @CONTENT ");
                    }

                    cmdText.Append("WHERE DescriptorID = @DESCRIPTORID ");
                    cmd.CommandText = cmdText.ToString();
                    cmd.AddParameter("@SENSORID", DbType.Int32, descriptor.SensorID);
                    cmd.AddParameter("@DESCRIPTION", DbType.String, descriptor.Description);
                    cmd.AddParameter("@FILENAME", DbType.String, descriptor.FileName);

                    if (createAttachment)
                    {
                        cmd.AddParameter("@CONTENT", DbType.Binary, attachment);
                    }

                    // If no row has this id, ExecuteNonQuery changes nothing and no exception is
                    // raised.
                    cmd.AddParameter("@DESCRIPTORID", DbType.Int32, descriptor.DescriptorID);

                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error updating descriptor with descriptor id {0}.", descriptor.DescriptorID), ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }            
        }

        /// <summary>
        /// Deleting an id that does not exist affects no rows and raises no error.
        /// </summary>
        internal void DeleteDescriptor(int descriptorID)
        {
            DbConnection conn = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "DELETE FROM Descriptor WHERE DescriptorID = @DESCRIPTORID";
                    cmd.AddParameter("@DESCRIPTORID", DbType.Int32, descriptorID);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error deleting descriptor with descriptor id {0}", descriptorID), ex);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }            
        }

        #endregion Public methods

        #region Helper methods
        
        /// <summary>
        /// Expects a reader already positioned on a row by Read. DescriptorID and SensorID are cast
        /// directly, so a DBNull in either of them throws; a DBNull in Description or FileName
        /// becomes null.
        /// </summary>
        private Descriptor MapDbToDescriptor(DbDataReader dr)
        {
            var descriptor = new Descriptor();

            try
            {
                descriptor.DescriptorID = (int)dr["DescriptorID"];
                descriptor.SensorID = (int)dr["SensorID"];
                descriptor.Description = (string)dr["Description"].ToNullIfDBNull();
                descriptor.FileName = (string)dr["FileName"].ToNullIfDBNull();
            }
            catch (Exception ex)
            {
                // If the DescriptorID cast itself failed, the message shows the value a new
                // Descriptor starts with, not the row's id.
                throw new DataException(string.Format("Error mapping data from repository into descriptor instance for DescriptorID {0}", descriptor.DescriptorID), ex);
            }

            return descriptor;
        }        

        #endregion
    }
}
