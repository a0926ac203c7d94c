/*
 * Keeps the four calibration solutions in a fixed array ordered from 1.413 to 80.00, so
 * neighbouring indexes are neighbouring solutions. Lookups by solution scan the array. Select
 * marks one solution as measured, and CalculateAllResult spreads each measured solution's
 * correction ratio to the unmeasured ones around it.
 */
using System;
using DiverOffice.DB;

namespace DiverOffice.BL
{
    class CalibrationElementCollection:IDisposable
    {
        CalibrationElement[] calibrationElements;
        const int NUMBEROFALLSOLUTIONS = 4;

        public CalibrationElementCollection()
        {
            // Index order matters, because CalculateAllResult walks to neighbours by index.
            calibrationElements = new CalibrationElement[NUMBEROFALLSOLUTIONS];
            CalibrationElement newCalibrationElement = new CalibrationElement();
            newCalibrationElement.Solution = CalibrationSolution.Solution1Point413;
            calibrationElements[0] = newCalibrationElement;

            newCalibrationElement = new CalibrationElement();
            newCalibrationElement.Solution = CalibrationSolution.Solution5Point000;
            calibrationElements[1] = newCalibrationElement;

            newCalibrationElement = new CalibrationElement();
            newCalibrationElement.Solution = CalibrationSolution.Solution12Point88;
            calibrationElements[2] = newCalibrationElement;

            newCalibrationElement = new CalibrationElement();
            newCalibrationElement.Solution = CalibrationSolution.Solution80Point00;
            calibrationElements[3] = newCalibrationElement;
        }

        public void Dispose()
        {
            // Only drops the array; using the indexer afterwards throws NullReferenceException.
            calibrationElements = null;
        }

        public CalibrationElement this[int nIndex]
        {
            get { return calibrationElements[nIndex]; }
        }

        public CalibrationElement GetElementBySolution(CalibrationSolution calibrationSolution)
        {
            for (int i = 0; i < NUMBEROFALLSOLUTIONS; i++)
            {
                if (calibrationElements[i].Solution == calibrationSolution)
                {
                    return calibrationElements[i];
                }
            }
            // Returns null only for a solution value outside the four listed.
            return null;
        }

        public bool Select(CalibrationSolution calibrationSolution)
        {
            for (int i = 0; i < NUMBEROFALLSOLUTIONS; i++)
            {
                if (calibrationElements[i].Solution == calibrationSolution)
                {
                    calibrationElements[i].Selected = true;
                    return true;
                }
            }
            return false;
        }

        public int Count
        {
            get { return NUMBEROFALLSOLUTIONS; }
        }

        /// <summary>
        /// For each selected element, coeff = result / reference, and every element it reaches gets
        /// reference × coeff, truncated to an int. Walking down, it stops at the first element
        /// already Calculated; walking up, it stops at the next selected one, which applies its own
        /// ratio. Example: with indexes 0 and 3 selected, index 0 sets 1 and 2 and stops at 3.
        /// Index 3's downward walk then stops at 2, so 1 and 2 keep index 0's ratio. With nothing
        /// selected, no result changes.
        /// </summary>
        public bool CalculateAllResult()
        {
            for (int i = 0; i < Count; i++)
            {
                if (calibrationElements[i].Selected) //set to change calibration results only on this selected solution
                {
                    calibrationElements[i].Calculated = true;
                    // Example: a result of 5100 on a reference of 5000 gives 1.02, so a neighbour
                    // with reference 1413 becomes (int)1441.26 = 1441.
                    double coeff = (double)calibrationElements[i].CalibrationResultValue / (double)calibrationElements[i].ReferenceTableValue;

                    for (int j = i - 1; j >= 0; j--)
                    {
                        if (calibrationElements[j].Calculated)
                        {
                            break;
                        }
                        else
                        {
                            calibrationElements[j].Calculated = true;
                            calibrationElements[j].CalibrationResultValue = (int)(calibrationElements[j].ReferenceTableValue * coeff);
                        }
                    }

                    for (int j = i + 1; j < Count; j++)
                    {
                        if (calibrationElements[j].Selected)
                        {
                            break;
                        }
                        else
                        {
                            calibrationElements[j].Calculated = true;
                            calibrationElements[j].CalibrationResultValue = (int)(calibrationElements[j].ReferenceTableValue * coeff);
                        }
                    }


                }
            }
            return true;
        }
    }
}
