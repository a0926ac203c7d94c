/*
 * Holds a chosen DatabaseType for XML serialization, defaulting to DatabaseType.NULL;
 * XmlSerializer handles only public members, so DBType carries the value.
 */
using System.Xml.Serialization;


namespace DiverOffice.DB
{
    [XmlRootAttribute("SelectedDataBaseType", Namespace = "",
    IsNullable = false)]
    public class SelectedDataBaseType
    {
        [XmlElement]
        private DatabaseType m_type = DatabaseType.NULL;

        public DatabaseType DBType
        {
            get { return m_type; }
            set { m_type = value; }
        }
    }
}
