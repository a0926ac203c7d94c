namespace DiverOffice.BL
{
    /// <summary>
    /// Which kind of communication device was connected last. The BL names the devices
    /// (ReadingUnit, DiverGate); the GUI names the same devices by the connection
    /// it opens: DiverType is a Diver on a USB reading unit, ReadingUnitType, Dxt and
    /// DraretorDiverUsb go through a DiverGate.
    /// </summary>
    public enum TypeOfConnectedDevice
    {
        ReadingUnit,
        DiverGate,
        DiverType = ReadingUnit,
        ReadingUnitType = DiverGate,
        Dxt = DiverGate,
        DraretorDiverUsb = DiverGate
    }
}
