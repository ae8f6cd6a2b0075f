/*
 * Reads, inserts, updates and deletes rows of the Category table together with their Translation
 * rows, using ADO.NET commands whose SQL is written in T-SQL. Most operations come in pairs: a
 * method that creates and opens its own connection, closes and disposes it in finally, and wraps
 * failures in a DataException, and an overload that takes an already opened connection, and
 * sometimes a transaction, so callers can chain steps. Writes that touch both tables run in one
 * transaction, with TranslationDataManager handed the same connection and transaction. Inserts and
 * updates end with a pass that pushes later siblings under the same parent up, so their PositionNo
 * values rise strictly from the changed category onward. Descriptions are read in the language
 * given by TwoLetterISOLanguageName.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Seldavik.Api.SensorDB.Dal.Utils;
using Seldavik.Api.SensorDB.Entities;

#endregion

namespace Seldavik.Api.SensorDB.Dal
{
    /// <summary>
    /// Builds on DataManagerBase, which supplies CreateDbConnection and TwoLetterISOLanguageName.
    /// Its only field is the translation helper, so every public call that opens a connection works
    /// on its own connection.
    /// </summary>
    internal class CategoryDataManager : DataManagerBase
    {
        /// <summary>
        /// Helper for the Translation rows that a category points to through TranslationID. Every
        /// call to it in this class passes this class's connection and transaction, so both tables
        /// change inside one unit.
        /// </summary>
        private readonly TranslationDataManager _translationDataManager;

        #region Constructor

        internal CategoryDataManager(ConnectionInfo connectionInfo, string logDbBaseCategory)
            : base(connectionInfo, logDbBaseCategory)
        {
            // The helper gets the same connection info and log category, so it reaches the same
            // database.
            _translationDataManager = new TranslationDataManager(connectionInfo, logDbBaseCategory);
        }

        #endregion

        #region Public methods

        /// <summary>
        ///   Gets weather category exist or not
        /// </summary>
        /// <param name="categoryId"> The category ID. </param>
        /// <returns> weather category exist or not </returns>
        internal bool CategoryExist(int categoryId)
        {
            // conn starts as null so that finally can tell whether CreateDbConnection got far
            // enough to need closing.
            DbConnection conn = null;
            const string message = "Error checking if category exist for category id {0}.";

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                // The connection is opened here and closed in finally, and any failure is wrapped
                // in a DataException with the id.
                return CategoryExist(conn, categoryId);
            }
            catch (Exception ex)
            {
                // A failure inside the overload is already a DataException, so here it is wrapped
                // a second time, giving two nested messages that carry the same id.
                throw new DataException(string.Format(message, categoryId), ex);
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
        /// Expects conn to be open already. No transaction is assigned to its command.
        /// </summary>
        internal bool CategoryExist(DbConnection conn, int categoryId)
        {
            const string message = "Error checking if category with id {0} exist.";

            try
            {
                var result = false;
                using (var cmd = conn.CreateCommand())
                {
                    var strBuilder = new StringBuilder();
                    strBuilder.Append("SELECT 'category exist' ");
                    strBuilder.Append("FROM Category ");
                    strBuilder.Append("WHERE CategoryID = @CATEGORYID;");
                    cmd.CommandText = strBuilder.ToString();
                    cmd.AddParameter("@CATEGORYID", DbType.Int32, categoryId);
                    using (var reader = cmd.ExecuteReader())
                    {
                        // Only the presence of a row matters, and the selected literal is never
                        // read.
                        if (reader.HasRows)
                        {
                            result = true;
                        }
                        reader.Close();
                    }
                }
                // Returns false when no row matches. Duplicate CategoryID rows still give true,
                // because only the presence of rows is tested.
                return result;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format(message, categoryId), ex);
            }
        }

        /// <summary>
        /// Looks up a category by CategoryID on a new connection. When no row matches, the result
        /// is null and no exception is thrown.
        /// </summary>
        internal Category GetCategory(int categoryID)
        {
            DbConnection conn = null;
            const string message = "Error reading category data for category id {0}";

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                // The flag true selects the CategoryID filter in the private GetCategory, and
                // false selects the InternalID filter.
                return GetCategory(conn, categoryID, true);
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format(message, categoryID), ex);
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
        /// For callers that already hold an open connection. The query runs without a transaction,
        /// and error wrapping comes only from the private method.
        /// </summary>
        internal Category GetCategory(DbConnection conn, int categoryID)
        {
            return GetCategory(conn, categoryID, true);
        }

        /// <summary>
        /// The same lookup keyed on InternalID. The query has no ORDER BY, so when several rows
        /// share the value, the database decides which one TOP 1 returns.
        /// </summary>
        internal Category GetCategoryByInternalID(int internalID)
        {
            DbConnection conn = null;
            const string message = "Error reading category data for internal id {0}";

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                return GetCategory(conn, internalID, false);
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format(message, internalID), ex);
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
        /// Returns every category under all parents, ordered by PositionNo, so siblings of
        /// different parents are interleaved. An empty table gives an empty list, not null.
        /// </summary>
        internal List<Category> GetCategories()
        {
            DbConnection conn = null;
            const string message = "Error reading all category data.";

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                return GetCategories(conn);
            }
            catch (Exception ex)
            {
                throw new DataException(message, ex);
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

        internal List<Category> GetCategories(DbConnection conn)
        {
            // A null transaction leaves the command unenlisted, which suits a connection with no
            // open transaction.
            return GetCategories(conn, null);
        }

        /// <summary>
        /// The renumbering pass uses this overload so that it can read inside its own transaction
        /// and see uncommitted rows.
        /// </summary>
        private List<Category> GetCategories(DbConnection conn, DbTransaction transaction)
        {
            var categoryList = new List<Category>();
            const string message = "Error reading all category data.";
            try
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    var strBuilder = new StringBuilder();
                    // C.* brings back all Category columns. T.Description is aliased so that
                    // MapDbToCategory can read it by the name Description.
                    strBuilder.Append("SELECT C.*, T.Description AS Description ");
                    strBuilder.Append("FROM Category C ");
                    // The LEFT JOIN keeps categories that have no translation in the current
                    // language. Their description comes back null and is replaced during mapping.
                    strBuilder.Append("LEFT OUTER JOIN Translation T ON ((C.TranslationID = T.TranslationID) AND (T.IsoCode = @ISOCODE)) ");
                    // The renumbering pass relies on this ascending order when it scans for the
                    // first sibling at or above the changed position. Filtering with Where keeps
                    // the order.
                    strBuilder.Append("ORDER BY C.PositionNo ASC ");

                    cmd.CommandText = strBuilder.ToString();
                    // The ISO code decides which translation row joins. A language with no
                    // Translation rows gives every category the placeholder description.
                    cmd.AddParameter("@ISOCODE", DbType.String, TwoLetterISOLanguageName);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var category = MapDbToCategory(reader);
                            categoryList.Add(category);
                        }
                        reader.Close();
                    }
                }
                return categoryList;
            }
            catch (Exception exc)
            {
                throw new DataException(message, exc);
            }
        }
        #endregion

        #region Non public methods

        /// <summary>
        /// Opens its own connection and returns the category's TranslationID. UpdateCategory uses
        /// it to address the translation it rewrites.
        /// </summary>
        internal int GetTranslationID(int categoryID)
        {
            DbConnection conn = null;
            const string message = "Error reading translation id for category id {0}.";
            try
            {
                conn = CreateDbConnection();
                conn.Open();

                int result;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT TranslationID FROM Category WHERE CategoryID = @CATEGORYID";
                    cmd.AddParameter("@CATEGORYID", DbType.String, categoryID);
                    // ExecuteScalar returns null when no category matches, and Convert.ToInt32
                    // turns that into 0.
                    result = Convert.ToInt32(cmd.ExecuteScalar());
                }
                return result;
            }
            catch (Exception exc)
            {
                throw new DataException(string.Format(message, categoryID), exc);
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
        /// The null check sits before the try, so the ArgumentNullException reaches the caller as
        /// it is and is not wrapped in a DataException.
        /// </summary>
        internal void InsertCategory(Category category)
        {
            if (category == null)
            {
                throw new ArgumentNullException("category");
            }

            DbConnection conn = null;
            DbTransaction trans = null;
            const string message = "Error inserting category with description {0}";

            try
            {
                conn = CreateDbConnection();
                conn.Open();
                // The translations, the category row and any sibling position changes are
                // committed together or rolled back together.
                trans = conn.BeginTransaction();

                // InsertTranslations returns the id that the new Category row stores in
                // TranslationID. It has to run first because the category insert needs that id.
                var translationID =
                    _translationDataManager.InsertTranslations(conn, trans, category.Description);

                // The generated id is written back to the caller's object before the sibling
                // renumbering, which uses it to exclude this row.
                category.CategoryID = InsertCategoryData(conn, trans, category, translationID);
                // Passing null as the before-state forces the sibling pass. The category object
                // itself supplies the new parent and position.
                UpdatePositionNumberOfSiblingsOnDemand(conn, trans, null, category);

                // Any exception above skips Commit and goes to Rollback in the catch.
                trans.Commit();
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    trans.Rollback();
                }

                // category cannot be null here, because the null check ran before the try.
                throw new DataException(string.Format(message, category.Description), ex);
            }
            finally
            {
                if (trans != null)
                {
                    trans.Dispose();
                }

                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Overwrites parent, position, flags, InternalID and the current-language description of
        /// an existing category. It then renumbers siblings under the category's current parent
        /// when the parent or position changed.
        /// </summary>
        internal void UpdateCategory(Category category)
        {
            if (category == null)
            {
                throw new ArgumentNullException("category");
            }

            // The before-state and translation id are read on separate connections outside the
            // transaction. They are used to decide whether sibling positions must be renumbered.
            var beforeCategory = GetCategory(category.CategoryID);
            var translationID = GetTranslationID(category.CategoryID);

            DbConnection conn = null;
            DbTransaction trans = null;
            const string message = "Error updating category id {0}";

            try
            {
                conn = CreateDbConnection();
                conn.Open();
                trans = conn.BeginTransaction();

                // Only the description in the current language is updated, and the other
                // languages' translations keep their text.
                var translation = new Translation(translationID, TwoLetterISOLanguageName, category.Description);
                // Runs in the same transaction as the Category UPDATE below, so a failure there
                // also undoes the new description.
                _translationDataManager.UpdateTranslation(conn, trans, translation);

                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = trans;
                    var builder = new StringBuilder();
                    builder.Append("UPDATE Category ");
                    // TranslationID is not in the SET list, so the category keeps its link to the
                    // translation updated above.
                    builder.Append("SET ParentID = @PARENTID, PositionNo = @POSITIONNO, IsLocked =  @ISLOCKED, ");
                    builder.Append("    IsDeletable = @ISDELETABLE, InternalID = @INTERNALID ");
                    builder.Append("WHERE CategoryID = @CATEGORYID ");
                    cmd.CommandText = builder.ToString();

                    cmd.AddParameter("@PARENTID", DbType.Int32, category.ParentCategoryID);
                    cmd.AddParameter("@POSITIONNO", DbType.Int32, category.PositionNo);
                    cmd.AddParameter("@ISLOCKED", DbType.Boolean, category.IsLocked);
                    cmd.AddParameter("@ISDELETABLE", DbType.Boolean, category.IsDeletable);
                    cmd.AddParameter("@INTERNALID", DbType.Int32, category.InternalID);
                    cmd.AddParameter("@CATEGORYID", DbType.Int32, category.CategoryID);
                    cmd.ExecuteNonQuery();
                }

                UpdatePositionNumberOfSiblingsOnDemand(conn, trans, beforeCategory, category);
  
                trans.Commit();
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    trans.Rollback();
                }

                // The message names the category by CategoryID, not by Description.
                throw new DataException(string.Format(message, category.CategoryID), ex);
            }
            finally
            {
                if (trans != null)
                {
                    trans.Dispose();
                }
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Restores ascending PositionNo among the siblings under the current parent, starting from
        /// the changed category, by pushing later siblings up. All reads and writes go through the
        /// given connection and transaction.
        /// </summary>
        private void UpdatePositionNumberOfSiblingsOnDemand( DbConnection conn, 
                                                             DbTransaction transaction, 
                                                             Category beforeCategory,  
                                                             Category currentCategoryInDb)
        {
            // gibt es vorher bereits siblings mit gleichem Parent

            // fall keine category

            var updateOperationNecessary = false;
            // A null before-state means an insert, which always needs a sibling check. An update
            // needs one only when the parent or the position changed.
            if (beforeCategory == null)
            {
                updateOperationNecessary = true;
            }
            else
            {
                // ParentCategoryID is int?, so a move to or from the top level (null) counts as a
                // change. Two nulls compare equal.
                if ((currentCategoryInDb.ParentCategoryID != beforeCategory.ParentCategoryID))
                {
                    updateOperationNecessary = true;
                }
                else
                {
                    // Only checked when the parent is unchanged. A move to another parent triggers
                    // the pass whatever the position.
                    if (currentCategoryInDb.PositionNo != beforeCategory.PositionNo)
                    {
                        updateOperationNecessary = true;
                    }
                }
            }


            // When neither the parent nor the position changed, nothing is read or written. An
            // update that only edits the description or the flags is an example.
            if (updateOperationNecessary)
            {
                
                // 1. siblings ermitteln
                var allCategories = GetCategories(conn, transaction);
                // Siblings are read inside the same transaction, so the row just inserted or
                // updated is seen with its new ParentID and PositionNo; it is filtered out here so
                // it can be put back at its intended place.
                var siblingsAfterUpdate = (allCategories.Where(
                    c => c.ParentCategoryID == currentCategoryInDb.ParentCategoryID &&
                         c.CategoryID != currentCategoryInDb.CategoryID)).ToList();

                // 2. current category wieder rein einfügen
                var indexOfInsertedSibling = 0;
                // The current category goes before the first sibling whose PositionNo is equal or
                // higher. Example: siblings 1, 2, 3 and current 2 give 1, [2], 2, 3. If no sibling
                // is equal or higher, it is not added and the index stays 0.
                for (var i = 0; i < siblingsAfterUpdate.Count; i++)
                {
                    // Because of <=, a tie puts the current category ahead of the existing
                    // sibling, which is then pushed up. Example: siblings 1, 3, 5 and current 3
                    // give 1, [3], 3, 5 at index 1. Current 0 gives [0], 1, 3, 5 at index 0.
                    if (currentCategoryInDb.PositionNo <= siblingsAfterUpdate[i].PositionNo)
                    {
                        siblingsAfterUpdate.Insert(i, currentCategoryInDb);
                        indexOfInsertedSibling = i;
                        break;
                    }
                }

                // 3. positon number prüfen

                for (var i=indexOfInsertedSibling; i < siblingsAfterUpdate.Count; i++)
                {
                    // Skips the last element, which has no successor to compare with.
                    if (i+1 < siblingsAfterUpdate.Count)
                    {
                        // Each later sibling is raised until it is above its predecessor, and only
                        // changed rows are written. Example: 1, [2], 2, 3 becomes 1, 2, 3, 4, with
                        // two updates. A gap such as 2 followed by 5 stops the shifting there.
                        if (siblingsAfterUpdate[i].PositionNo >= siblingsAfterUpdate[i + 1].PositionNo)
                        {
                            do
                            {
                                // The increment is made on the in-memory object, so the raised
                                // value is what the next iteration compares against, and a push
                                // cascades down the list. Example: [4], 4, 4. At i=0 the second
                                // becomes 5. At i=1 the third is raised to 5 and then 6, giving 4,
                                // 5, 6.
                                siblingsAfterUpdate[i + 1].PositionNo++;
                            } while (siblingsAfterUpdate[i].PositionNo >= siblingsAfterUpdate[i + 1].PositionNo);
                            
                            // Only the successor is written. The current category is always at or
                            // before index i, so this pass never rewrites its row, which already
                            // holds its value.
                            UpdatePositionNumber(conn, transaction, siblingsAfterUpdate[i + 1]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Writes only PositionNo for one row, inside the caller's transaction. The value comes
        /// from the in-memory Category that the renumbering pass already raised.
        /// </summary>
        private void UpdatePositionNumber(DbConnection conn, DbTransaction transaction, Category category)
        {
            const string message = "Error updating position number for category with id {0}";
            try
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    var builder = new StringBuilder();
                    builder.Append("UPDATE Category ");
                    builder.Append("SET PositionNo = @POSITIONNO ");
                    builder.Append("WHERE CategoryID = @C ");
                    cmd.CommandText = builder.ToString();

                    cmd.AddParameter("@POSITIONNO", DbType.Int32, category.PositionNo);
                    cmd.AddParameter("@C", DbType.Int32, category.CategoryID);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format(message, category.CategoryID), ex);
            }
        }

        /// <summary>
        /// For callers that insert several categories under one transaction of their own.
        /// Translations are created with the given translationID and languages, and
        /// category.CategoryID is set from the new row. The null check runs before the try, so
        /// ArgumentNullException is not wrapped.
        /// </summary>
        internal void BulkInsertCategory( DbConnection conn,
                                          DbTransaction transaction,
                                          int translationID,
                                          List<Language> languages,
                                          Category category)
        {
            const string message = "Error bulk inserting category with description {0} ";

            if (category == null)
            {
                throw new ArgumentNullException("category");
            }

            try
            {
                // The caller supplies the translation id, languages, connection and transaction.
                // There is no commit and no sibling renumbering here.
                _translationDataManager.InsertTranslations(conn, transaction, translationID, languages, category.Description);
                category.CategoryID = InsertCategoryData(conn, transaction, category, translationID);
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format(message, category.Description), ex);
            }
        }

        /// <summary>
        /// Wraps the private delete in its own connection and transaction, so the translation and
        /// category removals commit together. An id with no row removes nothing and still commits.
        /// </summary>
        internal void DeleteCategory(int categoryID)
        {
            DbConnection conn = null;
            DbTransaction trans = null;
            const string message = "Error deleting category with category id {0}";

            try
            {
                conn = CreateDbConnection();
                conn.Open();
                trans = conn.BeginTransaction();

                DeleteCategory(conn, trans, categoryID);

                trans.Commit();
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    trans.Rollback();
                }

                throw new DataException(string.Format(message, categoryID), ex);
            }
            finally
            {
                if (trans != null)
                {
                    trans.Dispose();
                }

                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes the groups of category ids held in the dictionary's values and returns the
        /// number of Category rows removed across all groups.
        /// </summary>
        internal int DeleteCategories(SortedDictionary<int, List<int>> orderedListOfDeleteCategories)
        {
            DbConnection conn = null;
            DbTransaction trans = null;

            try
            {
                var numberOfDeletedCategories = 0;

                // An empty dictionary returns 0 without opening a connection.
                if (orderedListOfDeleteCategories.Count > 0)
                {
                    conn = CreateDbConnection();
                    conn.Open();
                    trans = conn.BeginTransaction();

                    // SortedDictionary yields keys in ascending order, so Reverse processes the
                    // highest key first. Every group is deleted inside one transaction, so one
                    // failure rolls back all groups.
                    foreach (var pair in orderedListOfDeleteCategories.Reverse())
                    {
                        // Only the Category row counts from each group are added, so ids that no
                        // longer exist add nothing.
                        numberOfDeletedCategories += DeleteCategories(conn, trans, pair.Value);
                    }

                    trans.Commit();
                }
                return numberOfDeletedCategories;
            }
            catch (Exception ex)
            {
                if (trans != null)
                {
                    trans.Rollback();
                }

                // This message carries no ids. The inner DataException names the ids of the group
                // that failed.
                throw new DataException("Error deleting categories", ex);
            }
            finally
            {
                if (trans != null)
                {
                    trans.Dispose();
                }

                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        #endregion

        #region Non public methods

        /// <summary>
        /// Serves both lookups. isCategoryID picks the WHERE column and also the parameter name, so
        /// the two branches must stay in step.
        /// </summary>
        private Category GetCategory(DbConnection conn, int id, bool isCategoryID)
        {
            Category category = null;
            try
            {
                using (var cmd = conn.CreateCommand())
                {
                    var strBuilder = new StringBuilder();
                    // TOP 1 returns a single row even when InternalID is not unique. No match
                    // returns null.
                    strBuilder.Append("SELECT TOP 1 C.*, T.Description AS Description ");
                    strBuilder.Append("FROM Category C ");
                    strBuilder.Append("LEFT OUTER JOIN Translation T ON ((C.TranslationID = T.TranslationID) AND (T.IsoCode = @ISOCODE)) ");
                    if (isCategoryID)
                    {
                        strBuilder.Append("WHERE CategoryID = @CATEGORYID ");
                    }
                    else
                    {
                        strBuilder.Append("WHERE InternalID = @INTERNALID ");
                    }

                    cmd.CommandText = strBuilder.ToString();
                    cmd.AddParameter("@ISOCODE", DbType.String, TwoLetterISOLanguageName);
                    if (isCategoryID)
                    {
                        cmd.AddParameter("@CATEGORYID", DbType.Int32, id);
                    }
                    else
                    {
                        cmd.AddParameter("@INTERNALID", DbType.Int32, id);
                    }

                    using (var reader = cmd.ExecuteReader())
                    {
                        // Reads at most one row. If the reader is empty, category stays null and
                        // null is returned.
                        if (reader.Read())
                        {
                            category = MapDbToCategory(reader);
                        }
                        reader.Close();
                    }
                }
                return category;
            }
            catch (Exception exc)
            {
                // The message is chosen by the same flag, so it names the key that was searched.
                string message;
                if (isCategoryID)
                {
                    message = string.Format("Error reading category data for category id {0}", id);
                }
                else
                {
                    message = string.Format("Error reading category data for internal id {0}", id);
                }
                throw new DataException(message, exc);
            }
        }

        /// <summary>
        /// Unboxing casts do not convert, so CategoryID and PositionNo must come back as boxed
        /// Int32 values and the flags as Boolean. Any other type throws InvalidCastException, which
        /// is rethrown as DataException.
        /// </summary>
        private Category MapDbToCategory(DbDataReader dr)
        {
            var category = new Category();
            try
            {
                // If this first cast fails, the DataException message shows the new object's
                // initial CategoryID, not the row's.
                category.CategoryID = (int) dr["CategoryID"];
                category.PositionNo = (int) dr["PositionNo"];
                category.IsLocked = (bool) dr["IsLocked"];
                category.IsDeletable = (bool) dr["IsDeletable"];
                category.Description = (string) (dr["Description"].ToNullIfDBNull());
                // A missing or blank translation is shown as a fixed placeholder, never null.
                if (string.IsNullOrWhiteSpace(category.Description))
                {
                    category.Description = "[NOT TRANSLATED]";
                }
                // InternalID and ParentID may be NULL in the database. A null ParentID marks a
                // top-level category.
                category.InternalID = (int?) (dr["InternalID"].ToNullIfDBNull());
                category.ParentCategoryID = (int?) (dr["ParentID"].ToNullIfDBNull());
            }
            catch (Exception exc)
            {
                throw new DataException(
                    string.Format("Error mapping data from repository into category instance for CategoryID {0}",
                                  category.CategoryID), exc);
            }
            return category;
        }

        /// <summary>
        /// Inserts one row and returns its identity as an int. The caller owns the transaction and
        /// commits or rolls it back.
        /// </summary>
        private int InsertCategoryData(DbConnection conn, DbTransaction transaction, Category category, int translationID)
        {
            try
            {
                int result;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    var builder = new StringBuilder();
                    builder.Append("INSERT INTO Category (ParentID, PositionNo, TranslationID, IsLocked, IsDeletable, InternalID) ");
                    builder.Append("VALUES (@PARENTID, @POSITIONNO, @TRANSLATIONID, @ISLOCKED, @ISDELETABLE, @INTERNALID); ");
                    // @@IDENTITY returns the last identity created on this connection, which
                    // becomes the new CategoryID.
                    builder.Append("SELECT @@IDENTITY ");
                    cmd.CommandText = builder.ToString();
                    cmd.AddParameter("@PARENTID", DbType.Int32, category.ParentCategoryID);
                    cmd.AddParameter("@POSITIONNO", DbType.Int32, category.PositionNo);
                    cmd.AddParameter("@TRANSLATIONID", DbType.Int32, translationID);
                    cmd.AddParameter("@ISLOCKED", DbType.Boolean, category.IsLocked);
                    cmd.AddParameter("@ISDELETABLE", DbType.Boolean, category.IsDeletable);
                    cmd.AddParameter("@INTERNALID", DbType.Int32, category.InternalID);
                    // The INSERT and the SELECT run as one batch, so ExecuteScalar returns the
                    // value selected after the insert.
                    result = Convert.ToInt32(cmd.ExecuteScalar());
                }
                return result;
            }
            catch (Exception exc)
            {
                throw new DataException("Error inserting category data in table Category", exc);
            }
        }

        /// <summary>
        /// Removes only this category's row and all Translation rows with its TranslationID. Rows
        /// that refer to it through ParentID are left to the database.
        /// </summary>
        private void DeleteCategory(DbConnection conn, DbTransaction transaction, int categoryID)
        {
            try
            {
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    var builder = new StringBuilder();
                    // Translations go first while the Category row still exists for the join, and
                    // both statements run as one command in the caller's transaction.
                    builder.Append("DELETE T FROM Translation T INNER JOIN Category C ON T.TranslationID = C.TranslationID ");
                    builder.Append(" WHERE C.CategoryID = @CATEGORYID; ");

                    builder.Append("DELETE FROM Category WHERE CategoryID = @CATEGORYID ");
                    cmd.CommandText = builder.ToString();
                    // One parameter serves both statements in the batch.
                    cmd.AddParameter("@CATEGORYID", DbType.Int32, categoryID);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exc)
            {
                throw new DataException(string.Format("Error deleting category with category id {0}", categoryID), exc);
            }
        }

        /// <summary>
        /// Deletes one group of ids with two statements on a single command and returns the
        /// Category delete's row count.
        /// </summary>
        private int DeleteCategories(DbConnection conn, DbTransaction transaction, List<int> categoryIds)
        {
            try
            {
                var numberOfDeletedRows = 0;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.Transaction = transaction;
                    
                    var parameterNameList = new StringBuilder();
                    var count = 0;
                    foreach (var id in categoryIds)
                    {
                        // The pre-increment numbers the parameters from 1. Example: ids 7, 9, 12
                        // give @CATEGORYID_1 to @CATEGORYID_3 and the list "@CATEGORYID_1,
                        // @CATEGORYID_2, @CATEGORYID_3, " before trimming. A duplicate id just
                        // repeats a value in the IN list.
                        var parameterName = string.Format("@CATEGORYID_{0}", ++count);
                        parameterNameList.AppendFormat("{0}, ", parameterName);
                        cmd.AddParameter(parameterName, DbType.Int32, id);
                    }
                    // This strips the trailing ", " from the parameter list. With an empty id list
                    // the length is 0 and Remove throws, which is wrapped as a DataException.
                    parameterNameList.Remove(parameterNameList.Length - 2, 2);

                    var strBuilder = new StringBuilder();
                    
                    // Translations are deleted first, because the join needs the Category rows to
                    // find their TranslationID. Deleting the categories first would leave those
                    // translations behind.
                    strBuilder.Append(@"DELETE T FROM Translation T INNER JOIN Category C ON T.TranslationID = C.TranslationID ");
                    strBuilder.Append(" WHERE C.CategoryID IN ");
                    strBuilder.Append('(').Append(parameterNameList).Append(");");

                    cmd.CommandText = strBuilder.ToString();
                    // The command keeps its parameters, so the second statement reuses them after
                    // CommandText is replaced.
                    cmd.ExecuteNonQuery();

                    strBuilder = new StringBuilder();
                    strBuilder.Append("DELETE FROM Category WHERE CategoryID IN ");
                    strBuilder.Append('(').Append(parameterNameList).Append(");");
                    cmd.CommandText = strBuilder.ToString();
                    // Only the Category delete's row count is returned, so translation rows are
                    // not counted.
                    numberOfDeletedRows = cmd.ExecuteNonQuery();
                }
                return numberOfDeletedRows;
            }
            catch (Exception exc)
            {
                // string.Join lists every id of the group, so the message shows which batch
                // failed.
                throw new DataException(string.Format("Error deleting categories with category ids: {0}", string.Join(", ", categoryIds)), exc);
            }
        }
        #endregion
    }
}
