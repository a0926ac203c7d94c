/*
 * Ushort response status codes where Unkown is 0 and Succes is 1. Each value from 2 upward names a
 * distinct non-success outcome.
 */
namespace ALTALIX.Diver.Communication
{
    public enum ResponseStatus : ushort
    {
        Unkown = 0x0000,
        Succes = 0x0001,
        Error = 0x0002,
        Timout = 0x0003,
        DxtEnd = 0x0004,
        PasswordError = 0x0005,
        SRNotReady = 0x0006,
        SimPinAlreadyDisabled = 0x0007,
        BTEnd = 0x0008,
        NoResponseFromDxts = 0x0009,
        SRAlreadyOff = 0x000A,
        GPRSDown = 0x000B,
        NoApnFile = 0x000C,
        ApnFileSyntaxError = 0x000D,
        NoDxtFound = 0x000E
    }
}
