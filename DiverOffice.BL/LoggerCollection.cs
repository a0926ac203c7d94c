/*
 * Gives the business layer its operations on stored logger records. Every call goes to the IDataDB
 * that DataDBController hands out when the object is built. Most methods catch DataDBException and
 * rethrow it as DataBLException, which carries a label naming the method and the original message.
 * The find-or-add methods call DoesLoggerExist and then AddLogger. The string overload first
 * parses the logger's serial information through LoggerUnchangeableInformation. Dispose disposes
 * that database object, so the collection is meant for one unit of work.
 */
using System;
using System.Data;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    public class LoggerCollection : IDisposable
    {
        /// <summary>
        /// Data-layer object taken in the constructor and used by every method until Dispose
        /// releases it.
        /// </summary>
        IDataDB db;

        public LoggerCollection()
        {
            this.db = DataDBController.GetInstance().IDataDB;
        }

        /// <summary>
        /// Disposes the data-layer object this instance got at construction; calling any other
        /// method afterwards uses a disposed object.
        /// </summary>
        public void Dispose()
        {
            this.db.Dispose();
        }

        /// <summary>
        /// Checks by serial number only; nLoggerID is whatever the data layer sets through its out
        /// parameter.
        /// </summary>
        public bool DoesLoggerExist(string strLoggerSerialNo, out int nLoggerID)
        {
            try
            {
                return this.db.DoesLoggerExist(strLoggerSerialNo, out nLoggerID);
            }
            catch (DataDBException ex)
            {
                throw new DataBLException("LoggerCollection.DoesLoggerExist(string strLoggerSerialNo, string strLoggerLocation, int nProjectID, out int nLoggerID)", ex.Message);
            }
        }

        public bool AddLogger(LoggerUnchangeableInformation logger, out int nLoggerID)
        {
            try
            {
                // The serial number is trimmed before it is stored, so leading and trailing spaces
                // never reach the database.
                return this.db.AddLogger(out nLoggerID, logger.TypeID, logger.SerialNumber.Trim());
            }
            catch (DataBaseFullDBException ex)
            {
                throw new DataBLException(AppStrings.appMsgDatabaseFullMessage, ex);
            }
            catch (DataDBException ex)
            {
                throw new DataBLException("LoggerCollection.AddLogger(Logger logger, out int nLoggerID)", ex.Message);
            }
        }

        public bool DeleteLogger(int nLoggerID)
        {
            try
            {
                return this.db.DeleteLogger(nLoggerID);
            }
            catch (DataDBException ex)
            {
                throw new DataBLException("LoggerCollection.DeleteLogger(int nLoggerID)", ex.Message);
            }
        }

        /// <summary>
        /// Asks the data layer to fill a DataTable, then builds the result from its first row only.
        /// </summary>
        public LoggerUnchangeableInformation GetLogger(int loggerID)
        {
            try
            {
                int nTypeID;
                string strSerialNumber;
                int numberOfParameters;

                DataTable dataTable = new DataTable();
                this.db.GetLogger(loggerID, dataTable);

                // Columns are read by position: 0 is the type ID, 1 is the serial number and 2 is
                // the parameter count. The casts throw if a column holds another type or DBNull.
                foreach (DataRow row in dataTable.Rows)
                {
                    nTypeID = (int)(row[0]);
                    strSerialNumber = (string)(row[1]);
                    numberOfParameters = (int)(row[2]);
                    return new LoggerUnchangeableInformation(loggerID, nTypeID, strSerialNumber, numberOfParameters);
                }
            }
            catch (DataDBException ex)
            {
                throw new DataBLException("GetLoggerBasicInfoInDB(int nLoggerID, out int nTypeID, out string strSerialNumber, out string strLocation)", ex.Message);
            }
            // Reached only when the table has no rows, so an unknown ID gives null rather than an
            // exception.
            return null;
        }

        /// <summary>
        /// These pass-through methods have no try/catch, so any exception from the data layer
        /// reaches the caller unchanged.
        /// </summary>
        public bool IsLoggerTypeSupported(int loggerTypeId)
        {
            return this.db.IsLoggerTypeSupported(loggerTypeId);
        }

        public string GetLoggerNameByType(int loggerTypeId, string defaultValue)
        {
            return this.db.GetLoggerNameByType(loggerTypeId, defaultValue);
        }

        public string GetLoggerProductIdByTypeAndRange(int loggerTypeId, double pressureRange)
        {
            return this.db.GetLoggerProductIdByTypeAndRange(loggerTypeId, pressureRange);
        }

        public string GetLoggerNameByType(int loggerTypeId)
        {
            return this.db.GetLoggerNameByType(loggerTypeId);
        }

        public int GetLoggerTypeID(int nLoggerID)
        {
            int nTypeID = -1;
            try
            {
                nTypeID = this.db.GetLoggerTypeID(nLoggerID);
            }
            catch (DataDBException ex)
            {
                throw new DataBLException("LoggerCollection.GetLoggerTypeID(int nLoggerID)", ex.Message);
            }
            return nTypeID;
        }

        public LoggerUnchangeableInformation GetLoggerIfExistOtherwiseAddAndGet(LoggerUnchangeableInformation loggerBasic)
        {
            int nLoggerId;
            // When the serial number is already known, its stored ID is used and nothing is
            // written.
            if (!DoesLoggerExist(loggerBasic.SerialNumber, out nLoggerId))
            {
                // The bool returned by AddLogger is ignored; nLoggerId is whatever it sets.
                AddLogger(loggerBasic, out nLoggerId);
            }
            // The result takes the found or new ID, but its type, untrimmed serial number and
            // parameter count come from the argument, not from the database.
            return new LoggerUnchangeableInformation(nLoggerId, loggerBasic.TypeID, loggerBasic.SerialNumber, loggerBasic.NumberOfParameters);
        }

        public LoggerUnchangeableInformation GetLoggerIfExistOtherwiseAddAndGet(string serialInformation)
        {
            // Parsing can throw if the string is too short (see that constructor).
            LoggerUnchangeableInformation loggerBasic = new LoggerUnchangeableInformation(serialInformation);
            return GetLoggerIfExistOtherwiseAddAndGet(loggerBasic);
        }
    }
}
