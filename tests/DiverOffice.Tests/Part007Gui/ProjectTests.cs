/*
 * Exercises ProjectController, LocationController, RepositoryController and
 * ImportExportProjectController on the test database, where project1 starts as the loaded project.
 * Several tests change state, call DisposeInstanceIfExists and then read Instance again, so the
 * assertions see what the database stored rather than what the old instance held in memory. The
 * others cover project names and folders, deletion with progress reports from a BackgroundWorker,
 * the DiverHUB fields, the KNMI barometer check and restoring backups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using DiverOffice.BL;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part007Gui
{
    [Collection("Database")]
    public class ProjectTests : BLDatabase
    {
        [Fact]
        public void ProjectSettings_AreSavedAndTheExportTypesListed()
        {
            // As the project panel and the export settings dialog change the loaded project.
            ProjectController pc = ProjectController.Instance;
            VerticalReferenceDatumCollection datums = VerticalReferenceDatumController.GetInstance().AllVerticalReferenceDatum;
            // 5103 is a key into the datum collection; after the reload its short name reads back
            // as NAVD 1988.
            pc.TempProject.VerticalReferenceDatum = new VerticalReferenceDatum(datums[5103]);
            pc.TempProject.ProjectTimeType = ProjectTimeType.UTC;
            pc.TempProject.ExportMON = false;
            pc.TempProject.ExportDAT = true;
            // With MON off and only DAT on, no export type counts as selected.
            Assert.False(pc.AtLeastOneExportFileTypeSelected());
            pc.TempProject.ExportCSV = true;
            pc.TempProject.ExportXLSX = true;
            pc.TempProject.AddExportXlsxColumn(XlsxExportColumn.TimeStamp);
            pc.TempProject.AddExportXlsxColumn(XlsxExportColumn.Pressure);
            pc.TempProject.MergeTimeSeriesOption = MergeTimeSeries.Auto;
            // Save writes TempProject to the database; the reload after DisposeInstanceIfExists
            // proves that it did.
            pc.Save();

            // DAT isn't written without the licence, so it isn't listed.
            Assert.True(pc.AtLeastOneExportFileTypeSelected());
            // The selected types are joined with ", ".
            Assert.Equal("CSV, XLSX", pc.SelectedExportFileTypes());

            // Dropping the singleton makes Instance load CurrentProject from the database again.
            ProjectController.DisposeInstanceIfExists();
            Project project = ProjectController.Instance.CurrentProject;
            Assert.Equal(5103, project.VerticalReferenceDatum.ID);
            Assert.Equal("NAVD 1988", project.VerticalReferenceDatum.ShortDatumName);
            Assert.Equal(ProjectTimeType.UTC, project.ProjectTimeType);
            Assert.True(project.ExportCSV);
            Assert.False(project.ExportMON);
            Assert.True(project.ExportXLSX);
            Assert.Equal("TimeStamp, Pressure", string.Join(", ", project.XlsxColumns));
            Assert.Equal(MergeTimeSeries.Auto, project.MergeTimeSeriesOption);
            // UTC project time gives an offset of 0.
            Assert.Equal(0, ProjectController.Instance.GetUtcOffsetFromProjectTime());
        }

        [Fact]
        public void NewProject_NameIsCheckedAndItsFolderMade()
        {
            ProjectController pc = ProjectController.Instance;
            Assert.False(pc.IsNoProjectInDB());
            // The name check ignores case: "PROJECT1" matches project1.
            Assert.True(pc.ProjectNameUsed("PROJECT1"));
            Assert.False(pc.ProjectNameUsed("project2"));

            // The folder is made under folder/projects before the project is created.
            pc.CreateFolderByProjectName("project2");
            Assert.True(Directory.Exists(Path.Combine(folder, "projects", "project2")));
            // CreateProject leaves the new project loaded, as the later tests show, so project1 is
            // loaded again explicitly.
            Assert.True(pc.CreateProject("project2"));
            Assert.True(pc.LoadProject("project1"));
            Assert.Equal("project1", pc.GetCurrentProjectName());
            // Loading a name that does not exist returns false.
            Assert.False(pc.LoadProject("project3"));

            // F2 in the tree: the new name is stored and found after a restart.
            pc.RenameProject("renamed");
            ProjectController.DisposeInstanceIfExists();
            Assert.True(ProjectController.Instance.ProjectNameUsed("renamed"));
            Assert.False(ProjectController.Instance.ProjectNameUsed("project1"));
        }

        [Fact]
        public void DeleteProject_ReportsEachLocationAndLeavesNoProject()
        {
            ProjectController pc = ProjectController.Instance;
            // One well and one barometer are added, so the deletion reports two locations.
            LocationController.GetInstance().AddNewLocation(new Location("Well 1", false));
            LocationController.GetInstance().AddNewLocation(new Location("Baro 1", true));

            List<string> reports = new List<string>();
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true };
            // ProgressChanged can run on another thread, so the list is locked on each add. The
            // loop below polls up to 50 times, 100 ms apart, until both reports arrive.
            worker.ProgressChanged += (sender, e) => { lock (reports) { reports.Add(e.ProgressPercentage + " " + e.UserState); } };
            pc.DeleteProject(pc.GetCurrentProjectID(), worker);

            Assert.True(pc.IsNoProjectInDB());
            for (int i = 0; i < 50 && reports.Count < 2; i++)
            {
                Thread.Sleep(100);
            }
            // Sorting removes any dependence on event order. The baro is reported at 0 percent and
            // the well at 50, with each name in lower case.
            reports.Sort();
            Assert.Equal(new[] { "0 " + AppStrings.appDeleting + " baro 1", "50 " + AppStrings.appDeleting + " well 1" }, reports);
        }

        [Fact]
        public void DiverHubProjectAndSignIn_AreStoredAndTheFtpPasswordIsDecrypted()
        {
            // As the DiverHUB download stores what it imported on the loaded project.
            ProjectController pc = ProjectController.Instance;
            // These values are saved onto the loaded project1.
            pc.SaveDiverHubProjectName("Hub project");
            pc.SaveDiverHubProjectUid("UID-1");
            // The password is stored as Base64 of UTF-8 text, and Decrypt later gives back
            // "sécret" with its non-ASCII letter intact.
            pc.SaveDiverHubFtpCredentials("ftpuser", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("sécret")));
            pc.SaveDiverHubUsernamePassword("user", "password");

            pc.CreateProject("project2");
            // The new project2 has an empty hub uid, which shows the saved values belong to
            // project1 only.
            Assert.Equal(string.Empty, pc.GetDiverHubUid());
            pc.LoadProject("project1");
            // A new start: the controller is built again.
            ProjectController.DisposeInstanceIfExists();
            pc = ProjectController.Instance;
            Assert.Equal("UID-1", pc.GetDiverHubUid());
            Assert.Equal("Hub project", pc.GetDiverHubProjectName());
            Assert.Equal("sécret", pc.Decrypt(pc.CurrentProject.DiverHubFtpPassword));
            Assert.Equal("user", pc.GetDiverHubUsername());
        }

        [Fact]
        public void IsKNMIBaro_OnlyForTheBarometerKnmiDataIsStoredOn()
        {
            LocationController locations = LocationController.GetInstance();
            // Only the barometer named KNMI De Bilt counts. A barometer with another name and a
            // well with KNMI in its name both return false.
            int knmi = locations.AddNewLocation(new Location("KNMI De Bilt", true)).ID;
            int baro = locations.AddNewLocation(new Location("Baro 1", true)).ID;
            int well = locations.AddNewLocation(new Location("KNMI well", false)).ID;

            Assert.True(RepositoryController.Instance.IsKNMIBaro(knmi));
            Assert.False(RepositoryController.Instance.IsKNMIBaro(baro));
            Assert.False(RepositoryController.Instance.IsKNMIBaro(well));
        }

        [Fact]
        public void RestoreTheOpenProjectAndAnother_LeavesTheOpenOneLoaded()
        {
            // As the backup and restore dialog runs them, with project1 open.
            ProjectController pc = ProjectController.Instance;
            pc.CreateProject("project2");
            int id2 = pc.GetCurrentProjectID();
            pc.LoadProject("project1");
            int id1 = pc.GetCurrentProjectID();
            ImportExportProjectController backup = ImportExportProjectController.GetInstance();
            // The backup goes to its own file in the test folder.
            backup.SqlCeDatabaseFilename = Path.Combine(folder, "backup.sdf");
            backup.ListOfProjects.Clear();
            backup.ListOfProjects.Add(new ImportExportProjectController.ProjectListItem("project1", id1, true));
            backup.ListOfProjects.Add(new ImportExportProjectController.ProjectListItem("project2", id2, true));
            backup.BackupProjects();
            // Processed is reset after the backup, so the check after the restore sees only the
            // marks the restore set.
            backup.ListOfProjects.ForEach(item => item.Processed = false);

            // The restore is passed the open project's id; afterwards every item must be processed
            // and project1 must still be loaded.
            backup.RestoreProjects(id1);

            Assert.True(backup.ListOfProjects.TrueForAll(item => item.Processed));
            Assert.Equal("project1", ProjectController.Instance.GetCurrentProjectName());
        }

        [Fact]
        public void RestoreAProjectAnew_KeepsEachLocationsReferenceLocation()
        {
            // The well was made before the reference location it uses; the project is renamed
            // after its backup, so the restore adds it again with new location ids.
            LocationController locations = LocationController.GetInstance();
            Location well = locations.AddNewLocation(new Location("Well 1", false));
            Location reference = locations.AddNewLocation(new Location("Reference", false) { IsReference = true });
            // The link to the reference location is stored on the well, by id, through
            // ModifyLocation.
            well.ReferenceMonitoringPointId = reference.ID;
            locations.ModifyLocation(well);
            ProjectController pc = ProjectController.Instance;
            int id1 = pc.GetCurrentProjectID();
            ImportExportProjectController backup = ImportExportProjectController.GetInstance();
            backup.SqlCeDatabaseFilename = Path.Combine(folder, "backup.sdf");
            backup.ListOfProjects.Clear();
            backup.ListOfProjects.Add(new ImportExportProjectController.ProjectListItem("project1", id1, true));
            backup.BackupProjects();
            backup.ListOfProjects[0].Processed = false;
            pc.RenameProject("old");

            backup.RestoreProjects(id1);

            Assert.True(backup.ListOfProjects[0].Processed);
            Assert.True(ProjectController.Instance.LoadProject("project1"));
            Location[] restored = LocationController.GetInstance().AllLocationsInCurrentProject;
            Assert.Equal(2, restored.Length);
            // The reference location gets a new id, yet the well's link points to that new id
            // rather than the old one.
            Assert.NotEqual(reference.ID, restored.Single(location => location.IsReference).ID);
            Assert.Equal(restored.Single(location => location.IsReference).ID, restored.Single(location => !location.IsReference).ReferenceMonitoringPointId);
        }
    }
}
