namespace DiverOffice.BL
{
    /// <summary>
    /// Started is 0 and is the enum default.
    /// </summary>
    public enum LoggerStatus
    {
        // The GUI's names of the same states; Ready is a logger that was never started.
        DataLogging = Started,
        DiverStartedStop = Started,
        NotRunning = Stopped,
        DiverStopped = Stopped,
        WaitingForStart = FutureStart,
        DiverFutureStart = FutureStart,
        Ready = 3,
        FutureStart = 2,
        Started = 0,
        Stopped = 1,
        Unknown = -1
    }
}
