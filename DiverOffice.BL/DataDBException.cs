using System;
using DiverOffice.BL;

namespace DiverOffice.BL
{
   /// <summary>
   /// Derives from ApplicationException and adds no state of its own. Each constructor passes its
   /// arguments straight to the base, so catching this type separates it from other
   /// ApplicationException errors.
   /// </summary>
   public class DataDBException:ApplicationException
    {
        /// <summary>
        /// Constructor, obecny typ wyjatku jest poprostu rozszerzeniem typu ApplicationException.
        /// </summary>
        public DataDBException() { }
        /// <summary>
        /// Constructor, obecny typ wyjatku jest poprostu rozszerzeniem typu ApplicationException.
        /// </summary>
        /// <param name="strMessage">String komunikatu o bledzie.</param>
        public DataDBException(string strMessage) : base(strMessage) { }
        /// <summary>
        /// Constructor, obecny typ wyjatku jest poprostu rozszerzeniem typu ApplicationException.
        /// </summary>
        /// <param name="strMessage">String komunikatu o bledzie.</param>
        /// <param name="inner">Obiekt wyjatku.</param>
        public DataDBException(string strMessage, Exception inner) : base(strMessage, inner) { }
    }
}
