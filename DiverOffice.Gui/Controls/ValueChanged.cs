using System;

namespace DiverOffice.Gui.Controls
{
    /// <summary>
    /// Represents the valuechanged event
    /// </summary>
    /// <param name="sender">Object, which has send the event</param>
    /// <param name="e">The data of the event.</param>
    internal delegate void ValueChangedEventHandler(object sender, EventArgs e);
}
