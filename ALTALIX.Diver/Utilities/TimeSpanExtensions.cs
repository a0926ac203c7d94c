/*
 * Scales a TimeSpan by an integer factor through its ticks, and gives the ratio of two TimeSpans
 * as a float; for example, 90 minutes divided by 30 minutes gives 3.
 */
using System;

namespace ALTALIX.Diver.Utilities
{
	public static class TimeSpanExtensions
	{
		public static TimeSpan MultiplyBy(this TimeSpan lhs, byte multiplier)
		{
			return TimeSpan.FromTicks(lhs.Ticks * multiplier);
		}

		public static TimeSpan MultiplyBy(this TimeSpan lhs, ushort multiplier)
		{
			return TimeSpan.FromTicks(lhs.Ticks * multiplier);
		}

		public static TimeSpan MultiplyBy(this TimeSpan lhs, int multiplier)
		{
			return TimeSpan.FromTicks(lhs.Ticks * multiplier);
		}

		public static float DivideBy(this TimeSpan lhs, TimeSpan rhs)
		{
			// A zero rhs yields Infinity or NaN rather than throwing, because this is float
			// division.
			return (float)lhs.Ticks / (float)rhs.Ticks;
		}
	}
}
