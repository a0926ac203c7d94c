/*
 * Holds one location's barometric-compensation settings: a gravity choice and a water-density
 * choice, each with its value and units, plus the location, project and barometer IDs. Both
 * constructors call Init. Init reads every unit from ApplicationUnitController's current units and
 * sets gravity, density and latitude to the constants below. Altitude and TDS stay at 0. The
 * static helpers compute gravity from latitude and altitude, and water density either from TDS or
 * from temperature and salinity. Some of them read the current altitude unit, so feet and meters
 * are handled without the caller converting.
 */
using System;
using System.Linq;

using DiverOffice.DB;

namespace DiverOffice.BL
{
    //e = Earth gravity in meters per second squared (m/s2), which depends from latitude and altitude
    //  e = 9.7803184 × [1 + 5.3024 × 10−3 sin2ψ − 5.8 × 10−6 sin2 2ψ] − 3.086 × 10−6 h                  [m/s2]
    //  [source:http://en.wikipedia.org/wiki/Acceleration_of_gravity]
    //  example (latitude 45.5069 N, altitude 14 m): e = 9.8064  m/s2

    //p = density of water (fresh water = 1000 kg/m3)
    // p = 1000 + S/1000 
    //  S = total dissolved salts (TDS) in mg/l
    //  for sea water: S = 38000 mg/l
    //  source:http://www.dosits.org/physics/underwater/pressurewater/

    public class BaroCompenstionOption
    {
        #region Constant Variables

        /// <summary>
        /// Standard gravity and fresh-water density are the defaults Init writes into GravityValue
        /// and DensityValue. DENSITY is also the divisor in CaculateDensityWithTDS.
        /// </summary>
        public const double GRAVITY = 9.80665;    // m/s2
        public const double DENSITY = 1000.0;       // kg/m3
        public const double LATITUDE = 45.5069;      //Latitude of Montreal QC, 45.5069 N

        /// <summary>
        /// Range limits returned by the static Minimum and Maximum properties. Only altitude is
        /// converted to the current unit; latitude stays in degrees and TDS in mg/l.
        /// </summary>
        private const double MAXLATITUDE = 90;              // Degree
        private const double MINLATITUDE = -90;             // Degree
        /// <summary>
        /// Stored in meters. MaximumAltitude converts it to feet when the application altitude unit
        /// is feet.
        /// </summary>
        private const double MAXALTITUDE = 5000;            // meter above sea level
        private const double MINALTITUDE = 0;
        private const double MINTDS = 0;
        private const double MAXTDS = 10000000;             //mg/l

        #endregion

        #region Local Variables

        /// <summary>
        /// Ties these settings to a location and a project. Only the two-argument constructor or
        /// the properties set them; the parameterless constructor leaves both at 0.
        /// </summary>
        private int m_locationId;
        private GravityType m_gravitytype;
        private ApplicationUnit m_gravityUnit;  //   m/s2 / ft/s2
        private double m_gravityValue;
        private Double m_latitudeValue;
        private ApplicationUnit m_latitudeUnit;  //   degree
        private double m_altitudeValue;
        private ApplicationUnit m_altitudeUnit;

        private DensityType m_densitytype;
        private ApplicationUnit m_tdsUnit;  //   mg/l
        private ApplicationUnit m_densityUnit;  // g/cm3 / pound/in3
        private double m_densityValue;
        private double m_tdsValue;
        /// <summary>
        /// Starts true for every new instance. Only the IsNew setter changes it; Init leaves it
        /// alone.
        /// </summary>
        private bool m_isNew = true;
        private int m_barolocationId;
        private int m_projectId;
        #endregion


        #region Public Functions
        public BaroCompenstionOption()
        {
            Init();
        }

        public BaroCompenstionOption(int locationId, int projectId)
        {
            m_locationId = locationId;
            m_projectId = projectId;

            Init();
        }

        /// <summary>
        /// Shared by both constructors. It reads the gravity, altitude, density, TDS and latitude
        /// units from the current application units at construction time. Altitude and TDS values
        /// are not set here and stay at 0.
        /// </summary>
        private void Init()
        {
            m_gravitytype = GravityType.DEFAULT;
            m_gravityUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.GravityUnit;
            m_altitudeUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit;
            
            m_densitytype = DensityType.STANDARD;
            m_densityUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.DensityUnit;
            m_tdsUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.TDSUnit;            
            m_latitudeUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LatitudeUnit;

            //Set Default gravity as metric in m/s2
            m_gravityValue = GRAVITY;
            //Set Default density as metric
            m_densityValue = DENSITY;
            //Set Default latitude
            m_latitudeValue = LATITUDE;

            // -1 is the value before any barometer location ID is assigned.
            m_barolocationId = -1;
        }
        #endregion

        #region Properties
        public int LocationID
        {
            get { return m_locationId; }
            set { m_locationId = value; }
        }

        public GravityType GravityType
        {
            get { return m_gravitytype; }
            set { m_gravitytype = value; }
        }

        public ApplicationUnit GravityUnit
        {
            get { return m_gravityUnit; }
            set { m_gravityUnit = value; }
        }

        public double GravityValue
        {
            get { return m_gravityValue; }
            set { m_gravityValue = value; }
        }

        public ApplicationUnit LatitudeUnit
        {
            get { return m_latitudeUnit; }
            set { m_latitudeUnit = value; }
        }

        public double LatitudeValue
        {
            get { return m_latitudeValue; }
            set { m_latitudeValue = value; }
        }

        public ApplicationUnit AltitudeUnit
        {
            get { return m_altitudeUnit; }
            set { m_altitudeUnit = value; }
        }

        public double AltitudeValue
        {
            get { return m_altitudeValue; }
            set { m_altitudeValue = value; }
        }

        public DensityType DensityType
        {
            get { return m_densitytype; }
            set { m_densitytype = value; }
        }

        public ApplicationUnit TDSUnit
        {
            get { return m_tdsUnit; }
            set { m_tdsUnit = value; }
        }

        public double TDSValue
        {
            get { return m_tdsValue; }
            set { m_tdsValue = value; }
        }

        public ApplicationUnit DensityUnit
        {
            get { return m_densityUnit; }
            set { m_densityUnit = value; }
        }

        public double DensityValue
        {
            get { return m_densityValue; }
            set { m_densityValue = value; }
        }

        public static double MaximumLatitude
        {
            get { return MAXLATITUDE; }
        }

        public static double MinimumLatitude
        {
            get { return MINLATITUDE; }
        }

        /// <summary>
        /// Example: with feet as the altitude unit, 5000 m becomes about 16404 ft; otherwise 5000
        /// is returned unchanged. MinimumAltitude needs no such conversion, since 0 is 0 in both
        /// units.
        /// </summary>
        public static double MaximumAltitude
        {
            get
            {
                double altitude = MAXALTITUDE;
                if (UnitConvertWrapper.UnitIsFeet(ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit.ExportName))
                {
                    altitude = UnitConvertWrapper.ConvertLength(altitude, UnitConvertWrapper.Meter, UnitConvertWrapper.Feet);
                }
                return altitude;
            }
        }

        public static double MinimumAltitude
        {
            get { return MINALTITUDE; }
        }

        public static double MinimumTDS
        {
            get { return MINTDS; }
        }

        public static double MaximumTDS
        {
            get { return MAXTDS; }
        }

        public bool IsNew
        {
            get { return m_isNew; }
            set { m_isNew = value; }
        }
        public int BaroLocationID
        {
            get { return m_barolocationId; }
            set { m_barolocationId = value; }
        }

        public int ProjectID
        {
            get { return m_projectId; }
            set { m_projectId = value; }
        }

        #endregion


        #region Public Functions
        /// <summary>
        /// Latitude is taken in degrees and converted to radians for Math.Sin. Altitude is taken in
        /// the current application altitude unit and converted from feet to meters first, because
        /// the formula's altitude term is per meter. Example: latitude 0 and 1000 m give 9.7803184
        /// - 0.003086 = 9.7772324 m/s2.
        /// </summary>
        public static double CaculateGravityWithLatitudeAltitude(double latitude, double altitude)
        {
            //e = 9.7803184 × [1 + 5.3024 × 10−3 sin2ψ − 5.8 × 10−6 sin2 2ψ] − 3.086 × 10−6 h                  [m/s2]
            //	ψ	LATITUDE Degre and Altitude in meter
            //source:http://en.wikipedia.org/wiki/Acceleration_of_gravity
            if (UnitConvertWrapper.UnitIsFeet(ApplicationUnitController.GetInstance().CurrentApplicationUnits.AltitudeUnit.ExportName))
            {
                altitude = UnitConvertWrapper.ConvertLength(altitude, UnitConvertWrapper.Feet, UnitConvertWrapper.Meter);
            }
            double radLatitude = UnitConvertWrapper.ConvertDegreeToRadian(latitude);
            // Both sine terms are squared. At latitude 90 the sin 2ψ term vanishes, giving
            // 9.7803184 × 1.0053024 ≈ 9.8322 at zero altitude; each meter of height then subtracts
            // 3.086e-6.
            return 9.7803184 * (1 + 5.3024 * Math.Pow(10, -3) * (Math.Pow(Math.Sin(radLatitude), 2)) - 5.8 * Math.Pow(10, -6) * (Math.Pow(Math.Sin(2 * radLatitude), 2))) - 3.086 * Math.Pow(10, -6) * altitude;
        }

        /// <summary>
        /// TDS is in mg/l, and DENSITY is both the fresh-water base and the divisor. Example: 5000
        /// mg/l gives 1000 + 5000/1000 = 1005 kg/m3, and zero gives exactly 1000.
        /// </summary>
        public static double CaculateDensityWithTDS(double tds)
        {
            //	Density of water		Salinity [low]
            //	(p = 1000 + S/1000)
            return DENSITY + tds / DENSITY;
        }

        /// <summary>
        /// This calculation is using equation of state of seawater 
        /// </summary>
        /// <param name="T">Temperature in Celsius</param>
        /// <param name="S">Salinity in parts per thosand</param>
        /// <returns>Returns the density in Kg/m3</returns>
        public static double WaterDensity(double T, double S)
        {
            // At S = 0 the salinity term would also come out as zero, so this branch only skips
            // computing it. A negative S gives NaN, from Math.Sqrt in the salinity term.
            if (S == 0)//fresh Water
            {
                return CaculateTemperatureDependentDensity(T);
            }
            else
            {
                return CaculateTemperatureDependentDensity(T) + CaculateTemperatureSalinityDependentDensity(T, S);
            }
        }

        /// <summary>
        /// This calculation is using equation of state of seawater use Horner algorithm
        /// </summary>
        /// <param name="T">Temperature in Celsius</param>
        /// <returns>Returns the density in Kg/m3</returns>
        private static double CaculateTemperatureDependentDensity(double T)
        {
            // Horner form of a0 + a1·T + ... + a6·T^6, using six multiplications and no powers. At
            // T = 0 the result is a0, 999.8434 kg/m3.
            return a0 + T * (a1 + T * (a2 + T * (a3 + T * (a4 + T * (a5 + T * (a6))))));
        }

        /// <summary>
        /// This calculation is using equation of state of seawater use Horner algorithm
        /// </summary>
        /// <param name="T">Temperature in Celsius</param>
        /// <param name="S">Salinity in parts per thosand</param>
        /// <returns>Returns the density in Kg/m3</returns>
        private static double CaculateTemperatureSalinityDependentDensity(double T, double S)
        {
            // Sum of three salinity terms. The first is a fourth-degree polynomial in T times S.
            // The second is a quadratic in T times S·√S, that is S to the power 1.5. The third is
            // d0·S². Each polynomial is nested the same way as the temperature term.
            return (b0 + T * (b1 + T * (b2 + T * (b3 + b4 * T)))) * S + (c0 + T * (c1 + c2 * T)) * S * Math.Sqrt(S) + d0 * S * S;
        }

        #endregion

        #region Local Static Variables

        /// <summary>
        /// Coefficients of the two density polynomials: a0 to a6 feed the temperature term, and b0
        /// to b4, c0 to c2 and d0 feed the salinity term. Static field initializers run before any
        /// static method can read them, so placing them after the methods has no effect.
        /// </summary>
        private static double a0 = 999.8434;
        private static double a1 = 6.740015E-2;
        private static double a2 = -9.01825E-3;
        private static double a3 = 9.653555E-5;
        private static double a4 = -1.087056E-6;
        private static double a5 = 8.035684E-9;
        private static double a6 = -2.655749E-11;
        private static double b0 = 0.824493;
        private static double b1 = -4.0899E-3;
        private static double b2 = 7.6438E-5;
        private static double b3 = -8.2467E-7;
        private static double b4 = 5.3875E-9;
        private static double c0 = -5.72466E-3;
        private static double c1 = 1.0227E-4;
        private static double c2 = -1.6546E-6;
        private static double d0 = 4.8314E-4;

        #endregion
    }
}
