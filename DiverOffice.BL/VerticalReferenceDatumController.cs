/*
 * Lazily created single instance that loads all vertical reference datums from the database on
 * first use and hands out the resulting collection. Dispose releases the collection and clears the
 * static instance, so the next GetInstance call reloads from the database.
 */
namespace DiverOffice.BL
{
    using DiverOffice.DB;
    using System.Runtime.CompilerServices;

    public class VerticalReferenceDatumController
    {
        protected static VerticalReferenceDatumController m_verticalReferenceDatumController = null;
        private VerticalReferenceDatumCollection m_verticalReferenceDatumCollection;

        protected VerticalReferenceDatumController()
        {
            IDataDB iDataDB = DataDBController.GetInstance().IDataDB;
            this.m_verticalReferenceDatumCollection = new VerticalReferenceDatumCollection(iDataDB.LoadAllVerticalReferenceDatum());
        }

        public static VerticalReferenceDatumController GetInstance()
        {
            if (m_verticalReferenceDatumController == null)
            {
                m_verticalReferenceDatumController = new VerticalReferenceDatumController();
            }
            return m_verticalReferenceDatumController;
        }

        public void Dispose()
        {
            if (this.m_verticalReferenceDatumCollection != null)
            {
                this.m_verticalReferenceDatumCollection.Dispose();
                this.m_verticalReferenceDatumCollection = null;
            }
            // Clearing the static field lets GetInstance build a fresh instance; after this call
            // AllVerticalReferenceDatum on this object returns null.
            m_verticalReferenceDatumController = null;
        }

        /// <summary>
        /// Does nothing when no instance exists; otherwise it disposes the instance, and Dispose
        /// already clears the field.
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            if (m_verticalReferenceDatumController != null)
            {
                m_verticalReferenceDatumController.Dispose();
                m_verticalReferenceDatumController = null;
            }
        }

        public VerticalReferenceDatumCollection AllVerticalReferenceDatum
        {
            get
            {
                return this.m_verticalReferenceDatumCollection;
            }
        }
    }
}
