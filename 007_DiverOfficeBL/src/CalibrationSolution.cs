namespace DiverOffice.BL
{
    /// <summary>
    /// The four calibration solutions, named by their nominal values.
    /// </summary>
    public enum CalibrationSolution
    {
        Cal1413 = Solution1Point413,
        Cal5000 = Solution5Point000,
        Cal12880 = Solution12Point88,
        Cal80000 = Solution80Point00,
        Solution1Point413 = 0,
        Solution5Point000 = 1,
        Solution12Point88 = 2,
        Solution80Point00 = 3
    }
}
