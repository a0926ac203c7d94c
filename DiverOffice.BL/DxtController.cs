using System;
using System.Collections.Generic;
using ALTALIX.Diver.Communication;
using ALTALIX.Diver.Communication.GateSMessages;
using ALTALIX.Diver.Devices;
using ALTALIX.Diver.Interfaces;
using ALTALIX.Diver.IO;

namespace DiverOffice.BL
{
    /// <summary>
    /// The DiverGate and its DXTs, as the GUI uses them. Each call is handed to 004: a DiverGate
    /// over an IConnection, opened on first use on the DiverGate's serial port (the one
    /// SerialConnection also takes), its command-mode messages, and a Dxt per DXT address.
    /// A gate that does not answer gives the empty result the GUI checks for (an empty string,
    /// null, the default settings or false) rather than an exception.
    /// </summary>
    public class DxtController
    {
        /// <summary>
        /// Kind of logger behind a DXT; SerialConnection sends the value as the logger-type byte
        /// of its DXT frames, where 0 is a baro and 1 a diver.
        /// </summary>
        public enum DiverType
        {
            Baro = 0,
            Diver = 1,
            Adcon,
            DiverAll,
            PrimaDwa
        }

        /// <summary>
        /// The gate's build, with the values of 004's DiverGateType.
        /// </summary>
        public enum DiverGateType
        {
            Unknown = 0,
            Mobile = 1,
            Static = 2
        }

        /// <summary>
        /// The gate's short-range radio settings: the network id as the gate sends it (two bytes,
        /// low byte first) and the wake-up session in seconds.
        /// </summary>
        public struct DiverGateMSettings
        {
            public byte[] NetworkId;
            public int WakeupSessionDuration;
        }

        /// <summary>
        /// Filled by GetDxtSettings; the callers only need to know that the DXT answered.
        /// </summary>
        public class DxtSettings
        {
        }

        private static DxtController m_dxtController;

        private readonly Func<IConnection> m_openConnection;
        private readonly object m_lock = new object();
        private readonly Dictionary<string, ALTALIX.Diver.Devices.Dxt> m_dxts = new Dictionary<string, ALTALIX.Diver.Devices.Dxt>();
        private DiverGate m_diverGate;

        public static DxtController GetInstance()
        {
            if (m_dxtController == null)
            {
                m_dxtController = new DxtController(
                    () => new SerialPortConnection(MachineInformation.GetInstance().GetDiverGateComPort()));
            }
            return m_dxtController;
        }

        /// <summary>
        /// A controller on a connection that is already open.
        /// </summary>
        public DxtController(IConnection connection)
            : this(() => connection)
        {
        }

        private DxtController(Func<IConnection> openConnection)
        {
            m_openConnection = openConnection;
        }

        /// <summary>
        /// Network id bytes as the hex number they hold, e.g. 34 12 gives "1234".
        /// </summary>
        public static string NetworkIdByteToString(byte[] networkId)
        {
            return (networkId[0] | networkId[1] << 8).ToString("X4");
        }

        #region DiverGate

        /// <summary>
        /// Brings the gate into command mode; a new gate is in command mode once it answered.
        /// </summary>
        public bool DiverGateExitDataMode()
        {
            lock (m_lock)
            {
                try
                {
                    DiverGate gate = Gate();
                    if (gate == null)
                        return false;
                    gate.SetMode(DiverGateMode.Command);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public string GetSerialNumberDiverGate()
        {
            return Run(new GetSerialNumber(), m => m.SerialNumber, string.Empty);
        }

        public string GetFirmwareVersionDiverGate(ref DiverGateType diverGateType)
        {
            GetHWSRVersion version = Run(new GetHWSRVersion(), m => m, null);
            if (version == null)
                return string.Empty;
            diverGateType = (DiverGateType)(int)version.DiverGateType;
            return version.SoftwareVersion;
        }

        public FtpParameters GetFtpParametersDiverGate()
        {
            return Run(new GetFtpParameters(), m => new FtpParameters { Host = m.Host, Path = m.Path }, null);
        }

        /// <summary>
        /// The address the gate sends its data to over TCP (its GPRS host).
        /// </summary>
        public string GetTcpAddressDiverGate()
        {
            return Run(new GetGPRSParameters(), m => m.Host, string.Empty);
        }

        public DiverGateMSettings GetDiverGateShortRangeParameters()
        {
            return Run(new GetSRParameters(),
                m => new DiverGateMSettings
                {
                    NetworkId = new byte[] { (byte)m.NetworkId, (byte)(m.NetworkId >> 8) },
                    WakeupSessionDuration = m.WakupSessionDuration
                },
                default(DiverGateMSettings));
        }

        public WakeupParameters GetWakeupParametersDiverGate()
        {
            return Run(new GetWakeupParameters(), m => new WakeupParameters { StartTime = m.StartTime, Interval = m.Interval }, null);
        }

        public DateTime? GetDateTimeDiverGate()
        {
            return Run(new GetDateTime(), m => (DateTime?)m.DateTime, null);
        }

        /// <summary>
        /// Lets the gate collect the data of its DXTs; returns once the gate reports the end.
        /// </summary>
        public bool GetDxtDataDiverGate()
        {
            return Run(new GetDxtData(), m => true, false);
        }

        /// <summary>
        /// Sends the gate to deep sleep and lets its port go; the next call wakes it again.
        /// </summary>
        public bool DeepSleepDiverGate()
        {
            lock (m_lock)
            {
                bool asleep = Run(new DeepSleep(), m => true, false);
                if (asleep)
                    CloseGate();
                return asleep;
            }
        }

        #endregion DiverGate

        #region DXT

        /// <summary>
        /// Opens a communication slot with the DXT, scanning for DXTs first when the gate's last
        /// scan is too old; then lets the gate's port go, so SerialConnection can open it and talk
        /// to the Diver behind the DXT in the gate's data mode.
        /// </summary>
        public bool ConnectToDXT(byte[] dxtAddress)
        {
            lock (m_lock)
            {
                bool connected = OnDxt(dxtAddress, dxt => dxt.Connect());
                CloseGate();
                return connected;
            }
        }

        public bool DisconnectFromDXT(byte[] dxtAddress)
        {
            lock (m_lock)
            {
                ALTALIX.Diver.Devices.Dxt dxt;
                string mac = Mac(dxtAddress);
                if (!m_dxts.TryGetValue(mac, out dxt))
                    return false;
                m_dxts.Remove(mac);
                try
                {
                    dxt.Disconnect();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Keeps the DXT's slot open: true while the DXT still answers.
        /// </summary>
        public bool GetDxtSettings(byte[] dxtAddress, ref DxtSettings dxtSettings)
        {
            return OnDxt(dxtAddress, dxt => dxt.Connect());
        }

        /// <summary>
        /// Moves the DXT to another network. 004 holds no command for a DXT's network, so the
        /// change is reported as failed and neither the DXT nor the gate is sent anything.
        /// </summary>
        public bool SetDxtNetworkId(byte[] dxtAddress, int networkId)
        {
            return false;
        }

        #endregion DXT

        #region Private

        /// <summary>
        /// The gate, built on a new connection when there is none or it was lost; null when the
        /// gate does not identify itself.
        /// </summary>
        private DiverGate Gate()
        {
            if (m_diverGate == null || !m_diverGate.IsConnected)
            {
                CloseGate();
                m_diverGate = new DiverGate(m_openConnection());
            }
            if (!m_diverGate.Identified)
            {
                CloseGate();
                return null;
            }
            return m_diverGate;
        }

        private void CloseGate()
        {
            m_dxts.Clear();
            if (m_diverGate != null)
            {
                m_diverGate.Dispose();
                m_diverGate = null;
            }
        }

        /// <summary>
        /// Runs one command-mode message; the result when the gate answers with success, otherwise
        /// noAnswer.
        /// </summary>
        private TResult Run<TMessage, TResult>(TMessage message, Func<TMessage, TResult> result, TResult noAnswer)
            where TMessage : CommandModeMessage
        {
            lock (m_lock)
            {
                try
                {
                    DiverGate gate = Gate();
                    if (gate == null)
                        return noAnswer;
                    message.Execute(gate);
                    if (message.ResponseStatus != ResponseStatus.Succes)
                        return noAnswer;
                    return result(message);
                }
                catch (Exception)
                {
                    return noAnswer;
                }
            }
        }

        private bool OnDxt(byte[] dxtAddress, Action<ALTALIX.Diver.Devices.Dxt> action)
        {
            lock (m_lock)
            {
                try
                {
                    DiverGate gate = Gate();
                    if (gate == null)
                        return false;
                    string mac = Mac(dxtAddress);
                    ALTALIX.Diver.Devices.Dxt dxt;
                    if (!m_dxts.TryGetValue(mac, out dxt))
                    {
                        dxt = new ALTALIX.Diver.Devices.Dxt(gate, mac);
                        m_dxts.Add(mac, dxt);
                    }
                    action(dxt);
                    return dxt.Connected;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// The 8 address bytes in the order they go over the wire, as 004's 16-digit MAC.
        /// </summary>
        private static string Mac(byte[] dxtAddress)
        {
            return BitConverter.ToString(dxtAddress).Replace("-", string.Empty);
        }

        #endregion Private
    }
}
