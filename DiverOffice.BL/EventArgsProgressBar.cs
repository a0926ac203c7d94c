/*
 * Carries a progress message and a position within a range to event handlers. The constructor sets
 * all four values, and each stays writable afterwards. Percentage is worked out from Value and Max
 * alone, so Min plays no part in it.
 */
using System;

namespace DiverOffice.BL
{
    public class EventArgsProgressBar : System.EventArgs
    {
        public EventArgsProgressBar(string message, int min, int max, int value)
        {
            m_message = message;
            m_min = min;
            m_max = max;
            m_value = value;
        }


        private string m_message = String.Empty;
        public string Message
        {
            get { return m_message; }
            set { m_message = value; }
        }
      

        private int m_min;
        public int Min
        {
            get { return m_min; }
            set { m_min = value; }
        }
  
        private int m_max;
        public int Max
        {
            get { return m_max; }
            set { m_max = value; }
        }

        /// <summary>
        /// Value as a percentage of Max, e.g. file 2 of 4 gives 50; 0 when Max is 0.
        /// </summary>
        public int Percentage
        {
            // Integer division truncates, so 1 of 3 gives 33. Because Min is not subtracted, Min
            // 10, Max 20 and Value 15 give 75, not 50. A zero Max returns 0 instead of dividing by
            // zero.
            get { return m_max == 0 ? 0 : m_value * 100 / m_max; }
        }

        private int m_value;
        public int Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
}
