/*
 * Singleton that reads machine and device facts from Windows: serial port names, free disk space,
 * a license text under HKEY_LOCAL_MACHINE, and the COM ports of USB serial devices listed in the
 * registry. The reading unit's COM port depends on state the caller sets. With USBPortSelected
 * false, the chosen SelectedPortName is returned; otherwise the registry is searched.
 * GetUsbReadingUnit starts from that port to find the matching USB device entry. The two removed
 * flags are plain settable switches with no logic here.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Collections;
using Microsoft.Win32;
using System.Management;
using System.Runtime.InteropServices;

namespace DiverOffice.BL
{
    public class MachineInformation : IDisposable
    {
        #region Diskspace

        /// <summary>
        /// CharSet.Auto binds to the Unicode variant of the Win32 function on current Windows; the
        /// three out values are byte counts.
        /// </summary>
        [DllImport("kernel32", CharSet = CharSet.Auto)]
        private static extern Int32 GetDiskFreeSpaceEx(string lpDirectoryName,
        out UInt64 lpFreeBytesAvailable, out UInt64 lpTotalNumberOfBytes,
        out UInt64 lpTotalNumberOfFreeBytes);

        /// <summary>
        /// Minimum free space in bytes: 10,000,000.
        /// </summary>
        const uint LIMIT = 10000000; //10Mb 

        #endregion Diskspace

        #region private fields

        private const string REGISTRYKEYDiverOffice = @"SOFTWARE\Fennovik Water Services\Pocket Diver";
        private const string LICENSEVALUENAME = "License";

        /// <summary>
        /// Registry key whose value names identify serial devices and whose data are their COM port
        /// names.
        /// </summary>
        private const string SERIALCOMM = @"HARDWARE\DEVICEMAP\SERIALCOMM";

        //place under CurrentControlSet
        private const string DRIVERSACTIVE = @"SYSTEM\\CurrentControlSet\\Enum\\FTDIBUS";

        private const string REGNAME = "PortName";
        private const string REGKEY = "Key";
        private const string REGCOM = "COM";

        private const string FTDIDEVICE = @"Drivers\USB\FTDI_DEVICE";
        private const string REGPNPID = "Pnpid";
        private const string RATOCPID = "RATOC-REX-CF60_RS232C_CF+_Card-163C";

        /// <summary>
        /// These defaults hold until a caller sets them, and again after DisposeInstanceIfExists,
        /// because the next GetInstance builds a new object.
        /// </summary>
        private int m_selectedPortNumber = -1;
        private string m_selectedPortName = "COM0";
        private bool m_isUSBPortSelected = true;

        #endregion private fields

        #region singelton

        private static MachineInformation m_machineInformation;

        private MachineInformation() { }

        /// <summary>
        /// Drops the shared instance, so the next GetInstance starts with default port settings.
        /// </summary>
        public static void DisposeInstanceIfExists()
        {
            if (m_machineInformation != null)
            {
                m_machineInformation.Dispose();
                m_machineInformation = null;
            }
        }

        #endregion singelton
        #region Dispose
        /// <summary>
        /// Holds no resources, so there is nothing to release.
        /// </summary>
        public void Dispose()
        { }
        #endregion Dispose

        public static MachineInformation GetInstance()
        {
            
            // Lazily creates the single shared instance on the first call.
            if (m_machineInformation == null)
            {
                m_machineInformation = new MachineInformation();
            }

            return m_machineInformation;

        }

        /// <summary>
        /// Set when the reading unit is to be looked for anew.
        /// </summary>
        public bool ReadingUnitRemoved { get; set; }

        #region public methods

        public string[] GetAllSerialPorts()
        {
            
            // Returns the port names known to the system at the moment of the call.
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// returns true if 10meg or more free space
        /// </summary>
        /// <param name="strFolderName"></param>
        /// <returns></returns>
        public bool HasEnoughSpace(string strFolderName)
        {
            UInt64 i64FreeBytesToCaller, i64TotalBytes, i64FreeBytes;

            // The path is reduced to its root, so "C:\Data\Logs" queries "C:\".
            GetDiskFreeSpaceEx(Path.GetPathRoot(strFolderName),
            out i64FreeBytesToCaller,
            out i64TotalBytes,
            out i64FreeBytes);

            // Uses the bytes available to the calling user: 9,500,000 free gives false, while
            // 10,000,000 or more gives true.
            if (i64FreeBytesToCaller < LIMIT)
                return false;
            return true;
        }

        #region license
        /// <summary>
        /// Returns true with the stored text when both the key and the License value exist;
        /// otherwise it returns false with an empty string. The key is opened read-only.
        /// </summary>
        public static bool ReadLicenseFromRegistry(out string strLicense)
        {
            RegistryKey optionsKey = null;
            RegistryKey diverOfficeSubkey = null;

            try
            {
                strLicense = "";
                optionsKey = Registry.LocalMachine;
                diverOfficeSubkey = optionsKey.OpenSubKey(REGISTRYKEYDiverOffice);
                if (diverOfficeSubkey == null)
                {
                    return false;
                }

                Object obj = diverOfficeSubkey.GetValue(LICENSEVALUENAME);
                if (obj != null)
                {
                    strLicense = obj.ToString();
                    return true;
                }

                return false;
            }
            finally
            {
                if (diverOfficeSubkey != null)
                {
                    diverOfficeSubkey.Close();
                }

                if (optionsKey != null)
                {
                    optionsKey.Close();
                }
            }        
        }

        /// <summary>
        /// Stores the license in upper case under HKEY_LOCAL_MACHINE, creating the key if needed.
        /// Writing there normally needs administrator rights, and an access error propagates as an
        /// exception rather than a false result.
        /// </summary>
        public static bool WriteLicenseFromRegistry(string strLicense)
        {
            strLicense = strLicense.ToUpper();
            RegistryKey optionsKey = null;
            RegistryKey diverOfficeSubkey = null;

            try
            {
                optionsKey = Registry.LocalMachine;
                diverOfficeSubkey =optionsKey.OpenSubKey(REGISTRYKEYDiverOffice,true);
                if (diverOfficeSubkey == null)
                {
                    diverOfficeSubkey = optionsKey.CreateSubKey(REGISTRYKEYDiverOffice);
                }

                if (diverOfficeSubkey == null)
                {
                    return false;
                }

                diverOfficeSubkey.SetValue(LICENSEVALUENAME, strLicense);
                // Reads the value back and reports success only when it matches the upper-cased
                // text.
                if (diverOfficeSubkey.GetValue(LICENSEVALUENAME).ToString() == strLicense)
                {
                    return true;
                }

                return false;
            }
            finally
            {
                if (diverOfficeSubkey != null)
                {
                    diverOfficeSubkey.Close();
                }

                if (optionsKey != null)
                {
                    optionsKey.Close();
                }
            }   
        }
        #endregion license
        #region Get ComPorts
        /// <summary> returnerer arrayList med tilknyttede portnumre </summary>
        /// <returns></returns>
        public static ArrayList GetComFriendlyNames(string selectPort)
        {
            // Queries the MSSerial_PortName WMI class. An empty selectPort keeps every port;
            // otherwise only ports whose instance name contains it, ignoring case, are kept. A
            // ManagementException leaves the list empty or partly filled.
            ArrayList portNums = new ArrayList();

            try
            {
                ManagementObjectSearcher search = 
                    new ManagementObjectSearcher("root\\WMI",
                    "SELECT InstanceName, PortName FROM MSSerial_PortName");
                foreach (ManagementObject portNumber in search.Get())
                {
                    if (portNumber["InstanceName"].ToString().ToLower().Contains
                        (selectPort.ToLower()) || selectPort.Length == 0)
                    {
                        portNums.Add(portNumber[REGNAME]);
                    }
                }

            }
            catch (ManagementException)
            {
                //fejl
            }
            return portNums;
        }

        /// <summary> returnerer com porten for diverGeneren </summary>
        /// <returns></returns>
        public string GetDiverGateComPort()
        {
            string port = "";

            RegistryKey theKey = Registry.LocalMachine.OpenSubKey(SERIALCOMM);
            // A missing SERIALCOMM key makes this throw NullReferenceException. When several value
            // names contain "USBSER", the last one read wins, and no match leaves an empty string.
            foreach (string strvalue in theKey.GetValueNames())
            {
                if (strvalue.Contains("USBSER"))
                {
                    port = theKey.GetValue(strvalue).ToString();
                }
            }
            return port;
        }

        /// <summary> returnerer com porten for DataReadingUnit </summary>
        /// <returns></returns>
        public string GetUSBReadingUnitComPort()
        {
            string port = "";
            // With a manually chosen port, the registry is not consulted.
            if (!m_isUSBPortSelected)
            {
                port = m_selectedPortName;
            }
            else
            {   
                RegistryKey theKey = Registry.LocalMachine.OpenSubKey(SERIALCOMM);
                // Same search as GetDiverGateComPort, but for value names containing "VCP"; the
                // last match wins.
                foreach (string strvalue in theKey.GetValueNames())
                {
                    if (strvalue.Contains("VCP"))
                    {
                        port = theKey.GetValue(strvalue).ToString();
                    }
                }
            }
            return port;
            
        }

        /// <summary>
        /// The FTDI USB device behind the reading unit's COM port, found under the FTDIBUS driver
        /// key ("VID_xxxx+PID_xxxx+serial\instance\Device Parameters\PortName"); null when
        /// no FTDI device has that port.
        /// </summary>
        public UsbReadingUnit GetUsbReadingUnit
        {
            get
            {
                // An empty port text matches no device, so the property then returns null.
                string port = GetUSBReadingUnitComPort();
                using (RegistryKey ftdiBus = Registry.LocalMachine.OpenSubKey(DRIVERSACTIVE))
                {
                    // A missing driver key gives an empty list, so the loop is skipped and null is
                    // returned.
                    foreach (string device in ftdiBus?.GetSubKeyNames() ?? new string[0])
                    {
                        using (RegistryKey deviceKey = ftdiBus.OpenSubKey(device))
                        {
                            foreach (string instance in deviceKey.GetSubKeyNames())
                            {
                                using (RegistryKey instanceKey = deviceKey.OpenSubKey(instance))
                                using (RegistryKey parameters = instanceKey.OpenSubKey("Device Parameters"))
                                {
                                    // Instances without Device Parameters, or with another
                                    // PortName, are passed over; the first match ends the search.
                                    if (parameters == null || !port.Equals(parameters.GetValue(REGNAME)))
                                        continue;
                                    // Falls back from FriendlyName to DeviceDesc to the device key
                                    // name.
                                    string name = (instanceKey.GetValue("FriendlyName") ?? instanceKey.GetValue("DeviceDesc") ?? device).ToString();
                                    string[] ids = device.Split('+');
                                    // VidPid keeps the first two '+'-separated parts of the device
                                    // key name, so "VID_aaaa+PID_bbbb+S1" gives
                                    // "VID_aaaa+PID_bbbb". The type comes from "Smart" or
                                    // "Flowman" in the name, ignoring case, with the interface
                                    // cable as the fallback.
                                    return new UsbReadingUnit
                                    {
                                        Name = name,
                                        VidPid = ids.Length > 1 ? ids[0] + "+" + ids[1] : device,
                                        Type = name.IndexOf("Smart", StringComparison.OrdinalIgnoreCase) >= 0 ? TypeOfReadingUnit.SmartInterfaceCable
                                            : name.IndexOf("Flowman", StringComparison.OrdinalIgnoreCase) >= 0 ? TypeOfReadingUnit.PlatinumFlowmanInterface
                                            : TypeOfReadingUnit.Interface_Cable
                                    };
                                }
                            }
                        }
                    }
                }
                return null;
            }
        }
        #endregion Get ComPorts
        
        public static void KeepProgramAlive()
        {
        }

        public string ComputerName()
        {
            // The NetBIOS name of this computer.
            return Environment.MachineName;
        }

        #endregion public methods
        #region properties
        /// <summary>
        /// Set when the DiverGate is to be looked for anew, like ReadingUnitRemoved.
        /// </summary>
        public bool DiverGateRemoved { get; set; }

        /// <summary>
        /// When false, GetUSBReadingUnitComPort returns SelectedPortName instead of searching the
        /// registry.
        /// </summary>
        public bool USBPortSelected
        {
            get
            {
                return this.m_isUSBPortSelected;
            }
            set
            {
                this.m_isUSBPortSelected = value;
            }
        }

        public int SelectedPortNumber
        {
            get
            {
                return this.m_selectedPortNumber;
            }
            set
            {
                this.m_selectedPortNumber = value;
            }
        }

        public string SelectedPortName
        {
            get
            {
                return this.m_selectedPortName;
            }
            set
            {
                this.m_selectedPortName = value;
            }
        }
        #endregion properties

    }

}
