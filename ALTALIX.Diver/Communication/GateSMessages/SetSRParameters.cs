using System;
using System.Collections.Generic;
using ALTALIX.Diver.Devices;
using ALTALIX.Diver.Utilities;

namespace ALTALIX.Diver.Communication.GateSMessages
	{
	/// <summary>
	/// Configure settings for communicating with sensors.
	/// </summary>
	public class SetSRParameters : CommandModeMessage
		{
		/// <summary>
		/// These are only set for the fields a constructor actually sends. Execute uses a null
		/// value to mean "not changed".
		/// </summary>
		private byte? channel { get; set; }
		private ushort? networkId { get; set; }
		private byte? wakupSessionDuration { get; set; }
		private byte? commSessionDuration { get; set; }
		private byte? commSlotDuration { get; set; }

		/// <summary>
		/// Instance a message for setting the network ID for Sensor/Responder communication
		/// This will keep the channel and key as defined on the gate
		/// </summary>
		/// <param name="networkId">New NetworkID</param>
		public SetSRParameters(ushort networkId)
			: base(OPCODE, new List<ParameterDefinition>())
			{
			// Every one of the seven fields is sent, even the unused ones, so the frame layout
			// stays fixed. Only the bits in BitMask tell the gate which fields to apply.
			SetParameters(new List<byte[]> { new byte[1] { 0x00 }, EndianBitConverter.Little.GetBytes(networkId), new byte[16], new byte[16], new byte[1], new byte[1], new byte[1] });
			// Only the network ID bit is set, so the gate ignores the zeroed channel and key
			// fields. This is how the current channel and key are kept.
			BitMask = CommandParameter.Second;

			this.networkId = networkId;
			}

		/// <summary>
		/// Instance a message for setting the network ID and channel number for Sensor/Responder communication
		/// This will keep the current key on the gate
		/// </summary>
		/// <param name="networkId"></param>
		/// <param name="channel"></param>
		public SetSRParameters(ushort networkId, byte channel)
			: this(networkId, channel, null, null)
			{
			}


		/// <summary>
		/// Instance a message for setting the new network ID and channel number for Sensor/Responder communication.
		/// Optionally set a new encryption key (if old Key is set).
		/// </summary>
		/// <param name="networkId">New NetworkID</param>
		/// <param name="channel">ALTALIX diver radio channel</param>
		/// <param name="oldKey">Current Encryption key (or null)</param>
		/// <param name="newKey">New Encryption key (or null)</param>
		public SetSRParameters(ushort networkId, byte channel, string oldKey, string newKey)
			: base(OPCODE, new List<ParameterDefinition>())
			{
			bool setKeys = false;
			byte[] oldKeybytes = new byte[16];
			byte[] newKeyBytes = new byte[16];
			// With both keys null, the two 16-byte key fields stay all zero and their mask bits
			// stay clear.
			if (oldKey != null || newKey != null)
				{
				// Both keys must be set!
				if (oldKey == null || newKey == null)
					throw new ArgumentException("Both keys should be set in order to change them");

				// This checks the character count. ASCII encoding gives one byte per char, so a
				// string of 16 or fewer chars fits the 16-byte field.
				if (oldKey.Length > 16)
					throw new ArgumentException("Key lengths can max be 16", "Old Key");
				if (newKey.Length > 16)
					throw new ArgumentException("Key lengths can max be 16", "New Key");

				byte[] tempBuffer = System.Text.Encoding.ASCII.GetBytes(oldKey);
				// A key shorter than 16 bytes is left-aligned, and the rest of the field stays
				// zero. For example, "abc" gives 3 key bytes followed by 13 zero bytes.
				System.Buffer.BlockCopy(tempBuffer, 0, oldKeybytes, 0, tempBuffer.Length);

				tempBuffer = System.Text.Encoding.ASCII.GetBytes(newKey);
				System.Buffer.BlockCopy(tempBuffer, 0, newKeyBytes, 0, tempBuffer.Length);

				setKeys = true;
				}

			SetParameters(new List<byte[]> { new byte[] { channel }, EndianBitConverter.Little.GetBytes(networkId), oldKeybytes, newKeyBytes, new byte[1], new byte[1], new byte[1] });
			// 12 is the Third and Fourth bits, which flag the old and new key fields. They are
			// added only when a key change was requested.
			BitMask = CommandParameter.First | CommandParameter.Second;

			// Key change?
			if (setKeys)
				BitMask = (CommandParameter)((ushort)BitMask | 12);

			this.networkId = networkId;
			}

		/// <summary>
		/// Instance a message for setting the sensor timing/sync parameters.
		/// This will use the default networkId and Encryption key.
		/// </summary>
		/// <param name="wakeupSessionDuration">Time to hold awake mode, in s</param>
		/// <param name="commSessionDuration">Time to hold communication mode, in min</param>
		/// <param name="commSlotDuration">Communication slot, in min</param>
		public SetSRParameters(byte wakeupSessionDuration, byte commSessionDuration, byte commSlotDuration)
			: base(OPCODE, new List<ParameterDefinition>())
			{
			SetParameters(new List<byte[]> { new byte[1] { 0x00 }, new byte[2] { 0x00, 0x00 }, new byte[16], new byte[16], new byte[1] { wakeupSessionDuration }, new byte[1] { commSessionDuration }, new byte[1] { commSlotDuration } });

			// Channel, network ID and keys are sent as zeros with their bits clear. The gate
			// applies only the three timing fields.
			BitMask = CommandParameter.Fifth | CommandParameter.Sixth | CommandParameter.Seventh;

			this.wakupSessionDuration = wakeupSessionDuration;
			this.commSessionDuration = commSessionDuration;
			this.commSlotDuration = commSlotDuration;
			}

		/// <summary>
		/// Instance a message for setting the network ID and channel number for Sensor/Responder communication
		/// </summary>
		/// <param name="channel">ALTALIX diver radio channel</param>
		/// <param name="networkId"></param>
		/// <param name="oldKey">Current Encryption key</param>
		/// <param name="newKey">New Encryption key</param>
		/// <param name="wakeupSessionDuration">Time to hold awake mode, in s</param>
		/// <param name="commSessionDuration">Time to hold communication mode, in min</param>
		/// <param name="commSlotDuration">Communication slot, in min</param>
		public SetSRParameters(byte channel, ushort networkId, byte[] oldKey, byte[] newKey, byte wakeupSessionDuration, byte commSessionDuration, byte commSlotDuration)
			: base(OPCODE, new List<ParameterDefinition>())
			{
			// The key arrays are passed through without any length check or padding. Their lengths
			// go straight into the frame.
			SetParameters(new List<byte[]> { new byte[] { channel }, EndianBitConverter.Little.GetBytes(networkId), oldKey, newKey, new byte[1] { wakeupSessionDuration }, new byte[1] { commSessionDuration }, new byte[1] { commSlotDuration } });
			BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Third | CommandParameter.Fourth | CommandParameter.Fifth | CommandParameter.Sixth | CommandParameter.Seventh;

			this.channel = channel;
			this.networkId = networkId;
			this.wakupSessionDuration = wakeupSessionDuration;
			this.commSessionDuration = commSessionDuration;
			this.commSlotDuration = commSlotDuration;
			}

		/// <summary>
		/// Instance a message for for a SW diver radio channel and network ID for Sensor/Responder communication. 
		/// This will keep the current Encryption key.
		/// </summary>
		/// <param name="channel">ALTALIX diver radio channel</param>
		/// <param name="networkId"></param>
		/// <param name="wakeupSessionDuration">Time to hold awake mode, in s</param>
		/// <param name="commSessionDuration">Time to hold communication mode, in min</param>
		/// <param name="commSlotDuration">Communication slot, in min</param>
		public SetSRParameters(byte channel, ushort networkId, byte wakeupSessionDuration, byte commSessionDuration, byte commSlotDuration)
			: base(OPCODE, new List<ParameterDefinition>())
			{
			SetParameters(new List<byte[]> { new byte[] { channel }, EndianBitConverter.Little.GetBytes(networkId), new byte[16], new byte[16], new byte[1] { wakeupSessionDuration }, new byte[1] { commSessionDuration }, new byte[1] { commSlotDuration } });
			BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Fifth | CommandParameter.Sixth | CommandParameter.Seventh;

			this.channel = channel;
			this.networkId = networkId;
			this.wakupSessionDuration = wakeupSessionDuration;
			this.commSessionDuration = commSessionDuration;
			this.commSlotDuration = commSlotDuration;
			}

		public override void Execute(DiverGate gateway)
			{
			// The gateway's cached timing values are updated only after the gate reports success.
			// On failure the cache keeps its previous values.
			base.Execute(gateway);
			if (ResponseStatus == ResponseStatus.Succes)
				{
				if (commSessionDuration != null)
					gateway.CommSessionDuration = commSessionDuration.Value;

				if (wakupSessionDuration != null)
					gateway.WakeupSessionDuration = wakupSessionDuration.Value;
				}
			}

		public const ushort OPCODE = 4;

		}
	}
