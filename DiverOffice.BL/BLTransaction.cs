/*
 * Wraps the data layer's transaction calls behind one lazily created shared instance. GetInstance
 * builds it on first use and takes the database handle from DataDBController. StartTransaction,
 * Commit and RollBack forward to that handle.
 */
using System;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    public class BLTransaction:IDisposable
    {
        IDataDB db;
        static BLTransaction dbTransaction;

        protected BLTransaction()
        {
            db = DataDBController.GetInstance().IDataDB;
        }

        public static void DisposeInstanceIfExists()
        {
            if (dbTransaction != null)
            {
                dbTransaction.Dispose();
                dbTransaction = null;
            }
        }

        public void Dispose()
        {
            db.Dispose();
            // Clearing the static field makes the next GetInstance build a new instance rather
            // than return one whose handle is disposed.
            dbTransaction = null;
        }

        public static BLTransaction GetInstance()
        {
            if (dbTransaction == null)
            {
                dbTransaction = new BLTransaction();
            }
            return dbTransaction;
        }

        public void StartTransaction()
        {
            db.BeginTransaction();
        }

        public void Commit()
        {
            db.Commit();
        }

        public void RollBack()
        {
            db.RollBack();
        }
    }
}
