using System;

namespace DiverOffice.DB
{
    /// <summary>
    /// DataDBController: is the interface that should be used for manipulation 
    /// SQL SERVER CE data base
    ///  Provides a common interface over underlying data providers.
    /// </summary>
    public class DataDBController
    {
        /// <summary>
        /// Process-wide controller. GetInstanceQAQC replaces it, so later GetInstance calls return
        /// the replacement.
        /// </summary>
        private static DataDBController m_dataDBController;
        
        private DataDB m_dataDB;
        private SSCEDataDB m_ssceDataDB;

        /// <summary>
        /// The provider that callers use. It points at either m_dataDB or m_ssceDataDB, depending
        /// on which one the constructor picked.
        /// </summary>
        private IDataDB m_iDataDB;

        /// <summary>
        /// Uses SSCE database as default sso the base assembly
        /// </summary>
        /// <returns></returns>
        public static DataDBController GetInstance()
        {

            if (m_dataDBController == null)
                m_dataDBController = new DataDBController();
            return m_dataDBController;
        }


        /// <summary>
        /// Uses SSCE database as default sso the base assembly
        /// </summary>
        /// <returns></returns>
        public static DataDBController GetInstance(string connString)
        {
            // If a controller already exists, connString is ignored and the existing instance is
            // returned.
            if (m_dataDBController == null)
                m_dataDBController = new DataDBController(connString);
            return m_dataDBController;
        }

        /// <summary>
        /// Creates an instance of object with different connections string
        /// This is useful for example to allow two connections opened at the same time for QAQC stuff
        /// 
        /// For Select operations we use conventional db
        /// For update operations we use express database
        /// </summary>
        public static DataDBController GetInstanceQAQC(string connString)
        {
            m_dataDBController = new DataDBController(connString);
            return m_dataDBController;
        }

        private string m_DHOConnectionString = "";

        /// <summary>
        /// Constructor 
        /// Creates an instance given
        /// </summary>

        protected DataDBController()
        {
            try
            {
                // if the version for this pc is DHO then the sql server connection will be used
                // Added for the version 4.3 DHO it will use the SQLServer express (ExpressDatabase)
                if (ExpressDatabase.GetInstance().DoesDiverOfficeInstanceOk())
                {
                    int existsDOExpressDatabase = ExpressDatabase.GetInstance().ExistsDOExpressDatabase();
                    // Both results lead to the same DataDB. Any other value (for example -1)
                    // leaves m_dataDB null, and the cast below then gives a null interface.
                    if (existsDOExpressDatabase == 1)
                        m_dataDB = DataDB.GetInstance();
                    else if (existsDOExpressDatabase == 0)
                        m_dataDB = DataDB.GetInstance();
                    m_iDataDB = (IDataDB)m_dataDB;
                }
                else  // Else create SQLCE database as interface
                {
                    m_ssceDataDB = SSCEDataDB.GetInstance();
                    m_iDataDB = (IDataDB)m_ssceDataDB;
                }
            }
            catch (DataDBConnectionException ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this point.
                throw ex;
            }
            catch (DataDBAttachException ex)
            {
                throw ex;
            }
            catch (DataCEDBException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// CONSTRUCTOR
        /// </summary>
        /// <param name="connString">Express database connection string</param>
        protected DataDBController(string connString)
        {
            try
            {
                m_dataDB = DataDB.GetInstance(connString);
                m_iDataDB = (IDataDB)m_dataDB;
            }
            catch (DataDBConnectionException ex)
            {
                throw ex;
            }
            catch (DataDBAttachException ex)
            {
                throw ex;
            }
            catch (DataCEDBException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Disposes the shared controller and clears it, so the next GetInstance call reconnects
        /// from scratch.
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            if (m_dataDBController != null)
            {
                m_dataDBController.Dispose();
                m_dataDBController = null;
            }
        }

        public void Dispose()
        {
            if (m_iDataDB != null)
            {
                // m_iDataDB is the same object as one of the two fields below, so that object gets
                // Dispose called on it twice. It is no longer shared once cleared, so it closes.
                IDataDB dataDB = m_iDataDB;
                m_iDataDB = null;
                dataDB.Dispose();
            }
            if (m_dataDB != null)
                m_dataDB.Dispose();
            if (m_ssceDataDB != null)
                m_ssceDataDB.Dispose();

            // Instance Dispose also clears the static field, even when this instance is not the
            // shared one.
            if (m_dataDBController != null)
            {
                m_dataDBController = null;
            }
        }
        /// <summary>
        /// Null after Dispose, and also when the constructor found neither existence result 0 nor
        /// 1.
        /// </summary>
        public IDataDB IDataDB { get { return m_iDataDB; } }

        /// <summary>
        /// True for the provider the shared controller hands out.
        /// </summary>
        internal static bool IsShared(IDataDB dataDB)
        {
            return m_dataDBController != null && ReferenceEquals(m_dataDBController.m_iDataDB, dataDB);
        }

    }
}
