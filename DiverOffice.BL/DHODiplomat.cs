using System;
using DiverOffice.DB;

namespace DiverOffice.BL
{
	/// <summary>
	/// This specialized controller is solely for the DHO project.
	/// It is a collection of functions for controling the communication between console and BL.
	/// </summary>
	public class DHODiplomat : IProjectController
	{
		/// <summary>
		/// Opens the database given by the connection string and creates a project in it.
		/// </summary>
		/// <param name="connectStr"> Connection string to the database.</param>
		/// <param name="projectName"> Name of the project to create.</param>
		/// <returns>False if the database can not be opened or the project can not be created.</returns>
		public bool CreateProjectDHO(string connectStr, string projectName)
		{
			bool result = true;
			try
			{
				// The database controller is created here only for its side effect of opening the
				// database for connectStr; db1 itself is never used.
				IDataDB db1 = DataDBController.GetInstance(connectStr).IDataDB;
				result = ProjectController.Instance.CreateProject(projectName);
			}
			catch
			{
				// Any failure, from opening or from creating, is turned into a false result
				// instead of an exception.
				result = false;
			}
			finally
			{
				// Releases shared resources on every path, so each call works against a freshly
				// opened database.
				Utility.DisposeAll();
			}
			return result;
		}

		/// <summary>
		/// Open current DB.. update language then set new language.
		/// </summary>
		/// <param name="connectStr">Current databaseconnection streng.</param>
		/// <param name="language_extension"> Name 3 letter represantion of language.</param>
		/// <returns> False if unsuccessfull.</returns>
		public bool UpdateLanguage(string connectStr, string language_extension)
		{
			bool result = true;
			try
			{
				LanguageController.GetInstance(connectStr).UpdateCurrentLanguageUsingExtention(language_extension);
			}
			catch(Exception e)
			{
				// The result is never returned on this path, because the wrapped exception is
				// thrown instead.
				result = false;
				CustomBLException ex = new CustomBLException(AppStrings.appChangeLanguageError, e);
				throw ex;
			}
			finally
			{
				Utility.DisposeAll();
			}
			return result;
		}
		
	}
}
