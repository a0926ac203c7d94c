/*
 * Describes one selectable user-interface language by ID, name and extension. It also builds the
 * restart prompt shown when switching to that language, with the text chosen by the extension and
 * written in that language.
 */
namespace DiverOffice.BL
{
    /// <summary>
    /// This is software language
    /// </summary>
    public class Language
    {
        private int m_id;
        private string m_name;
        private string m_extension;

        private const int INVALID_LANGUAGE_ID = -1;

        public Language(int id, string name, string extension)
        {
            m_id = id;
            m_name = name;
            m_extension = extension;
        }

        #region Properties()

        public int Id
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        public string Extension
        {
            get { return m_extension; }
            set { m_extension = value; }
        }

        #endregion

        /// <summary>
        /// This function is to get warning message for language added.
        /// </summary>
        public string ChangeLanguageWarning()
        {
            string warning;
            // Matching on the extension is exact and case-sensitive. An unrecognised or null
            // extension falls to the default and yields an empty string.
            switch (Extension)
            {
                case ("en"):
                    warning = "To load the language selected, Diver-Office needs to be restarted. Would you like to change it now?";
                    break;
                case ("nl"):
                    warning = "Om de geselecteerde taal in te laden moet Diver-Office worden herstart. Wilt u de wijziging nu doorvoeren?";
                    break;
                case ("pt"):
                    warning = "Para carregar o idioma selecionado, o Diver-Office precisa ser reiniciado. Você gostaria de alterá-lo agora?";
                    break;
                case ("es"):
                    warning = "Para cargar el idioma seleccionado, es necesario reiniciar el Diver-Office. ¿Desea cambiarlo ahora?";
                    break;
                case ("fr"):
                    warning = "Pour charger la langue sélectionnée, Diver-Office doit être redémarré. Souhaitez-vous la modifier ?";
                    break;
                case ("de"):
                    warning = "Um die gewählte Sprache zu laden, muss Diver-Office neu gestartet werden. Möchten Sie die Änderung jetzt vornehmen?";
                    break;
                case ("zh-CHS"):
                    warning = "必须重启Diver-Office软件，才能导入所选语言，您现在需要重启软件吗？";
                    break;
                case ("pl"):
                    warning = "Aby zmienić język interfejsu, trzeba zamknąć i ponownie uruchomić program. Czy chcesz kontynuować?";
                    break;
                default:
                    warning = "";
                    break;
            }
            return warning;
        }

        /// <summary>
        /// The restart notice alone: the first sentence of the warning in this language.
        /// </summary>
        public string ChangeLanguageText()
        {
            string warning = ChangeLanguageWarning();
            // Cuts after the first period followed by a space, keeping the period. For the English
            // text this leaves the sentence ending in "restarted.". Text with no ". ", including
            // the empty default, is returned whole.
            int end = warning.IndexOf(". ");
            return end < 0 ? warning : warning.Substring(0, end + 1);
        }

        /// <summary>
        /// The restart question in the new language, followed by the one in the current language.
        /// </summary>
        public static string ChangeLanguageMessage(Language newLanguage, Language currentLanguage)
        {
            string message = newLanguage.ChangeLanguageWarning();
            // The current language's question is appended only when the extensions differ. A null
            // current language, or one with the same extension, gives the new language's text
            // alone. newLanguage itself must not be null.
            if (currentLanguage != null && currentLanguage.Extension != newLanguage.Extension)
            {
                message += System.Environment.NewLine + System.Environment.NewLine + currentLanguage.ChangeLanguageWarning();
            }
            return message;
        }
    }
}
