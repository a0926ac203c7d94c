/*
 * Declares two status enumerations, each with Unkown as its first member, so Unkown is the default
 * zero value.
 */
namespace DiverOffice.Gui.Diagnostics.DiverGateS
{
    /// <summary>
    /// The byte backing type stores each SimState value in a single byte.
    /// </summary>
    public enum SimState : byte
    {
        Unkown,
        Ready,
        Registered,
        Insert,
        WrongPin
    }

    public enum ConnectionToBackendState
    {
        Unkown,
        TryingToConnect,
        SuccessfullConnected,
        FailedToConnect
    }
}
