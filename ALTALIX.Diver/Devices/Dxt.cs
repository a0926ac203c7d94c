using System;
using System.Collections.Generic;
using System.Linq;
using ALTALIX.Diver.Communication;
using ALTALIX.Diver.Utilities;
using System.Reflection;
using log4net;

namespace ALTALIX.Diver.Devices
{
    /// <summary>
    /// Class to abstract communication with a Dxt (sensor).
    /// Communication with a sensor must be done via a gateway
    /// </summary>
    public class Dxt
    {
        #region private members
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>Indicates if the dxt is connected</summary>
        private bool connected;
        /// <summary>The time of the last communication to and from the dxt</summary>
        public DateTime LastCommunication { get; private set; }
        #endregion

        #region public properties
        public DateTime LastConnect { get; private set; }
        /// <summary>
        /// The duration of the communication slot (0 = Infinite)
        /// </summary>
        public byte CommSlotDuration { get; private set;}
        public const byte INIFITE_SLOT_DURATION = 0;
        public const byte INFINITE_ROLLING_TIMEOUT_IN_SECONDS = 10;
        public const byte MAX_RETRIES = 4;
        /// <summary>
        /// The mac address of the dxt
        /// </summary>
        public string Mac { get; private set; }
        /// <summary>
        /// The gateway used to communicate with the dxt
        /// </summary>
        public DiverGate Gateway { get; private set; }
        /// <summary>
        /// The list of data loggers that are known to use this dxt
        /// </summary>
        public List<DataLogger> Loggers { get; set; }

        /// <summary>
        /// TRUE if the dxt is connected and still in its communication slot
        /// </summary>
        public bool Connected
        {
            get
            {
                // Both parts matter: the flag stays set after a slot expires, so a true result
                // also needs InCommSlot, and a stale connect is later redone rather than trusted.
                return this.connected && this.InCommSlot;
            }
        }

        /// <summary>
        /// TRUE if we are still in communication slot, either determined by  
        /// the dxt itself (infinite timeout = default) or by duration passed at 
        /// connect
        /// </summary>
        public bool InCommSlot
        {
            get
            {
                // A default LastConnect means Connect never succeeded, so no slot can be open even
                // if the flag were set.
                if(this.connected && this.LastConnect != default(DateTime))
                {
                    var now = DateTime.Now;
                    // When CommSlotDuration == 0 => Infinite, use the DXT timeout
                    if (CommSlotDuration == INIFITE_SLOT_DURATION)
                    {
                        // In infinite mode the window rolls from the last traffic seen, not from
                        // the connect time. A reply read at 12:00:05 keeps the slot open until
                        // 12:00:15.
                        if (now - LastCommunication < TimeSpan.FromSeconds(INFINITE_ROLLING_TIMEOUT_IN_SECONDS))
                        {
                            return true;
                        }
                    }
                    //If not infinite, use the configured slot duration timeout
                    else if ((now - this.LastConnect).TotalSeconds < CommSlotDuration)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        #endregion

        #region constructors
        public Dxt(DiverGate gateway, string mac)
        {
            if (gateway == null)
                throw new ArgumentException("", "Gateway");
            if (String.IsNullOrEmpty(mac))
                throw new ArgumentException("", "Mac");

            Gateway = gateway;
            Mac = mac;

            Loggers = new List<DataLogger>();
        }
        #endregion

        #region public methods

        /// <summary>
        /// Connect with a Dxt
        /// </summary>
        /// <param name="slotDuration">
        /// By specifying "0", unlimited slot time will be activated.
        /// In this case, the dxt itself will activate a timeout after which the slot will be closed
        /// and the gateway will be able to communicate with another dxt
        /// </param>
        public void Connect(byte slotDuration = 0x00)
        {
            // A gateway holds one slot at a time, so any other dxt it last served is closed first,
            // even when this dxt turns out to be connected already.
            if(Gateway.LastConnectedDxt != null && Gateway.LastConnectedDxt != this)
            {
                Gateway.LastConnectedDxt.Disconnect();
            }

            //Only go through the motions of connecting again if we are not connected
            if (Connected)
            {
                return;
            }
            
            // Constructing the connect frame
            UARTFrame frame = new UARTFrame(UartFrameType.StartCommunication, Mac, new byte[] { slotDuration });
            var serialized = frame.Serialize();

            for (int i = 0; i < MAX_RETRIES; i++)
            {
                // A rescan is skipped while a slot is still open, because an open slot keeps the
                // dxt out of range of a fresh scan result.
                if (Gateway.ScanRequired && !InCommSlot)
                {
                    Gateway.ScanForDxts();
                }
                // A dxt missing from the scan list fails at once rather than using up the retries.
                if (!Gateway.ScannedDxts.Contains(Mac))
                {
                    throw new Exception($"Gateway did not find Dxt {Mac} in scan");
                }

                if (Gateway.Mode != DiverGateMode.Data)
                {
                    Gateway.SetMode(DiverGateMode.Data);
                }

                //Communicate
                LogInfo("Connecting");
                Gateway.Write(serialized);

                //Obtaining the response
                UARTFrame response = Gateway.ReadDataModeResponse();
                // A null reply counts as one failed attempt and the loop tries again. A reply for
                // another frame type or mac throws at once instead of retrying.
                if (response != null)
                {
                    if (response.FrameType == UartFrameType.StartCommunication && response.MacAddress == this.Mac)
                    {
                        // The requested duration is stored only on success, so InCommSlot keeps
                        // judging the old slot until the dxt confirms the new one.
                        CommSlotDuration = slotDuration;
                        LastConnect = DateTime.Now;
                        LastCommunication = DateTime.Now;
                        connected = true;
                        Gateway.LastConnectedDxt = this;

                        LogInfo("Connected");
                        break;
                    }
                    else
                    {
                        Gateway.LogWarning($"A different response return from connecting: {Mac} {response.MacAddress}");
                        throw new Exception($"response include mac {response.MacAddress}");
                    }
                }
            }

            // This is reached after MAX_RETRIES null replies, since every other failure path
            // throws.
            if (!Connected)
            {
                throw new Exception($"Unable to connect to dxt {Mac}");
            }
        }

        /// <summary>
        /// Disconnect from a dxt, and clear the connected state
        /// </summary>
        public void Disconnect()
        {
            // The stop frame goes out only while the slot is believed open and the gateway is in
            // data mode. The local state below is cleared in every case.
            if (this.Connected)
            {
                if (Gateway.Mode == DiverGateMode.Data)
                {
                    UARTFrame stopFrame = new UARTFrame(UartFrameType.EndOfAwakeSlot, this.Mac, null);
                    Gateway.Write(stopFrame.Serialize());
                }
                LogInfo("Disconnected");
            }

            if(Gateway.LastConnectedDxt == this)
            {
                Gateway.LastConnectedDxt = null;
            }

            this.connected = false;
        }

        /// <summary>
        /// Send a DXT frame and read the response
        /// </summary>
        /// <param name="frame"></param>
        public DxtFrame Send(DxtFrame frame)
        {
            // The frame is serialized before any connect, so a serialization failure leaves the
            // connection untouched.
            UARTFrame pd = new UARTFrame(UartFrameType.Data, this.Mac, frame.Serialize());

            if (!Connected)
            {
                Connect(0x00);
            }

            if (Gateway.Mode != DiverGateMode.Data)
            {
                Gateway.SetMode(DiverGateMode.Data);
            }

            Gateway.Write(pd.Serialize());
            return this.ReadDxtFrame();
        }

        /// <summary>
        /// Read a dxt data frame.
        /// </summary>
        /// <returns></returns>
        public DxtFrame ReadDxtFrame()
        {
            DxtFrame dxtFrame = null;
            // Each retry reconnects if the slot lapsed while waiting. Frames for another type or
            // mac are logged and skipped, and each skipped frame costs one attempt.
            for (int i = 0; i < MAX_RETRIES; i++)
            {
                if (!Connected)
                {
                    Connect(0x00);
                }

                if (Gateway.Mode != DiverGateMode.Data)
                {
                    Gateway.SetMode(DiverGateMode.Data);
                }

                //Wait for data
                UARTFrame frame = Gateway.ReadDataModeResponse();
                // When no frame arrives, null is returned without further retries.
                if (frame == null)
                {
                    //No frame...
                    break;
                }

                // Any frame received, even one rejected below, extends the rolling infinite-slot
                // window.
                this.LastCommunication = DateTime.Now;
                
                if (frame.FrameType != UartFrameType.Data)
                {
                    LogWarning($"Invalid frametype {frame.FrameType}");
                    continue;
                }
                else if (frame.MacAddress != this.Mac)
                {
                    LogWarning($"Invalid mac address {frame.MacAddress}");
                    continue;
                }
                else
                {
                    try
                    {
                        dxtFrame = new DxtFrame(frame.Payload);
                    }
                    catch (Exception e)
                    {
                        // A payload that cannot be parsed ends the loop with null and is not
                        // retried, because the next read would be a different frame.
                        LogWarning($"Error in deserializing dxt frame", e);
                        break;
                    }

                    break;
                }
            }

            return dxtFrame;
        }

        #endregion

        #region private methods

        private void LogInfo(string message)
        {
            log.Info($"[{Gateway.SerialNumber}][{Mac}] : {message}");
        }
        private void LogWarning(string message, Exception e = null)
        {
            log.Warn($"[{Gateway.SerialNumber}][{Mac}] : {message}", e);
        }
        private void LogError(string message, Exception e = null)
        {
            log.Error($"[{Gateway.SerialNumber}][{Mac}] : {message}", e);
        }

        #endregion
    }
}
