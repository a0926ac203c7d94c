/*
 * Translates between the display labels of water-head parameters and BarometricCompensationMethod
 * values, and decides whether two compensation methods allow series to be merged.
 * GetCompensationMethod and GetParameterGuiName are inverses for the five named methods.
 */
namespace DiverOffice.BL
{
    public static class BarometricCompensationHelper
    {
        public static BarometricCompensationMethod GetCompensationMethod(string identification)
        {
            // Labels match exactly and case-sensitively; any other text, including the generic
            // "WATER HEAD" label or null, yields Unknown.
            switch (identification)
            {
                case "WATER HEAD (WC)":
                    return BarometricCompensationMethod.WaterColumnAboveDiver;
                case "WATER HEAD (MSL-CL)":
                    return BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength;
                case "WATER HEAD (MSL-MM)":
                    return BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement;
                case "WATER HEAD (TOC-CL)":
                    return BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnCableLength;
                case "WATER HEAD (TOC-MM)":
                    return BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement;
                default:
                    return BarometricCompensationMethod.Unknown;
            }
        }

        /// <summary>
        /// Two series can be merged when they were compensated the same way, or when one of them
        /// is not compensated.
        /// </summary>
        public static bool BaroCompMethodsCompatibleForMerging(BarometricCompensationMethod first, BarometricCompensationMethod second)
        {
            // For example, None with WaterColumnAboveDiver gives true, WaterColumnAboveDiver with
            // a top-of-casing method gives false, and Unknown with Unknown gives true because
            // equal values always pass.
            return first == second || first == BarometricCompensationMethod.None || second == BarometricCompensationMethod.None;
        }

        public static string GetParameterGuiName(BarometricCompensationMethod barometricCompensationMethod)
        {
            switch (barometricCompensationMethod)
            {
                case BarometricCompensationMethod.WaterColumnAboveDiver:
                    return "WATER HEAD (WC)";
                case BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnCableLength:
                    return "WATER HEAD (MSL-CL)";
                case BarometricCompensationMethod.WaterLevelWithRespectToVerticalReferenceDatumBasedOnManualMeasurement:
                    return "WATER HEAD (MSL-MM)";
                case BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnCableLength:
                    return "WATER HEAD (TOC-CL)";
                case BarometricCompensationMethod.WaterLevelWithRespectToTopOfCasingBasedOnManualMeasurement:
                    return "WATER HEAD (TOC-MM)";
                // Unknown, None and any other value share the generic label, which
                // GetCompensationMethod maps back to Unknown, so None does not survive a round
                // trip through these two methods.
                case BarometricCompensationMethod.Unknown:
                default:
                    return "WATER HEAD";
            }
        }
    }
}
