namespace DiverOffice.BL
{
    /// <summary>
    /// The four calibration solutions, named by their nominal values; each value is the
    /// solution's conductivity in µS/cm, which the calibration form shows in mS/cm.
    /// </summary>
    public enum CalibrationSolution
    {
        Cal1413 = Solution1Point413,
        Cal5000 = Solution5Point000,
        Cal12880 = Solution12Point88,
        Cal80000 = Solution80Point00,
        Solution1Point413 = 1413,
        Solution5Point000 = 5000,
        Solution12Point88 = 12880,
        Solution80Point00 = 80000
    }
}
