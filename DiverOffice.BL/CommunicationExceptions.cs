using System;

namespace DiverOffice.BL
{
    // The specific communication and Diver errors the Diver window tells apart. They derive from
    // ApplicationException, not from CommunicationException: the window catches
    // CommunicationException before them.

    /// <summary>The communication port is not valid or the device was unplugged.</summary>
    public class CommunicationExceptionInvalidPort : ApplicationException
    {
        public CommunicationExceptionInvalidPort(string strMessage) : base(strMessage) { }
    }

    /// <summary>The connection to the Diver was lost during communication.</summary>
    public class CommunicationExceptionLostConnection : ApplicationException
    {
        public CommunicationExceptionLostConnection(string strMessage) : base(strMessage) { }
    }

    /// <summary>The Diver did not answer in time.</summary>
    public class CommunicationExceptionTimeOut : ApplicationException
    {
        public CommunicationExceptionTimeOut(string strMessage) : base(strMessage) { }
    }

    /// <summary>No Diver is connected to the reading unit.</summary>
    public class CommunicationExceptionDiverNotConnected : ApplicationException
    {
        public CommunicationExceptionDiverNotConnected(string strMessage) : base(strMessage) { }
    }

    /// <summary>The interface cable is defective.</summary>
    public class CommunicationExceptionCableDefect : ApplicationException
    {
        public CommunicationExceptionCableDefect(string strMessage) : base(strMessage) { }
    }

    /// <summary>Reading the unlocked data of the Diver failed.</summary>
    public class CommunicationExceptionUnlockDataRead : ApplicationException
    {
        public CommunicationExceptionUnlockDataRead(string strMessage) : base(strMessage) { }
    }

    /// <summary>The Diver is locked and can't be read.</summary>
    public class DiverNotUnlockedException : ApplicationException
    {
        public DiverNotUnlockedException(string strMessage) : base(strMessage) { }
    }

    /// <summary>The Diver type is not supported by this version of the program.</summary>
    public class DiverNotSupportedInThisVersionException : ApplicationException
    {
        public DiverNotSupportedInThisVersionException(string strMessage) : base(strMessage) { }
    }

    /// <summary>The factory calibration data read from the Diver is corrupt.</summary>
    public class CalibrationDataCorruptException : ApplicationException
    {
        public CalibrationDataCorruptException(string strMessage) : base(strMessage) { }
    }
}
