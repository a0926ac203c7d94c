/*
 * Holds the per-location settings for barometric compensation and the static formulas they rely
 * on: density from TDS and back, gravity from latitude and altitude, and water density from
 * temperature and salinity. The constructor stores the location and project IDs, then Init fills
 * defaults from the constants and from the units the application currently has set. The static
 * min/max properties publish bounds for callers; the settable properties accept any value.
 */
using System;

namespace DiverOffice.BL
{
    
    public class BaroCompensationParameters
    {
        /// <summary>
        /// Default density, and also the base of both TDS conversions below; GRAVITY and LATITUDE
        /// are the defaults that Init assigns.
        /// </summary>
        public const double DENSITY = 1000.0;
        public const double GRAVITY = 9.80665;
        public const Double LATITUDE = 45.5069;

        private const double MAXALTITUDE_METER = 5000.0;
        private const double MAXLATITUDE = 90;
        private const double MAXTDS = 10000000.0;
        private const double MINALTITUDE_METER = 0;
        private const double MINLATITUDE = -90;
        private const double MINTDS = (-10000000.0);

        /// <summary>
        /// Coefficients of the pure-water term, a sixth-degree polynomial in temperature evaluated
        /// by CaculateTemperatureDependentDensity.
        /// </summary>
        private static readonly Double a0 = 999.8434;
        private static readonly Double a1 = 0.06740015;
        private static readonly Double a2 = -0.00901825;
        private static readonly Double a3 = 9.653555e-05;
        private static readonly Double a4 = -1.087056e-06;
        private static readonly Double a5 = 8.035684e-09;
        private static readonly Double a6 = -2.655749e-11;

        /// <summary>
        /// The b, c and d coefficients feed only the salinity term, multiplying S, S to the power
        /// 1.5 and S squared respectively.
        /// </summary>
        private static readonly Double b0 = 0.824493;
        private static readonly Double b1 = -0.0040899;
        private static readonly Double b2 = 7.6438e-05;
        private static readonly Double b3 = -8.2467e-07;
        private static readonly Double b4 = 5.3875e-09;



        private static readonly Double c0 = -0.00572466;
        private static readonly Double c1 = 0.00010227;
        private static readonly Double c2 = -1.6546e-06;

        private static readonly Double d0 = 0.00048314;

        public BaroCompensationParameters(int locationId, int projectId)
        {
            LocationID = locationId;
            ProjectID = projectId;
            // Init does not touch LocationID or ProjectID, so the order of these steps does not
            // matter; it leaves AltitudeValue and TDSValue at 0 and both bool flags false.
            Init();
        }

        public static double MaximumAltitudeInMeter
        {
            get { return MAXALTITUDE_METER; }
        }

        public static Double MaximumLatitude
        {
            get { return MAXLATITUDE; }
        }

        public static Double MaximumTDS
        {
            get
            { 
                return MAXTDS; 
            }
        }

        public static double MinimumAltitudeInMeter
        {
            get { return MINALTITUDE_METER; }
        }

        public static Double MinimumLatitude
        {
            get { return MINLATITUDE;  }
        }

        public static Double MinimumTDS
        {
            get
            {
                return MINTDS;
            } 
        }

        public ApplicationUnit AltitudeUnit { get; set; }

        /// <summary>
        /// The altitude is the location's top of casing rather than the value entered.
        /// </summary>
        public bool AltitudeUseToc { get; set; }

        /// <summary>
        /// Diver-HUB compensates the location's series rather than this program.
        /// </summary>
        public bool UseDiverHubBaroComp { get; set; }

        public double AltitudeValue { get; set; }

        public int BaroLocationID { get; set; }

        public DensityType DensityType { get; set; }

        public ApplicationUnit DensityUnit { get; set; }

        public double DensityValue { get; set; }

        public GravityType GravityType { get; set; }

        public ApplicationUnit GravityUnit { get; set; }

        public Double GravityValue { get; set; }

        public ApplicationUnit LatitudeUnit { get; set; }

        public double LatitudeValue { get; set; }

        public int LocationID { get; set; }

        public int ProjectID { get; set; }

        public ApplicationUnit TDSUnit { get; set; }

        public double TDSValue { get; set; }

        public static double CaculateDensityWithTDS(Double tds)
        {
            // Linear map between TDS and density around the 1000 base: tds 500 gives 1000 + 500 /
            // 1000 = 1000.5, and CaculateTDSfromDensity(1000.5) gives 1000 * 0.5 = 500, so the two
            // methods undo each other.
            return DENSITY + tds / DENSITY; 
        }

        public static double CaculateTDSfromDensity(double density)
        {
            return (DENSITY * (density - DENSITY));
        }

        public static double CaculateGravityWithLatitudeAltitude(double latitude, double altitudeInMeter)
        {
            double vPhi = UnitConvertWrapper.ConvertDegreeToRadian(latitude);
            // Gravity grows with the square of sin(latitude), gets a small correction from
            // sin(2·latitude) squared, and drops 3.086e-6 per meter of altitude: at latitude 0
            // both sine terms vanish, so 1000 m gives 9.7803184 - 0.003086 = 9.7772324.
            double result = 9.7803184 * (1 + 5.3024 * Math.Pow(10, -3) * Math.Pow(Math.Sin(vPhi), 2)
                - 5.8 * Math.Pow(10, -6) * (Math.Pow(Math.Sin(2 * vPhi), 2))) - 3.086 * Math.Pow(10, -6) * altitudeInMeter;
            return result;
        }

        public static double WaterDensity(double T, double S)
        {
            // The salinity term is 0 for S = 0 anyway, so this branch only skips its evaluation; a
            // negative S makes Math.Sqrt return NaN, and with it the whole result.
            if (S == 0)
            {
                return CaculateTemperatureDependentDensity(T);
            }
            else
            {
                return CaculateTemperatureDependentDensity(T) + CaculateTemperatureSalinityDependentDensity(T, S);
            }
        }

        private static double CaculateTemperatureDependentDensity(double T)
        {
            // Horner form of a0 + a1·T + … + a6·T^6; at T = 0 it returns a0, 999.8434.
            return (a0 + T * (a1 + T * (a2 + T * (a3 + T * (a4 + T * (a5 + T * a6))))));
        }

        private static double CaculateTemperatureSalinityDependentDensity(double T, double S)
        {
            return (b0 + T * (b1 + T * (b2 + T * (b3 + b4 * T)))) * S 
                + (c0 + T * (c1 + c2 * T)) * S * Math.Sqrt(S) 
                + d0 * S * S;
        }

        #region Private Methods

        private void Init()
        {
            GravityType = GravityType.DEFAULT;
            // Units come from the application's settings at construction, while the values below
            // are the raw constants, assigned without conversion into those units.
            GravityUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.GravityUnit;
            AltitudeUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit;

            DensityType = DensityType.STANDARD;
            DensityUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.DensityUnit;
            TDSUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.TDSUnit;
            LatitudeUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LatitudeUnit;

            GravityValue = GRAVITY;
            DensityValue = DENSITY;
            LatitudeValue = LATITUDE;
            BaroLocationID = -1; // By default thers is no barocompensationlocation.
        }
        #endregion Private Methods

    }
}
