/*
 * Handles the main window's dialogs, browser-tree navigation, device messages and drag-and-drop.
 * The tree is read by depth: level 0 is the project, level 1 a location whose Tag holds its ID,
 * level 2 a folder under a location recognised by its caption, and level 3 a data series whose Tag
 * holds its ID. ShowUserControlPanel uses that depth to bring one panel to the front and records
 * it in m_activitedUserControl, which ShowRelatedHelp later reads to choose a help page. Dialogs
 * that change data call PopulateTreeView and then look nodes up again by full path rather than
 * keep node references taken before the rebuild. DragOver marks a target folder in m_selectedNode,
 * which the drop handler reads and then clears.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Media;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui.Diagnostics;
using DiverOffice.Gui.Diagnostics.DiverGateS;
using DiverOffice.Gui.Properties;
using Application = System.Windows.Forms.Application;
using Path = System.IO.Path;
using Process = System.Diagnostics.Process;
using Draretor.CalibrationCertificate;
using DiverOffice.Gui.Controls;
using Settings = DiverOffice.Gui.Properties.Settings;

namespace DiverOffice.Gui
{
	public partial class FormMainWindow : Form
	{
		/// <summary>
		/// Shows the data filter dialog and, when it returns Yes, rebuilds the tree and restores
		/// the user's place in it. The selected node's full path, expansion state and depth are
		/// captured before the rebuild. With no selection, the top node's path is used and the
		/// depth is taken as 0, so only the tree is rebuilt and the top-level match is reselected.
		/// </summary>
		private void ShowFormDataFilter(ButtonClicked bClicked)
		{
			FormDataFilter formDataFilter = new FormDataFilter(bClicked);
			try
			{
				string  fullPath    = treeViewBrowser.SelectedNode?.FullPath ?? treeViewBrowser.TopNode.FullPath;
				string  text        = fullPath;
				bool    isExpanded  = treeViewBrowser.SelectedNode?.IsExpanded ?? true;
				int     num         = treeViewBrowser.SelectedNode?.Level ?? 0;
				// A data-series node (depth 3) is restored through its parent folder, so text
				// points one level up while fullPath still names the series itself.
				if (num == 3)
				{
					text = treeViewBrowser.SelectedNode.Parent.FullPath;
					Convert.ToInt32(treeViewBrowser.SelectedNode.Tag);
				}
				// Any result other than Yes leaves the tree untouched, and the finally block still
				// disposes the dialog.
				if (DialogResult.Yes != formDataFilter.ShowDialog())
				{
					return;
				}
				PopulateTreeView();
				TreeNode treeNode = FindTreeNodeByFullPath(treeViewBrowser.Nodes, text);
				// Stops the before-expand handler from reloading series while selection and
				// expansion are restored programmatically; it is cleared again in the finally block.
				m_eventTreeViewBrowserBeforeExpandDisabled = true;
				TreeNode treeNode2 = null;
				// For a location, the location node is passed as both node arguments. For a folder
				// or series, the folder's parent location and the folder are passed. In both cases
				// the ID is -1 and expansion is forced.
				if (num == 1)
				{
					LoadTimeSeriesForLocation(-1, treeNode, treeNode, forceDataSeriesFolderNodeIsExpanded: true);
					// Both paths are resolved again after loading, so the selection uses nodes
					// from the tree as it now stands.
					treeNode  = FindTreeNodeByFullPath(treeViewBrowser.Nodes, text);
					treeNode2 = FindTreeNodeByFullPath(treeViewBrowser.Nodes, fullPath);
				}
				else if (num == 2 || num == 3)
				{
					LoadTimeSeriesForLocation(-1, treeNode.Parent, treeNode, forceDataSeriesFolderNodeIsExpanded: true);
					treeNode  = FindTreeNodeByFullPath(treeViewBrowser.Nodes, text);
					treeNode2 = FindTreeNodeByFullPath(treeViewBrowser.Nodes, fullPath);
				}
				// If the original path is not found after loading, the node found by text is
				// selected instead. For example, a missing series path "P\L\F\S" falls back to
				// "P\L\F".
				if (treeNode2 == null)
				{
					treeViewBrowser.SelectedNode = treeNode;
				}
				else
				{
					treeViewBrowser.SelectedNode = treeNode2;
					// Only a location that was expanded before the dialog is expanded again here.
					if (num == 1 && isExpanded)
					{
						treeViewBrowser.SelectedNode.Expand();
					}
				}
			}
			catch (CommunicationException e)
			{
				ResourceManagerWrapper.ShowCommunicationError(e);
			}
			catch (CustomBLException ex)
			{
				CustomBLException ex2 = ex;
				ResourceManagerWrapper.ShowBLCustomError(ex2.Message, ex2);
			}
			catch (Exception ex)
			{
				ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
			}
			finally
			{
				// Cleared on every exit, including the early return and caught errors, so the
				// tree's before-expand handling resumes.
				m_eventTreeViewBrowserBeforeExpandDisabled = false;
				formDataFilter.Dispose();
			}
		}

		/// <summary>
		/// Depth-first search by FullPath with ordinal comparison. Each level checks its own nodes
		/// first and then recurses into each child collection in order, returning the first match
		/// or null. For example, a depth-2 path is found after the root nodes, then the project's
		/// children, then each location's children have been checked.
		/// </summary>
		private TreeNode FindTreeNodeByFullPath(TreeNodeCollection collection, string fullPath)
		{
			TreeNode treeNode = collection.Cast<TreeNode>().FirstOrDefault((TreeNode tn) => string.Equals(tn.FullPath, fullPath));
			if (treeNode == null)
			{
				foreach (TreeNode item in collection.Cast<TreeNode>())
				{
					TreeNode treeNode2 = FindTreeNodeByFullPath(item.Nodes, fullPath);
					if (treeNode2 != null)
					{
						return treeNode2;
					}
				}
			}
			return treeNode;
		}

		/// <summary>
		/// Shows the communication dialog modally, reports any exception and disposes the dialog in
		/// finally.
		/// </summary>
		private void ShowFormCommunication()
		{
			FormCommunication formCommunication = new FormCommunication();
			try
			{
				formCommunication.ShowDialog();
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				ResourceManagerWrapper.ShowCommonError(ex2.Message, ex2);
			}
			finally
			{
				formCommunication.Dispose();
			}
		}

		/// <summary>
		/// Asks for confirmation, with a different message for a barometric location, then deletes
		/// the location. On success it removes the currently selected tree node, so it relies on
		/// that node being the one for locationID. A false result only shows a message; an
		/// exception shows the same message and then triggers a refresh.
		/// </summary>
		private void DeleteLocation(int locationID)
		{
			string text = AppStrings.appMsgDeleteRegularLocation;
			Location location = LocationController.GetInstance().GetLocation(locationID);
			if (location.IsBaro)
			{
				text = AppStrings.appMsgDeleteBaroLocation;
			}
			if (MessageBox.Show(text, ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
			{
				return;
			}
			try
			{
				// The GUI is disabled during the delete and re-enabled in finally, whatever the
				// outcome.
				Cursor = Cursors.WaitCursor;
				EnableGui(enable: false);
				if (LocationController.GetInstance().DeleteLocation(locationID))
				{
					treeViewBrowser.SelectedNode.Remove();
				}
				else
				{
					MessageBox.Show(AppStrings.appMsgDeleteLocationUnsuccessfully, ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				}
			}
			catch
			{
				MessageBox.Show(AppStrings.appMsgDeleteLocationUnsuccessfully, ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				ToolStripButtonRefresh_Click(this, null);
			}
			finally
			{
				EnableGui(enable: true);
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Turns on label editing for the tree and starts editing the selected node's label unless
		/// it is already being edited.
		/// </summary>
		private void EditProjectName()
		{
			treeViewBrowser.LabelEdit = true;
			if (!treeViewBrowser.SelectedNode.IsEditing)
			{
				treeViewBrowser.SelectedNode.BeginEdit();
			}
		}

		/// <summary>
		/// Returns true only when the name is unused and the rename, editor update and title update
		/// all succeed. A used name shows a warning and returns false without calling
		/// RenameProject. A DataBLException from the rename step is reported with its full text,
		/// other failures with their message only, and each of these returns false.
		/// </summary>
		private bool RenameProject(string newProjectName)
		{
			ProjectController instance = ProjectController.Instance;
			try
			{
				if (instance.ProjectNameUsed(newProjectName))
				{
					MessageBox.Show(AppStrings.appMsgProjectNameUsed, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					return false;
				}
				try
				{
					instance.RenameProject(newProjectName);
					UserControlProjectEditor.SetProjectName(newProjectName);
					SetApplicationTitleBarText(newProjectName);
				}
				catch (DataBLException ex)
				{
					ResourceManagerWrapper.ShowCommonError(ex.ToString(), ex);
					return false;
				}
			}
			catch (CustomBLException ex2)
			{
				CustomBLException ex3 = ex2;
				ResourceManagerWrapper.ShowBLCustomError(ex3.Message, ex3);
				return false;
			}
			catch (Exception ex2)
			{
				Exception ex4 = ex2;
				ResourceManagerWrapper.ShowCommonError(ex4.Message, ex4);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Uses image index 9 for an expanded data-series folder and 8 for a collapsed one. It sets
		/// both the normal and the selected image so the icon stays the same when the node is
		/// selected.
		/// </summary>
		private void SetDataSeriesTreeViewNodeImage(TreeNode dataSeriesFolderNode, bool dataSeriesFolderNodeIsExpanded)
		{
			if (dataSeriesFolderNodeIsExpanded)
			{
				dataSeriesFolderNode.SelectedImageIndex = 9;
				dataSeriesFolderNode.ImageIndex = 9;
			}
			else
			{
				dataSeriesFolderNode.SelectedImageIndex = 8;
				dataSeriesFolderNode.ImageIndex = 8;
			}
		}

		/// <summary>
		/// When the units dialog returns Yes, ShowUserControlPanel is run again so the panel for
		/// the selected node is reloaded.
		/// </summary>
		private void ShowFormUnits(object sender)
		{
			FormUnits formUnits = new FormUnits();
			try
			{
				if (formUnits.ShowDialog() == DialogResult.Yes)
				{
					ShowUserControlPanel(sender, null);
				}
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				ResourceManagerWrapper.ShowCommonError(ex2.Message, ex2);
			}
			finally
			{
				formUnits.Dispose();
			}
		}

		/// <summary>
		/// Enables or disables the menu items and toolbar buttons that depend on an open project.
		/// It then sets the title bar to include the project name, or to the bare application title
		/// when no project is open.
		/// </summary>
		private void ChangeGuiControls(bool isProjectOpened)
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				exportToolStripMenuItem.Enabled = isProjectOpened;
				toolStripMenuItemImport.Enabled = isProjectOpened;
				toolStripMenuItemPreferences.Enabled = isProjectOpened;
				toolStripMenuItemProjectDelete.Enabled = isProjectOpened;
				toolStripMenuItemProjectSettings.Enabled = isProjectOpened;
				toolStripMenuItemView.Enabled = isProjectOpened;
				toolStripMenuItemDiverGate.Enabled = isProjectOpened;
				toolStripButtonData.Enabled = isProjectOpened;
				toolStripButtonDiver.Enabled = isProjectOpened;
				toolStripButtonDiverGate.Enabled = isProjectOpened;
				toolStripButtonBarocomp.Enabled = isProjectOpened;
				if (isProjectOpened)
				{
					// The name comes from TempProject; if this throws, the error is shown and the
					// cursor is still restored in finally.
					SetApplicationTitleBarText(ProjectController.Instance.TempProject.ProjectName);
				}
				else
				{
					Text = ResourceManagerWrapper.ApplicationTitle;
				}
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				ResourceManagerWrapper.ShowCommonError(ex2.Message, ex2);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// For example, a project named Lake gives the application title followed by " [Lake]".
		/// </summary>
		private void SetApplicationTitleBarText(string projectName)
		{
			Text = ResourceManagerWrapper.ApplicationTitle + " [" + projectName + "]";
		}

		/// <summary>
		/// Brings the panel matching the selected node's depth to the front and fills it with data.
		/// The tree is disabled during the work and re-enabled in finally. If no node is selected,
		/// the resulting exception is caught and shown.
		/// </summary>
		private void ShowUserControlPanel(object sender, TreeViewEventArgs e)
		{
			Cursor = Cursors.WaitCursor;
			treeViewBrowser.Enabled = false;
			bool flag = true;
			try
			{
				int level = treeViewBrowser.SelectedNode.Level;
				switch (level)
				{
					case 0:
						SetUserControl(UserControlProjectEditor);
						break;
					case 1:
						SetUserControl(UserControlLocation);
						ProjectController.Instance.GetCurrentProjectID();
						int locationID = int.Parse(treeViewBrowser.SelectedNode.Tag.ToString());
						UserControlLocation.StartUserControlLocation(locationID);
						m_activitedUserControl = UserControlLocation;
						break;
					// For a folder under a location, the parent's Tag is the location ID and the
					// parent's Name is passed as the location name. Which panel is shown depends
					// on the folder's Text matching one of the localized folder captions.
					case 2:
					{
						int currentProjectID = ProjectController.Instance.GetCurrentProjectID();
						int arg = int.Parse(treeViewBrowser.SelectedNode.Parent.Tag.ToString());
						string arg2 = treeViewBrowser.SelectedNode.Parent.Name;
						if (treeViewBrowser.SelectedNode.Text.Equals(AppStrings.appTreeNodeManualMeasurement))
						{
							SetUserControl(UserControlManualMeasurements);
							UserControlManualMeasurements.PopulateDataGridWithManualMeasurements(currentProjectID, arg, arg2);
							m_activitedUserControl = UserControlManualMeasurements;
						}
						else if (treeViewBrowser.SelectedNode.Text.Equals(AppStrings.appTreeNodeLoggerSettings))
						{
							SetUserControl(UserControlLoggerSettings);
							UserControlLoggerSettings.PopulateDataWithLoggerSettings(arg);
							m_activitedUserControl = UserControlLoggerSettings;
						}
						else if (treeViewBrowser.SelectedNode.Text.Equals(AppStrings.appTreeNodeDiverFieldSettings))
						{
							SetUserControl(UserControlDiverFieldSettings);
							UserControlDiverFieldSettings.PopulateDataWithDiverFieldSettings(arg);
							m_activitedUserControl = UserControlDiverFieldSettings;
						}
						else if (treeViewBrowser.SelectedNode.Text.Equals(AppStrings.appTreeNodeDataSeries) && e?.Action != TreeViewAction.Collapse && (treeViewBrowser.SelectedNode.GetNodeCount(includeSubTrees: false) > 1 || m_prevNode?.Parent != treeViewBrowser.SelectedNode))
						{
							int dataSeriesId2 = Convert.ToInt32(treeViewBrowser.SelectedNode.Parent.Tag);
							SetUserControlDataViewer(0, dataSeriesId2);
						}
						break;
					}
					// A series node opens the viewer for that series. This is skipped when it is
					// the only series in its folder and the previous node was that folder.
					case 3:
						if (treeViewBrowser.SelectedNode.Parent.GetNodeCount(includeSubTrees: false) > 1 || m_prevNode != treeViewBrowser.SelectedNode.Parent)
						{
							int dataSeriesId = Convert.ToInt32(treeViewBrowser.SelectedNode.Tag);
							SetUserControlDataViewer(dataSeriesId, 0);
						}
						break;
				}
				flag = true;
			}
			catch (CommunicationException e2)
			{
				ResourceManagerWrapper.ShowCommunicationError(e2);
			}
			catch (DataBLException ex)
			{
				DataBLException ex2 = ex;
				ResourceManagerWrapper.ShowDBError(ex2.Message, ex2);
			}
			catch (CustomBLException ex)
			{
				CustomBLException ex3 = ex;
				ResourceManagerWrapper.ShowBLCustomError(ex3.Message, ex3);
			}
			catch (Exception ex)
			{
				Exception ex4 = ex;
				ResourceManagerWrapper.ShowCommonError(ex4.Message, ex4);
			}
			finally
			{
				treeViewBrowser.Enabled = flag;
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Brings the control to the front of its parent's z-order and records it as active, which
		/// ShowRelatedHelp reads.
		/// </summary>
		private void SetUserControl(UserControl userControl)
		{
			userControl.BringToFront();
			m_activitedUserControl = userControl;
		}

		/// <summary>
		/// Callers pass either a series ID with location 0, or 0 with a location ID. The chart and
		/// grid are filled only when PopulateData returns true.
		/// </summary>
		private bool SetUserControlDataViewer(int dataSeriesId, int locationId)
		{
			SetUserControl(UserControlDataViewer);
			if (!UserControlDataViewer.PopulateData(dataSeriesId, locationId))
			{
				return false;
			}
			UserControlDataViewer.PopulateDataIntoChart();
			UserControlDataViewer.PopulateDataIntoDataGridView();
			return true;
		}

		/// <summary>
		/// Opens the help page for the panel last recorded as active. The general page is used when
		/// none is recorded or the panel is not one of the six listed.
		/// </summary>
		private void ShowRelatedHelp()
		{
			if (m_activitedUserControl == null)
			{
				HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.1.html");
			}
			else if (m_activitedUserControl == UserControlProjectEditor)
			{
				HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.19.html");
			}
			else if (m_activitedUserControl == UserControlLocation)
			{
				HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.20.html");
			}
			else if (m_activitedUserControl == UserControlManualMeasurements)
			{
				HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.21.html");
			}
			else if (m_activitedUserControl == UserControlLoggerSettings)
			{
				HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.22.html");
			}
			else if (m_activitedUserControl == UserControlDiverFieldSettings)
			{
				HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.22a.html");
			}
			else if (m_activitedUserControl == UserControlDataViewer)
			{
				HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.23.html");
			}
			else
			{
				HelpManager.GetInstance().OpenHelp(this, "Diver-Office_UsersManual.1.1.html");
			}
		}

		/// <summary>
		/// Imports from a field device through its dialog and rebuilds the tree only when the
		/// dialog result is OK. The wait cursor is set before the dialog and reset in finally.
		/// </summary>
		private void ImportDiverMateAndDiverPocketData()
		{
			Cursor = Cursors.WaitCursor;
			FormFieldDevice formFieldDevice = new FormFieldDevice();
			try
			{
				formFieldDevice.ShowDialog();
				if (formFieldDevice.DialogResult == DialogResult.OK)
				{
					PopulateTreeView();
				}
			}
			catch (CustomBLException ex)
			{
				CustomBLException ex2 = ex;
				ResourceManagerWrapper.ShowBLCustomError(ex2.Message, ex2);
			}
			catch (DataBLException ex)
			{
				DataBLException ex3 = ex;
				ResourceManagerWrapper.ShowDBError(ex3.Message, ex3);
			}
			catch (Exception ex)
			{
				Exception ex4 = ex;
				ResourceManagerWrapper.ShowCommonError(ex4.Message, ex4);
			}
			finally
			{
				formFieldDevice.Dispose();
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Lets the base form handle every message first and then reacts only to message 537. For
		/// wParam 32768 it refreshes drive info through a controller instance that the using block
		/// disposes, then updates the port list. For 32772 it refreshes drive info, sets both
		/// removal flags and updates the port list. Any other wParam value is ignored.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg != 537)
			{
				return;
			}
			int num = m.WParam.ToInt32();
			switch (num)
			{
				default:
					return;
				case 32768:
					using (SychronizeDataController instance = SychronizeDataController.GetInstance())
					{
						instance.RefreshDriveInfo();
					}
					UpdateComPortsInDiverGateDiagnostics();
					return;
				case 32772:
					break;
			}
			SychronizeDataController.GetInstance().RefreshDriveInfo();
			// The message's LParam is not inspected, so both removal flags are set for every such
			// message.
			MachineInformation.GetInstance().ReadingUnitRemoved = true;
			MachineInformation.GetInstance().DiverGateRemoved = true;
			UpdateComPortsInDiverGateDiagnostics();
		}

		/// <summary>
		/// Looks up the diagnostics form by name among the open forms and, if one is found, has it
		/// reload its serial port list.
		/// </summary>
		private void UpdateComPortsInDiverGateDiagnostics()
		{
			if (Application.OpenForms["FormDiverGateSDiagnostics"] != null)
			{
				(Application.OpenForms["FormDiverGateSDiagnostics"] as FormDiverGateSDiagnostics).PopulateComboBoxSerialPorts();
			}
		}

		/// <summary>
		/// Saves whether the window is maximized and its desktop bounds before disposing the six
		/// panels and calling Utility.DisposeAll.
		/// </summary>
		private void FormMainWindow_FormClosing(object sender, FormClosingEventArgs e)
		{
			Settings.Default.DiverOfficeMaximized = WindowState == FormWindowState.Maximized;
			Settings.Default.DiverOfficePositionOnScreen = DesktopBounds;
			Settings.Default.Save();
			UserControlDataViewer.Dispose();
			UserControlDiverFieldSettings.Dispose();
			UserControlLocation.Dispose();
			UserControlLoggerSettings.Dispose();
			UserControlManualMeasurements.Dispose();
			UserControlProjectEditor.Dispose();
			Utility.DisposeAll();
		}

		/// <summary>
		/// Exports the manual measurements of the selected folder's parent location. The default
		/// file name joins the option caption and the location name with a hyphen, so caption
		/// Manual and location Well1 give Manual-Well1.
		/// </summary>
		private void ExportToFileToolStripMenuItem_Click(object sender, EventArgs e)
		{
			int locationID = int.Parse(treeViewBrowser.SelectedNode.Parent.Tag.ToString());
			Location location = LocationController.GetInstance().GetLocation(locationID);
			Location[] locations = new Location[1] { location };
			string filename = AppStrings.appManualMeasurementOption + "-" + treeViewBrowser.SelectedNode.Parent.Name;
			ExportManualMeasurements(locations, filename);
		}

		/// <summary>
		/// Shows a save dialog that starts in the project folder. Only on OK are the locations
		/// written to CSV, after which the user is offered to open the folder. Write errors, and
		/// any open error not handled inside OpenCsvFileFolder, are shown as a warning.
		/// </summary>
		private void ExportManualMeasurements(Location[] locations, string filename)
		{
            using (SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                InitialDirectory = ProjectController.Instance.CurrentProject.ProjectFolder
            })
            {
                saveFileDialog.Title = AppStrings.appExportManualMeasurementsTitle;
                saveFileDialog.Filter = AppStrings.appExportManualMeasurementsToCsvFile;
                saveFileDialog.FileName = filename;
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        ExportManualMeasurement.WriteManualMeasurementsToCsvFile(locations, saveFileDialog.FileName);
                        OpenCsvFileFolder(saveFileDialog.FileName);
                    }
                    catch (Exception ep)
                    {
                        MessageBox.Show(ep.Message, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

		/// <summary>
		/// Opens the data filter dialog with the ExportFolder button value.
		/// </summary>
		private void DiverDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			ShowFormDataFilter(ButtonClicked.ExportFolder);
		}

		/// <summary>
		/// After a Yes, runs explorer.exe with /select so the file is highlighted in its folder.
		/// The path is quoted so that spaces in it do not split the argument.
		/// </summary>
		private void OpenCsvFileFolder(string csvFilename)
		{
			if (MessageBox.Show(AppStrings.msgExportSuccessful_OpenFolderToViewFiles, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
			{
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					Process.Start(new ProcessStartInfo
					{
						FileName = "explorer.exe",
						Arguments = "/select, \"" + csvFilename + "\""
					});
				}
				catch (System.ComponentModel.Win32Exception)
				{
					// explorer.exe is there on Windows only; elsewhere the desktop opens the folder,
					// and without one the file is still exported, so the error is only logged.
					try { HelpManager.Open(Path.GetDirectoryName(csvFilename)); }
					catch (System.ComponentModel.Win32Exception ex) { nLogger.Error(ex, "Could not open the export folder"); }
				}
				// The default cursor is restored after either the explorer path or the fallback
				// path.
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Adds a manual measurement only when the selected folder is the manual measurement folder
		/// of a location. The new record is prefilled with the location ID, location name and the
		/// controller's length unit. The grid is reloaded only when the dialog returns OK.
		/// </summary>
		private void NewManualMeasurementtoolStripMenuItem_Click(object sender, EventArgs e)
		{
			int currentProjectID = ProjectController.Instance.GetCurrentProjectID();
			int activeLocationId = int.Parse(treeViewBrowser.SelectedNode.Parent.Tag.ToString());
			string locationName = treeViewBrowser.SelectedNode.Parent.Name;
			if (treeViewBrowser.SelectedNode.Text.Equals(AppStrings.appTreeNodeManualMeasurement))
			{
				ManualMeasurementController instance = ManualMeasurementController.GetInstance();
				using (FormManualMeasurements formManualMeasurements = new FormManualMeasurements())
				{
					ManualMeasurement manualMeasurement = new ManualMeasurement
					{
						LocationID = activeLocationId,
						LocationName = locationName,
						GuiUnit = instance.LengthUnit.GuiName
					};
					formManualMeasurements.NewAndEditManualMeasurement(manualMeasurement);
					if (DialogResult.OK == formManualMeasurements.ShowDialog())
					{
						UserControlManualMeasurements.PopulateDataGridWithManualMeasurements(currentProjectID, activeLocationId, locationName);
					}
				}
			}
		}

		private void BackupDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		private void RestoreDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Asks for a location name of at most 20 characters, trims it, validates it and rejects
		/// names that already exist. It then adds a non-barometric location, rebuilds the tree, and
		/// selects and expands the new node.
		/// </summary>
		private void ToolStripMenuItemAddLocation_Click(object sender, EventArgs e)
		{
			using (InputBox inputBox = new InputBox())
			{
				try
				{
					inputBox.Title = AppStrings.appMsgAddLocation;
					inputBox.LabelText = AppStrings.appMsgInputLocationName;
					inputBox.InputValueMaxLenght = 20;
					if (inputBox.ShowDialog() == DialogResult.OK)
					{
						string text = inputBox.InputValue.Trim();
						// IsValidLocationName returns a success flag and an error message, and the
						// message is shown when the flag is false.
						var (item, errormsg) = LocationController.IsValidLocationName(text);
						if (!item)
						{
							MessageBox.Show(errormsg, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
						}
						else
						{
							LocationController instance = LocationController.GetInstance();
							if (instance.DoesLocationNameExist(text))
							{
								MessageBox.Show(AppStrings.appMsgErrLocationAlreadyExist, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
							}
							else
							{
								instance.AddNewLocation(new Location(text, IsBaro: false));
								PopulateTreeView();
								// Each top-level node is searched for the new name with
								// FindNodeInTree, and the result becomes the selection.
								foreach (TreeNode node in treeViewBrowser.Nodes)
								{
									treeViewBrowser.SelectedNode = FindNodeInTree(node, text);
									treeViewBrowser.SelectedNode.Expand();
								}
							}
						}
					}
				}
				catch (CustomBLException ex)
				{
					CustomBLException ex2 = ex;
					ResourceManagerWrapper.ShowBLCustomError(ex2.Message, ex2);
				}
				catch (DataBLException ex)
				{
					ResourceManagerWrapper.ShowCommonError(ex.Message, ex);
				}
				catch (Exception e2)
				{
					ResourceManagerWrapper.ShowApplicationError(e2);
				}
			}
		}

		/// <summary>
		/// Only data-series nodes (depth 3) can be dragged, and only as a move.
		/// </summary>
		private void TreeViewBrowser_ItemDrag(object sender, ItemDragEventArgs e)
		{
			if (((TreeNode)e.Item).Level == 3)
			{
				DoDragDrop(e.Item, DragDropEffects.Move);
			}
		}

		/// <summary>
		/// Dropped files are accepted as a copy; anything else is offered as a move, and the drop
		/// handler decides whether it applies.
		/// </summary>
		private void TreeViewBrowser_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.Move;
			}
		}

		/// <summary>
		/// Handles two kinds of drop. Dropped files are passed to ImportDatMonFiles; a dragged
		/// series node is moved to the data-series folder last highlighted by DragOver and held in
		/// m_selectedNode. The finally block clears the highlight and resets m_selectedNode
		/// whatever happens.
		/// </summary>
		private void TreeViewBrowser_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					string[] sourceFilenames = (string[])e.Data.GetData(DataFormats.FileDrop);
					ImportDatMonFiles(sourceFilenames);
				}
				else if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode", autoConvert: false) && m_selectedNode != null)
				{
					TreeNode dataSeriesFolderNode = m_selectedNode;
					if (dataSeriesFolderNode.Text != AppStrings.appTreeNodeDataSeries)
					{
						e.Effect = DragDropEffects.None;
					}
					TreeNode treeNode = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
					// The move needs a distinct, non-root target that is shallower than the
					// source, in a location other than the source's, plus the user's confirmation.
					// For example, dragging a series from location A onto B's data-series folder
					// passes, but dropping it on A's own folder fails because the target's parent
					// equals the source's grandparent.
					if (dataSeriesFolderNode != null && dataSeriesFolderNode != treeNode && dataSeriesFolderNode.Level < treeNode.Level && dataSeriesFolderNode.Level != 0 && dataSeriesFolderNode.Parent != treeNode.Parent.Parent && MessageBox.Show(string.Format(CultureInfo.CurrentCulture, AppStrings.appMsgAreYouSureToMoveDataSeries, treeNode.Text, treeNode.Parent.Parent.Text, dataSeriesFolderNode.Parent.Text), ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						DataController instance = DataController.GetInstance();
						int dataSeriesID = Convert.ToInt32(treeNode.Tag);
						TreeNode firstNode = dataSeriesFolderNode.FirstNode;
						// The Tag of the target folder's first series, which is 0 when the folder
						// has no children, supplies the series whose compensation method is
						// compared.
						int num = Convert.ToInt32(firstNode?.Tag);
						int targetLocationID = int.Parse(m_selectedNode.Parent.Tag.ToString());
						// When automatic merging is on and the target folder has series, the
						// dragged series is merged into one of them. Otherwise it is relocated and
						// a copy of its node is added under the target folder.
						if (ProjectController.Instance.GetMergeTimeSeriesOption() == MergeTimeSeries.Auto && dataSeriesFolderNode.GetNodeCount(includeSubTrees: false) != 0)
						{
							BarometricCompensationMethod barometricCompensationMethod = instance.GetBarometricCompensationMethod(num);
							BarometricCompensationMethod barometricCompensationMethod2 = instance.GetBarometricCompensationMethod(dataSeriesID);
							// Compatible compensation methods are merged directly. Otherwise the
							// user must agree to the removal message, and the merge then runs with
							// removeOtherIfExists set to true.
							if (BarometricCompensationHelper.BaroCompMethodsCompatibleForMerging(barometricCompensationMethod, barometricCompensationMethod2))
							{
								int dataSeriesIDThatBecameBigger = instance.MergeDataSeriesIntoOtherDataSeries(targetLocationID, dataSeriesID, removeOtherIfExists: false);
								// After merging, the dragged series is deleted, the target
								// location's series are reloaded with the ID of the merged series,
								// and the source folder's icon is set to collapsed.
								instance.DeleteDataSeries(dataSeriesID);
								LoadTimeSeriesForLocation(dataSeriesIDThatBecameBigger, dataSeriesFolderNode.Parent, dataSeriesFolderNode, forceDataSeriesFolderNodeIsExpanded: true);
								SetDataSeriesTreeViewNodeImage(treeNode.Parent, dataSeriesFolderNodeIsExpanded: false);
							}
							else if (MessageBox.Show(string.Format(CultureInfo.CurrentCulture, AppStrings.msgRemoveCompensatedDataAfterMerge2, treeNode.Parent.Parent.Text, dataSeriesFolderNode.Parent.Text), ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
							{
								int dataSeriesIDThatBecameBigger2 = instance.MergeDataSeriesIntoOtherDataSeries(targetLocationID, dataSeriesID, removeOtherIfExists: true);
								instance.DeleteDataSeries(dataSeriesID);
								LoadTimeSeriesForLocation(dataSeriesIDThatBecameBigger2, dataSeriesFolderNode.Parent, dataSeriesFolderNode, forceDataSeriesFolderNodeIsExpanded: true);
								SetDataSeriesTreeViewNodeImage(treeNode.Parent, dataSeriesFolderNodeIsExpanded: false);
							}
							else
							{
								// Declined: nothing was merged, so the series stays where it is.
								return;
							}
						}
						else
						{
							instance.ChangeDataSeriesLocation(targetLocationID, dataSeriesID);
							// A clone is added because the original node stays in the source
							// folder until it is removed below, and a TreeNode cannot belong to
							// two collections at once.
							dataSeriesFolderNode.Nodes.Add((TreeNode)treeNode.Clone());
							dataSeriesFolderNode.Expand();
						}
						// Removed on every path that merged or moved the series.
						treeNode.Remove();
						// The shared DataController instance is released once the merge or move is
						// finished.
						DataController.DisposeInstanceIfExists();
					}
				}
			}
			catch (Exception ex)
			{
				Exception ex2 = ex;
				ResourceManagerWrapper.ShowCommonError(ex2.Message, ex2);
			}
			finally
			{
				if (m_selectedNode != null)
				{
					m_selectedNode.BackColor = Color.White;
					m_selectedNode.ForeColor = Color.Black;
					m_selectedNode = null;
				}
				Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Converts the screen coordinates of a drag event to tree client coordinates and returns
		/// the node there, or null.
		/// </summary>
		private TreeNode FindTreeNode(int X, int Y)
		{
			Point point = treeViewBrowser.PointToClient(new Point(X, Y));
			return treeViewBrowser.GetNodeAt(point);
		}

		/// <summary>
		/// Highlights a data-series folder under the cursor as the drop target, remembers it in
		/// m_selectedNode and restores the colors of the folder highlighted before. File drags and
		/// other nodes leave the current highlight unchanged.
		/// </summary>
		private void TreeViewBrowser_DragOver(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				TreeNode treeNode = FindTreeNode(e.X, e.Y);
				if (treeNode != null && treeNode.Level == 2 && treeNode.Text == AppStrings.appTreeNodeDataSeries)
				{
					treeNode.BackColor = Color.DarkBlue;
					treeNode.ForeColor = Color.White;
					if (m_selectedNode != null && m_selectedNode != treeNode)
					{
						m_selectedNode.BackColor = Color.White;
						m_selectedNode.ForeColor = Color.Black;
					}
					m_selectedNode = treeNode;
				}
			}
		}

		/// <summary>
		/// Restores the highlighted node's normal colors when the drag leaves the tree.
		/// </summary>
		private void TreeViewBrowser_DragLeave(object sender, EventArgs e)
		{
			if (m_selectedNode != null)
			{
				m_selectedNode.BackColor = Color.White;
				m_selectedNode.ForeColor = Color.Black;
			}
		}
	}
}
