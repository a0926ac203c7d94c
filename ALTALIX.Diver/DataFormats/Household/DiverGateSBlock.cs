/*
 * Holds the gateway section's settings and status. It is filled only through the inherited
 * Process, which matches each key to one of these property names by reflection, so adding a
 * property makes the matching key recognised. The property type decides how the value text is
 * parsed.
 */
using ALTALIX.Diver.DataFormats.Household;

using System;

namespace ALTALIX.Diver.DataFormats.Household
{
    public class DiverGateSBlock : HouseholdBlockBase
    {
        #region Common

        /// <summary>
        /// An empty value leaves this null; digits are parsed with long.Parse.
        /// </summary>
        public long? Imei { get; protected set; }
        
        #endregion

        public string FirmwareARM9 { get; protected set; }

        public string HardwareVersion { get; protected set; }

        /// <summary>
        /// Filled from a key like "Temperature [C]", since the bracketed unit becomes "In" plus the
        /// unit.
        /// </summary>
        public float? TemperatureInC { get; protected set; }

        public int? SignalStrengthGsmInDbm { get; protected set; }

        /// <summary>
        /// "%" becomes "Percentage", so "Bit error rate GSM [%]" becomes
        /// "BiterrorrateGSMInPercentage" and matches this property.
        /// </summary>
        public float? BitErrorRateGsmInPercentage { get; protected set; }

        public int? UploadFrequencyInMin { get; protected set; }

        public string SimProvider { get; protected set; }

        public long? SimNumber { get; protected set; }

        public int? SimPin { get; protected set; }

        public string GprsApn { get; protected set; }

        public string GprsUsername { get; protected set; }

        public string GprsPassword { get; protected set; }

        public string HostGprs { get; protected set; }

        public int? HostPort { get; protected set; }

        /// <summary>
        /// Parsed only in the exact "yyyy/MM/dd HH:mm:ss" form. Any other form throws, and LogFile
        /// logs the error and skips the line.
        /// </summary>
        public DateTime? TimeSent { get; protected set; }

        public DateTime? NextSession { get; protected set; }
    }
}
