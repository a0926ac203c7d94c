/*
 * Keeps a process-wide cache of the languages stored in the database and reads or changes which
 * one the application uses. The static controller wraps a private LanguageCollection that holds
 * each language three times, keyed by ID, name and extension, all filled by LoadLanguageList.
 * Lookups by name or extension, and reading the current language, need that load to have run
 * first; UpdateCurrentLanguageUsingExtention reloads by itself. When no language is stored yet,
 * GetCurrentLanguage picks one from the thread culture and saves it. Database errors reach callers
 * as DataBLException; other exceptions pass through.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Threading;

using DiverOffice.DB;

namespace DiverOffice.BL
{
    /// <summary>
    /// This is a singleton controller for language
    /// </summary>
    public class LanguageController : IDisposable
    {
        #region Local variables

        /// <summary>
        /// The shared instance. Dispose clears it, so the next GetInstance() builds a fresh
        /// controller.
        /// </summary>
        private static LanguageController m_languageController;
        private LanguageCollection m_languageCollection;

        #endregion

        #region Singleton

        /// <summary>
        /// This is the singleton pattern for LanguageController
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            // Does nothing when no instance exists, so it can be called more than once.
            if (m_languageController != null)
            {
                m_languageController.Dispose();
                m_languageController = null;
            }
        }

        public void Dispose()
        {
            if (m_languageCollection != null)
            {
                m_languageCollection.Dispose();
                m_languageCollection = null;
            }
            // Clears the static reference even when called on an instance that is not the shared
            // one.
            m_languageController = null;
        }

        protected LanguageController()
        {
            m_languageCollection = new LanguageCollection();
        }

        protected LanguageController(string connStr)
        {
            m_languageCollection = new LanguageCollection(connStr);
        }

        public static LanguageController GetInstance()
        {
            if (m_languageController == null)
            {
                m_languageController = new LanguageController();
            }
            return m_languageController;
        }

        /// <summary>
        /// Unlike the parameterless overload, this always builds a new controller on the given
        /// connection string and makes it the shared instance, even when one already exists.
        /// </summary>
        public static LanguageController GetInstance(string connstr)
        {
            m_languageController = new LanguageController(connstr);
            return m_languageController;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Load the list of languages
        /// </summary>
        public void LoadLanguageList()
        {
            // Both catch blocks rethrow the caught exception, so callers receive DataBLException
            // from the collection, or any other exception, unchanged in type.
            try
            {
                m_languageCollection.LoadLanguageList();
            }

            catch (DataBLException ex)
            {
                // Rethrow to allow the calling class to handle it.
                throw ex;
            }

            catch (Exception ex1)
            {
                // Rethrow to allow the calling class to handle it.
                throw ex1;
            }
        }

        /// <summary>
        /// The language being used
        /// </summary>
        public Language GetCurrentLanguage()
        {
            try
            {
                return m_languageCollection.GetCurrentLanguage();
            }

            catch (DataBLException ex)
            {
                // Rethrow to allow the calling class to handle it.
                throw ex;
            }

            catch (Exception ex1)
            {
                // Rethrow to allow the calling class to handle it.
                throw ex1;
            }
        }

        /// <summary>
        /// Update the language used by the main application
        /// </summary>
        /// <param name="language_extention">The extension of the language</param>
        /// <returns>True when successful updated.</returns>
        public bool UpdateCurrentLanguageUsingExtention(string language_extention)
        {
            try
            {
                // Reloads first, so an extension added to the database since the last load is
                // found. An unknown extension throws KeyNotFoundException from the dictionary
                // before anything is stored.
                m_languageCollection.LoadLanguageList();
                Language language = GetLanguageByExtension(language_extention);
                return m_languageCollection.UpdateCurrentLanguage(language.Id);
            }

            catch (DataBLException ex)
            {
                // Rethrow to allow the calling class to handle it.
                throw ex;
            }

            catch (Exception ex1)
            {
                // Rethrow to allow the calling class to handle it.
                throw ex1;
            }
        }

        /// <summary>
        /// Update the language used by the main application
        /// </summary>
        /// <param name="languageName">The name of the language</param>
        /// <returns>True when successful updated.</returns>
        public bool UpdateCurrentLanguage(string languageName)
        {
            try
            {
                // Unlike the extension overload, this does not reload, so the name must be in the
                // list from the last LoadLanguageList. An unknown name throws
                // KeyNotFoundException.
                Language language = GetLanguage(languageName);
                return m_languageCollection.UpdateCurrentLanguage(language.Id);
            }

            catch (DataBLException ex)
            {
                // Rethrow to allow the calling class to handle it.
                throw ex;
            }

            catch (Exception ex1)
            {
                // Rethrow to allow the calling class to handle it.
                throw ex1;
            }
        }

        /// <summary>
        /// Update the language used by the main application
        /// </summary>
        /// <param name="language_id">The ID of the language</param>
        /// <returns>True when successful updated.</returns>
        public bool UpdateCurrentLanguage(int language_id)
        {
            try
            {
                // The ID goes straight to the database without being checked against the loaded
                // list.
                return m_languageCollection.UpdateCurrentLanguage(language_id);
            }

            catch (DataBLException ex)
            {
                // Rethrow to allow the calling class to handle it.
                throw ex;
            }

            catch (Exception ex1)
            {
                // Rethrow to allow the calling class to handle it.
                throw ex1;
            }
        }

        /// <summary>
        /// Get the language by name.
        /// </summary>
        /// <param name="name">The name of the language</param>
        /// <returns>The languange requested</returns>
        public Language GetLanguage(string name)
        {
            return m_languageCollection.GetLanguageByName(name);
        }


        /// <summary>
        /// Get the language by extension.
        /// </summary>
        /// <param name="language_extension">The extension of the language</param>
        /// <returns>The languange requested</returns>
        public Language GetLanguageByExtension(string language_extension)
        {
            return m_languageCollection.GetLanguageByExtension(language_extension);
        }

        /// <summary>
        /// Gets all the languages loaded from the database
        /// </summary>
        /// <returns>All languages from the language collection.</returns>
        public Language[] GetAllLanguages
        {

            get
            {
                // Returns new Language objects, so callers can change them without touching the
                // cached ones. The array is sized from Count and filled in the order the ID
                // dictionary enumerates.
                Language[] newLanguages = new Language[m_languageCollection.Count];

                int i = 0;
                foreach (Language language in m_languageCollection)
                {
                    newLanguages[i++] = new Language(language.Id, language.Name, language.Extension);
                }

                return newLanguages;
            }
        }

        #endregion

        #region Supporting Classes

        /// <summary>
        /// Contains a collection of languages
        /// </summary>
        private class LanguageCollection : IDisposable
        {
            #region Local Variables

            /// <summary>
            /// Database access obtained from DataDBController and disposed together with this
            /// collection.
            /// </summary>
            private IDataDB m_db;

            /// <summary>
            /// List of languages
            /// </summary>
            private Dictionary<int, Language> m_languagesByID;
            /// <summary>
            /// Hold the same Language objects as m_languagesByID, indexed by name and by extension.
            /// LoadLanguageList clears and refills all three together.
            /// </summary>
            private Dictionary<string, Language> m_languagesByName;
            private Dictionary<string, Language> m_languagesByExtension;
            #endregion

            #region Public Functions

            public void Dispose()
            {
                m_db.Dispose();
                m_db = null;

                m_languagesByExtension.Clear();
                m_languagesByID.Clear();
                m_languagesByName.Clear();     
            }

            public LanguageCollection(string connstr)
            {
                m_db = DataDBController.GetInstance(connstr).IDataDB;
                
                try
                {
                    m_languagesByID = new Dictionary<int, Language>();
                    m_languagesByName = new Dictionary<string, Language>();
                    m_languagesByExtension = new Dictionary<string, Language>();
                }
                catch (DataDBConnectionException connectionException)
                {
                    throw new DataBLException(AppStrings.appMsgInitialDatabaseError, connectionException);
                }
            }

            /// <summary>
            /// A missing native library is reported as CustomBLException, and a database failure as
            /// DataBLException.
            /// </summary>
            public LanguageCollection()
            {
                try
                {
                    m_db = DataDBController.GetInstance().IDataDB;
                    m_languagesByID = new Dictionary<int, Language>();
                    m_languagesByName = new Dictionary<string, Language>();
                    m_languagesByExtension = new Dictionary<string, Language>();
                }
                catch (DllNotFoundException ex)
                {
                    throw new CustomBLException(AppStrings.AppMsgWithoutSQLCE, ex.Message);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("LanguageCollection.LanguageCollection()", dbEx.Message);
                }
            }

            public void LoadLanguageList()
            {
                try
                {
                    DataTable table = new DataTable();
                    // The table is read before the dictionaries are cleared, so a failed read
                    // leaves the previous list in place.
                    m_db.GetLanguageList(table);

                    m_languagesByID.Clear();
                    m_languagesByName.Clear();
                    m_languagesByExtension.Clear();

                    foreach (DataRow row in table.Rows)
                    {
                        // The casts throw unless language_id, name and extension are present and
                        // non-null. A repeated ID, name or extension makes Add throw
                        // ArgumentException, leaving the dictionaries partly filled.
                        int id = (int)row["language_id"];
                        string name = (string)row["name"];
                        string extension = (string)row["extension"];
                        Language language = new Language(id, name, extension);
                        m_languagesByID.Add(id, language);
                        m_languagesByName.Add(name, language);
                        m_languagesByExtension.Add(extension, language);
                    }
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("LanguageCollection.LoadLanguageList()", dbEx.Message);
                }

                catch (Exception ex)
                {
                    throw ex;
                }
            }

            public bool UpdateCurrentLanguage(int language_id)
            {
                try
                {
                    return m_db.UpdateCurrentLanguage(language_id);
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("LanguageCollection.UpdateCurrentLanguage()", dbEx.Message);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            public Language GetCurrentLanguage()
            {
                try
                {
                    // -1 from the database means no language is stored yet. The culture fallback
                    // then chooses one and saves it, so later calls take the stored path.
                    if (m_db.GetCurrentLanguage() == -1)
                    {
                        //get language from preferences
                        try
                        {
                            string cultureNmae = Thread.CurrentThread.CurrentCulture.Name;
                            string twoLetterISO = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;

                            // Any Chinese culture, such as zh-TW with the two-letter name zh, is
                            // mapped to the zh-CHS extension.
                            if (cultureNmae.ToLower().Equals("zh-cn") || twoLetterISO.ToLower().Equals("zh"))
                            {
                                cultureNmae = "zh-CHS";
                            }

                            // The full culture name is tried first, then the two-letter name:
                            // under de-DE, "de-DE" is tried and, failing that, "de". Both lookups
                            // are case-sensitive on the dictionary keys.
                            if (m_languagesByExtension.ContainsKey(cultureNmae))
                            {
                                Language language = m_languagesByExtension[cultureNmae];
                                m_db.UpdateCurrentLanguage(language.Id);
                                return language;
                            }
                            else
                            {
                                if (m_languagesByExtension.ContainsKey(twoLetterISO))
                                {
                                    Language language = m_languagesByExtension[twoLetterISO];
                                    m_db.UpdateCurrentLanguage(language.Id);
                                    return language;
                                }
                            }
                        }
                        catch { }
                        // Any error in the fallback, including a failed save, is swallowed. With
                        // an error or no matching extension the result is null, so callers must
                        // handle a null language.
                        return null;
                    }
                    // Reads the stored ID a second time and looks it up in the loaded list. An
                    // unloaded list, or an ID with no row, throws KeyNotFoundException.
                    return m_languagesByID[m_db.GetCurrentLanguage()];
                }
                catch (DataDBException dbEx)
                {
                    throw new DataBLException("LanguageCollection.GetCurrentLanguage()", dbEx.Message);
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }

            /// <summary>
            /// Exact, case-sensitive lookup. An unknown key throws KeyNotFoundException rather than
            /// returning null.
            /// </summary>
            public Language GetLanguageByName(string name)
            {
                return m_languagesByName[name];
            }

            public Language GetLanguageByExtension(string extension)
            {
                return m_languagesByExtension[extension];
            }

            /// <summary>
            /// Lets the foreach in GetAllLanguages walk the languages without exposing the
            /// dictionary.
            /// </summary>
            public IEnumerator<Language> GetEnumerator()
            {
                foreach (Language language in m_languagesByID.Values)
                {
                    yield return language;
                }
            }

            public int Count
            {
                get
                {
                    return m_languagesByID.Count;
                }
            }

            #endregion
        }

        #endregion

    }
}
