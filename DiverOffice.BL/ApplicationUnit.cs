/*
 * Holds one unit of measure as a read-only record of numeric ID, resource key, export name and GUI
 * name, all set once by the constructor.
 */
using System;


namespace DiverOffice.BL
{
    public class ApplicationUnit:IDisposable
    {
        private int m_unitID;
        private String m_resourceName;
        private String m_exportName;
        private String m_guiName;

        /// <summary>
        /// Empty: the class holds only an int and strings, so calling it has no effect.
        /// ApplicationUnitSelections.Dispose calls it for each unit.
        /// </summary>
        public void Dispose()
        {
           
        }

        public ApplicationUnit(int unitID, String resourceName, String exportName, String guiName)
        {
            m_unitID = unitID;
            m_resourceName = resourceName;
            m_exportName = exportName;
            m_guiName = guiName;
        }

        public int UnitID
        {
            get
            {
                return m_unitID;
            }
        }

        public String ResourceName
        {
            get
            {
                return m_resourceName; 
            }
        }
        
        public String ExportName
        {
            get
            {
                return m_exportName;
            }
        }

        public String GuiName
        {
            get
            {
                return m_guiName;
            }
        }


    }
}
