/*
 * Holds one sample: its timestamp and one decimal value per channel, in channel order.
 */
using System;
using System.Collections.Generic;


namespace ALTALIX.Diver.DataFormats
{
    public class Measurement
    {
        public DateTime DateTime { get; set; }
        
        private List<Decimal> values = new List<decimal>();
        public List<decimal> Values { get { return values; } }

    }
}
