/*
 * Begins, commits or rolls back a transaction on the data store fetched when the instance is
 * built. It also hands a data series, a manual measurement or a sampling method to the matching
 * controller for saving.
 */
using DiverOffice.DB;
using DiverOffice.BL;

namespace Telnetia.DiverOffice.LDM
{
    class PersisteLDMData
    {
        /// <summary>
        /// Fetched once per instance, so all three transaction calls act on the same object.
        /// </summary>
        IDataDB db = DataDBController.GetInstance().IDataDB;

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

        public void SaveDataSeriesToDb(DataSeries dataSerie)
        {
            DataController.GetInstance().SaveNewDataSeriesToDB(dataSerie, false);
        }
        public void SaveManualMeasurementsToDb(ManualMeasurement manualMeasurement)
        {
            ManualMeasurementController.GetInstance().SaveAndEditManualMeasurement(manualMeasurement);
        }
        public void SaveUserDefinedSampleMethodsToDb(SamplingMethod samplingMethod)
        {
            SamplingMethodController.GetInstance().SaveNewMethod(samplingMethod);
        }
    }
}
