using System;

namespace DiverOffice.BL
{
    /// <summary>
    /// Physical formulas of the barometric compensation options.
    /// </summary>
    public static class Formulas
    {
        /// <summary>
        /// Local gravity in m/s² from the latitude in degrees and the altitude in metres: the
        /// international gravity formula (1967) less the free-air gradient of 3.086E-6 s⁻² per
        /// metre.
        /// </summary>
        public static double GetGravity(double latitude, double altitude)
        {
            double phi = latitude * Math.PI / 180;
            double sin = Math.Sin(phi);
            double sin2 = Math.Sin(2 * phi);
            return 9.780318 * (1 + 0.0053024 * sin * sin - 0.0000059 * sin2 * sin2) - 0.000003086 * altitude;
        }
    }
}
