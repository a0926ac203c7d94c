using System;
using System.Collections.Generic;

namespace DiverOffice.BL
{
    /// <summary>
    /// this class implement IQAQCDVO interface
    /// </summary>
    public class QAQCDVO : IQAQCDVO
    {
        //the value is connection string
        private string m_connectStr = String.Empty;

        /// <summary>
        /// constructor 
        /// </summary>
        /// <param name="connectStr">the value is connection string</param>
        public QAQCDVO(string connectStr)
        {
            // Every call passes this string to ApplicationController.GetInstance, so it decides
            // which instance handles the request.
            m_connectStr = connectStr;
        }

        /// <summary>
        /// Use IQAQCDVO interface apply edit
        /// </summary>
        /// <param name="parameterType">parameterType</param>
        /// <param name="monitoringPointID">monitoringPointID</param>
        /// <param name="recordValue">recordValue</param>
        /// <param name="recordTime">recordTime</param>
        /// <param name="comments">comments</param>
        /// <param name="isDeleted">isDeleted</param>
        /// <param name="isEdit">isEdit</param>
        /// <returns>If successful, return true, else false</returns>
        public bool ApplyEdit(string parameterType, int monitoringPointID, double recordValue,
                              DateTime recordTime, string comments,
                              bool isDeleted, bool isEdit)
        {
            bool result = false;
            try
            {
                // GetInstance is called first so the controller exists with this connection before
                // the real call is made through it.
                ApplicationController.GetInstance(m_connectStr);
                result = ApplicationController.GetInstance(m_connectStr).ApplyEdit(parameterType, monitoringPointID, recordValue,
                                recordTime, comments, isDeleted, isEdit);
            }
            catch
            {
                result = false;
            }

            return result;

        }

        /// <summary>
        /// Use IQAQCDVO interface ApplyApprove
        /// </summary>
        /// <param name="monitoringPointID">monitoringPointID</param>
        /// <param name="beginTime">beginTime</param>
        /// <param name="endTime">endTime</param>
        /// <param name="comment">comment</param>
        /// <param name="isApproved">isApproved</param>
        /// <returns>If successful, return true, else false</returns>
        public bool ApplyApprove(int monitoringPointID, DateTime beginTime, DateTime endTime, string comment, bool isApproved)
        {
            bool result = false;
            try
            {
                ApplicationController.GetInstance(m_connectStr);
                result = ApplicationController.GetInstance(m_connectStr).ApplyApprove(monitoringPointID, beginTime, endTime, comment, isApproved);
            }
            catch
            {

                result = false;
            }

            return result;

        }

        /// <summary>
        /// Use IQAQCDVO interface AddCompensatedParameter
        /// </summary>
        /// <param name="monitoringPointId">monitoringPointId</param>
        /// <param name="unitName">unitName</param>
        /// <param name="compendatedParameter">compendatedParameter</param>
        /// <param name="barometricCompensationMethod">barometricCompensationMethod</param>
        /// <returns>If successful, return true, else false</returns>
        public bool AddCompensatedParameter(int monitoringPointId, string unitName,
            SortedList<DateTime, double[]> compendatedParameter, int barometricCompensationMethod)
        {
            bool result = false;
            try
            {
                ApplicationController.GetInstance(m_connectStr);
                result = ApplicationController.GetInstance(m_connectStr).AddCompensatedParameter(monitoringPointId, unitName, compendatedParameter, barometricCompensationMethod);
            }
            catch
            {

                result = false;
            }

            return result;

        }

        /// <summary>
        /// Use it to inform DiverOffice that the DVO version is with QAQC.
        /// </summary>
        /// <returns>If successful, return true, else false</returns>
        public bool InformationDVOWithQAQC()
        {
            bool result = false;

            try
            {
                // This uses the instance without a connection string, so it relies on an instance
                // having been created before. An exception from this call is turned into false.
                ApplicationController.GetInstance().DVOWithQAQC = true;
                result = true;
            }
            catch
            {
                result = false;
            }

            return result;

        }

        /// <summary>
        /// Copy data
        /// </summary>
        /// <param name="ParameterType">parameter type</param>
        /// <param name="MonitoringPointIDFrom">monitoring point ID from</param>
        /// <param name="MonitoringPointIDTo">monitoring point ID to</param>
        /// <param name="StartTime">start time</param>
        /// <param name="EndTime">end time</param>
        /// <returns>return true if successful,else false</returns>
        public bool CopyData(string ParameterType, int MonitoringPointIDFrom, int MonitoringPointIDTo, DateTime StartTime, DateTime EndTime)
        {
            bool result = false;
            try
            {
                ApplicationController.GetInstance(m_connectStr);
                result = ApplicationController.GetInstance(m_connectStr).CopyData(ParameterType, MonitoringPointIDFrom, MonitoringPointIDTo, StartTime, EndTime);
            }
            catch
            {
                result = false;
            }


            return result;

        }

        /// <summary>
        /// Each list entry describes one record to be edited.
        /// </summary>
        public bool ApplyEditList(string parameterType, int monitoringPointID, List<double> CorrectionFactor, List<DateTime> RecordTime, List<string> Comments,
            List<bool> isDeleted, bool isEdit)
        {
            bool result = false;
            try
            {
                ApplicationController.GetInstance(m_connectStr);
                result = ApplicationController.GetInstance(m_connectStr).ApplyEdit(parameterType, monitoringPointID, CorrectionFactor,
                                RecordTime, Comments, isDeleted, isEdit);
            }
            catch
            {
                result = false;
            }

            return result;

        }



        /// <summary>
        /// Edit Manual measurements
        /// </summary>
        /// <param name="manualmeasurementId">manual measurement id</param>
        /// <param name="value">value</param>
        /// <param name="dateTime">dateTime</param>
        /// <returns>return true if successful,else false</returns>
        public bool EditManualmeasurements(int manualmeasurementId, double value, DateTime dateTime)
        {
            bool result = false;
            try
            {
                ApplicationController.GetInstance(m_connectStr);
                result = ApplicationController.GetInstance(m_connectStr).EditManualmeasurements(manualmeasurementId, value, dateTime);
            }
            catch
            {
                result = false;
            }


            return result;

        }


        /// <summary>
        /// Delete Manualmeasurements
        /// </summary>
        /// <param name="monitoringpointId">monitoring point id</param>
        /// <param name="manualmeasurementId">manual measurement id</param>
        /// <returns>return true if successful,else false</returns>
        public bool DeleteManualmeasurements(int monitoringpointId, int manualmeasurementId)
        {
            bool result = false;
            try
            {
                ApplicationController.GetInstance(m_connectStr);
                result = ApplicationController.GetInstance(m_connectStr).DeleteManualmeasurements(monitoringpointId, manualmeasurementId);
            }
            catch
            {
                result = false;
            }


            return result;
        }

        /// <summary>
        /// Use IQAQCDVO interface 
        /// </summary>
        /// <param name="monitoringpointId">the monitoring point id</param>
        /// <param name="points">points to be deleted</param>
        /// <returns>return true if successful,else false</returns>
        public bool DeleteSelectedPointsOnCompensatedParameter(int monitoringpointId, List<DateTime> points)
        {
            bool result = false;
            try
            {
                ApplicationController.GetInstance(m_connectStr);
                result = ApplicationController.GetInstance(m_connectStr).DeleteSelectedPointsOnCompensatedParameter(monitoringpointId, points);
            }
            catch
            {
                result = false;
            }

            return result;
        }
    }
}
