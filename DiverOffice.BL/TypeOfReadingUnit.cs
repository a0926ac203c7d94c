namespace DiverOffice.BL
{
    /// <summary>
    /// Kind of USB reading unit a Diver is connected through.
    /// </summary>
    public enum TypeOfReadingUnit
    {
        Interface_Cable,
        SmartInterfaceCable,
        PlatinumFlowmanInterface
    }

    /// <summary>
    /// The USB reading unit found on the reading unit's COM port: its name and USB "VID_xxxx+PID_xxxx" text.
    /// </summary>
    public class UsbReadingUnit
    {
        public string Name { get; set; }
        public string VidPid { get; set; }
        public TypeOfReadingUnit Type { get; set; }
    }
}
