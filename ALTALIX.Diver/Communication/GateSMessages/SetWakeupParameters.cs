using System;
using System.Collections.Generic;

namespace ALTALIX.Diver.Communication.GateSMessages
	{
	/// <summary>
	/// Set Wake up Time and period time
	/// </summary>
	public class SetWakeupParameters : CommandModeMessage
		{
		public const ushort OPCODE = 38;

		/// <summary>
		/// Instance a message to set wakeup start time and period through Command Mode
		/// </summary>
		/// <param name="startTime"> Wake up time for gate in Universal time </param>
		/// <param name="interval"> Wake up interval </param>
		public SetWakeupParameters(DateTime startTime, TimeSpan interval)
			: base(OPCODE, new List<ParameterDefinition>())
			{
			// The year is sent as an offset from 2000 in one byte. For example, 2024 is sent as
			// 24.
			SetParameters(new List<byte[]>{
								new byte[]{ (byte)startTime.Day },					// startDay
								new byte[]{ (byte)startTime.Month },				// startMonth
								new byte[]{ (byte)(startTime.Year - 2000) },		// startYear
								new byte[]{ (byte)startTime.Hour },					// startHour
								new byte[]{ (byte)startTime.Minute },				// startMinute
								Utilities.EndianBitConverter.Little.GetBytes((ushort)interval.TotalMinutes) // Interval
					});
			BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Third |
				CommandParameter.Fourth | CommandParameter.Fifth | CommandParameter.Sixth;
            
			}

        /// <summary>
        /// Instance a message to set wakeup start time
        /// </summary>
        /// <param name="startTime"> Wake up time for gate in Universal time </param>
        public SetWakeupParameters(DateTime startTime)
            : base(OPCODE, new List<ParameterDefinition>())
        {
            SetParameters(new List<byte[]>{
								new byte[]{ (byte)startTime.Day },					// startDay
								new byte[]{ (byte)startTime.Month },				// startMonth
								new byte[]{ (byte)(startTime.Year - 2000) },		// startYear
								new byte[]{ (byte)startTime.Hour },					// startHour
								new byte[]{ (byte)startTime.Minute },				// startMinute
								Utilities.EndianBitConverter.Little.GetBytes((ushort)0) // Interval
					});
            // The Sixth bit is left clear, so the zero interval field is ignored and the current
            // interval stays in place.
            BitMask = CommandParameter.First | CommandParameter.Second | CommandParameter.Third |
                CommandParameter.Fourth | CommandParameter.Fifth ;

        }

        /// <summary>
        /// Instance a message to set wakeup interval
        /// </summary>
        /// <param name="interval"> Wake up interval </param>
        public SetWakeupParameters(TimeSpan interval)
            : base(OPCODE, new List<ParameterDefinition>())
        {
            SetParameters(new List<byte[]>{
								new byte[]{ (byte)0x00 },					// startDay
								new byte[]{ (byte)0x00},				// startMonth
								new byte[]{ (byte)00},		// startYear
								new byte[]{ (byte)00},					// startHour
								new byte[]{ (byte)00},				// startMinute
								Utilities.EndianBitConverter.Little.GetBytes((ushort)interval.TotalMinutes) // Interval
					});
            // Only the interval bit is set, so the zeroed start-time fields are not applied.
            BitMask = CommandParameter.Sixth;

        }
		}
	}
