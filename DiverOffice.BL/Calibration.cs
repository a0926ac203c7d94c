namespace DiverOffice.BL
{
    /// <summary>
    /// Per-solution command strings and reference-table coordinates for logger calibration.
    /// </summary>
    class Calibration
    {
        // command to control the Divers' calibration logics
        public static string GetStartString(CalibrationSolution calibrationSolution)
        {
            // Unlisted solutions return an empty start string.
            string strStartString = "";
            switch (calibrationSolution)
            {
                case CalibrationSolution.Solution1Point413:
                    strStartString = "1.413     2+T   ";
                    break;
                case CalibrationSolution.Solution5Point000:
                    strStartString = "5.000     3+T   ";
                    break;
                case CalibrationSolution.Solution12Point88:
                    strStartString = "12.88     4+T   ";
                    break;
                case CalibrationSolution.Solution80Point00:
                    strStartString = "80.00     5+T   ";
                    break;
            }
            return strStartString;
        }

        // command item to know which row is the row for storing calibration reference table, for writing
        public static int GetRowID4Writting()
        {
            return 2;
        }
        // command item to know which row is the row for storing calibration reference table, for reading
        public static int GetRowID4Reading()
        {
            return 1;
        }

        // command item to know which column is the column for storing certain Calibration Solution reference table
        public static int GetColumnID(CalibrationSolution calibrationSolution)
        {
            int nColumnID = 0;
            switch (calibrationSolution)
            {
                case CalibrationSolution.Solution1Point413:
                    nColumnID = 2;
                    break;
                case CalibrationSolution.Solution5Point000:
                    nColumnID = 3;
                    break;
                case CalibrationSolution.Solution12Point88:
                    nColumnID = 4;
                    break;
                case CalibrationSolution.Solution80Point00:
                    nColumnID = 5;
                    break;
                // 0 means the solution has no column in the table.
                default:
                    nColumnID = 0;
                    break;
            }
            return nColumnID;
        }

    }
}
