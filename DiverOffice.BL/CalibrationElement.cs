/*
 * Holds one calibration solution's values: its reference-table value, its calibration result, and
 * two flags. Selected marks a solution measured this session. Calculated marks one whose result is
 * set, whether measured or derived in CalibrationElementCollection.CalculateAllResult.
 */
using DiverOffice.DB;

namespace DiverOffice.BL
{
    class CalibrationElement
    {
        CalibrationSolution calibrationSolution;
        int referenceTableValue;   // referenceTableValue varies from solutions
        int calibrationResultValue;
        bool selected;
        bool calculated;

        public CalibrationElement()
        {
            calibrationSolution = CalibrationSolution.Solution1Point413;
            // Both values stay at -1 until InitCalibration reads the reference value and a
            // measurement or derivation sets the result.
            referenceTableValue = -1;
            calibrationResultValue = -1;
            selected = false;
            calculated = false;
        }

        public CalibrationSolution Solution
        {
            get { return calibrationSolution; }
            set { calibrationSolution = value; }
        }

        public int ReferenceTableValue
        {
            get { return referenceTableValue; }
            set { referenceTableValue = value; }
        }

        public int CalibrationResultValue
        {
            get { return calibrationResultValue; }
            set { calibrationResultValue = value; }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public bool Calculated
        {
            get { return calculated; }
            set { calculated = value; }
        }
    }
}
