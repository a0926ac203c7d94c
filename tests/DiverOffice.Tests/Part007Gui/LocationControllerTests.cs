/*
 * Exercises the location controller against the shared test database. It covers baro compensation
 * per series, what happens to baro links when a baro location is deleted or changes type, and
 * storing compensation options per location and as the project default. It also covers Diver field
 * settings, validation of names and field values, logger settings read back after an import, and
 * importing manual measurements. Each test builds its data through ImportMon or Add, acts through
 * the controller, and then reads back through the controller or straight from the database
 * interface, so the assertions check what was saved. The class belongs to the "Database"
 * collection, so these tests run one at a time with the other tests that open the same static
 * database.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DiverOffice.BL;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part007Gui
{
    [Collection("Database")]
    public class LocationControllerTests : BLDatabase
    {
        /// <summary>
        /// A property rather than a field, so GetInstance is called again on every access instead
        /// of the test keeping one reference.
        /// </summary>
        private LocationController locations => LocationController.GetInstance();

        /// <summary>
        /// Returns the location that AddNewLocation hands back, whose ID the tests then use; isBaro
        /// defaults to false, so a call with only a name makes a regular location.
        /// </summary>
        private Location Add(string name, bool isBaro = false)
        {
            return locations.AddNewLocation(new Location(name, isBaro));
        }

        [Fact]
        public void CompensateSeriesOneByOne_KeepsTheDoneAndTheInvalidSeriesForTheLog()
        {
            // The baro location is created by importing a series under that name, which is why the
            // test looks it up with GetExistingLocation instead of using a returned object.
            ImportMon("baro", "BB00-B0001  214", 1000, 1001);
            // Both wells get identical series from the same header and values, so the only
            // difference between them is the baro link set below; the returned numbers are data
            // series IDs, as GetDataSeries(id) shows.
            int linked = ImportMon("well h", "..00-A1234  214", 1030, 1041);
            int unlinked = ImportMon("well i", "..00-A1234  214", 1030, 1041);
            // Links every regular location, and so both wells, to the baro.
            locations.ApplyBaroToAllRegularLocations(locations.GetExistingLocation("baro").ID);
            Location well = locations.GetExistingLocation("well i");
            // Clearing the link on "well i" alone and saving it with ModifyLocation leaves its
            // series with no baro to compensate against.
            well.BaroLocationID = null;
            locations.ModifyLocation(well);

            var compensation = new BarometerCompensationController { BaroCompensationMethod = BarometricCompensationMethod.None };
            DataController data = DataController.GetInstance();
            // Both series go through the same compensation controller one call at a time, so its
            // done list and invalid list collect results across the two calls.
            foreach (int id in new[] { linked, unlinked })
            {
                compensation.ValidateAndCompensateDataSeries(data.GetDataSeries(id), locations, data);
            }

            // Only the linked series reaches the done list, and its stored status becomes
            // Compensated.
            Assert.Equal(new[] { linked }, compensation.BaroCompDoneDataSeriesList.Select(s => s.DataSeriesID));
            Assert.Equal(CompensationStatus.Compensated, data.GetDataSeries(linked).Settings.CompensationStatusID);
            // The unlinked series is not dropped silently: it is the single invalid entry, its
            // value is the missing-baro message, and that message also appears in the log text
            // built at the end.
            Assert.Equal(AppStrings.appMsgSerieHasNoBaroLocationAssociated, compensation.InvalidDataSeriesList.Single().Value);
            Assert.Contains(AppStrings.appMsgSerieHasNoBaroLocationAssociated, compensation.BuildBaroCompLog().ToString());
        }

        [Fact]
        public void LoadedLocations_CarryTheirLoggersSerialNumberForTheTreeSearch()
        {
            ImportMon("well s", "..00-A1234  214", 1030);
            // AllLocationsInCurrentProject is only filled after LoadLocationList runs for the
            // current project, so this call must come after the import.
            locations.LoadLocationList(ProjectController.Instance.GetCurrentProjectID());

            // The expected serial number is the one inside the header string passed to ImportMon.
            Assert.Equal("A1234", locations.AllLocationsInCurrentProject.Single().LoggerSettings.SerialNumber);
        }

        [Fact]
        public void DeleteBaroLocation_RemovesItsSeriesAndUnlinksTheLocationsItCompensated()
        {
            // The baro is made by an import so that it owns a data series, which the delete below
            // must also remove.
            ImportMon("baro", "BB00-B0001  214", 1000, 1001);
            int baroID = locations.GetExistingLocation("baro").ID;
            Location well = Add("well j");
            locations.ApplyBaroToAllRegularLocations(baroID);
            // Confirms the link exists first, so the null asserted after the delete proves the
            // delete cleared it.
            Assert.Equal(baroID, locations.GetLocation(well.ID).BaroLocationID);

            Assert.True(locations.DeleteLocation(baroID));

            Assert.False(locations.DoesLocationExist(baroID));
            // The regular location survives the delete, but its BaroLocationID is set back to
            // null.
            Assert.Null(locations.GetLocation(well.ID).BaroLocationID);
            DataTable series = new DataTable();
            // The series check goes straight to the database layer by the deleted location's ID,
            // so it looks at stored rows rather than controller state.
            DiverOffice.DB.DataDBController.GetInstance().IDataDB.GetDataSeriesListOnLocation(baroID, series);
            Assert.Equal(0, series.Rows.Count);
            // Only the well's name remains, so the baro's name is gone from the name list as well.
            Assert.Equal(new[] { "well j" }, locations.GetListOfLocationNames());
        }

        [Fact]
        public void ChangeLocationType_ABaroTurnedRegularNoLongerCompensatesOthers()
        {
            Location baro = Add("baro", true);
            Location well = Add("well k");
            locations.ApplyBaroToAllRegularLocations(baro.ID);

            // Turning the baro into a regular location clears the well's link and leaves no baro
            // locations at all.
            locations.ModifyLocationFromBaroToRegular(locations.GetLocation(baro.ID));
            Assert.Null(locations.GetLocation(well.ID).BaroLocationID);
            Assert.Empty(locations.GetBaroLocations());

            locations.ModifyLocationFromRegularToBaro(locations.GetLocation(well.ID));
            // GetBaroLocations is keyed by location ID; after the conversion the well is its only
            // key.
            Assert.Equal(new[] { well.ID }, locations.GetBaroLocations().Keys);
        }

        [Fact]
        public void BaroCompensationOptions_AreStoredPerLocationAndAsTheProjectDefault()
        {
            Location baro = Add("baro", true);
            Location well = Add("well l");
            ApplicationUnitController units = ApplicationUnitController.GetInstance();
            BaroCompensationParameters parameters = locations.GetBaroCompensationParameters(well.ID);
            parameters.GravityType = GravityType.CACULATED;
            parameters.GravityValue = 9.81;
            parameters.AltitudeValue = 250;
            // The altitude is given in centimetres; it is read back below in metres.
            parameters.AltitudeUnit = units.LengthUnits.GetApplicationUnit("cm");
            parameters.DensityType = DensityType.CONSTANT;
            parameters.DensityValue = 1000.5;
            parameters.AltitudeUseToc = true;
            // SaveBaroCompensationOptions stores the options for the location that the parameters
            // were fetched for.
            locations.SaveBaroCompensationOptions(parameters);

            BaroCompensationParameters stored = locations.GetBaroCompensationParameters(well.ID);
            Assert.Equal(GravityType.CACULATED, stored.GravityType);
            Assert.Equal(9.81, stored.GravityValue, 5);
            // Worked case: 250 cm saved is read back as 2.5 with the unit "m", so the stored value
            // is converted rather than kept in the unit it was given in.
            Assert.Equal("m", stored.AltitudeUnit.ExportName);
            Assert.Equal(2.5, stored.AltitudeValue, 4);
            Assert.Equal(1000.5, stored.DensityValue, 4);
            Assert.True(stored.AltitudeUseToc);

            int projectID = ProjectController.Instance.GetCurrentProjectID();
            BaroCompensationParameters defaults = locations.GetDefaultBaroCompensationOptions(projectID);
            defaults.BaroLocationID = baro.ID;
            // The defaults are saved twice. The second save, after only the gravity changed, must
            // update the same project record without losing the baro link from the first save, as
            // the two asserts below check.
            locations.SaveDefaultBaroCompensationOptions(defaults);
            defaults.GravityValue = 9.8;
            locations.SaveDefaultBaroCompensationOptions(defaults);
            Assert.Equal(9.8, locations.GetDefaultBaroCompensationOptions(projectID).GravityValue, 5);
            Assert.Equal(baro.ID, locations.GetDefaultBaroCompensationOptions(projectID).BaroLocationID);

            // Applying the defaults copies both the baro link and the gravity onto every regular
            // location, so the well's earlier 9.81 becomes 9.8.
            locations.ApplyBaroCompensationOptionsToAllRegularLocations(defaults);
            Assert.Equal(baro.ID, locations.GetLocation(well.ID).BaroLocationID);
            Assert.Equal(9.8, locations.GetBaroCompensationParameters(well.ID).GravityValue, 5);
        }

        [Fact]
        public void DiverFieldSettingsAndBaroChoices_AreStoredInTheDatabase()
        {
            Location first = Add("well m");
            Location second = Add("well n");
            int projectID = ProjectController.Instance.GetCurrentProjectID();
            DataTable sequence = new DataTable();
            // Fills a table with one row per location of the project; the rows are edited in place
            // and written back as a whole.
            locations.GetListOfLocationSequenceNumbers(projectID, sequence);
            // The sequence numbers are set so that the location added first gets 2 and the one
            // added second gets 1.
            sequence.Select("location_id = " + first.ID)[0]["field_sequence_number"] = 2;
            sequence.Select("location_id = " + second.ID)[0]["field_sequence_number"] = 1;
            locations.UpdateDiverFieldSequenceNumber(sequence);
            locations.ModifyDiverFieldAction("READ", first.ID);
            locations.ModifyDiverFieldInstructions("key in box", first.ID);
            BaroCompensationParameters choices = locations.GetBaroCompensationParameters(first.ID);
            choices.UseDiverHubBaroComp = true;
            locations.SaveBaroCompensationOptions(choices);
            BaroCompensationParameters defaults = locations.GetDefaultBaroCompensationOptions(projectID);
            defaults.AltitudeUseToc = true;
            locations.SaveDefaultBaroCompensationOptions(defaults);
            // Saving the whole location last checks that the field settings and baro choices
            // written just before survive a full location update.
            locations.ModifyLocation(locations.GetLocation(first.ID));

            // The assertions from here on read through the database interface directly, past the
            // controller, so they see only what was stored.
            DiverOffice.DB.IDataDB db = DiverOffice.DB.DataDBController.GetInstance().IDataDB;
            DataTable stored = new DataTable();
            db.GetLocationsDiverFieldSettings(projectID, stored);
            DataRow row = stored.Select("location_id = " + first.ID)[0];
            Assert.Equal(2, Convert.ToInt32(row["field_sequence_number"]));
            Assert.Equal(1, Convert.ToInt32(stored.Select("location_id = " + second.ID)[0]["field_sequence_number"]));
            Assert.Equal("READ", row["field_action_diver"]);
            Assert.Equal("key in box", row["field_instructions"]);
            DataTable stored2 = new DataTable(), stored3 = new DataTable();
            db.GetBaroCompensationChoices(first.ID, stored2);
            // The flag column is read with Convert.ToBoolean, which accepts either a bool or a
            // numeric value from the table.
            Assert.True(Convert.ToBoolean(stored2.Rows[0]["use_diverhub_baro_comp"]));
            db.GetDefaultBaroCompensationChoices(projectID, stored3);
            Assert.True(Convert.ToBoolean(stored3.Rows[0]["altitude_use_toc"]));
        }

        [Fact]
        public void Validation_RefusesEmptyOrLongNamesAndLengthsThatAreNoNumbers()
        {
            // A name of only whitespace is refused, and so is one character more than
            // Location.MaxLocationLength.
            Assert.False(LocationController.IsValidLocationName(" ").IsValid);
            Assert.False(LocationController.IsValidLocationName(new string('a', Location.MaxLocationLength + 1)).IsValid);
            Assert.True(LocationController.IsValidLocationName("well o").IsValid);
            // The same name and empty text fail or pass depending only on the first flag.
            Assert.False(locations.ValidateLocationData(false, "x", ""));
            Assert.True(locations.ValidateLocationData(true, "x", ""));
            // "-1" is refused for a Diver field value, while an empty value is accepted.
            Assert.False(locations.ValidateDiverFieldData("-1"));
            Assert.True(locations.ValidateDiverFieldData(""));
        }

        [Fact]
        public void LocationLoggerSettings_AreReadBackWithTheLoggersSerialNumber()
        {
            ImportMon("well p", "..00-A1234  214", 1030, 1031);
            Location well = locations.GetExistingLocation("well p");

            LocationLoggerSettings settings = locations.GetLocationLoggerSettings(well.ID);

            // A positive ID shows that the import created a logger settings record for the
            // location; the serial number is compared after trimming.
            Assert.True(settings.LoggerSettingsID > 0);
            Assert.Equal("A1234", settings.SerialNumber.Trim());
            Assert.Equal(14, settings.LoggerType);
            // A location that never had an import has no logger settings, and the controller
            // signals this with ID -1 instead of null.
            Assert.Equal(-1, locations.GetLocationLoggerSettings(Add("well q").ID).LoggerSettingsID);
        }

        [Fact]
        public void ImportManualMeasurements_WithTheDialogsDateOrder()
        {
            // One header row and one data row separated by ";"; the date 02/13/2024 can only be
            // read with the month first.
            string file = WriteFile("manual.csv", "point;date;value\nwell r;02/13/2024 10:00:00;150\n");
            ImportManualMeasurement import = new ImportManualMeasurement();
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            DataTable read = import.ReadAndParseFile(worker, file, true, 1, new[] { ";" }, false, 3);
            // The column names are given in the file's order, and DateFormat.MDY makes
            // "02/13/2024" parse as 13 February; read day first, 13 would be an invalid month.
            DataTable mapped = import.MapImportDataToManualMeasurements(worker, read, new[] { "point", "date", "value" }, true, DateFormat.MDY);
            Assert.Equal(new DateTime(2024, 2, 13, 10, 0, 0), mapped.Rows[0]["timestamp"]);

            import.SaveManualMeasurements(mapped, 2, "cm", true);

            // The location named in the file's point column is found after saving and holds
            // exactly the one measurement.
            Location well = locations.GetExistingLocation("well r");
            Assert.Equal(1, ManualMeasurementController.GetInstance().GetNumberOfManualMeasurements(well.ID));
        }
    }
}
