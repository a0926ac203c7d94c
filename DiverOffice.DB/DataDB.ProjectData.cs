/*
 * Runs project-related SQL through the shared command object m_cmd: one method inserts a network
 * row, and three read a project's row, its locations and the loggers used at those locations. Each
 * call clears the command's parameters, swaps in its own text and parameters, then executes, so
 * calls must not overlap on the same instance. A SqlException is passed to ShowErrors, and the
 * caller then gets false or the table as filled so far, usually empty.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace DiverOffice.DB
{
    public partial class DataDB : IDataDB, IDisposable
    {        
        private static DataDB dataDB = null;


        public bool AddNetwork(
                                    string NetworkName,
                                    int NetworkId,
                                    string NetworkStringId)
        {
            bool OK = false;
            try
            {
                // Clearing first matters because m_cmd is reused; parameters left from an earlier
                // call would otherwise be sent with this statement.
                m_cmd.Parameters.Clear();
                // There is no column list, so values bind by the table's column order: id, string
                // id, then name, which differs from the argument order of this method.
                m_cmd.CommandText = "INSERT INTO DxtNetworks VALUES (@NetworkId, @NetworkStringId, @NetworkName)";                
                m_cmd.Parameters.Add(new SqlParameter("@NetworkId", NetworkId));
                m_cmd.Parameters.Add(new SqlParameter("@NetworkStringId", NetworkStringId));
                m_cmd.Parameters.Add(new SqlParameter("@NetworkName", NetworkName));
                m_cmd.ExecuteNonQuery();
                // Reached only when the insert did not throw; exceptions other than SqlException
                // pass straight to the caller.
                OK = true;
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return OK;
        }

        public DataTable GetProjectData(  int projectId)
        {
            DataTable dataTable = new DataTable();
            try
            {                
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT * FROM Projects WHERE project_id = @ProjectId";
                m_cmd.Parameters.Add(new SqlParameter("@ProjectId", projectId));
                SqlDataAdapter da = new SqlDataAdapter(m_cmd);
                dataTable.Clear();
                da.Fill(dataTable);
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return dataTable;
        }

        public DataTable GetLocationData(  int projectId)
        {
            DataTable locationDataTable = new DataTable();
            try
            {                
                m_cmd.Parameters.Clear();
                m_cmd.CommandText = "SELECT * FROM locations WHERE project_id = @ProjectId";
                m_cmd.Parameters.Add(new SqlParameter("@ProjectId", projectId));
                SqlDataAdapter locationDataAdaptor = new SqlDataAdapter(m_cmd);
                locationDataTable.Clear();
                locationDataAdaptor.Fill(locationDataTable);
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return locationDataTable;
        }

        public DataTable GetLoggerData(  int projectId)
        {
            DataTable loggerDataTable = new DataTable();
            try
            {                
                m_cmd.Parameters.Clear();
                // Selects loggers with any data series at any location of the project, each listed
                // once: for project 7 with series on logger 5 twice and logger 9 once, the result
                // holds two rows.
                m_cmd.CommandText = "SELECT * FROM loggers WHERE logger_id in(SELECT logger_id FROM dataSeries WHERE location_id in(SELECT location_id FROM locations WHERE project_id = @ProjectId))";
                m_cmd.Parameters.Add(new SqlParameter("@ProjectId", projectId));
                SqlDataAdapter loggerDataAdaptor = new SqlDataAdapter(m_cmd);
                loggerDataTable.Clear();
                loggerDataAdaptor.Fill(loggerDataTable);
            }
            catch (SqlException ex)
            {
                ShowErrors(ex);
            }
            return loggerDataTable;
        }
    }
}
