using System;

namespace DiverOffice.BL
{
    /// <summary>
    /// UNESCO-1981 
    /// </summary>
    class DynamicDensityCompensation
    {
        #region "Constructor"

        public DynamicDensityCompensation()
        {
        }

        #endregion "Constructor"

        #region "ENUM"

        /// <summary>
        /// True conductivity is measured at the sample temperature; Specific is already referenced
        /// to 25 degrees.
        /// </summary>
        public enum ConductivityType
        {
            True = 1,

            Specific
        }

        #endregion

        #region "Variable"

        private const double GRAVITY = 9.80665;

        private const double DENSITY = 1000.0;

        /// <summary>
        /// Pure water constants.
        /// </summary>
        private static double a0 = 999.8434, a1 = 0.06740015, a2 = -0.00901825, a3 = 9.653555E-05, a4 = -1.087056E-06, a5 = 8.035684E-09, a6 = -2.655749E-11;


        /// <summary>
        /// UNESCO 1981 constants.
        /// </summary>
        private static double b0 = 0.824493, b1 = -0.0040899, b2 = 7.6438E-05, b3 = -8.2467E-07, b4 = 5.3875E-09, c0 = -0.00572466, c1 = 0.00010227, c2 = -1.6546E-06, d0 = 0.00048314;      


        /// <summary>
        /// Temperature coefficient in percent per degree used for conversion to and from 25 degree
        /// reference conductivity.
        /// </summary>
        private static double m = 1.91;

        #endregion


        #region "Function"

        /// <summary>
        /// Calculate Water Level With Dynamic Density Compensated
        /// </summary>
        /// <param name="pressure"></param>
        /// <param name="temp"></param>
        /// <param name="cond"></param>
        /// <param name="elevation"></param>
        /// <param name="latitude"></param>
        /// <returns></returns>
        public static double CalculateWaterLevelDynamicDensityCompensated(double pressure, double temp, double cond, double elevation, double latitude)
        {
            // Sentinel returned when inputs are out of range; callers must test for this value
            // rather than for NaN.
            double rlt = 9.9E+100;            

            //temp_lt -2 to 35
            //cond_lt 0 to 65 

            if (!(temp >= -2 && temp <= 35 && cond >= 0 && cond <= 65))
            {
                return rlt; // OUT OF RANGE
            }
            else
            {
                // Conductivity is always treated as specific here, so no temperature correction to
                // 25 degrees is applied.
                double S = ConvertConductivityToSalinity(cond, temp, DynamicDensityCompensation.ConductivityType.Specific);
                double gravity = CaculateGravityWithLatitudeElevation(latitude, elevation);
                double waterDensity = CalculateWaterDensity(temp, S);
                // 9806.65 is 1000 times standard gravity, scaling the result to what the same
                // pressure would give in water of 1000 density under standard gravity. Example:
                // fresh water at 4 degrees (density about 1000) at latitude 45 gives roughly
                // pressure times 1.0.
                rlt = 9806.65 * pressure / (waterDensity * gravity);
                return rlt;
            }

            
        }

        /// <summary>
        /// Calculate Water Density
        /// </summary>
        /// <param name="T"></param>
        /// <param name="S"></param>
        /// <returns></returns>
        public static double CalculateWaterDensity(double T, double S)
        {
            // Skipping the salinity term at zero also avoids the square root and power terms when
            // there is no salt.
            if (S == 0)
            {
                //fresh water
                return CaculateTemperatureDependentDensity(T);
            }
            else
            {
                return CaculateTemperatureDependentDensity(T) + CaculateTemperatureSalinityDependentDensity(T, S);
            }
        }

        /// <summary>
        /// Convert Conductivity To SpecificConductivity
        /// </summary>
        /// <param name="Conductivity"></param>
        /// <param name="Temperature"></param>
        /// <param name="referenceTemperature"></param>
        /// <returns></returns>
        public static double ConvertConductivityToSpecificConductivity(double Conductivity, double Temperature, double referenceTemperature)
        {
            // Example: 50 at 20 degrees gives 100*50/(100+1.91*-5) = 50/0.9045, about 55.28.
            return 100.0 * Conductivity / (100 + m * (Temperature - referenceTemperature));
        }

        /// <summary>
        /// Convert Specific ConductivityTo Conductivity
        /// </summary>
        /// <param name="specificConductivity"></param>
        /// <param name="Temperature"></param>
        /// <param name="referenceTemperature"></param>
        /// <returns></returns>
        public static double ConvertSpecificConductivityToConductivity(double specificConductivity, double Temperature, double referenceTemperature)
        {
            // Exact inverse of ConvertConductivityToSpecificConductivity for the same
            // temperatures.
            return specificConductivity * (100 + m * (Temperature - referenceTemperature)) / 100.0;
        }

        public static double ConvertConductivityToSalinity(double Conductivity, double Temperature, ConductivityType conductivityType)
        {
            if (conductivityType == ConductivityType.True)
                Conductivity = ConvertConductivityToSpecificConductivity(Conductivity, Temperature, 25);

            return ConductivityToSalinity(Conductivity);
        }

        private static double ConductivityToSalinity(double specConductivity)
        {
            double[,] Conductivity_Salinity_LookupTable =
                {
                //col 0: conductivity
                //col 1: sal((M=1.0077))
                 {0,0},
				 {0.1,0.046},
				 {0.3,0.142},
				 {0.5,0.24},
				 {0.7,0.34},
				 {1,0.492},
				 {2,1.016},
				 {3.8, 2.001},
				 {5,2.679},
				 {7,3.836},
				 {9, 5.022},
				 {11,6.233},
				 {13,7.464},
				 {15,8.714},
				 {17,9.981},
				 {20, 11.911},
				 {23, 13.873},
				 {26, 15.865},
				 {29, 17.885},
				 {32,  19.931},
				 {35, 22.003}, 
				 {38, 24.099}, 
				 {41, 26.220}, 
				 {44, 28.364}, 
				 {47, 30.532}, 
				 {50, 32.722}, 
				 {53, 34.935}, 
				 {56, 37.172}, 
				 {59, 39.43 }, 
				 {62,41.712}, 
				 {65, 44.016}, 
				 {300, 295.718}};
            //Holds the 'sec' variable that gets reused all over in 
            //the old quickbasic code.
            double slope;
            int cntr = 0;
            double retVal = 0;

            // Stops at the first row above the input, but never beyond the second to last row, so
            // cntr+1 stays inside the table.
            for (cntr = 0; cntr < Conductivity_Salinity_LookupTable.Length / 2 - 2 && Conductivity_Salinity_LookupTable[cntr, 0] <= specConductivity; cntr++)
            { 

            }

            // Inputs below 0 or above 65 get the same 9.9E+100 sentinel used by the water level
            // calculation.
            if (Conductivity_Salinity_LookupTable[cntr + 1, 0] == Conductivity_Salinity_LookupTable[cntr, 0] || specConductivity < 0 || specConductivity > 65)
            {
                retVal = 9.9E+100;
            }
            else
            {
                // Interpolates between rows cntr-1 and cntr; an input of exactly 0 leaves cntr at
                // 1, so row 0 is never used as the upper bound.
                slope = (Conductivity_Salinity_LookupTable[cntr, 1] - Conductivity_Salinity_LookupTable[cntr - 1, 1]) / (Conductivity_Salinity_LookupTable[cntr, 0] - Conductivity_Salinity_LookupTable[cntr - 1, 0]);
                // Example: 4.4 lies between 3.8 and 5 with slope (2.679-2.001)/1.2 = 0.565, giving
                // (4.4-5)*0.565+2.679, about 2.34.
                retVal = (specConductivity - Conductivity_Salinity_LookupTable[cntr, 0]) * slope + Conductivity_Salinity_LookupTable[cntr, 1];
            }

            return retVal;
        }

        public static double CaculateGravityWithLatitudeElevation(double latitude, double elevation)
        {
            // Zero is treated as unset, so a real equator latitude is replaced by this default.
            if (latitude == 0.0)
            {
                //set the default value if latitude is not imported in water level file.  
                latitude = 45.50684482056634;
            }
            double r = latitude * System.Math.PI / 180.0;
            // Normal gravity from latitude minus a free-air term of 3.086E-6 per metre; at 45
            // degrees and 0 m this is about 9.806.
            return 9.7803184 * (1 + 5.3024 * System.Math.Pow(10, -3) * System.Math.Pow(System.Math.Sin(r), 2) - 5.8 * System.Math.Pow(10, -6) * System.Math.Pow(System.Math.Sin(2 * r), 2))
                - 3.086 * System.Math.Pow(10, -6) * elevation;
        }

        /// <summary>
        /// from P.151 UNESCO 1981:   intl EOS for calc Press. - dependent density of fresh water
        /// </summary>
        /// <param name="T"></param>
        /// <returns></returns>
        private static double CaculateTemperatureDependentDensity(double T)
        {
            // Horner form of the sixth degree polynomial; at 0 degrees it returns a0, 999.8434.
            return a0 + T * (a1 + T * (a2 + T * (a3 + T * (a4 + T * (a5 + T * a6)))));
        }

        /// <summary>
        /// from P.44 UNECO 1981: intl EOS for calc Press.-dependent density of internal sal.
        /// </summary>
        /// <param name="T"></param>
        /// <param name="S"></param>
        /// <returns></returns>
        private static double CaculateTemperatureSalinityDependentDensity(double T, double S)
        {
            // Added to the fresh water density; the terms are linear, S^1.5 and S^2 in salinity.
            return (b0 + T * (b1 + T * (b2 + T * (b3 + b4 * T)))) * S + (c0 + T * (c1 + c2 * T)) * S * System.Math.Sqrt(S) + d0 * S * S;
        }

        #endregion "Function"
    }
}
