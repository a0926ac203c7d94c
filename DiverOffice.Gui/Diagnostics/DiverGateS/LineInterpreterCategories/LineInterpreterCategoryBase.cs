/*
 * Holds an ordered list of LineInterpreter objects that derived categories fill in their
 * constructors, and Interpret hands each line to the first one whose predicate accepts it. That
 * action parses the line and calls OnLineInterpreted, which raises LineInterpreted with this
 * category as sender.
 */
using System;
using System.Collections.Generic;
using DiverOffice.Gui.Diagnostics.DiverGateS.EventArguments;

namespace DiverOffice.Gui.Diagnostics.DiverGateS.LineInterpreterCategories
{
    public abstract class LineInterpreterCategoryBase
    {
        #region * Delegate definitions *

        public delegate void LineInterpreterEventHandle(object sender, LineInterpretEventArgs args);

        #endregion

        #region * Events *

        public event LineInterpreterEventHandle LineInterpreted;

        #endregion

        #region * Fields *

        readonly List<LineInterpreter> _lineInterpreters = new List<LineInterpreter>();

        #endregion

        #region * Methods *

        protected void AddLineInterpreter(Predicate<string> predicate, Action<string> interpretAction)
        {
            AddLineInterpreter(new LineInterpreter(predicate, interpretAction));
        }

        protected void AddLineInterpreter(LineInterpreter lineInterpreter)
        {
            if (lineInterpreter == null)
                throw new ArgumentNullException("lineInterpreter");

            // LineInterpreter does not override Equals, so Contains skips only the same instance;
            // the predicate overload always builds a new one.
            if (_lineInterpreters.Contains(lineInterpreter))
                return;

            _lineInterpreters.Add(lineInterpreter);
        }

        /// <summary>
        /// Returns true once a predicate matches, even if its action raises no event, and false
        /// when none matches. Exceptions from a predicate or an action reach the caller.
        /// </summary>
        public bool Interpret(string line, DiverGateComInterpreterSession session)
        {
            foreach (LineInterpreter lineInterpreter in _lineInterpreters)
            {
                if (!lineInterpreter.Predicate(line))
                    continue;

                lineInterpreter.InterpretAction(line);
                return true;
            }

            return false;
        }

        public void OnLineInterpreted(LineInterpretEventArgs args)
        {
            // Check if there are any Subscribers  
            if (LineInterpreted != null)
            {
                // Call the Event  
                LineInterpreted(this, args);
            }      
        }

        #endregion
    }
}
