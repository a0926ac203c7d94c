/*
 * Pairs a predicate that selects a log line with the action that handles it. The category base
 * class keeps a list of these and runs the action of the first one whose predicate returns true.
 */
using System;

namespace DiverOffice.Gui.Diagnostics.DiverGateS.LineInterpreterCategories
{
    public class LineInterpreter
    {
        #region * Properties *

        public Predicate<string> Predicate
        {
            get;
            private set;
        }

        /// <summary>
        /// Unlike Predicate, this can be replaced after construction; the base class reads it only
        /// when a line matches.
        /// </summary>
        public Action<string> InterpretAction
        {
            get;
            set;
        }

        #endregion

        #region * Constructors *

        public LineInterpreter(Predicate<string> predicate, Action<string> interpretAction)
        {
            if (predicate == null)
                throw new ArgumentNullException("predicate");

            if (interpretAction == null)
                throw new ArgumentNullException("interpretAction");

            Predicate = predicate;
            InterpretAction = interpretAction;
        }

        #endregion
    }
}
