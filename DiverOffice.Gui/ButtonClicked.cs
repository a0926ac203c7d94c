namespace DiverOffice.Gui
{
    /// <summary>
    /// The main-window button or menu entry that opened FormDataFilter or FormDiver. FormDiver
    /// takes the reading-unit (DXT) path only for <c>diver</c>; <c>Diver</c> is a direct Diver
    /// connection.
    /// </summary>
    public enum ButtonClicked
    {
        none,
        diver,
        Diver,
        Data,
        Barometer,
        Barocomp,
        Download,
        ExportFolder
    }
}
