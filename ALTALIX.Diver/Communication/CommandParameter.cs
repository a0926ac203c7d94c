/*
 * Bit flags on a ushort, one bit per parameter position from First at bit 0 to Sixteenth at bit
 * 15, so a set of positions is combined with bitwise OR.
 */
using System;

namespace ALTALIX.Diver.Communication
{
    [Flags]
    public enum CommandParameter : ushort
    {
        None      = 0,
        First     = 1 << 0,
        Second    = 1 << 1,
        Third     = 1 << 2,
        Fourth    = 1 << 3,
        Fifth     = 1 << 4,
        Sixth     = 1 << 5,
        Seventh   = 1 << 6,
        Eighth    = 1 << 7,
        Ninth     = 1 << 8,
        Tenth     = 1 << 9,
        Eleventh  = 1 << 10,
        Twelfth   = 1 << 11,
        Thirteenth= 1 << 12,
        Fourteenth= 1 << 13,
        Fifteenth = 1 << 14,
        Sixteenth = 1 << 15,
        /// <summary>
        /// 0xFFFF, the same as OR-ing all sixteen single-bit members.
        /// </summary>
        All = ushort.MaxValue
    }
}
