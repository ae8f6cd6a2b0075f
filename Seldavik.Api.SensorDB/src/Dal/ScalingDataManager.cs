/*
 * Reads and writes the scaling settings of sensors in a SensorDB database. Each sensor's Scaling
 * row holds the common ranges, unit and type, while type-specific detail sits in PointScaling,
 * PolynomialScaling with PolynomialSegment, GageFactorScaling and CanBusScaling rows keyed by
 * ScalingID. Reads build the entity through ScalingFactory from the type column and then fill the
 * detail, either with one query per scaling (GetScaling) or by loading each detail table whole and
 * matching it in memory (GetScalings). Writes insert the common row first to obtain the identity
 * ScalingID that every detail row needs, and an update keeps that ID, deletes the detail rows and
 * inserts them anew. Write commands all run in the caller's transaction, and most failures reach
 * callers as DataException wrapping the original error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Seldavik.Api.SensorDB.Dal.Utils;
using Seldavik.Api.SensorDB.Entities;
using Seldavik.Api.SensorDB.Entities.Scalings;
using Seldavik.Api.SensorDB.Enums;
using Seldavik.Api.Logging;

namespace Seldavik.Api.SensorDB.Dal
{
    /// <summary>
    /// Contains read and write access to the scaling part of a SensorDB database
    /// </summary>
    internal class ScalingDataManager : DataManagerBase
    {
        #region Constructor

        /// <summary>
        /// Both arguments are passed unchanged to DataManagerBase.
        /// </summary>
        internal ScalingDataManager(ConnectionInfo connectionInfo, string logDbBaseCategory)
            : base(connectionInfo, logDbBaseCategory)
        {
        }

        #endregion Constructor

        #region Internal Methods

        #region Read Access
        /// <summary>
        /// Loads the scaling of one sensor. It reads the sensor's Scaling row, builds the subclass
        /// named by ScalingTypeID and then fills the type-specific detail with one more query on
        /// the same connection. Only the first matching row is used, so any further rows for the
        /// same SensorID are ignored.
        /// </summary>
        internal Scaling GetScaling(DbConnection conn, int sensorID)
        {
            Scaling scaling = null;

            try
            {
                // Common scaling data
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    // Define command text
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"SELECT ScalingID, MaxEngineeringRange, MinEngineeringRange, IsEngineeringRangeRms, EngineeringUnit, ScalingTypeID ");
                    commandText.Append(@"FROM Scaling ");
                    commandText.Append(@"WHERE SensorID = @SENSORID ");

                    dbCmd.CommandText = commandText.ToString();
                    dbCmd.AddParameter("@SENSORID", DbType.Int32, sensorID);

                    using (DbDataReader dr = dbCmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            // The type column decides which Scaling subclass is created here, and
                            // FillConcreteScalingData then casts to exactly that subclass.
                            scaling = this.MapDbToCommonScaling(dr);

                            // Fill concrete scaling entities based on the value of ScalingType set in BaseScaling
                            scaling = this.FillConcreteScalingData(conn, scaling);
                        }
                        else
                        {
                            // Because this throw sits inside the try, the catch below wraps it
                            // once more. Callers therefore see the not-found message as the inner
                            // exception of a DataException.
                            throw new DataException(string.Format("Scaling for sensor id {0} does not exist in table Scaling.", sensorID));
                        }

                        dr.Close();
                    }
                }

                return scaling;
            }
            catch (Exception ex)
            {
                // Every failure above ends here, including the not-found case, an unknown type and
                // errors from the detail query. The sensor id goes into the message and the cause
                // into InnerException.
                throw new DataException(string.Format("Error reading scaling data for sensor id {0}", sensorID), ex);
            }
        }

        /// <summary>
        /// Gets all scalings from database
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <returns>Scalings keyed by SensorID</returns>
        internal Dictionary<int, Scaling> GetScalings(DbConnection conn)
        {
            var scalings = new Dictionary<int, Scaling>();

            // The four detail tables are read in full before the Scaling query. Each is read with
            // its own reader, which is closed before the next query starts, so no second query has
            // to run on conn while the Scaling reader below is open. The cost is that detail rows
            // of every scaling are loaded and later matched by ScalingID.
            try
            {
                // Get all point scalings before to avoid opening of another reader for sub query
                var pointScalings = this.GetPointScalings(conn);

                // Get all polynomial scalings before to avoid opening of another reader for sub query
                var polynomialScalings = this.GetPolynomialScalings(conn);

                // Get all gage factor scalings before to avoid opening of another reader for sub query
                var gageScalings = this.GetGageFactorScalings(conn);

                // Get all canbus scalings before to avoid opening of another reader for sub query
                var canbusScalings = this.GetCanbusScalings(conn);

                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    // Define SQL for reading common sensor data
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"SELECT SensorID, ScalingID, MaxEngineeringRange, MinEngineeringRange, IsEngineeringRangeRms, EngineeringUnit, ScalingTypeID ");
                    commandText.Append(@"FROM Scaling ");
                    // Ordering by SensorID fixes only the order of reading. The dictionary that is
                    // returned is keyed and does not promise any order.
                    commandText.Append(@"ORDER BY SensorID");

                    dbCmd.CommandText = commandText.ToString();

                    using (DbDataReader dr = dbCmd.ExecuteReader())
                    {
                        // Iterate through all rows in result set
                        while (dr.Read())
                        {
                            // SensorID is read only for the dictionary key. MapDbToCommonScaling
                            // does not look at that column.
                            int sensorID = (int)dr["SensorID"];

                            var scaling = this.MapDbToCommonScaling(dr);

                            // Fill concrete scaling entities based on the value of ScalingType set in BaseScaling
                            scaling = this.FillConcreteScalingData(pointScalings, polynomialScalings, gageScalings, canbusScalings, scaling);

                            // Add throws ArgumentException if two Scaling rows share a SensorID.
                            // The catch turns that into DataException, so the whole load fails
                            // rather than keeping one of the two rows.
                            scalings.Add(sensorID, scaling);
                        }

                        dr.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure in any of the four preloads or in the main loop ends here, so callers
                // never get a partly filled dictionary.
                throw new DataException(string.Format("Error reading scaling data for all sensors"), ex);
            }

            return scalings;
        }

        #endregion Read Access

        #region Write Access

        /// <summary>
        /// Writes a new scaling for a sensor inside the caller's transaction and returns the new
        /// ScalingID. The common row must be written first: its identity value is stored on
        /// scaling.ScalingID, and every detail insert reads the ID from there. The caller's object
        /// is therefore changed as a side effect.
        /// </summary>
        internal int InsertScalingData(DbConnection conn, DbTransaction transaction, int sensorID, Scaling scaling)
        {
            // Insert common scaling data
            scaling.ScalingID = this.InsertCommonScalingData(conn, transaction, sensorID, scaling);

            // Insert concrete scaling entities based on the value of ScalingTypeID set in BaseScaling
            this.InsertConcreteScalingData(conn, transaction, scaling);

            return scaling.ScalingID;
        }

        /// <summary>
        /// Replaces the scaling of a sensor that already has one, keeping the stored ScalingID.
        /// Whatever ScalingID the incoming object carries is overwritten by the stored one, because
        /// the detail inserts key on scaling.ScalingID. After that the common row is updated by
        /// SensorID, all detail rows are removed and the new ones are inserted. The delete must
        /// come before the insert, since positions and segment numbers restart at 0 and would
        /// otherwise sit beside the old rows with the same numbers.
        /// </summary>
        internal void UpdateScalingData(DbConnection conn, DbTransaction transaction, int sensorID, Scaling scaling)
        {
            // Get current ScalingID from database
            scaling.ScalingID = this.GetScalingID(conn, transaction, sensorID);

            // Update common scaling data
            this.UpdateCommonScalingData(conn, transaction, sensorID, scaling);

            // Delete all possibly existing concrete scaling data for the ScalingID as 
            // ScalingType could have changed and also the number of scaling points or 
            // polynomial segments
            this.DeleteSensorDataFromAllConcreteScalingTables(conn, transaction, sensorID);

            // Insert concrete scaling entities based on the value of ScalingTypeID set in BaseScaling
            this.InsertConcreteScalingData(conn, transaction, scaling);
        }

        #endregion Write Access

        #endregion Internal Methods

        #region Private Methods

        /// <summary>
        /// Per-scaling dispatch used by GetScaling: each type goes to the Fill method that queries
        /// that type's detail table. Each cast requires that ScalingFactory produced the subclass
        /// matching ScalingType, otherwise an InvalidCastException is thrown. Internal and Off
        /// scalings have no detail table and come back as they are, and a type not listed throws
        /// NotImplementedException.
        /// </summary>
        private Scaling FillConcreteScalingData(DbConnection conn, Scaling scaling)
        {
            if (scaling == null)
            {
                throw new ArgumentNullException("scaling");
            }
            switch (scaling.ScalingType)
            {
                case ScalingType.TwoPoint:
                case ScalingType.ZeroSpan:
                case ScalingType.Table:
                    scaling = this.FillPointScalingData(conn, (PointScalingBase)scaling);
                    break;

                case ScalingType.Polynomial:
                    scaling = this.FillPolynomialScalingData(conn, (PolynomialScaling)scaling);
                    break;

                case ScalingType.Gage:
                    scaling = this.FillGageScalingData(conn, (GageFactorScaling)scaling);
                    break;

                case ScalingType.CanBus:
                    scaling = this.FillCanbusScalingData(conn, (CanBusScaling)scaling);
                    break;

                case ScalingType.Internal:
                case ScalingType.Off:
                    // no concrete scaling data required
                    break;

                default:
                    throw new NotImplementedException(string.Format("No implementation for ScalingType enumeration item: {0} ", scaling.ScalingType));
            }

            return scaling;
        }

        /// <summary>
        /// Bulk dispatch used by GetScalings. It works like the per-scaling overload, but the
        /// detail comes from dictionaries preloaded by ScalingID instead of new queries, so it can
        /// run while the Scaling reader is still open. Missing entries are handled per type. Point
        /// scalings get an empty list and polynomial scalings stay as created, while gage and
        /// CanBus lookups use the indexer, which throws KeyNotFoundException; GetScalings wraps
        /// that in a DataException.
        /// </summary>
        private Scaling FillConcreteScalingData(
            Dictionary<int, List<ScalingPoint>> pointScalings,
            Dictionary<int, PolynomialScaling> polynomialScalings,
            Dictionary<int, GageFactorScaling> gageScalings,
            Dictionary<int, CanBusScaling> canbusScalings,
            Scaling scaling)
        {
            if (scaling == null)
            {
                throw new ArgumentNullException("scaling");
            }

            switch (scaling.ScalingType)
            {
                case ScalingType.TwoPoint:
                case ScalingType.ZeroSpan:
                case ScalingType.Table:
                    // A scaling with no detail rows in its table gets an empty point list, as
                    // in the single-sensor path.
                    List<ScalingPoint> tmpPointScaling;
                    if (!pointScalings.TryGetValue(scaling.ScalingID, out tmpPointScaling))
                    {
                        tmpPointScaling = new List<ScalingPoint>();
                    }
                    ((PointScalingBase)scaling).SetScalingPoints(tmpPointScaling);
                    break;

                case ScalingType.Polynomial:
                    // A scaling with no detail rows is left unfilled, as in the single-sensor
                    // path. For polynomial scalings, only MaxElectricalRange and the segment list
                    // are copied; the list object itself is shared with the temporary instance.
                    PolynomialScaling tmpPolynomialScaling;
                    if (polynomialScalings.TryGetValue(scaling.ScalingID, out tmpPolynomialScaling))
                    {
                        var ms = (PolynomialScaling)scaling;
                        ms.MaxElectricalRange = tmpPolynomialScaling.MaxElectricalRange;
                        ms.PolynomialSegments = tmpPolynomialScaling.PolynomialSegments;
                    }
                    break;

                case ScalingType.Gage:
                    // Only the two factor values are copied from the preloaded instance onto the
                    // object built by MapDbToCommonScaling. That object keeps its ScalingID,
                    // ranges and unit, which the preloaded instance does not carry.
                    var tmpGageScaling = gageScalings[scaling.ScalingID];
                    scaling = this.MapGageFactorScalingData((GageFactorScaling)scaling, tmpGageScaling.GageFactor, tmpGageScaling.BridgeFactor);
                    break;

                case ScalingType.CanBus:
                    var tmpCanbusScaling = canbusScalings[scaling.ScalingID];
                    // CanBus works the same way: Factor and Offset are copied, and the preloaded
                    // object itself is not kept in the result.
                    scaling = this.MapCanbusScalingData((CanBusScaling)scaling, tmpCanbusScaling.Factor, tmpCanbusScaling.Offset);
                    break;

                case ScalingType.Internal:
                case ScalingType.Off:
                    // no concrete scaling data required
                    break;

                default:
                    throw new NotImplementedException(string.Format("No implementation for ScalingType enumeration item: {0} ", scaling.ScalingType));
            }

            return scaling;
        }

        #region Read point scaling data

        /// <summary>
        /// Reads the points of one scaling in PositionNo order and stores them on the scaling.
        /// TwoPoint and ZeroSpan scalings must have exactly two points; other point scalings accept
        /// any count, including none. For example, three rows for a TwoPointScaling raise a
        /// DataException, which the catch wraps again with the ScalingID and type.
        /// </summary>
        private Scaling FillPointScalingData(DbConnection conn, PointScalingBase scaling)
        {
            if (scaling == null)
            {
                throw new ArgumentNullException("scaling");
            }

            var scalingPoints = new List<ScalingPoint>();

            try
            {

                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    // Define SQL for reading scaling points
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"SELECT X, Y ");
                    commandText.Append(@"FROM PointScaling ");
                    commandText.Append(@"WHERE ScalingID = @SCALINGID ");
                    // PositionNo is written as the list index on insert, so this order restores
                    // the list exactly as it was saved.
                    commandText.Append(@"ORDER BY PositionNo ASC");

                    dbCmd.CommandText = commandText.ToString();
                    dbCmd.AddParameter("@SCALINGID", DbType.Int32, scaling.ScalingID);

                    using (DbDataReader dr = dbCmd.ExecuteReader())
                    {
                        // Iterate through all rows in result set
                        while (dr.Read())
                        {
                            var sp = this.MapDbToScalingPoint(dr);
                            scalingPoints.Add(sp);
                        }

                        dr.Close();
                    }
                }

                // The check uses the runtime class rather than ScalingType. Any other
                // PointScalingBase class skips it, so a table scaling with one or zero points is
                // accepted.
                if ((scaling is TwoPointScaling) || (scaling is ZeroSpanScaling))
                {
                    if (scalingPoints.Count != 2)
                    {
                        throw new DataException(string.Format("Scalings of type TwoPointScaling or ZeroSpanScaling require exactly 2 scaling points, but {0} scaling points are found in database.", scalingPoints.Count));
                    }
                }

                scaling.SetScalingPoints(scalingPoints);

                return scaling;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading point scaling data for ScalingID {0} and ScalingType {1}", scaling.ScalingID, scaling.ScalingType), ex);
            }
        }

        /// <summary>
        /// Loads every row of PointScaling at once and groups consecutive rows into one list per
        /// ScalingID. Grouping works only because rows come sorted by ScalingID, which keeps all
        /// rows of a scaling adjacent so that each ID opens exactly one list. Within each list the
        /// PositionNo order is kept.
        /// </summary>
        private Dictionary<int, List<ScalingPoint>> GetPointScalings(DbConnection conn)
        {
            var pointScalings = new Dictionary<int, List<ScalingPoint>>();

            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    // Define SQL for reading scaling points
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"SELECT ScalingID, X, Y ");
                    commandText.Append(@"FROM PointScaling ");
                    commandText.Append(@"ORDER BY ScalingID, PositionNo");

                    dbCmd.CommandText = commandText.ToString();

                    using (DbDataReader dr = dbCmd.ExecuteReader())
                    {
                        int scalingID = 0;
                        // Starting at -1 makes the first row open a new list whenever its
                        // ScalingID differs from -1, so scalingPoints is set before the first Add.
                        int lastScalingID = -1;
                        List<ScalingPoint> scalingPoints = null;

                        // Iterate through all rows in result set
                        while (dr.Read())
                        {
                            scalingID = (int)dr["ScalingID"];

                            // Example: rows with ScalingID 4, 4, 9 give {4: two points, 9: one
                            // point}. Only the change from 4 to 9 opens the second list.
                            if (scalingID != lastScalingID)
                            {
                                scalingPoints = new List<ScalingPoint>();
                                // The list goes into the dictionary before it is filled. Later
                                // points with the same ID are added to this same list object
                                // through scalingPoints.
                                pointScalings.Add(scalingID, scalingPoints);
                            }

                            var sp = this.MapDbToScalingPoint(dr);
                            scalingPoints.Add(sp);

                            lastScalingID = scalingID;
                        }

                        dr.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading point scaling data for all scalings"), ex);
            }

            return pointScalings;
        }

        #endregion Read point scaling data

        #region Read polynomial scaling data

        /// <summary>
        /// Reads the segments and terms of one scaling, using the same join as the bulk loader but
        /// limited to this ScalingID, and lets MapDbToPolynomialScaling consume all rows. Since
        /// every row has the same ID, mapping stops only when the rows run out, so hasMoreData is
        /// not used. With no PolynomialScaling row the scaling comes back unchanged, including
        /// MaxElectricalRange. Segments are appended to whatever list the scaling already holds.
        /// </summary>
        private Scaling FillPolynomialScalingData(DbConnection conn, PolynomialScaling scaling)
        {
            if (scaling == null)
            {
                throw new ArgumentNullException("scaling");
            }

            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    // Define SQL for reading polynomial segments
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"SELECT P.ScalingID AS [ScalingID], P.SegmentNo AS [SegmentNo], P.MaxElectricalRange AS [MaxElectricalRange], P.SegmentStartX AS [SegmentStartX], ");
                    commandText.Append(@"PS.Exponent AS [Exponent], PS.Coefficient AS [Coefficient]");
                    // The LEFT JOIN keeps a segment row even when it has no terms. Exponent and
                    // Coefficient then come back NULL, and the mapper adds that segment without
                    // terms.
                    commandText.Append(@"FROM PolynomialScaling P LEFT JOIN PolynomialSegment PS ON ((P.ScalingID = PS.ScalingID) AND (P.SegmentNo = PS.SegmentNo)) ");
                    commandText.Append(@"WHERE P.ScalingID = @SCALINGID ");
                    // This sort keeps all rows of one segment adjacent, orders segments by start X
                    // and orders terms by exponent. The mapper depends on that adjacency when it
                    // detects a new segment by a change of SegmentNo.
                    commandText.Append(@"ORDER BY P.ScalingID, P.SegmentStartX ASC, P.SegmentNo, PS.Exponent ASC");

                    dbCmd.CommandText = commandText.ToString();
                    dbCmd.AddParameter("@SCALINGID", DbType.Int32, scaling.ScalingID);

                    using (DbDataReader dr = dbCmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            bool hasMoreData;
                            scaling = this.MapDbToPolynomialScaling(dr, scaling, out hasMoreData);
                        }
                        dr.Close();
                    }
                }

                return scaling;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading polynomial scaling data for ScalingID {0}", scaling.ScalingID), ex);
            }
        }

        /// <summary>
        /// Loads all polynomial scalings in one pass over a single reader. Each call to
        /// MapDbToPolynomialScaling consumes the rows of one ScalingID and leaves the reader on the
        /// first row of the next ID. The do-while then hands that row to a fresh PolynomialScaling.
        /// An empty table gives an empty dictionary because the first Read returns false.
        /// </summary>
        private Dictionary<int, PolynomialScaling> GetPolynomialScalings(DbConnection conn)
        {
            var polynomialScalings = new Dictionary<int, PolynomialScaling>();

            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    // Define SQL for reading polynomial segments
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"SELECT P.ScalingID AS [ScalingID], P.SegmentNo AS [SegmentNo], P.MaxElectricalRange AS [MaxElectricalRange], P.SegmentStartX AS [SegmentStartX], ");
                    commandText.Append(@"PS.Exponent AS [Exponent], PS.Coefficient AS [Coefficient]");
                    commandText.Append(@"FROM PolynomialScaling P LEFT JOIN PolynomialSegment PS ON ((P.ScalingID = PS.ScalingID) AND (P.SegmentNo = PS.SegmentNo)) ");
                    // The sort matches the single-scaling query, with ScalingID first so that each
                    // scaling's rows are adjacent for the grouping loop below.
                    commandText.Append(@"ORDER BY P.ScalingID, P.SegmentStartX ASC, P.SegmentNo, PS.Exponent ASC");

                    dbCmd.CommandText = commandText.ToString();

                    using (DbDataReader dr = dbCmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            bool hasMoreData;

                            // Example with rows for IDs 5, 5, 7. The first call maps both rows of
                            // 5, reads the row of 7, sees the new ID and returns hasMoreData true.
                            // The second call maps 7, finds no more rows and returns false, which
                            // ends the loop.
                            do
                            {
                                int scalingID = (int)dr["ScalingID"];
                                var polynomialScaling = new PolynomialScaling();

                                polynomialScaling = this.MapDbToPolynomialScaling(dr, polynomialScaling, out hasMoreData);
                                // Each ID reaches Add once because its rows are adjacent. A
                                // repeated ID would make Add throw, and the catch would turn that
                                // into a DataException.
                                polynomialScalings.Add(scalingID, polynomialScaling);
                            } while (hasMoreData);
                        }
                        dr.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading polynomial scaling data for all scalings"), ex);
            }

            return polynomialScalings;
        }

        #endregion Read polynomial scaling data

        #region Read gage factor scaling data

        /// <summary>
        /// Reads the gage and bridge factors of one scaling. Only the first row counts, and with no
        /// row the scaling comes back unchanged.
        /// </summary>
        private Scaling FillGageScalingData(DbConnection conn, GageFactorScaling scaling)
        {
            if (scaling == null)
            {
                throw new ArgumentNullException("scaling");
            }

            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    // Define SQL for reading gage scaling data
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"SELECT KFactor, BridgeFactor ");
                    commandText.Append(@"FROM GageFactorScaling ");
                    commandText.Append(@"WHERE ScalingID = @SCALINGID ");

                    dbCmd.CommandText = commandText.ToString();
                    dbCmd.AddParameter("@SCALINGID", DbType.Int32, scaling.ScalingID);

                    using (DbDataReader dr = dbCmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            scaling = this.MapDbToGageFactorScalingData(dr, scaling);
                        }
                        dr.Close();
                    }
                }

                return scaling;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading gage scaling data for ScalingID {0}", scaling.ScalingID), ex);
            }
        }

        /// <summary>
        /// Loads every GageFactorScaling row into a new GageFactorScaling keyed by ScalingID. These
        /// instances carry only the two factors and serve as the lookup for the bulk fill. A second
        /// row for the same ScalingID makes Add throw.
        /// </summary>
        private Dictionary<int, GageFactorScaling> GetGageFactorScalings(DbConnection conn)
        {
            var gageScalings = new Dictionary<int, GageFactorScaling>();

            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    // Define SQL for reading gage scaling data
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"SELECT ScalingID, KFactor, BridgeFactor ");
                    commandText.Append(@"FROM GageFactorScaling ");
                    commandText.Append(@"ORDER BY ScalingID");

                    dbCmd.CommandText = commandText.ToString();

                    using (DbDataReader dr = dbCmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            int scalingID = (int)dr["ScalingID"];
                            var scaling = new GageFactorScaling();

                            scaling = this.MapDbToGageFactorScalingData(dr, scaling);
                            gageScalings.Add(scalingID, scaling);
                        }
                        dr.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading gage factor scalings for all scalings"), ex);
            }

            return gageScalings;
        }

        #endregion Read gage factor scaling data
        #region Read canbus scaling data

        /// <summary>
        /// Loads every CanBusScaling row into a new CanBusScaling keyed by ScalingID, holding only
        /// Factor and Offset for the bulk fill. A duplicate ScalingID makes Add throw, and the
        /// catch turns that into a DataException.
        /// </summary>
        private Dictionary<int, CanBusScaling> GetCanbusScalings(DbConnection conn)
        {
            var canBusScalings = new Dictionary<int, CanBusScaling>();

            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    var commandText = new StringBuilder();
                    commandText.Append(@"SELECT ScalingID, ScalingFactor, Offset ");
                    commandText.Append(@"FROM CanBusScaling ");
                    commandText.Append(@"ORDER BY ScalingID");

                    dbCmd.CommandText = commandText.ToString();

                    using (DbDataReader dr = dbCmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            int scalingId = (int)dr["ScalingID"];
                            var scaling = new CanBusScaling();

                            scaling = this.MapDbToCanbusScalingData(dr, scaling);
                            canBusScalings.Add(scalingId, scaling);
                        }
                        dr.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading canbus scalings for all scalings"), ex);
            }

            return canBusScalings;
        }

        /// <summary>
        /// Reads the factor and offset of one CanBus scaling. Only the first row counts, and with
        /// no row the scaling comes back unchanged.
        /// </summary>
        private Scaling FillCanbusScalingData(DbConnection conn, CanBusScaling scaling)
        {
            if (scaling == null)
            {
                throw new ArgumentNullException("scaling");
            }

            try
            {
                using (var dbCmd = conn.CreateCommand())
                {
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"SELECT ScalingFactor, Offset ");
                    commandText.Append(@"FROM CanBusScaling ");
                    commandText.Append(@"WHERE ScalingID = @SCALINGID ");

                    dbCmd.CommandText = commandText.ToString();
                    dbCmd.AddParameter("@SCALINGID", DbType.Int32, scaling.ScalingID);

                    using (DbDataReader dr = dbCmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            scaling = this.MapDbToCanbusScalingData(dr, scaling);
                        }
                        dr.Close();
                    }
                }

                return scaling;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading canbus scaling data for ScalingID {0}", scaling.ScalingID), ex);
            }
        }

        #endregion Read canbus scaling data

        /// <summary>
        /// Returns the ScalingID stored for a sensor. The query runs in the given transaction, so
        /// it sees rows written earlier in that transaction. With no Scaling row ExecuteScalar
        /// returns null and the unboxing cast throws; that error ends up inside a DataException.
        /// </summary>
        private int GetScalingID(DbConnection conn, DbTransaction transaction, int sensorID)
        {
            try
            {
                int scalingID;

                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    dbCmd.Transaction = transaction;
                    dbCmd.CommandText = @"SELECT ScalingID FROM Scaling WHERE SensorID = @SENSORID";
                    dbCmd.AddParameter("@SENSORID", DbType.Int32, sensorID);

                    scalingID = (int)dbCmd.ExecuteScalar();
                }

                return scalingID;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error getting ScalingID for sensor id {0}", sensorID), ex);
            }
        }

        /// <summary>
        /// Maps common scaling data from database to sensor
        /// </summary>
        /// <param name="dr">Entry of open DataReader with the rows to read scaling data from</param>
        private Scaling MapDbToCommonScaling(DbDataReader dr)
        {
            // ScalingTypeID selects the concrete subclass. The Fill methods later cast by
            // ScalingType, so the factory's choice and that dispatch must agree.
            var scaling = ScalingFactory.CreateScaling(this.ConvertToEnum<ScalingType>((int)dr["ScalingTypeID"]));
            scaling.ScalingID = (int)dr["ScalingID"];
            scaling.MaxEngineeringRange = (decimal)dr["MaxEngineeringRange"];
            scaling.MinEngineeringRange = (decimal)dr["MinEngineeringRange"];
            scaling.IsEngineeringRangeRms = (bool)dr["IsEngineeringRangeRms"];
            // EngineeringUnit is the only common column read through ToNullIfDBNull, so it is the
            // one that may be NULL in the table. The other columns are cast directly and must hold
            // values.
            scaling.EngineeringUnit = (string)dr["EngineeringUnit"].ToNullIfDBNull();
            return scaling;
        }

        /// <summary>
        /// Maps scaling point data from database to sensor
        /// </summary>
        /// <param name="dr">Entry of open DataReader with the rows to read scaling data from</param>
        private ScalingPoint MapDbToScalingPoint(DbDataReader dr)
        {
            // The direct decimal casts require X and Y to be non-NULL decimal columns. A NULL or a
            // value of another type throws InvalidCastException.
            return new ScalingPoint()
            {
                X = (decimal)dr["X"],
                Y = (decimal)dr["Y"]
            };
        }

        /// <summary>
        /// Maps gage factor scaling data from database to sensor
        /// </summary>
        /// <param name="dr">Entry of open DataReader with the rows to read scaling data from</param>
        private GageFactorScaling MapDbToGageFactorScalingData(DbDataReader dr, GageFactorScaling scaling)
        {
            // The KFactor column feeds the entity's GageFactor property, because the names differ
            // between table and entity.
            decimal kFactor = (decimal)dr["KFactor"];
            decimal bridgeFactor = (decimal)dr["BridgeFactor"];

            scaling = this.MapGageFactorScalingData(scaling, kFactor, bridgeFactor);
            return scaling;
        }

        /// <summary>
        /// Maps canbus scaling data from database to sensor
        /// </summary>
        private CanBusScaling MapDbToCanbusScalingData(DbDataReader dr, CanBusScaling scaling)
        {
            // The ScalingFactor column maps to the entity's Factor property.
            decimal scalingFactor = (decimal)dr["ScalingFactor"];
            decimal offset = (decimal)dr["Offset"];

            scaling = this.MapCanbusScalingData(scaling, scalingFactor, offset);
            return scaling;
        }

        /// <summary>
        /// Maps gage factor scaling data from database to sensor
        /// </summary>
        private GageFactorScaling MapGageFactorScalingData(GageFactorScaling scaling, decimal kFactor, decimal bridgeFactor)
        {
            // Shared by the row mapper and the bulk fill, which copies factors from a preloaded
            // instance through this method.
            scaling.GageFactor = kFactor;
            scaling.BridgeFactor = bridgeFactor;
            return scaling;
        }

        /// <summary>
        /// Maps canbus scaling data from database to sensor
        /// </summary>
        private CanBusScaling MapCanbusScalingData(CanBusScaling scaling, decimal scalingFactor, decimal offset)
        {
            // Shared by the row mapper and the bulk fill, in the same way as the gage variant
            // above.
            scaling.Factor = scalingFactor;
            scaling.Offset = offset;
            return scaling;
        }

        /// <summary>
        /// Maps polynomial scaling data from database to sensor
        /// </summary>
        private PolynomialScaling MapDbToPolynomialScaling(DbDataReader dr, PolynomialScaling polynomialScaling, out bool hasMoreData)
        {
            // Expects the reader on the first row of a scaling. It consumes rows while ScalingID
            // stays the same, building one segment per run of equal SegmentNo and one term per row
            // that has both exponent and coefficient. On return the reader is either past the last
            // row (hasMoreData false) or on the first row of the next ScalingID (hasMoreData
            // true); that row has been read but not mapped.
            hasMoreData = true;
            int currScalingID = (int)dr["ScalingID"];
            // MaxElectricalRange is taken from the first row only. Inserts write the same value on
            // every segment row of a scaling.
            polynomialScaling.MaxElectricalRange = (decimal)dr["MaxElectricalRange"];
            // Starting at -1 makes the first row always open a segment, since SegmentNo values
            // written on insert start at 0.
            int segmentNo = -1;
            int scalingID;
            PolynomialSegment currPolynomialSegment = null;
            bool scalingIDSame;

            do
            {
                scalingID = (int)dr["ScalingID"];
                // When the ID changes, nothing is mapped and the loop ends. hasMoreData is still
                // true from the Read that fetched this row.
                scalingIDSame = (currScalingID == scalingID);

                if (scalingIDSame)
                {
                    var newSegmentNo = (int)dr["SegmentNo"];
                    // Example: rows (seg 0, exponent 0), (seg 0, exponent 1), (seg 1, no term)
                    // give segment 0 with two terms and segment 1 with none.
                    if (newSegmentNo != segmentNo)
                    {
                        // SegmentStartX is read as double, matching the DbType.Double used when it
                        // is inserted.
                        currPolynomialSegment = new PolynomialSegment((double)dr["SegmentStartX"]);
                        polynomialScaling.PolynomialSegments.Add(currPolynomialSegment);
                    }

                    segmentNo = newSegmentNo;

                    var exponent = (int?)dr["Exponent"].ToNullIfDBNull();
                    var coefficient = (decimal?)dr["Coefficient"].ToNullIfDBNull();

                    // The code treats a null in either column as the LEFT JOIN finding no term for
                    // this segment, so nothing is added.
                    if (exponent != null && coefficient != null)
                    {
                        var polynomialTerm = new PolynomialTerm((decimal)coefficient, (int)exponent);
                        // currPolynomialSegment is always set here, because the first row of every
                        // scaling opens a segment.
                        currPolynomialSegment.PolynomialTerms.Add(polynomialTerm);
                    }

                    // The reader advances only for rows that belong to this scaling. That is what
                    // leaves it on the next scaling's first row for the caller.
                    hasMoreData = dr.Read();
                }
            } while (scalingIDSame && hasMoreData);

            return polynomialScaling;
        }

        #region Write access

        /// <summary>
        /// Inserts common scaling data
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="sensorID">ID of sensor</param>
        /// <param name="scaling">Sensors' scaling to serialize</param>
        /// <returns>ScalingID of newly inserted row</returns>
        private int InsertCommonScalingData(DbConnection conn, DbTransaction transaction, int sensorID, Scaling scaling)
        {
            // The INSERT and SELECT @@IDENTITY are sent as one batch on one command, to read back
            // the ScalingID generated for the new row.
            try
            {
                int scalingID;

                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    dbCmd.Transaction = transaction;

                    // Define insert SQL command for common scaling data
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"INSERT INTO Scaling (SensorID, ScalingTypeID, MinEngineeringRange, MaxEngineeringRange, IsEngineeringRangeRms, EngineeringUnit) ");
                    commandText.Append(@"VALUES (@SENSORID, @SCALINGTYPEID, @MINENGINEERINGRANGE, @MAXENGINEERINGRANGE, @ISENGINEERINGRANGERMS, @ENGINEERINGUNIT) ");
                    commandText.Append(@"SELECT @@IDENTITY ");

                    dbCmd.CommandText = commandText.ToString();

                    dbCmd.AddParameter("@SENSORID", DbType.Int32, sensorID);
                    dbCmd.AddParameter("@SCALINGTYPEID", DbType.Int32, (int)scaling.ScalingType);
                    dbCmd.AddParameter("@MINENGINEERINGRANGE", DbType.Decimal, scaling.MinEngineeringRange);
                    dbCmd.AddParameter("@MAXENGINEERINGRANGE", DbType.Decimal, scaling.MaxEngineeringRange);
                    dbCmd.AddParameter("@ISENGINEERINGRANGERMS", DbType.Boolean, scaling.IsEngineeringRangeRms);
                    dbCmd.AddParameter("@ENGINEERINGUNIT", DbType.String, scaling.EngineeringUnit);

                    // @@IDENTITY comes back as a numeric value, not int. That is why
                    // Convert.ToInt32 is used here instead of the direct cast used in
                    // GetScalingID.
                    scalingID = Convert.ToInt32(dbCmd.ExecuteScalar());
                }

                return scalingID;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error inserting common scaling data for sensor id {0}", sensorID), ex);
            }
        }

        /// <summary>
        /// Inserts concrete scaling data
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="scaling">Scaling to serialize</param>
        private void InsertConcreteScalingData(DbConnection conn, DbTransaction transaction, Scaling scaling)
        {
            // Relies on scaling.ScalingID already holding the stored ID, set by InsertScalingData
            // or UpdateScalingData before this call. An unknown type throws
            // NotImplementedException unwrapped, after the common row has already been written in
            // the transaction.
            switch (scaling.ScalingType)
            {
                case ScalingType.TwoPoint:
                case ScalingType.ZeroSpan:
                case ScalingType.Table:
                    this.InsertPointScalingData(conn, transaction, (PointScalingBase)scaling);
                    break;

                case ScalingType.Polynomial:
                    this.InsertPolynomialScalingData(conn, transaction, (PolynomialScaling)scaling);
                    break;

                case ScalingType.Gage:
                    this.InsertGageFactorScalingData(conn, transaction, (GageFactorScaling)scaling);
                    break;

                case ScalingType.CanBus:
                    this.InsertCanBusScalingData(conn, transaction, (CanBusScaling)scaling);
                    break;

                case ScalingType.Internal:
                case ScalingType.Off:
                    // No concrete scaling data required
                    break;

                default:
                    throw new NotImplementedException(string.Format("No implementation for scaling type {0}", scaling.ScalingType));
            }
        }

        /// <summary>
        /// Inserts scaling point data
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="scaling">Scaling to serialize</param>
        private void InsertPointScalingData(DbConnection conn, DbTransaction transaction, PointScalingBase scaling)
        {
            // PositionNo is the list index, starting at 0, which the readers sort by to restore
            // the order. An empty list writes nothing.
            int scalingID = scaling.ScalingID;
            var scalingPoints = scaling.ScalingPoints;

            for (int positionNo = 0; positionNo < scalingPoints.Count; positionNo++)
            {
                // There is one INSERT per point. A failure stops the loop, and points written
                // before it remain in the transaction.
                this.InsertPointScalingPointData(conn, transaction, scalingID, positionNo, scalingPoints[positionNo]);
            }
        }

        /// <summary>
        /// Inserts scaling point data
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="scalingID">ID of Scaling to insert scaling point data for</param>
        /// <param name="positionNo">Current position no</param>
        /// <param name="point">Scaling point to serialize</param>
        private void InsertPointScalingPointData(DbConnection conn, DbTransaction transaction, int scalingID, int positionNo, ScalingPoint point)
        {
            // The ScalingID and position go into the error message, so the failing point can be
            // identified from the exception alone.
            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    dbCmd.Transaction = transaction;
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"INSERT INTO PointScaling (ScalingID, PositionNo, X, Y) ");
                    commandText.Append(@"VALUES (@SCALINGID, @POSITIONNO, @X, @Y) ");

                    dbCmd.CommandText = commandText.ToString();

                    dbCmd.AddParameter("@SCALINGID", DbType.Int32, scalingID);
                    dbCmd.AddParameter("@POSITIONNO", DbType.Int32, positionNo);
                    dbCmd.AddParameter("@X", DbType.Decimal, point.X);
                    dbCmd.AddParameter("@Y", DbType.Decimal, point.Y);

                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error inserting scaling point data for scaling id {0}, position no. {1}. ", scalingID, positionNo), ex);
            }
        }

        /// <summary>
        /// Inserts polynomial scaling data
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="scaling">Scaling to serialize</param>
        private void InsertPolynomialScalingData(DbConnection conn, DbTransaction transaction, PolynomialScaling scaling)
        {
            // SegmentNo is the list index. MaxElectricalRange belongs to the whole scaling but is
            // repeated on each segment row and read back from the first one. With no segments
            // nothing is written, so MaxElectricalRange is not stored at all.
            int scalingId = scaling.ScalingID;
            var polynomialSegments = scaling.PolynomialSegments;

            for (int segmentNo = 0; segmentNo < polynomialSegments.Count; segmentNo++)
            {
                this.InsertPolynomialScalingSegmentData(
                    conn,
                    transaction,
                    scalingId,
                    segmentNo,
                    scaling.MaxElectricalRange,
                    polynomialSegments[segmentNo]);
            }
        }

        /// <summary>
        /// Inserts polynomial scaling segment data
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="polynomialSegment">Polynomial segment to serialize</param>
        private void InsertPolynomialScalingSegmentData(
            DbConnection conn,
            DbTransaction transaction,
            int scalingID,
            int segmentNo,
            decimal maxElectricalRange,
            PolynomialSegment polynomialSegment)
        {
            // The segment row is written before its terms, and both carry (ScalingID, SegmentNo),
            // the pair the readers join on. A term failure is caught here as well, so it arrives
            // wrapped in two DataExceptions.
            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    dbCmd.Transaction = transaction;
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"INSERT INTO PolynomialScaling (ScalingID, SegmentNo, MaxElectricalRange, SegmentStartX) ");
                    commandText.Append(@"VALUES (@SCALINGID, @SEGMENTNO, @MAXELECTRICALRANGE, @SEGMENTSTARTX) ");

                    dbCmd.CommandText = commandText.ToString();

                    dbCmd.AddParameter("@SCALINGID", DbType.Int32, scalingID);
                    dbCmd.AddParameter("@SEGMENTNO", DbType.Int32, segmentNo);
                    dbCmd.AddParameter("@MAXELECTRICALRANGE", DbType.Decimal, maxElectricalRange);
                    dbCmd.AddParameter("@SEGMENTSTARTX", DbType.Double, polynomialSegment.StartX);

                    dbCmd.ExecuteNonQuery();
                }

                // Terms are written in list order. The readers return them sorted by Exponent
                // whatever order they were saved in.
                for (int i = 0; i < polynomialSegment.PolynomialTerms.Count; i++)
                {
                    this.InsertPolynomialScalingTermData(
                        conn,
                        transaction,
                        scalingID,
                        segmentNo,
                        polynomialSegment.PolynomialTerms[i]);
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error inserting polynomial segment data for scaling id {0}, segment no. {1}. ", scalingID, segmentNo), ex);
            }
        }

        /// <summary>
        /// Inserts polynomial scaling data for one polynomial term
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="scalingID">ScalingID to insert this polynomial scaling for</param>
        /// <param name="segmentNo">Current segment no</param>
        /// <param name="polynomialTerm">PolynomialTerm to insert</param>
        private void InsertPolynomialScalingTermData(DbConnection conn, DbTransaction transaction, int scalingID, int segmentNo, PolynomialTerm polynomialTerm)
        {
            // One row per term, keyed by ScalingID and SegmentNo. The exponent goes into the error
            // message to identify the failing term.
            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    dbCmd.Transaction = transaction;
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"INSERT INTO PolynomialSegment (ScalingID, SegmentNo, Exponent, Coefficient) ");
                    commandText.Append(@"VALUES (@SCALINGID, @SEGMENTNO, @EXPONENT, @COEFFICIENT) ");

                    dbCmd.CommandText = commandText.ToString();

                    dbCmd.AddParameter("@SCALINGID", DbType.Int32, scalingID);
                    dbCmd.AddParameter("@SEGMENTNO", DbType.Int32, segmentNo);
                    dbCmd.AddParameter("@EXPONENT", DbType.Int32, polynomialTerm.Exponent);
                    dbCmd.AddParameter("@COEFFICIENT", DbType.Decimal, polynomialTerm.Coefficient);

                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error inserting polynomial term data for scaling id {0}, segment no. {1}, exponent {2}. ", scalingID, segmentNo, polynomialTerm.Exponent), ex);
            }
        }

        /// <summary>
        /// Inserts gage factor scaling data
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="scaling">Scaling to serialize</param>
        private void InsertGageFactorScalingData(DbConnection conn, DbTransaction transaction, GageFactorScaling scaling)
        {
            // The entity's GageFactor goes into the KFactor column, the same column the readers
            // take it from.
            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    dbCmd.Transaction = transaction;
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"INSERT INTO GageFactorScaling (ScalingID, KFactor, BridgeFactor) ");
                    commandText.Append(@"VALUES (@SCALINGID, @KFACTOR, @BRIDGEFACTOR) ");

                    dbCmd.CommandText = commandText.ToString();

                    dbCmd.AddParameter("@SCALINGID", DbType.Int32, scaling.ScalingID);
                    dbCmd.AddParameter("@KFACTOR", DbType.Decimal, scaling.GageFactor);
                    dbCmd.AddParameter("@BRIDGEFACTOR", DbType.Decimal, scaling.BridgeFactor);

                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error inserting gage factor scaling data for scaling id {0}.", scaling.ScalingID), ex);
            }
        }

        /// <summary>
        /// Inserts canbus scaling data
        /// </summary>
        private void InsertCanBusScalingData(DbConnection conn, DbTransaction transaction, CanBusScaling scaling)
        {
            // The entity's Factor goes into the ScalingFactor column, the same column the readers
            // take it from.
            try
            {
                using (var dbCmd = conn.CreateCommand())
                {
                    dbCmd.Transaction = transaction;
                    var commandText = new StringBuilder();
                    commandText.Append(@"INSERT INTO CanBusScaling (ScalingID, ScalingFactor, Offset) ");
                    commandText.Append(@"VALUES (@SCALINGID, @SCALINGFACTOR, @OFFSET) ");

                    dbCmd.CommandText = commandText.ToString();

                    dbCmd.AddParameter("@SCALINGID", DbType.Int32, scaling.ScalingID);
                    dbCmd.AddParameter("@SCALINGFACTOR", DbType.Decimal, scaling.Factor);
                    dbCmd.AddParameter("@OFFSET", DbType.Decimal, scaling.Offset);

                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error inserting gage factor scaling data for scaling id {0}.", scaling.ScalingID), ex);
            }
        }

        /// <summary>
        /// Updates common scaling data in DB
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="sensorID">ID of sensor to update</param>
        /// <param name="scaling">Sensors' scaling to serialize</param>
        private void UpdateCommonScalingData(DbConnection conn, DbTransaction transaction, int sensorID, Scaling scaling)
        {
            // Matches the row by SensorID, not by ScalingID. ScalingTypeID may change here, and
            // UpdateScalingData then replaces the detail rows to fit the new type. If the sensor
            // has no row, nothing is updated and no error is raised by this method.
            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    dbCmd.Transaction = transaction;

                    // Define update SQL command for common scaling data
                    StringBuilder commandText = new StringBuilder();
                    commandText.Append(@"UPDATE Scaling ");
                    commandText.Append(@"SET ScalingTypeID = @SCALINGTYPEID, MinEngineeringRange = @MINENGINEERINGRANGE, MaxEngineeringRange = @MAXENGINEERINGRANGE, ");
                    commandText.Append(@"    IsEngineeringRangeRms = @ISENGINEERINGRANGERMS, EngineeringUnit = @ENGINEERINGUNIT ");
                    commandText.Append(@"WHERE SensorID = @SENSORID");

                    dbCmd.CommandText = commandText.ToString();

                    dbCmd.AddParameter("@SCALINGTYPEID", DbType.Int32, (int)scaling.ScalingType);
                    dbCmd.AddParameter("@MINENGINEERINGRANGE", DbType.Decimal, scaling.MinEngineeringRange);
                    dbCmd.AddParameter("@MAXENGINEERINGRANGE", DbType.Decimal, scaling.MaxEngineeringRange);
                    dbCmd.AddParameter("@ISENGINEERINGRANGERMS", DbType.Boolean, scaling.IsEngineeringRangeRms);
                    dbCmd.AddParameter("@ENGINEERINGUNIT", DbType.String, scaling.EngineeringUnit);
                    dbCmd.AddParameter("@SENSORID", DbType.Int32, sensorID);

                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error updating common scaling data for sensor id {0}", sensorID), ex);
            }
        }

        /// <summary>
        /// Delete all possibly existing concrete scaling data for the ScalingID as 
        /// ScalingType could have changed and also the number of scaling points or 
        /// polynomial segments
        /// </summary>
        /// <param name="conn">Database connection</param>
        /// <param name="sensorID">ID of sensor to delete scaling data for</param>
        internal void DeleteSensorDataFromAllConcreteScalingTables(DbConnection conn, DbTransaction transaction, int sensorID)
        {
            // Sends four DELETE statements in one batch that share the single @SENSORID parameter.
            // Each statement finds detail rows through the sensor's Scaling row, which itself
            // stays. PointScaling, GageFactorScaling, PolynomialScaling and CanBusScaling are
            // cleared whatever the current type is, so a type change leaves no rows of the old
            // type in those tables. A sensor without detail rows simply deletes nothing.
            try
            {
                using (DbCommand dbCmd = conn.CreateCommand())
                {
                    dbCmd.Transaction = transaction;

                    // Define delete SQL commands for concrete scaling data
                    StringBuilder commandText = new StringBuilder();

                    commandText.Append(@"DELETE PTS FROM ");
                    commandText.Append(@"PointScaling AS PTS ");
                    commandText.Append(@"INNER JOIN Scaling AS S ON PTS.ScalingID = S.ScalingID  ");
                    commandText.Append(@"WHERE S.SensorID = @SENSORID ");

                    commandText.Append(@"DELETE GFS FROM ");
                    commandText.Append(@"GageFactorScaling AS GFS ");
                    commandText.Append(@"INNER JOIN Scaling AS S ON GFS.ScalingID = S.ScalingID  ");
                    commandText.Append(@"WHERE S.SensorID = @SENSORID ");

                    commandText.Append(@"DELETE PS FROM ");
                    commandText.Append(@"PolynomialScaling AS PS ");
                    commandText.Append(@"INNER JOIN Scaling AS S ON PS.ScalingID = S.ScalingID  ");
                    commandText.Append(@"WHERE S.SensorID = @SENSORID ");

                    commandText.Append(@"DELETE PS FROM ");
                    commandText.Append(@"CanBusScaling AS PS ");
                    commandText.Append(@"INNER JOIN Scaling AS S ON PS.ScalingID = S.ScalingID  ");
                    commandText.Append(@"WHERE S.SensorID = @SENSORID ");

                    dbCmd.CommandText = commandText.ToString();
                    dbCmd.AddParameter("@SENSORID", DbType.Int32, sensorID);

                    dbCmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error deleting concrete scaling data for sensor id {0}", sensorID), ex);
            }
        }

        #endregion Write access

        #endregion Private Methods
    }
}
