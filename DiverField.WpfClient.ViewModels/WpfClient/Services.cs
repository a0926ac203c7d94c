using System;
using System.Windows.Controls;
using DiverField.Core.Domain;
using DiverField.WpfClient.ViewModels;

namespace DiverField.WpfClient.Services
{
    /// <summary>
    /// The main window that hosts the screens, handed in by the application: it switches
    /// screens, shows one message at a time over them and a wait indicator.
    /// </summary>
    public interface IShell
    {
        /// <summary>Shows the screen of type T, after running init on it when given.</summary>
        void ActivateScreen<T>(Action<T> init = null);
        void ShowMessage(Message message);
        void HideMessage();
        /// <summary>Shows the wait indicator over the view until the result is disposed.</summary>
        IDisposable Wait(Control view, bool showCursor = true);
        void ShowHelp();
    }

    public enum MessageStyle
    {
        Normal,
        Success,
        Error
    }

    public class Message
    {
        public MessageStyle Style { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
        public bool ShowCancel { get; set; }
        public string OkText { get; set; }
        public string CancelText { get; set; }
        public Action OkAction { get; set; }
        public Action CancelAction { get; set; }
    }

    /// <summary>
    /// What a monitoring point visit saves: the location of the view model and the values read.
    /// </summary>
    public class LocationSaveContext
    {
        public LocationSaveContext(LocationViewModel locationViewModel)
        {
            LocationViewModel = locationViewModel;
        }

        public LocationViewModel LocationViewModel { get; }
        public DataSeries DataSeries { get; set; }
        public double? CableLength { get; set; }
        public double? DiverPressure { get; set; }
        public double? ManualMeasurementValue { get; set; }
        public double? BarometricPressure { get; set; }
        public string LengthUnit { get; set; }
        public string PressureUnit { get; set; }
        public string ActualPressureUnit { get; set; }
        public string ActualBarometricPressureUnit { get; set; }
        public DateTime? ManualMeasurementTime { get; set; }
        public DateTime ProjectTime { get; set; }
        public DateTime? DiverPressureTime { get; set; }
        public DateTime? BarometricPressureTime { get; set; }
        public string TimeDifference { get; set; }
        public string SerialNumber { get; set; }
        public int TypeId { get; set; }
        public string ProcessingError { get; set; }
        public string DatFileName { get; set; }
        public byte[] RawDiverData { get; set; }
        public bool CompareDiverToBarometricPressure { get; set; }
        public decimal? MaxProjectTimeAndDiverTimeDifference { get; set; }
        public string Instructions { get; set; }
        public string Notes { get; set; }
        public int SequenceNumber { get; set; }
        public string FieldSampleRate { get; set; }
        public string FieldActionDiver { get; set; }
        public bool ActionDiverCompleted { get; set; }
        public string FieldActionDiverStatus { get; set; }
    }
}
