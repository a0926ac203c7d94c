/*
 * Makes the application single-instance: a later launch is routed to the running process, which
 * passes that launch's command-line arguments to the main window for import.
 */
using Microsoft.VisualBasic.ApplicationServices;
using System.Collections.Generic;

namespace DiverOffice.Gui {
    public class SingleInstanceController : WindowsFormsApplicationBase {
        public SingleInstanceController() {
            IsSingleInstance = true;
            StartupNextInstance += new StartupNextInstanceEventHandler(This_StartupNextInstance);
        }

        /// <summary>
        /// Runs in the first instance; if the later launch gave any arguments, they go to
        /// ImportDatMonFiles as an array, otherwise nothing happens.
        /// </summary>
        private void This_StartupNextInstance(object sender,
                                              StartupNextInstanceEventArgs e) {
            var fileNames = new List<string>();
            for (int i = 0; i < e.CommandLine.Count; i++) {
                fileNames.Add(e.CommandLine[i]);
            }
            var appform = this.MainForm as FormMainWindow;
            if (fileNames.Count > 0) 
            {
                appform.ImportDatMonFiles(fileNames.ToArray());
            }
        }

        protected override void OnCreateMainForm() {
            MainForm = new FormMainWindow();
        }
    }
}
