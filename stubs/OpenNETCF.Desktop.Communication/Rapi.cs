// Stand-in for OpenNETCF Desktop Communication (RAPI over ActiveSync, used for Diver-Pocket sync).
// ActiveSync and rapi.dll do not exist here, so this stand-in never finds a device: DevicePresent is
// false, the ActiveSync events never fire, and any call that needs a device throws.
using System;

namespace OpenNETCF.Desktop.Communication
{
    public delegate void ActiveHandler();

    public delegate void DisconnectHandler();

    public class ActiveSync
    {
        public event ActiveHandler Active;

        public event DisconnectHandler Disconnect;
    }

    public class RAPI
    {
        private readonly ActiveSync m_activeSync = new ActiveSync();

        public bool DevicePresent
        {
            get { return false; }
        }

        public ActiveSync ActiveSync
        {
            get { return m_activeSync; }
        }

        public void Connect(bool waitForInit)
        {
            throw NoDevice();
        }

        public bool DeviceFileExists(string remoteFileName)
        {
            throw NoDevice();
        }

        public void CopyFileFromDevice(string localFileName, string remoteFileName, bool overwrite)
        {
            throw NoDevice();
        }

        public void DeleteDeviceFile(string fileName)
        {
            throw NoDevice();
        }

        private static Exception NoDevice()
        {
            return new InvalidOperationException("No device is connected through ActiveSync.");
        }
    }
}
