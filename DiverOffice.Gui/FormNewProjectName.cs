using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Asks for the name of a new project. On OK the project exists, with its folder, and is the
    /// current project.
    /// </summary>
    public class FormNewProjectName : Form
    {
        private readonly TextBox m_textBoxName;

        public FormNewProjectName()
        {
            Text = "New project";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 110);

            var label = new Label { Text = "Project name:", Location = new Point(12, 12), AutoSize = true };
            m_textBoxName = new TextBox { Location = new Point(12, 36), Width = 336, MaxLength = 50 };
            var buttonOk = new Button { Text = "OK", Location = new Point(192, 72) };
            buttonOk.Click += ButtonOk_Click;
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 72) };
            Controls.AddRange(new Control[] { label, m_textBoxName, buttonOk, buttonCancel });
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            string name = m_textBoxName.Text.Trim();
            // The name becomes a folder name, so it must be one.
            if (name.Length == 0 || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                MessageBox.Show(AppStrings.appMsgInvalidProjectName, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                m_textBoxName.Focus();
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                ProjectController projectController = ProjectController.Instance;
                if (projectController.ProjectNameUsed(name))
                {
                    MessageBox.Show(AppStrings.appMsgProjectNameUsed, ResourceManagerWrapper.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    m_textBoxName.Focus();
                    return;
                }
                projectController.CreateFolderByProjectName(name);
                projectController.CreateProject(name);
                projectController.LoadProject(projectController.GetCurrentProjectID());
                DialogResult = DialogResult.OK;
            }
            catch (DataBLException ex)
            {
                ResourceManagerWrapper.ShowDBError(ex.Message, ex);
            }
            catch (CustomBLException ex)
            {
                ResourceManagerWrapper.ShowBLCustomError(ex.Message, ex);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }
    }
}
