/*
 * Holds the values of one DXT section of the log, identified by its number and by whether its
 * header was a baro header. Process renames device-specific keys to the shared names of the base
 * class and passes every other key to the base class's reflection-based mapping.
 */
using ALTALIX.Diver.DataFormats.Household;

using System;

namespace ALTALIX.Diver.DataFormats.Household
{
    public class DataLoggerBlock : HouseholdBlockBase
    {
        /// <summary>
        /// Both values come from the section header line, not from key-value lines.
        /// </summary>
        public DataLoggerBlock(int dxtNumber, bool isBaro)
        {
            DxtNumber = dxtNumber;
            IsBaro = isBaro;
        }

        public int DxtNumber { get; protected set; }

        public bool IsBaro { get; protected set; }

        /// <summary>
        /// Reached by a key such as "Battery voltage DXT [V]", which becomes "BatteryvoltageDXTInV"
        /// and matches this property regardless of case.
        /// </summary>
        public float? BatteryVoltageDxtInV { get; protected set; }

        public int? SignalStrengthInDbm { get; protected set; }

        public int? Cor { get; protected set; }

        public int? BlocksRead { get; protected set; }

        public int? MissingBlocks { get; protected set; }

        public override bool Process(string key, string value)
        {
            // The comparison ignores case because LogFile lowercases keys. Diver and baro keys end
            // up in the same base properties, SerialNumber and BatteryVoltageInV.
            if(key.Equals("Sn Diver", StringComparison.InvariantCultureIgnoreCase) || key.Equals("Sn Baro", StringComparison.InvariantCultureIgnoreCase))
                return base.Process("SerialNumber", value);
            else if (key.Equals("Battery voltage Diver [V]", StringComparison.InvariantCultureIgnoreCase) || key.Equals("Battery voltage Baro [V]", StringComparison.InvariantCultureIgnoreCase))
                return base.Process("Battery voltage [V]", value);

            // Keys that are not renamed go through the base class's name mapping, which returns
            // false when no writable property matches.
            return base.Process(key, value);
        }
    }
}
