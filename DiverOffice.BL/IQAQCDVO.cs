/*
 * COM-visible dual interface for editing and approving the measured data of monitoring points. It
 * covers single and list edits, approval over a time range, copying data between points, edits and
 * deletes of manual measurements, and adding or pruning compensated series. Each member returns a
 * bool.
 */
namespace DiverOffice.BL
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IQAQCDVO
    {
        /// <summary>
        /// Late-bound COM callers reach members by these DispIds, not by declaration order, so
        /// changing a DispId breaks those callers; 5 is not assigned.
        /// </summary>
        [DispId(3)]
        bool AddCompensatedParameter(int monitoringPointId, string unitName, SortedList<DateTime, double[]> compendatedParameter, int barometricCompensationMethod);
        [DispId(1)]
        bool ApplyEdit(string ParameterType, int MonitoringPointID, double CorrectionValue, DateTime RecordTime, string Comments, bool isDeleted, bool isEdit);
        [DispId(2)]
        bool ApplyApprove(int MonitoringPointID, DateTime BeginTime, DateTime EndTime, string comment, bool isApproved);
        [DispId(4)]
        bool InformationDVOWithQAQC();
        [DispId(6)]
        bool CopyData(string ParameterType, int MonitoringPointIDFrom, int MonitoringPointIDTo, DateTime StartTime, DateTime EndTime);
        [DispId(7)]
        bool ApplyEditList(string ParameterType, int MonitoringPointID, List<double> CorrectionValue, List<DateTime> RecordTime, List<string> Comments, List<bool> isDeleted, bool isEdit);
        [DispId(8)]
        bool EditManualmeasurements(int manualmeasurementId, double value, DateTime dateTime);
        [DispId(9)]
        bool DeleteManualmeasurements(int monitoringpoingId, int manualmeasurementId);
        [DispId(10)]
        bool DeleteSelectedPointsOnCompensatedParameter(int monitoringpointId, List<DateTime> points);
    }
}
