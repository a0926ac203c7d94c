/*
 * Writes every location's manual measurements to one UTF-16 CSV file: a header that carries the
 * controller's length unit, then one row of name, date-time and value per measurement, grouped by
 * location in array order.
 */
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using CsvHelper;

namespace DiverOffice.BL
{
    public class ExportManualMeasurement
    {
        public static bool WriteManualMeasurementsToCsvFile( Location[] locations, string csvFilename )
        {
            ManualMeasurementController controller = ManualMeasurementController.GetInstance();
            string lengthUnit = " (" + controller.LengthUnit.GuiName + ")";

            using ( StreamWriter sw = new StreamWriter( csvFilename, false, Encoding.Unicode ) )
            {
                using ( CsvWriter csv = new CsvWriter( sw, CultureInfo.CurrentCulture, false ) )
                {
                    csv.WriteField( AppStrings.appMonitoringPoint );
                    csv.WriteField( AppStrings.appDateTime );
                    csv.WriteField( AppStrings.appValue + lengthUnit );
                    csv.NextRecord();

                    foreach ( Location location in locations )
                    {
                        DataTable dt = controller.GetManualMeasurement( location.ID );
                        // Converts the values inside the fetched table itself before any of them
                        // is written.
                        controller.ConvertValuesToApplicationUnits( dt );
                        foreach ( DataRow row in dt.Rows )
                        {
                            // Reading the columns of a Deleted row throws
                            // DeletedRowInaccessibleException, so such rows are skipped.
                            if ( row.RowState != DataRowState.Deleted )
                            {
                                csv.WriteField( location.Name );
                                csv.WriteField( row[ "date_time" ] );
                                csv.WriteField( row[ "measurement_value" ] );
                                csv.NextRecord();
                            }
                        }
                    }
                }
            }
            return true;
        }
    }
}
