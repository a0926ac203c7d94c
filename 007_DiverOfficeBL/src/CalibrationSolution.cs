namespace DiverOffice.BL
{
    /// <summary>
    /// The four calibration solutions, named by their nominal values.
    /// </summary>
    public enum CalibrationSolution
    {
        Solution1Point413 = 0,
        Solution5Point000 = 1,
        Solution12Point88 = 2,
        Solution80Point00 = 3
    }
}
