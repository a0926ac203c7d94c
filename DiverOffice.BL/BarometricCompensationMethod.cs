/*
 * Declares the compensation methods as the numbers 1 to 5, with 0 for none, and gives the GUI's
 * names as aliases that resolve to those same numbers.
 */
namespace DiverOffice.BL
{
    /// <summary>
    /// -1 marks a method that has not been determined. Values 2 to 5 differ by reference level and
    /// by how depth is obtained.
    /// </summary>
    public enum BarometricCompensationMethod
    {
        // The GUI's names of the same methods.
        WaterColumn = WaterColumnAboveDiver,
        /// <summary>
        /// WaterLevel and VerticalReferenceDatumCableLength are both 2, so code that switches on
        /// the value treats them as one case.
        /// </summary>
        WaterLevel = WaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength,
        WaterLevelCorrected = WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement,
        DepthToWater = WaterLevelWithRespectToTopOfCasingBasedOnCableLength,
        DepthToWaterCorrected = WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement,
        VerticalReferenceDatumCableLength = WaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength,
        VerticalReferenceDatumManualMeasurement = WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement,
        TopOfCasingCableLength = WaterLevelWithRespectToTopOfCasingBasedOnCableLength,
        TopOfCasingManualMeasurement = WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement,
        /// <summary>
        /// Both pressure names equal 3 and both MarkTheDifferenceLevel names equal 5, so the value
        /// does not keep the shift; Enum.ToString on 3 or 5 may return any name that shares it.
        /// </summary>
        ManualMeasurementPressure = WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement,
        ManualMeasurementPressureShift = WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement,
        MarkTheDifferenceLevel = WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement,
        MarkTheDifferenceLevelShift = WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement,
        Unknown = -1,
        None = 0,
        WaterColumnAboveDiver = 1,
        WaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength = 2,
        WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement = 3,
        WaterLevelWithRespectToTopOfCasingBasedOnCableLength = 4,
        WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement = 5
    }
}
