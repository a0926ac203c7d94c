/*
 * Serial speeds whose values are bits per second; Bd9600 equals baud9k6.
 */
namespace DiverOffice.BL
{
    public enum Baudrate
    {
        baud9k6 = 9600,
        baud19k2 = 19200,
        Bd9600 = baud9k6
    }
}
