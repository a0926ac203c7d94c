/*
 * Checks that a new project and a location created in it are stored, and that both come back after
 * a restart. The restart is simulated by disposing the project and location controller singletons
 * so they are built again from the database. The reopened project must be the one created last,
 * and its location must keep its ID and its top-of-casing value and unit.
 */
using System.Linq;
using DiverOffice.BL;
using Xunit;

namespace DiverOffice.Tests.Part007
{
    [Collection("Database")]
    public class ProjectLocationTests : BLDatabase
    {
        [Fact]
        public void CreateProjectAndLocation_AreStoredAndTheProjectReopensAtStart()
        {
            ProjectController pc = ProjectController.Instance;
            Assert.True(pc.CreateProject("Second"));
            // After CreateProject the current project is the new one, so this ID is the one
            // expected to reopen later.
            int projectID = pc.GetCurrentProjectID();
            Assert.Contains(pc.GetProjectList().Rows.Cast<System.Data.DataRow>(), r => (string)r["project_name"] == "Second");

            Location added = LocationController.GetInstance().AddNewLocation(new Location("Well 1", false) { TopOfCasing = new ValueUnit(1.5, "m") });
            Assert.NotNull(added);
            // The name is checked in upper case while it was stored as "Well 1", so the lookup is
            // expected to ignore case.
            Assert.True(LocationController.GetInstance().DoesLocationNameExist("WELL 1"));

            // A new start: the controllers are built again and the last project reopens with its location.
            ProjectController.DisposeInstanceIfExists();
            // Both singletons are dropped so the next Instance and GetInstance calls read their
            // state from the database again.
            LocationController.DisposeInstanceIfExists();
            Assert.Equal(projectID, ProjectController.Instance.GetCurrentProjectID());
            Location read = LocationController.GetInstance().GetExistingLocation("well 1");
            Assert.Equal(added.ID, read.ID);
            Assert.Equal(1.5, read.TopOfCasing.Value);
            // The top of casing must come back as the same value and unit, 1.5 m.
            Assert.Equal("m", read.TopOfCasing.ExportUnit);
        }
    }
}
