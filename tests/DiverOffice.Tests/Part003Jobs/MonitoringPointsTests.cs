using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DiverOffice.BL;
using DiverOffice.Gui;
using DiverOffice.Gui.Properties;
using DiverOffice.Tests.Part007;
using Xunit;

namespace DiverOffice.Tests.Part003Jobs
{
    /// <summary>
    /// Monitoring points through the calls FormMainWindow makes: dragging a series to another point,
    /// a click in the tree after a keyboard expand, the export of Diver settings per point, and the
    /// "Set as baro for all" item that needs a licence.
    /// </summary>
    [Collection("Database")]
    public class MonitoringPointsTests : BLDatabase
    {
        /// <summary>
        /// Starts the main window on the test's database, as SingleInstanceController does. Once the
        /// window's start, with the dialogs it shows, has ended, setup makes the test's points and
        /// series, the tree is refreshed as the Refresh button does, and job runs on the window and
        /// its tree. answer gets each modal window the job opens and returns true once it has dealt
        /// with it, else the window is closed. (The points are made after the start: under Mono, a
        /// tree that scrolls while the splash thread still runs can wait forever. The window's messages
        /// are pumped here until it is closed: under Mono, a close that falls in a nested message loop
        /// can leave Application.Run waiting.)
        /// </summary>
        internal static void InMainWindow(string folder, Action setup, Func<Form, bool> answer, Action<FormMainWindow, TreeView> job)
        {
            foreach (string key in new[] { "DatabaseFolder", "LogfileFolder", "ProjectFolder", "ProjectFoler" })
            {
                ConfigurationManager.AppSettings[key] = folder;
            }
            Utility.DisposeAll();
            Settings.Default.firstTimeLaunchingFreeDO = false;

            bool shown = false, started = false, done = false;
            Exception failed = null;
            ImportJobsTests.WithModalAnswers(form => started && answer(form), () =>
            {
                var main = new FormMainWindow();
                main.Shown += (sender, e) => shown = true;
                var timer = new System.Windows.Forms.Timer { Interval = 300 };
                timer.Tick += (sender, e) =>
                {
                    if (!shown || Application.OpenForms.Cast<Form>().Any(f => f.Modal))
                    {
                        return;
                    }
                    if (!started)
                    {
                        started = true;
                        main.BeginInvoke(new Action(() =>
                        {
                            try
                            {
                                setup();
                                typeof(FormMainWindow).GetMethod("ToolStripButtonRefresh_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
                                job(main, (TreeView)typeof(FormMainWindow).GetField("treeViewBrowser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main));
                            }
                            catch (Exception ex) { failed = ex; }
                            finally { done = true; }
                        }));
                    }
                    else if (done)
                    {
                        timer.Stop();
                        main.Close();
                    }
                };
                timer.Start();
                main.Show();
                while (!main.IsDisposed)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }
                timer.Stop();
            });

            Assert.True(done);
            if (failed != null)
            {
                ExceptionDispatchInfo.Capture(failed).Throw();
            }
        }

        /// <summary>A point's node in the main window's tree, expanded, which loads its series as a click on its + does.</summary>
        internal static TreeNode ExpandedPoint(TreeView tree, string name)
        {
            TreeNode point = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Name == name);
            point.Expand();
            return point;
        }

        private static TreeNode SeriesFolder(TreeNode point)
        {
            return point.Nodes.Cast<TreeNode>().Single(n => n.Text == AppStrings.appTreeNodeDataSeries);
        }

        private void Compensate(int series, string wellName, BarometricCompensationMethod method)
        {
            LocationController locations = LocationController.GetInstance();
            Location well = locations.GetExistingLocation(wellName);
            well.BaroLocationID = locations.GetExistingLocation("baro").ID;
            well.CableLength = new ValueUnit(10, "m");
            locations.ModifyLocation(well);

            var compensation = new BarometerCompensationController { BaroCompensationMethod = method };
            using (DataController dataController = DataController.GetInstance())
            {
                compensation.ValidateAndCompensateDataSeries(dataController.GetDataSeriesWithoutDataPoints(series), locations, dataController);
            }
            Assert.Single(compensation.BaroCompDoneDataSeriesList);
        }

        /// <summary>
        /// TreeViewBrowser_DragDrop merges when the project's option reads Auto,
        /// otherwise moves the series, and then lets DataController go.
        /// </summary>
        [Fact]
        public void DropASeries_MergesUnderTheAutoOption_AndTheDatabaseStaysOpenAfterTheMove()
        {
            int moved = ImportMon("well b", "..00-A1234  214", 1030, 1031);
            Location target = LocationController.GetInstance().AddNewLocation(new Location("well a", false));
            ProjectController projects = ProjectController.Instance;
            Assert.NotEqual(MergeTimeSeries.Auto, projects.GetMergeTimeSeriesOption());
            projects.TempProject.MergeTimeSeriesOption = MergeTimeSeries.Auto;
            Assert.Equal(MergeTimeSeries.Auto, projects.GetMergeTimeSeriesOption());

            Assert.True(DataController.GetInstance().ChangeDataSeriesLocation(target.ID, moved));
            DataController.DisposeInstanceIfExists();

            Assert.Equal((target.ID, "well a"), DataController.GetInstance().GetLocationIdAndNameFromDataSeries(moved));
            Assert.Equal(1, projects.GetProjectList().Rows.Count);
        }

        /// <summary>
        /// A series dropped on the series of a point whose series are compensated otherwise, under the
        /// Auto option: the user confirms the move, then declines the merge that drops the compensated
        /// data. The series stays in its point, in the database and in the tree.
        /// </summary>
        [Fact]
        public void DropASeries_DecliningTheMergeOfAnotherCompensation_LeavesItInItsPoint()
        {
            int kept = 0, dropped = 0;
            var answers = new[] { DialogResult.Yes, DialogResult.No };
            int questions = 0;
            TreeNode droppedNode = null, droppedFolder = null;
            InMainWindow(folder, () =>
            {
                ImportMon("baro", "BB00-B0001  214", 1000, 1001);
                kept = ImportMon("well a", "..00-A1234  214", 1030, 1041);
                dropped = ImportMon("well b", "..00-A1235  214", 1030, 1041);
                Compensate(kept, "well a", BarometricCompensationMethod.WaterColumnAboveDiver);
                Compensate(dropped, "well b", BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnCableLength);
            }, form =>
            {
                form.DialogResult = answers[Math.Min(questions++, 1)];
                return true;
            }, (main, tree) =>
            {
                ProjectController.Instance.TempProject.MergeTimeSeriesOption = MergeTimeSeries.Auto;
                TreeNode target = SeriesFolder(ExpandedPoint(tree, "well a"));
                droppedFolder = SeriesFolder(ExpandedPoint(tree, "well b"));
                droppedNode = droppedFolder.Nodes.Cast<TreeNode>().Single();
                // As TreeViewBrowser_DragOver marks the folder under the mouse.
                typeof(FormMainWindow).GetField("m_selectedNode", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, target);

                var drop = new DragEventArgs(new DataObject(typeof(TreeNode).FullName, droppedNode), 0, 0, 0, DragDropEffects.Move, DragDropEffects.Move);
                typeof(FormMainWindow).GetMethod("TreeViewBrowser_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { tree, drop });
            });

            Assert.Equal(2, questions);
            Assert.Same(droppedFolder, droppedNode.Parent);
            Assert.Equal("well b", DataController.GetInstance().GetLocationIdAndNameFromDataSeries(dropped).Item2);
            Assert.Equal("well a", DataController.GetInstance().GetLocationIdAndNameFromDataSeries(kept).Item2);
        }

        /// <summary>
        /// A point expanded with the keyboard, then another point clicked with the mouse: the clicked
        /// point is the one selected.
        /// </summary>
        [Fact]
        public void ClickAfterAKeyboardExpand_SelectsTheClickedPoint()
        {
            TreeNode clicked = null, selected = null;
            InMainWindow(folder, () =>
            {
                ImportMon("well c", "..00-A1234  214", 1030);
                ImportMon("well d", "..00-A1235  214", 1030);
            }, form => false, (main, tree) =>
            {
                TreeNode point = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Name == "well c");
                tree.SelectedNode = point;
                typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { new KeyEventArgs(Keys.Right) });
                Assert.True(point.IsExpanded);

                clicked = tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Name == "well d");
                var click = new MouseEventArgs(MouseButtons.Left, 1, clicked.Bounds.X + 2, clicked.Bounds.Y + clicked.Bounds.Height / 2, 0);
                typeof(FormMainWindow).GetMethod("TreeViewBrowser_MouseClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { tree, click });
                selected = tree.SelectedNode;
            });

            Assert.Same(clicked, selected);
        }

        /// <summary>
        /// Export > Diver settings [Lic]: the handler's calls, one row per monitoring point; a point
        /// without a Diver keeps only its name and the last download time.
        /// </summary>
        [Fact]
        public void ExportDiverSettings_WritesOneRowPerPointWithItsDiver()
        {
            ImportMon("well c", "..00-A1234  214", 1030);
            LocationController locations = LocationController.GetInstance();
            locations.AddNewLocation(new Location("well d", false));
            var points = locations.AllLocationsInCurrentProject.ToList();
            var settings = points.Select(l => { LocationLoggerSettings s = locations.GetLocationLoggerSettings(l.ID); s.LocationId = l.ID; return s; }).ToList();
            string file = Path.Combine(folder, "diver settings.csv");

            ExportLoggerSettings.WriteDiverSettingsPerLocation(points, settings, file);

            string[] lines = File.ReadAllLines(file, Encoding.Unicode);
            Assert.Equal(3, lines.Length);
            Assert.Contains(lines, l => l.StartsWith("well d,,,,,,,"));
            Assert.Contains(lines, l => l.StartsWith("well c,") && l.Contains("A1234"));
        }

        /// <summary>
        /// "Set as baro for all" is switched on only by the licence; without one it stays hidden.
        /// </summary>
        [Fact]
        public void SetAsBaroForAll_IsHiddenWithoutALicence()
        {
            Assert.Null(ApplicationController.License);
            Assert.Equal(false, new ComponentResourceManager(typeof(FormMainWindow)).GetObject("setAsBaroForAllToolStripMenuItem.Visible"));
        }
    }
}
