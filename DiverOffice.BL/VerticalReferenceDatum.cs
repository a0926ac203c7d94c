/*
 * Holds a datum's id, resource key and display name, with no setters, built either from three
 * values or as a copy of another instance. ShortDatumName derives a compact label from the display
 * name each time it is read.
 */
namespace DiverOffice.BL
{
    using DiverOffice.DB;
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Text;

    public class VerticalReferenceDatum
    {
        private int m_id = -1;
        private string m_resourceName = string.Empty;
        private string m_guiName = string.Empty;

        public VerticalReferenceDatum(int id, string resourceName, string guiName)
        {
            this.m_id = id;
            this.m_resourceName = resourceName;
            this.m_guiName = guiName;
        }

        /// <summary>
        /// Copies the three values from another instance; a null argument throws.
        /// </summary>
        public VerticalReferenceDatum(VerticalReferenceDatum verticalReferenceDatum)
        {
            this.m_id = verticalReferenceDatum.ID;
            this.m_resourceName = verticalReferenceDatum.ResourceName;
            this.m_guiName = verticalReferenceDatum.GuiName;
        }

        public int ID
        {
            get
            {
                return this.m_id;
            }
        }

        public string ResourceName
        {
            get
            {
                return this.m_resourceName;
            }
        }

        public string GuiName
        {
            get
            {
                return this.m_guiName;
            }
        }

        /// <summary>
        /// The display name shortened: the initial of each capitalised word, and the words with
        /// digits or in capitals whole, e.g. "MSL" for Mean Sea Level, "NAVD 1988", "NGF IGN69".
        /// </summary>
        public string ShortDatumName
        {
            get
            {
                StringBuilder shortName = new StringBuilder();
                // Splits on spaces and hyphens and drops empty pieces, so "Mean Sea Level" gives
                // Mean, Sea and Level.
                foreach (string word in this.m_guiName.Split(new char[] { ' ', '-' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // A word with a digit or in all capitals is kept whole and spaced from earlier
                    // text, so "NAVD 1988" stays "NAVD 1988".
                    if (word.Any(char.IsDigit) || word.All(char.IsUpper))
                    {
                        shortName.Append(shortName.Length > 0 ? " " : string.Empty).Append(word);
                    }
                    else if (char.IsUpper(word[0]))
                    {
                        // Any other word starting with a capital adds only that letter, with no
                        // space, so Mean, Sea and Level give "MSL"; lowercase words such as "of"
                        // add nothing.
                        shortName.Append(word[0]);
                    }
                }
                return shortName.ToString();
            }
        }
    }
}
