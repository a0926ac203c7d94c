/*
 * Plain data classes nested in DiverHubModels that describe a project: a project has one
 * DataForCurrentProject, which lists monitoring points and hardware. Each hardware item holds
 * logger-type and settings entries, and each monitoring point holds baro-source, cable and
 * top-of-casing entries that refer back to it by monitoring_point_id. A separate pair,
 * KnmiMeteoStationData with its DataPoint list, carries a station's timestamped pressure and
 * temperature. There is no logic beyond constructors that start every list empty.
 */
using System;
using System.Collections.Generic;

namespace DiverOffice.BL
{
    public class DiverHubModels
    {
        public class ProjectForDiverOfficeModel
        {
            public int project_id { get; set; }
            public string project_name { get; set; }
            public DataForCurrentProject Data { get; set; }
        }

        public class DataForCurrentProject
        {
            /// <summary>
            /// Lists start empty so callers can add and loop without null checks, unless something
            /// later assigns null to them.
            /// </summary>
            public DataForCurrentProject()
            {
                MonitoringPoints = new List<MonitoringPointForDiverOfficeModel>();
                Hardwares = new List<HardwareForDiverOfficeModel>();
            }

            public string diver_hub_uid { get; set; }
            public string diver_hub_project_name { get; set; }
            public string diver_hub_username { get; set; }
            public string diver_hub_password { get; set; }
            public string ftp_username { get; set; }
            public string ftp_password { get; set; }

            public List<MonitoringPointForDiverOfficeModel> MonitoringPoints { get; set; }
            public List<HardwareForDiverOfficeModel> Hardwares { get; set; }
        }

        public class HardwareForDiverOfficeModel
        {
            public HardwareForDiverOfficeModel()
            {
                DataloggerInfos = new List<DataloggerInfo>();
                DataloggerInfoTs = new List<DataloggerInfoTS>();
            }
            public int hardware_id { get; set; }
            public string serial_number { get; set; }
            public string diver_location_code { get; set; }
            public int project_id { get; set; }
            public List<DataloggerInfo> DataloggerInfos { get; set; }
            public List<DataloggerInfoTS> DataloggerInfoTs { get; set; }
            /// <summary>
            /// Nullable, so a hardware item can exist without any monitoring point id.
            /// </summary>
            public int? monitoring_point_id { get; set; }
        }

        public class DataloggerInfoTS
        {
            /// <summary>
            /// Each entry carries its own date_from, so one hardware item can hold a series of
            /// settings entries; ec_range and ec_type may be null.
            /// </summary>
            public int hardware_id { get; set; }
            public int sample_rate { get; set; }
            public string sample_mode { get; set; }
            public int? ec_range { get; set; }
            public int? ec_type { get; set; }
            public DateTime date_from { get; set; }
        }

        public class DataloggerInfo
        {
            public int hardware_id { get; set; }
            public int diver_type { get; set; }
            /// <summary>
            /// Nullable: a logger-type entry may come without a pressure range.
            /// </summary>
            public decimal? pressure_range { get; set; }
        }

        public class MonitoringPointForDiverOfficeModel
        {
            public MonitoringPointForDiverOfficeModel()
            {
                baro_sources = new List<BaroSourceTS>();
                cable_data = new List<CableDataTS>();
                top_of_casings = new List<TopOfCasingTS>();
            }

            public int monitoring_point_id { get; set; }
            public string mon_point_name { get; set; }
            public string location_name { get; set; }


            public List<BaroSourceTS> baro_sources { get; set; }
            public List<CableDataTS> cable_data { get; set; }
            public List<TopOfCasingTS> top_of_casings { get; set; }
        }

        public class TopOfCasingTS
        {
            public int monitoring_point_id { get; set; }
            /// <summary>
            /// Decimal here and in CableDataTS, unlike the double used for Elevation in
            /// KnmiMeteoStationData.
            /// </summary>
            public decimal toc_elevation { get; set; }
        }

        public class CableDataTS
        {
            public int monitoring_point_id { get; set; }
            public decimal cable_length { get; set; }
            /// <summary>
            /// Both the raw and the effective cable length are kept; choosing between them is left
            /// to the consumer.
            /// </summary>
            public decimal cable_length_effective { get; set; }
        }

        public class BaroSourceTS
        {
            public int monitoring_point_id { get; set; }
            public string baro_location_code { get; set; }
        }

        public class KnmiMeteoStationData
        {
            public KnmiMeteoStationData()
            {
                Data = new List<DataPoint>();
            }
            public string CustomIdentifier { get; set; }
            public string StationName { get; set; }
            public DateTime DateStart { get; set; }
            public DateTime DateEnd { get; set; }
            public double Elevation { get; set; }
            public List<DataPoint> Data { get; set; }
        }

        public class DataPoint
        {
            public DateTime TimeStamp { get; set; }
            /// <summary>
            /// Either reading may be null at a given timestamp, so consumers must handle gaps field
            /// by field.
            /// </summary>
            public decimal? Pressure { get; set; }
            public decimal? Temperature { get; set; }
        }
    }
}
