/*
 * Stores and reads languages and per-language translation texts in the sensor database, using only
 * provider-neutral DbConnection and DbCommand objects. A Language table holds one row per ISO
 * code, and one row is meant to carry the fallback flag. A Translation table groups one
 * description per language under a shared TranslationID, which the Category and Sensor tables
 * refer to. Methods without a connection parameter open their own connection and close it in
 * finally, most of them inside their own transaction. Overloads that take a connection and
 * transaction join the caller's transaction, and failures are rethrown as DataException with the
 * cause kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Seldavik.Api.SensorDB.Dal.Utils;
using Seldavik.Api.SensorDB.Entities;

namespace Seldavik.Api.SensorDB.Dal
{
    /// <summary>
    /// Data access for the Language and Translation tables. Every connection used here comes from
    /// CreateDbConnection of DataManagerBase.
    /// </summary>
    internal class TranslationDataManager : DataManagerBase
    {
        /// <summary>
        /// Passes both arguments on to DataManagerBase; there is no state of its own to set up.
        /// </summary>
        internal TranslationDataManager(ConnectionInfo connectionInfo, string logDbBaseCategory) :
            base(connectionInfo, logDbBaseCategory)
        {            
        }

        #region Public Methods

        /// <summary>
        /// Opens a dedicated connection and reads without a transaction. Only the inner overload
        /// catches and wraps errors, so a failure in CreateDbConnection or Open reaches the caller
        /// unwrapped.
        /// </summary>
        internal List<Language> GetLanguages()
        {
            DbConnection conn = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                return GetLanguages(conn, null);
            }
            finally
            {
                // conn is still null if CreateDbConnection threw, and the guard keeps a
                // NullReferenceException from hiding that original error.
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Reads every language row over the given connection; transaction may be null. A caller's
        /// open transaction must be set on the command, since providers such as SqlClient reject
        /// commands on a connection that has a pending transaction otherwise.
        /// </summary>
        internal List<Language> GetLanguages(DbConnection conn, DbTransaction transaction)
        {
            List<Language> languages = new List<Language>();

            Language language = null;

            try
            {
                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    dbCommand.Transaction = transaction;
                    dbCommand.CommandText =
                        "SELECT IsoCode, Description, IsFallback FROM Language";

                    // Rows are mapped one by one as they are read, so the whole table is loaded
                    // into memory before the list is returned.
                    using (DbDataReader dr = dbCommand.ExecuteReader())
                    {
                        // A table with no rows yields an empty list, not null.
                        while (dr.Read())
                        {
                            // Map database information to object
                            language = MapDbToLanguage(conn, dr);

                            languages.Add(language);
                        }

                        dr.Close();
                    }
                }

                return languages;
            }
            catch (Exception ex)
            {
                // Mapping failures are wrapped too, such as a cast error on an unexpected column
                // type.
                throw new DataException("Error reading all languages", ex);
            }
        }
        
        /// <summary>
        /// Gets the sensor db fallback language
        /// </summary>
        /// <returns>Instance of a language object containing all data</returns>        
        internal Language GetFallbackLanguage()
        {
            // Loads all languages on a fresh connection and takes the first one flagged
            // IsFallback, in reader order. It returns null when no row is flagged, for example
            // after DeleteLanguage removed the fallback language. If several rows are flagged,
            // only the first is returned.
            return GetLanguages().Where<Language>(l => l.IsFallbackLanguage).FirstOrDefault<Language>();
        }

        /// <summary>
        /// Sets the sensor db fallback language
        /// </summary>
        /// <param name="fallbackLanguage">Instance of a language object containing all data</param>
        internal void SetFallbackLanguage(Language fallbackLanguage)
        {
            DbConnection conn = null;
            DbTransaction transaction = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();
                // The transaction makes the clear and the set a single unit, so a failed second
                // statement also undoes the first.
                transaction = conn.BeginTransaction();

                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    dbCommand.Transaction = transaction;

                    StringBuilder sbCommand = new StringBuilder();

                    // Clears the flag on every row first and then sets it on the one matching row.
                    // Both statements go in one semicolon-separated batch, so the provider must
                    // accept command text with several statements.
                    sbCommand.Append("UPDATE Language ");
                    sbCommand.Append("SET IsFallback = @ISFALLBACKFALSE; ");

                    sbCommand.Append("UPDATE Language ");
                    sbCommand.Append("SET IsFallback = @ISFALLBACKTRUE ");
                    // If no row has this ISO code, the first statement still clears every flag,
                    // and the commit leaves the database with no fallback language.
                    sbCommand.Append("WHERE IsoCode = @ISOCODE ");

                    dbCommand.CommandText = sbCommand.ToString();

                    dbCommand.AddParameter("@ISFALLBACKFALSE", DbType.Boolean, false);
                    dbCommand.AddParameter("@ISFALLBACKTRUE", DbType.Boolean, true);
                    // Lowercased to match the codes that InsertLanguage and InsertTranslationData
                    // store.
                    dbCommand.AddParameter("@ISOCODE", DbType.String, fallbackLanguage.TwoLetterISOLanguageName.ToLower());

                    dbCommand.ExecuteNonQuery();
                }

                // The commit is reached only after ExecuteNonQuery has returned; any exception
                // before it goes to the rollback below.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // The transaction is null when the failure happened before BeginTransaction, and
                // then there is nothing to roll back.
                if (transaction != null)
                    transaction.Rollback();

                throw new DataException(
                    string.Format("Error setting language {0} as fallback language.", fallbackLanguage.TwoLetterISOLanguageName), ex);
            }
            finally
            {
                if (transaction != null)
                    transaction.Dispose();

                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Insert the language data into the database
        /// And copies all sensor/category translations from fallback language into the new language
        /// </summary>
        /// <param name="language">language data object</param>
        internal void InsertLanguage(Language language)
        {
            DbConnection conn = null;
            DbTransaction transaction = null;

            try
            {
                // GetFallbackLanguage and GetTranslations each open and close their own
                // connection. The copy source is therefore read before, and outside, the
                // transaction that inserts the new language.
                var fallbackLanguage = GetFallbackLanguage();
                // Without a fallback language there is nothing to copy, so the new language is
                // inserted without translations.
                var fallbackTranslations = fallbackLanguage != null
                    ? GetTranslations(fallbackLanguage)
                    : new List<Translation>();

                conn = CreateDbConnection();
                conn.Open();
                transaction = conn.BeginTransaction();

                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    dbCommand.Transaction = transaction;

                    StringBuilder sbCommand = new StringBuilder();

                    sbCommand.Append("INSERT INTO Language (IsoCode, Description, IsFallback) ");
                    sbCommand.Append("VALUES (@ISOCODE, @DESCRIPTION, @ISFALLBACK) ");

                    dbCommand.CommandText = sbCommand.ToString();

                    dbCommand.AddParameter("@ISOCODE", DbType.String, language.TwoLetterISOLanguageName.ToLower());
                    dbCommand.AddParameter("@DESCRIPTION", DbType.String, language.Description);
                    // The flag is stored as given, and the other languages' IsFallback values are
                    // not changed here; only SetFallbackLanguage clears them.
                    dbCommand.AddParameter("@ISFALLBACK", DbType.Boolean, language.IsFallbackLanguage);

                    dbCommand.ExecuteNonQuery();
                }

                // Runs after the Language insert and inside the same transaction, so a failed copy
                // also rolls back the new language. Example: with fallback en holding
                // TranslationIDs 3 and 7, inserting de adds the rows (3, de) and (7, de), carrying
                // the English descriptions.
                CopyTranslations(conn, transaction, language, fallbackTranslations);

                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                    transaction.Rollback();

                throw new DataException(string.Format("Error inserting language {0}", language.TwoLetterISOLanguageName), ex);
            }
            finally
            {
                if (transaction != null)
                    transaction.Dispose();

                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Changes only the Description of the language with this code; IsFallback and the code
        /// itself stay as they are. A code with no matching row updates nothing and raises no
        /// error.
        /// </summary>
        internal void UpdateLanguage(Language language)
        {
            DbConnection conn = null;
            DbTransaction transaction = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();
                transaction = conn.BeginTransaction();

                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    dbCommand.Transaction = transaction;

                    StringBuilder sbCommand = new StringBuilder();

                    sbCommand.Append("UPDATE Language ");
                    sbCommand.Append("SET Description = @DESCRIPTION ");
                    sbCommand.Append("WHERE IsoCode = @ISOCODE ");

                    dbCommand.CommandText = sbCommand.ToString();

                    dbCommand.AddParameter("@DESCRIPTION", DbType.String, language.Description);                    
                    dbCommand.AddParameter("@ISOCODE", DbType.String, language.TwoLetterISOLanguageName.ToLower());

                    dbCommand.ExecuteNonQuery();
                }

                // Committed on its own connection; nothing else joins this transaction.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                    transaction.Rollback();

                throw new DataException(string.Format("Error updating language {0}", language.TwoLetterISOLanguageName), ex);
            }
            finally
            {
                if (transaction != null)
                    transaction.Dispose();

                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        internal void DeleteLanguage(string twoLetterISOLanguageName)
        {
            DbConnection conn = null;
            DbTransaction transaction = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();
                transaction = conn.BeginTransaction();

                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    dbCommand.Transaction = transaction;

                    StringBuilder sbCommand = new StringBuilder();

                    // The language's Translation rows go first, in the same batch and transaction,
                    // so no translation row is left for a code whose Language row is gone.
                    // Deleting the fallback language leaves none flagged, and GetFallbackLanguage
                    // then returns null.
                    sbCommand.Append("DELETE FROM Translation WHERE IsoCode = @ISOCODE; ");
                    sbCommand.Append("DELETE FROM Language WHERE IsoCode = @ISOCODE ");

                    dbCommand.CommandText = sbCommand.ToString();

                    dbCommand.AddParameter("@ISOCODE", DbType.String, twoLetterISOLanguageName.ToLower());
                    dbCommand.ExecuteNonQuery();
                }

                // Both deletes are committed together; if either fails, the rollback below
                // restores both tables.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                    transaction.Rollback();

                throw new DataException(string.Format("Error deleting all translations for language {0}", twoLetterISOLanguageName), ex);
            }
            finally
            {
                if (transaction != null)
                    transaction.Dispose();

                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Return a list of translations for a desired translationID
        /// </summary>
        /// <param name="translationID"></param>
        /// <returns>List of Translation objects</returns>
        internal List<Translation> GetTranslations(int translationID)
        {
            
            // A TranslationID groups one row per language, so the list holds the same text key in
            // each language that has it. An unknown id yields an empty list. This read uses its
            // own connection and no transaction.
            List<Translation> translations = new List<Translation>();
            Translation translation = null;
            
            DbConnection conn = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    dbCommand.CommandText =
                        "SELECT TranslationID, IsoCode, Description FROM Translation WHERE TranslationID = @TRANSLATIONID";

                    // The id is bound as Int32 to match the TranslationID column that
                    // MapDbToTranslation unboxes to int.
                    dbCommand.AddParameter("@TRANSLATIONID", DbType.Int32, translationID);

                    using (DbDataReader dr = dbCommand.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Map database information to object
                            translation = MapDbToTranslation(conn, dr);
                            
                            translations.Add(translation);
                        }

                        dr.Close();
                    }
                }

                // Return translations data
                return translations;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading translations for translation id {0}", translationID), ex);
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
        /// Return a list of all translations for one languages
        /// </summary>
        /// <param name="language"></param>
        /// <returns>List of Translation objects</returns>
        internal List<Translation> GetTranslations(Language language)
        {
            // Collects every translation row of one language across all TranslationIDs.
            // InsertLanguage uses this on the fallback language as the source for copying.
            List<Translation> translations = new List<Translation>();
            Translation translation = null;

            DbConnection conn = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    dbCommand.CommandText =
                        "SELECT TranslationID, IsoCode, Description FROM Translation WHERE IsoCode = @ISOCODE";

                    // Lowercased because rows are stored with lowercased codes; mixed-case input
                    // still finds them.
                    dbCommand.AddParameter("@ISOCODE", DbType.String, language.TwoLetterISOLanguageName.ToLower());

                    using (DbDataReader dr = dbCommand.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            // Map database information to object
                            translation = MapDbToTranslation(conn, dr);
                            
                            translations.Add(translation);
                        }

                        dr.Close();
                    }
                }

                // Return translations data
                return translations;
            }
            catch (Exception ex)
            {
                throw new DataException(string.Format("Error reading translations for language {0}", language.TwoLetterISOLanguageName), ex);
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
        /// Inserts a new translation for all installed languages
        /// </summary>        
        /// <param name="conn"></param>
        /// <param name="transaction"></param>
        /// <param name="description"></param>
        /// <returns>The new translation id, db wide unique, stored in the category
        /// translation id field</returns>
        internal int InsertTranslations(DbConnection conn, DbTransaction transaction, string description)
        {
            // Both reads use the caller's connection and transaction, so they also see languages
            // and ids the caller has already written in that transaction. Example: a highest
            // TranslationID of 41 with languages en and de gives id 42 and the rows (42, en) and
            // (42, de), both with the same description. With no languages nothing is inserted, but
            // the id is still returned. Committing or rolling back is up to the caller.
            List<Language> languages = GetLanguages(conn, transaction);
            int translationID = FindNewTranslationID(conn, transaction);

            InsertTranslations(conn, transaction, translationID, languages, description);

            return translationID;
        }

        /// <summary>
        /// Inserts a new translation for all installed languages
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="transaction"></param>
        /// <param name="translationID"></param>
        /// <param name="languages"></param>
        /// <param name="description"></param>
        internal void InsertTranslations(DbConnection conn, DbTransaction transaction, int translationID, List<Language> languages, string description)
        {
            // A single Translation object is reused for every language. InsertTranslationData
            // reads its values into parameters on each call, so changing the ISO code between
            // calls is enough. The empty code is overwritten before any insert.
            Translation translation = new Translation();
            translation.TranslationID = translationID;
            translation.Description = description;
            translation.TwoLetterISOLanguageName = "";
            
            foreach (Language language in languages)
            {
                translation.TwoLetterISOLanguageName = language.TwoLetterISOLanguageName;
                InsertTranslationData(conn, transaction, translation);
            }
        }

        /// <summary>
        /// Updates the translation data in the database
        /// </summary>
        /// <param name="translation">translation data object</param>
        internal void UpdateTranslation(Translation translation)
        {
            // Checked before any connection opens, because the catch below reads fields of
            // translation to build its message.
            if (translation == null)
                throw new ArgumentNullException("translation");

            DbConnection conn = null;
            DbTransaction transaction = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();
                transaction = conn.BeginTransaction();

                // The shared overload does the work; this wrapper adds only the connection, the
                // transaction and the commit or rollback.
                UpdateTranslation(conn, transaction, translation);

                // An inner failure arrives here already wrapped in DataException and is wrapped a
                // second time by the catch below.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                    transaction.Rollback();

                throw new DataException(
                    string.Format("Error updating translation for translation id {0} / language {1}", translation.TranslationID, translation.TwoLetterISOLanguageName.ToLower()), ex);
            }
            finally
            {
                if (transaction != null)
                    transaction.Dispose();

                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }            
        }

        /// <summary>
        /// Joins the caller's connection and transaction and neither commits nor closes them.
        /// </summary>
        internal void UpdateTranslation(DbConnection conn, DbTransaction transaction, Translation translation)
        {
            try
            {
                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    dbCommand.Transaction = transaction;

                    StringBuilder sbCommand = new StringBuilder();

                    sbCommand.Append("UPDATE Translation ");
                    sbCommand.Append("SET Description = @DESCRIPTION ");
                    sbCommand.Append("WHERE (TranslationID = @TRANSLATIONID) AND (IsoCode = @ISOCODE) ");

                    dbCommand.CommandText = sbCommand.ToString();

                    dbCommand.AddParameter("@DESCRIPTION", DbType.String, translation.Description);
                    dbCommand.AddParameter("@TRANSLATIONID", DbType.Int32, translation.TranslationID);
                    // The ISO code is passed as given, without ToLower, so the row matches only
                    // when the object carries the stored lowercase code, as objects built by
                    // MapDbToTranslation do. If nothing matches, nothing is updated and no error
                    // is raised.
                    dbCommand.AddParameter("@ISOCODE", DbType.String, translation.TwoLetterISOLanguageName);

                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(
                    string.Format("Error updating translation data for translation id {0} / language {1}", translation.TranslationID, translation.TwoLetterISOLanguageName.ToLower()), ex);
            }
        }
        
        /// <summary>
        /// Deletes all translations (translationID and isoCode) that are not used by any sensor or category 
        /// </summary>
        internal void DeleteOrphanTranslations()
        {
            // A single statement runs on its own connection without an explicit transaction.
            DbConnection conn = null;

            try
            {
                conn = CreateDbConnection();
                conn.Open();

                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    StringBuilder sbSql = new StringBuilder();

                    sbSql.Append("DELETE FROM Translation ");
                    sbSql.Append("WHERE ");
                    // Removes the rows of every language for any TranslationID that neither table
                    // refers to. Under SQL rules, if either subquery returns a NULL TranslationID,
                    // NOT IN is unknown for every row and nothing is deleted.
                    sbSql.Append(" (TranslationID NOT IN (SELECT TranslationID FROM Category)) ");
                    sbSql.Append("AND ");
                    sbSql.Append(" (TranslationID NOT IN (SELECT TranslationID FROM Sensor)) ");

                    dbCommand.CommandText = sbSql.ToString();
                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException("Error deleting orphan translations.", ex);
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
        /// Returns MAX + 1, read within the caller's transaction. On an empty table MAX is NULL, so
        /// the sum is NULL, ExecuteScalar gives DBNull, and the method returns 0. With a highest id
        /// of 41 it returns 42.
        /// </summary>
        internal int FindNewTranslationID(DbConnection conn, DbTransaction transaction)
        {
            int translationId = 0;

            try
            {
                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    dbCommand.Transaction = transaction;
                    dbCommand.CommandText = "SELECT (MAX(TranslationID) + 1) AS NewTranslationID FROM Translation";

                    object o = dbCommand.ExecuteScalar();

                    // Convert.ToInt32 accepts whatever numeric type the provider returns for the
                    // sum, which a direct cast would not.
                    if (o != null && o != DBNull.Value)
                        translationId = Convert.ToInt32(o);
                }
            }
            catch (Exception ex)
            {
                throw new DataException("Error getting new translation id", ex);
            }

            return translationId;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The direct casts require IsoCode and Description to be non-null strings and IsFallback a
        /// boolean column. A NULL or any other type throws InvalidCastException, which GetLanguages
        /// wraps in DataException.
        /// </summary>
        private Language MapDbToLanguage(DbConnection conn, DbDataReader dr)
        {
            return new Language
            {
                TwoLetterISOLanguageName = (String)dr["IsoCode"],
                Description = (String)dr["Description"],
                IsFallbackLanguage = (Boolean)dr["IsFallback"]
            };
        }

        /// <summary>
        /// TranslationID is unboxed straight to int, so the column must come back as a 32-bit
        /// integer; a NULL Description also fails the cast.
        /// </summary>
        private Translation MapDbToTranslation(DbConnection conn, DbDataReader dr)
        {
            return new Translation
            {
                TranslationID = (int)dr["TranslationID"],
                TwoLetterISOLanguageName = (String)dr["IsoCode"],
                Description = (String)dr["Description"],
            };
        }

        /// <summary>
        /// Overwrites the ISO code of each object in the list in place before inserting it, so the
        /// list then holds the target language's code. InsertLanguage passes a list fetched just
        /// for this call.
        /// </summary>
        private void CopyTranslations(DbConnection conn, DbTransaction transaction, Language targetLanguage, List<Translation> translations)
        {
            var isoCode = targetLanguage.TwoLetterISOLanguageName;

            foreach (var translation in translations)
            {
                translation.TwoLetterISOLanguageName = isoCode;
                InsertTranslationData(conn, transaction, translation);
            }
        }

        /// <summary>
        /// Inserts one row under the caller's transaction. The ISO code is lowercased here, so
        /// callers may pass any casing, while the error message shows the code as given.
        /// </summary>
        private void InsertTranslationData(DbConnection conn, DbTransaction transaction, Translation translation)
        {
            try
            {
                using (DbCommand dbCommand = conn.CreateCommand())
                {
                    dbCommand.Transaction = transaction;

                    StringBuilder sbCommand = new StringBuilder();

                    sbCommand.Append("INSERT INTO Translation (TranslationID, IsoCode, Description) ");
                    sbCommand.Append("VALUES (@TRANSLATIONID, @ISOCODE, @DESCRIPTION) ");

                    dbCommand.CommandText = sbCommand.ToString();

                    dbCommand.AddParameter("@TRANSLATIONID", DbType.Int32, translation.TranslationID);
                    dbCommand.AddParameter("@ISOCODE", DbType.String, translation.TwoLetterISOLanguageName.ToLower());
                    dbCommand.AddParameter("@DESCRIPTION", DbType.String, translation.Description);

                    dbCommand.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                throw new DataException(
                    string.Format("Error inserting translation data for translation id {0} / language {1}", translation.TranslationID, translation.TwoLetterISOLanguageName), ex);
            }
        }
        #endregion
    }
}
