/*
 * Marks a struct field with the byte order that SerializeHelper enforces when converting it.
 */
using System;

namespace ALTALIX.Diver.Utilities
{
	[AttributeUsage(AttributeTargets.Field)]
	public class EndianAttribute : Attribute
	{
		public Endianness Endianness { get; private set; }

		public EndianAttribute(Endianness endianness)
		{
			this.Endianness = endianness;
		}
	}
}
