/*
 * Writes a CSV of location settings: a header row of localized column names with the current
 * length unit appended, then one row per location in array order. The file is overwritten, encoded
 * as UTF-16 and formatted with the current culture. Lengths are converted from each location's
 * stored unit into the application's current length unit, so every row uses the header's unit.
 */
using System.Globalization;
using System.IO;
using System.Text;
using CsvHelper;

namespace DiverOffice.BL
{
    public class ExportLocationData
    {
        public static bool WriteLocationDataToCsvFileForDiverField( Location[] locations, string csvFilename )
        {
            string lengthUnit = " (" + ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit.GuiName + ")";

            // An empty locations array still yields a file holding only the header; write or
            // conversion exceptions propagate, so returning true only means the loop finished.
            using ( StreamWriter sw = new StreamWriter( csvFilename, false, Encoding.Unicode ) )
            {
                CsvWriter csv = new CsvWriter( sw, CultureInfo.CurrentCulture, false );
                WriteHeaderCsvFileForDiverField( lengthUnit, csv );

                foreach ( Location location in locations )
                {
                    WriteLocationRecordForDiverField( csv, location );
                }
            }
            return true;
        }

        private static void WriteHeaderCsvFileForDiverField( string lengthUnit, CsvWriter csv )
        {
            csv.WriteField( AppStrings.appMonitoringPoint );
            csv.WriteField( AppStrings.appDiverFieldSequenceNumber );
            csv.WriteField( AppStrings.appCableLength + lengthUnit );
            csv.WriteField( AppStrings.appTopOfCasing + lengthUnit );
            csv.WriteField( AppStrings.appDiverFieldAction );
            csv.WriteField( AppStrings.appDiverFieldRecordInterval );
            csv.WriteField( AppStrings.appDiverFieldInstructions );
            csv.WriteField( AppStrings.appMaxDifferenceBetweenManualMeasurementAndDiver + lengthUnit );
            csv.WriteField( AppStrings.appMaxDifferenceBetweenDiverAndProjectTime + " (" + AppStrings.appSampleRateUnitMinute + ")" );
            csv.NextRecord();
        }

        private static void WriteLocationRecordForDiverField( CsvWriter csv, Location location )
        {
            // All three units start as the current length unit, and only the two source units are
            // overridden below, so the output unit stays the application's.
            ApplicationUnit csvLengthUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit;
            ApplicationUnit databaseLengthUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit;
            ApplicationUnit diverLengthUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthUnit;

            if ( location.LengthUnitID != null )
            {
                // A location with a stored length unit has its cable length and top of casing
                // converted from that unit; without one, the conversion runs from and to the same
                // unit.
                databaseLengthUnit = ApplicationUnitController.GetInstance().GetUnitByUnitIdParameterType( 
                    (int)location.LengthUnitID, ParameterType.Length );
            }

            if ( location.DiverFieldLengthUnitID != null )
            {
                // This unit applies only to the maximum manual-measurement difference column.
                diverLengthUnit = ApplicationUnitController.GetInstance().GetUnitByUnitIdParameterType(
                (int)location.DiverFieldLengthUnitID, ParameterType.Length );
            }

            double? cableLength;
            // The flag decides which of the two cable lengths is exported; the other one is not
            // written.
            if ( location.UseCalculatedCableLength )
            {
                cableLength = UnitConvertWrapper.ConvertLength( location.CalculatedCableLength?.Value, databaseLengthUnit.ExportName,
                    csvLengthUnit.ExportName );
            }
            else
            {
                cableLength = UnitConvertWrapper.ConvertLength( location.CableLength?.Value,
                    databaseLengthUnit.ExportName, csvLengthUnit.ExportName );
            }

            // Fields must stay in the same order as the header columns written by
            // WriteHeaderCsvFileForDiverField.
            csv.WriteField( location.Name );
            csv.WriteField( location?.DiverFieldSequenceNumber );
            csv.WriteField( cableLength );
            csv.WriteField( UnitConvertWrapper.ConvertLength(
                location.TopOfCasing?.Value, databaseLengthUnit.ExportName, csvLengthUnit.ExportName ) );
            csv.WriteField( location.DiverFieldActionDiver.ToString() );
            csv.WriteField( location.DiverFieldSampleRate?.ToString() );
            csv.WriteField( location.DiverFieldInstructions.ToString() );
            csv.WriteField( UnitConvertWrapper.ConvertLength( 
                location.DiverFieldMaxManualMeasurementAndDiverDifference?.Value,
                diverLengthUnit.ExportName, csvLengthUnit.ExportName ) );
            // Written as stored, with no unit conversion; the header labels this column in
            // minutes.
            csv.WriteField( location?.DiverFieldMaxProjectTimeAndDiverTimeDifference );
            csv.NextRecord();
        }
    }
}
