/*
 * Checks the unit converter one family at a time, through the general Unit.Convert entry, on flow
 * factors and on unknown names. Every result is compared to six decimal places through Near.
 */
using Telnetia.Ms.Units.UnitConverter;
using Xunit;

namespace DiverOffice.Tests.Part005
{
    public class UnitConversionTests
    {
        /// <summary>
        /// xUnit's precision overload rounds both values to 6 decimals before comparing them.
        /// </summary>
        private static void Near(double expected, double actual) => Assert.Equal(expected, actual, 6);

        [Fact]
        public void EachFamilyConvertsThroughItsFrontEnd()
        {
            Near(0.3048, Length.Convert(1, "ft", "M"));
            Near(1019.716, Pressure.Convert(1, "bar", "cmH2O"));
            Near(0.703069553, Pressure.Convert(1, "psi", "mH2O"));
            Near(212, Temperature.Convert(100, "°C", "°F"));
            Near(273.15, Temperature.Convert(0, "deg C", "K"));
            Near(1000, Conductivity.Convert(1, "mS/cm", "uS/cm"));
            Near(1000, Oxygen.Convert(1, "mg/l", "ug/l"));
            Near(0.02831684659, Flowman.Convert(1, "ft^3/d", "m^3/d"));
            Near(10, Velocity.Convert(1, "cm/hr", "mm/hr"));
            Near(0.01, PressureTime.Convert(1, "cmH2O/hr", "mH2O/hr"));
            Near(1000, VolumePerTime.Convert(1, "m^3/day", "L/Day"));
            // The array overload converts element by element; m to cm is handled by the pressure
            // family.
            Assert.Equal(new[] { 100.0, 200.0 }, Pressure.Convert(new[] { 1.0, 2.0 }, "m", "cm"));
        }

        [Fact]
        public void BareLetterFIsFahrenheit()
        {
            Near(100, Temperature.Convert(212, "F", "C"));
        }

        [Fact]
        public void UnitConvertReachesEveryFamily()
        {
            Near(0.001, Unit.Convert(1, "m", "km"));
            Near(2000, Unit.Convert(2, "mS/cm", "uS/cm"));
            Near(1000, Unit.Convert(1, "mg/l", "ug/l"));
            Near(86400, Unit.Convert(1, "m^3/s", "m^3/d"));
            Near(212, Unit.Convert(100, "°C", "°F"));
            // A pair from two different families comes back unchanged: 5 bar to km gives 5.
            Near(5, Unit.Convert(5, "bar", "km"));
        }

        [Fact]
        public void FlowFactorsAreSizesInCubicMetersPerDay()
        {
            // Each flow factor is the size of one unit in m^3/d: 1 L/min is 1440 minutes × 0.001 =
            // 1.44, and 1 ft^3/min is 0.02831684659 × 1440 ≈ 40.776.
            Near(86400, Flowman.Convert(1, "m^3/s", "m^3/d"));
            Near(2446.575546, Flowman.Convert(1, "ft^3/s", "m^3/d"));
            Near(0.001, Flowman.Convert(1, "L/day", "m^3/d"));
            Near(1.44, Flowman.Convert(1, "L/min", "m^3/d"));
            Near(86.4, Flowman.Convert(1, "L/s", "m^3/d"));
            Near(1440, Flowman.Convert(1, "m^3/min", "m^3/d"));
            Near(40.77625909, Flowman.Convert(1, "ft^3/min", "m^3/d"));
        }

        [Fact]
        public void UnknownNamesAreRejectedOrTakenAsCelsius()
        {
            // An unknown pressure unit throws with its name in brackets, while a temperature name
            // such as "whatever" still counts as Celsius.
            var ex = Assert.Throws<UnitConvertException>(() => Pressure.Convert(1, "foo", "bar"));
            Assert.Contains("[foo]", ex.Message);
            Assert.False(Length.IsValidUnit("furlong"));
            Assert.True(Temperature.UnitIsCelsius("whatever"));
        }
    }
}
