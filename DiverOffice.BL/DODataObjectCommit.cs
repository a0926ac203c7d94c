/*
 * Imports the rows of a DataTable into the store picked by the table's name, inserting or updating
 * each row by its date and time and location. SaveDataObjects switches on TableName to one of five
 * private savers. Each saver walks the rows, builds a value object holding the location and the
 * current application unit, and asks its controller whether a record already exists at that date
 * and time and location. It then updates that record, reusing the returned ID, or adds a new one.
 * Every path returns true, so failures, such as a bad cast, reach the caller only as exceptions.
 */
using System;
using System.Data;

namespace DiverOffice.BL
{
	/// <summary>
	/// This is a collection of actions to equally handle the importing of most data objects without repeating a lot of code.
	/// </summary>
	public class DODataObjectCommit
	{
		/// <summary>
		/// Saves the rows of the table to the data type given by the table name.
		/// </summary>
		/// <param name="source">Table holding the data.</param>
		/// <param name="location">Location the data belongs to.</param>
		/// <returns>True.</returns>
		public static bool SaveDataObjects(DataTable source, int location)
		{
			
				// The switch compares names exactly and is case-sensitive; any other name,
				// including an empty one, saves nothing and still returns true.
				switch (source.TableName)
				{
					case "ProductionData": return SaveProductionDataDataObj(source, location);
					case "Precipitation": return SavePrecipitationDataObj(source, location);
					case "Evaporation": return SaveEvaporationDataObj(source, location);
					case "FlowMeasurements": return SaveFlowMeasurementDataObj(source, location);
					case "ManualMeasurements": return SaveManualMeasurementsDataObj(source, location);
					default: return true;
				}
			
		}

        private static bool SaveProductionDataDataObj(DataTable source, int location)
        {
            foreach (DataRow dr in source.Rows)
            {
                DateTimeData ddPres = new DateTimeData(location, false);
                // This sets the same VolumePerTime unit that the constructor already chose when
                // velocity is false.
                ddPres.UnitID = ApplicationUnitController.GetInstance().CurrentApplicationUnits.VolumePerTime.UnitID;

                ddPres.DateTime = (DateTime)dr["date_time"];
                // The column must hold a boxed double, which is unboxed before it is converted to
                // decimal; DBNull throws, and NaN or a value beyond decimal's range throws
                // OverflowException.
                ddPres.Value = (decimal)((double)dr["value"]);

                ProductionDataController pdc = ProductionDataController.GetInstance();
                // A result of -1 means no record exists; any other value is the ID of the record
                // to update.
                int rowId = pdc.ExistsProductionData(ddPres.DateTime, location);

                if (rowId != -1)
                {
                    // Without the ID, the update would target DataID -1 instead of the existing
                    // record.
                    ddPres.DataID = rowId;
                    pdc.UpdateProductionData(ddPres);
                }
                else
                {
                    pdc.AddProductionData(ddPres);
                }
            }

            return true;
        }

		private static bool SavePrecipitationDataObj(DataTable source, int location)
		{
			foreach (DataRow dr in source.Rows)
			{
				// Passing true makes the constructor pick the Velocity unit, which the next line
				// sets again.
				DateTimeData ddPres = new DateTimeData(location, true);
				ddPres.UnitID = ApplicationUnitController.GetInstance().CurrentApplicationUnits.Velocity.UnitID;

				ddPres.DateTime = (DateTime)dr["date_time"];
				ddPres.Value = (decimal)((double)dr["value"]);

				PrecipitationController pc = PrecipitationController.GetInstance();
				int rowId = pc.ExistsPrecipitation(ddPres.DateTime, location);

                if (rowId != -1)
                {
                    ddPres.DataID = rowId;
                    pc.UpdatePrecipitation(ddPres);
                }
                else
                {
                    pc.AddPrecipitation(ddPres);
                }
			}

			return true;
		}

		private static bool SaveEvaporationDataObj(DataTable source, int location)
		{
			foreach (DataRow dr in source.Rows)
			{
				// Evaporation is stored with the Velocity unit, the same as precipitation.
				DateTimeData ddPres = new DateTimeData(location, true);
				ddPres.UnitID = ApplicationUnitController.GetInstance().CurrentApplicationUnits.Velocity.UnitID;

				ddPres.DateTime = (DateTime)dr["date_time"];
				ddPres.Value = (decimal)((double)dr["value"]);

				EvaporationController ec = EvaporationController.GetInstance();
				int rowId = ec.ExistsEvaporation(ddPres.DateTime, location);

                if (rowId != -1)
                {
                    ddPres.DataID = rowId;
                    ec.UpdateEvaporation(ddPres);
                }
                else
                {
                    ec.AddEvaporation(ddPres);
                }
			}

			return true;
		}

        private static bool SaveFlowMeasurementDataObj(DataTable source, int location)
        {
            foreach (DataRow dr in source.Rows)
            {
                // Flow measurements use the VolumePerTime unit, the same as production data.
                DateTimeData ddPres = new DateTimeData(location, false);
                ddPres.UnitID = ApplicationUnitController.GetInstance().CurrentApplicationUnits.VolumePerTime.UnitID;

                ddPres.DateTime = (DateTime)dr["date_time"];
                ddPres.Value = (decimal)((double)dr["value"]);

                FlowMeasurementController fc = FlowMeasurementController.GetInstance();
                int rowId = fc.ExistsFlowMeasurement(ddPres.DateTime, location);

                if (rowId != -1)
                {
                    ddPres.DataID = rowId;
                    fc.UpdateFlowMeasurements(ddPres);
                }
                else
                {
                    fc.AddFlowMeasurements(ddPres);
                }
            }

            return true;
        }

		private static bool SaveManualMeasurementsDataObj(DataTable source, int location)
		{
			foreach (DataRow dr in source.Rows)
				{
                    ManualMeasurementController mmc = ManualMeasurementController.GetInstance();
                    ManualMeasurement mm = new ManualMeasurement();
                    mm.LocationID = location;
                    // Date and Time both take the full date_time value; the existence check below
                    // uses Date with the location.
                    mm.Date = (DateTime)dr["date_time"];
                    mm.Time = (DateTime)dr["date_time"];
                    // Manual rows read their number from measurement_value rather than value, with
                    // the same double-to-decimal cast.
                    mm.Value = (decimal)((double)dr["measurement_value"]);

                    int rowId = mmc.ExistsManualMeasurement(mm.Date, location);

                    if (rowId != -1)
                    {
                        mm.MeasurementID = rowId;
                        mmc.UpdateManualMeasurements(mm);
                    }
                    else
                    {
                        // New manual measurements are stored through SaveAndEditManualMeasurement
                        // instead of an Add method.
                        mmc.SaveAndEditManualMeasurement(mm);
                    }
				}

			return true;
		}
	}
}
