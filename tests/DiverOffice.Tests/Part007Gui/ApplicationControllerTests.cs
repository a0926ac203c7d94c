/*
 * Checks that the application controller creates a database in an empty folder and reopens it
 * after the connection is closed. Unlike the BLDatabase tests, it works in its own temporary
 * folder, set through the SQLCE_DatabaseFolder app setting. The last project ID written before
 * closing must be read back after reopening.
 */
using System.Configuration;
using System.IO;
using DiverOffice.BL;
using DiverOffice.Tests.Part008;
using Xunit;

namespace DiverOffice.Tests.Part007Gui
{
    [Collection("Database")]
    public class ApplicationControllerTests
    {
        [Fact]
        public void UpdateApplicationVersionInDatabase_CreatesANewDatabaseAndReopensAClosedOne()
        {
            string folder = TempDatabase.NewFolder();
            try
            {
                // The business-logic singletons are disposed before the folder setting changes, so
                // the controller built next uses the new folder.
                Utility.DisposeAll();
                ConfigurationManager.AppSettings["SQLCE_DatabaseFolder"] = folder;

                ApplicationController application = ApplicationController.GetInstance();
                application.UpdateApplicationVersionInDatabase();
                // The folder starts empty, so an .sdf file here shows that the call created the
                // database.
                Assert.NotEmpty(Directory.GetFiles(folder, "*.sdf"));
                application.UpdateLastProjectID(7);

                application.CloseDatabaseConnection();
                // Calling this again after the close opens the existing database rather than
                // leaving the connection closed.
                application.UpdateApplicationVersionInDatabase();
                Assert.Equal(7, application.GetLastProjectID());
            }
            finally
            {
                // The controllers are disposed before the folder is deleted; the next test in the
                // collection then builds its own controllers.
                Utility.DisposeAll();
                Directory.Delete(folder, true);
            }
        }
    }
}
