/*
 * Velocity subtype whose only addition is StanderUnitName, fixed at "cm/hr".
 */
namespace Telnetia.Ms.Units.UnitConverter
{
    public class LengthTime : Velocity
    {
        public static string StanderUnitName
        {
            get
            {
                return "cm/hr";
            }
        }
    }
}
