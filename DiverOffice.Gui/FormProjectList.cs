using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DiverOffice.BL;

namespace DiverOffice.Gui
{
    /// <summary>
    /// Lists the projects in the database. On OK the chosen project is loaded and current.
    /// </summary>
    public class FormProjectList : Form
    {
        private readonly ListBox m_listBoxProjects;

        public FormProjectList()
        {
            Text = "Open project";
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 320);

            m_listBoxProjects = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            m_listBoxProjects.DoubleClick += ButtonOk_Click;
            DataTable projects = ProjectController.Instance.GetProjectList();
            m_listBoxProjects.DisplayMember = "project_name";
            m_listBoxProjects.ValueMember = "project_id";
            m_listBoxProjects.DataSource = projects;

            var buttonOk = new Button { Text = "OK" };
            buttonOk.Click += ButtonOk_Click;
            var buttonCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var panelBottom = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Padding = new Padding(6) };
            panelBottom.Controls.Add(buttonCancel);
            panelBottom.Controls.Add(buttonOk);
            Controls.Add(m_listBoxProjects);
            Controls.Add(panelBottom);
            AcceptButton = buttonOk;
            CancelButton = buttonCancel;

            // The current project is selected at first.
            int currentProjectId = ProjectController.Instance.GetCurrentProjectID();
            foreach (DataRowView row in m_listBoxProjects.Items)
            {
                if (Convert.ToInt32(row["project_id"]) == currentProjectId)
                {
                    m_listBoxProjects.SelectedItem = row;
                }
            }
        }

        private void ButtonOk_Click(object sender, EventArgs e)
        {
            if (m_listBoxProjects.SelectedValue == null)
            {
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                if (ProjectController.Instance.LoadProject(Convert.ToInt32(m_listBoxProjects.SelectedValue)))
                {
                    DialogResult = DialogResult.OK;
                }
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
