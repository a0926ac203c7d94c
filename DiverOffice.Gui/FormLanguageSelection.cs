/*
 * Lets the user choose an interface language and saves the choice through the LanguageController
 * singleton. The constructor builds the controls, then fills a drop-down with the available
 * languages and preselects the current one. The OK handler compares the choice with the language
 * read at construction: it saves it directly, asks for confirmation first, or cancels.
 */
using DiverOffice.BL;
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace DiverOffice.Gui {
    public class FormLanguageSelection : Form {
        Language[] m_languages;
        Language m_currentLanguage;

        private IContainer components;
        private ComboBox comboBoxLanguages;
        private Button buttonOk;
        private Label label1;

        public FormLanguageSelection() {
            InitializeComponent();
            PopulateLanguagesComboBox();
        }

        private void PopulateLanguagesComboBox() {
            LanguageController lc = LanguageController.GetInstance();
            this.m_languages = lc.GetAllLanguages;
            this.m_currentLanguage = lc.GetCurrentLanguage();
            int selected = 0;
            int counter = 0;
            foreach (Language l in m_languages) {
                // Languages other than "en" are listed only if a folder with their extension
                // exists in the application base directory.
                if (l.Extension != "en" && !Directory.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, l.Extension))) {
                    continue;
                }
                // counter counts listed languages that are not current, so at the match it equals
                // that language's combo index; e.g. listed A, B(current) gives selected 1. With no
                // current language, or none matching, index 0 is chosen.
                if (m_currentLanguage != null) {
                    if (m_currentLanguage.Name == l.Name) {
                        selected = counter;
                    } else {
                        counter++;
                    }
                }
                comboBoxLanguages.Items.Add(l.Name.ToString());
            }
            comboBoxLanguages.SelectedIndex = selected;
        }

        private void ButtonOk_Click(object sender, EventArgs e) {
            LanguageController lc = LanguageController.GetInstance();
            // Combo items hold only names, so the Language object is looked up again by name.
            Language selectedLanguage = lc.GetLanguage(comboBoxLanguages.SelectedItem.ToString());
            // With no language set yet, the choice is saved without confirmation and an
            // information message follows.
            if (m_currentLanguage == null) {
                lc.UpdateCurrentLanguage(selectedLanguage.Id);
                base.DialogResult = DialogResult.OK;
                MessageBox.Show(selectedLanguage.ChangeLanguageText(), ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else if (selectedLanguage.Name != m_currentLanguage.Name) {
                if (MessageBox.Show(Language.ChangeLanguageMessage(selectedLanguage, m_currentLanguage), ResourceManagerWrapper.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                    lc.UpdateCurrentLanguage(selectedLanguage.Id);
                    base.DialogResult = DialogResult.OK;
                } else {
                    base.DialogResult = DialogResult.Cancel;
                }
            } else {
                base.DialogResult = DialogResult.Cancel;
            }
            // The form is disposed when first choosing a language or after a confirmed change.
            if (m_currentLanguage == null || base.DialogResult == DialogResult.OK) {
                Dispose();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormLanguageSelection));
            this.comboBoxLanguages = new ComboBox();
            this.buttonOk = new Button();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // comboBoxLanguages
            // 
            resources.ApplyResources(this.comboBoxLanguages, "comboBoxLanguages");
            this.comboBoxLanguages.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLanguages.FormattingEnabled = true;
            this.comboBoxLanguages.Name = "comboBoxLanguages";
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Click += new EventHandler(this.ButtonOk_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // FormLanguageSelection
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.comboBoxLanguages);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLanguageSelection";
            this.ShowIcon = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
