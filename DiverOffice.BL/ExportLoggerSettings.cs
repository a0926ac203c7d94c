/*
 * Writes a CSV of logger settings: a header row of localized column names, then one row per
 * LocationLoggerSettings entry in list order, with the location name looked up from the locations
 * list. The file is overwritten and UTF-16 encoded, and dates use the current culture's general
 * format. Entries whose LoggerSettingsID is -1 get a blank status, start time, sample count and
 * last update.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

using CsvHelper;

namespace DiverOffice.BL
{
    public class ExportLoggerSettings
    {
        public static bool WriteDiverSettingsPerLocation( List<Location> locations, List<LocationLoggerSettings> locationsLoggerSettings
            , string csvFilename )
        {
            using ( StreamWriter w = new StreamWriter( csvFilename, false, Encoding.Unicode ) )
            {
                using ( CsvWriter csv = new CsvWriter( w, CultureInfo.CurrentCulture, false ) )
                {
                    WriteHeaderCsvFile( csv );

                    // Rows follow the settings list, not the locations list; locations serves only
                    // for the name lookup.
                    foreach ( LocationLoggerSettings logger in locationsLoggerSettings )
                    {
                        WriteLoggerSettingsForLocation( csv, locations, logger );
                    }
                }
            }
            return true;
        }

        private static void WriteHeaderCsvFile( CsvWriter csv )
        {
            csv.WriteField( AppStrings.appMonitoringPoint );
            csv.WriteField( AppStrings.appQuickProgramSettingsSerialNumber );
            csv.WriteField( AppStrings.appStatus );
            csv.WriteField( AppStrings.appQuickProgramSettingsStartTime );
            csv.WriteField( AppStrings.appQuickProgramSettingsRecordInterval );
            csv.WriteField( AppStrings.appSamplesTaken );
            csv.WriteField( AppStrings.appLastUpdate );
            csv.WriteField( AppStrings.appLastDataDownload );
            csv.NextRecord();
        }

        private static void WriteLoggerSettingsForLocation( CsvWriter csv, List<Location> locations, LocationLoggerSettings locationLoggerSettings )
        {
            // Samples read as taken over capacity, so 120 taken of 1000 gives "120 / 1000"; the
            // column shows "?" when the status is Unknown.
            string samples = ( locationLoggerSettings.Status == LoggerStatus.Unknown )
                ? "?"
                : string.Format( "{0} / {1}",locationLoggerSettings.SamplesTaken.ToString(), locationLoggerSettings.Capacity );
            // Formatting happens before the -1 check, so for such entries these strings are built
            // and then replaced.
            string startTime = locationLoggerSettings.StartTime.ToString( "G", CultureInfo.CurrentCulture );
            string lastUpdate = locationLoggerSettings.DateTimeLastUpdate.ToString( "G", CultureInfo.CurrentCulture );
            string lastDatadownload = locationLoggerSettings.DateTimeLastDataDownload.ToString( "G", CultureInfo.CurrentCulture );
            string localizedStatus = SetStatusInLocalLanguage( locationLoggerSettings );
            // An ID of -1 blanks four columns, but the serial number, sample rate and last data
            // download are still written.
            if ( locationLoggerSettings.LoggerSettingsID == -1 )
            {
                startTime = string.Empty;
                lastUpdate = string.Empty;
                localizedStatus = string.Empty;
                samples = string.Empty;
            }

            // Every settings entry needs a location with a matching ID: otherwise Find returns
            // null and reading Name throws a NullReferenceException.
            csv.WriteField( locations.Find( x => x.ID == locationLoggerSettings.LocationId ).Name );
            csv.WriteField( locationLoggerSettings.SerialNumber );
            csv.WriteField( localizedStatus );
            csv.WriteField( startTime );
            csv.WriteField( locationLoggerSettings.SampleRate );
            csv.WriteField( samples );
            csv.WriteField( lastUpdate );
            csv.WriteField( lastDatadownload );
            csv.NextRecord();
        }

        private static string SetStatusInLocalLanguage( LocationLoggerSettings locationLoggerSettings )
        {
            switch ( locationLoggerSettings.Status )
            {
                case LoggerStatus.FutureStart:
                    return AppStrings.appLblLoggerStatusFutureStart;
                case LoggerStatus.Started:
                    return AppStrings.appLblLoggerStatusStarted;
                case LoggerStatus.Stopped:
                    return AppStrings.appLblLoggerStatusStopped;
                // Unknown and any other status value fall through to this case.
                default:
                    return AppStrings.appUnknown;
            }
        }
    }
}
