/*
 * Turns a project's stored monitoring points into the view models the screens show.
 * MainViewModel.LoadLocations fetches the locations through IDbService and passes each one through
 * LocationViewModel.FromLocation. The results replace the Locations array on the
 * ApplicationContext that the screens share. FromLocation copies a location's last manual
 * measurement, falling back to the application settings for units and to the project time for the
 * cable length time.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using DiverField.Core.Domain;
using DiverField.Core.Services;
using DiverField.WpfClient.Enums;

namespace DiverField.WpfClient.ViewModels
{
    /// <summary>
    /// A monitoring point as the screens show it: the stored location and its last visit's values.
    /// </summary>
    public class LocationViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public Location Location { get; set; }
        /// <summary>
        /// Parsed from the stored action text, while DiverAction keeps that raw text. Null or
        /// unmatched text gives None. Enum.TryParse also accepts number strings, so "2" gives
        /// ReprogramDiver.
        /// </summary>
        public ActionsEnum ActionDiver { get; set; }
        public string DiverAction { get; set; }
        public string FieldActionDiverStatus { get; set; }
        public bool ActionDiverCompleted { get; set; }
        public bool CompareDiverToBarometricPressure { get; set; }
        /// <summary>
        /// False when there is no measurement or it has no real-time reading.
        /// </summary>
        public bool IsProcessed { get; set; }
        public double? DiverManualMeasurementDifference { get; set; }
        /// <summary>
        /// When the measurement has no unit, or there is no measurement, this uses the settings'
        /// pressure export unit; it stays null if Settings is null.
        /// </summary>
        public string ParameterPressureUnit { get; set; }
        public string BarometricPressureUnit { get; set; }
        public double? CableLength { get; set; }
        /// <summary>
        /// Never null: the measurement's time, else the provider's current project time, else the
        /// local clock when no provider was given.
        /// </summary>
        public DateTime CableLengthTime { get; set; }
        public double? DiverPressure { get; set; }
        public DateTime? DiverPressureTime { get; set; }
        public DateTime? DiverTime { get; set; }
        public double? BarometricPressure { get; set; }
        public DateTime? BarometricPressureTime { get; set; }
        public DateTime? ManualMeasurementTime { get; set; }

        /// <summary>
        /// Units missing from the measurement are the application's; a cable length without a time
        /// gets the current project time.
        /// </summary>
        public static LocationViewModel FromLocation(Location location, ApplicationContext applicationContext, ProjectTimeProvider projectTimeProvider)
        {
            // Null for a point that was never measured; every read below goes through ?. so such a
            // point gets null values rather than an exception.
            var measurement = location.LastManualMeasurement;
            return new LocationViewModel
            {
                Id = location.Id,
                Name = location.Name,
                Location = location,
                ActionDiver = Enum.TryParse(location.FieldActionDiver, out ActionsEnum action) ? action : ActionsEnum.None,
                DiverAction = location.FieldActionDiver,
                FieldActionDiverStatus = location.FieldActionDiverStatus,
                ActionDiverCompleted = location.ActionDiverCompleted,
                CompareDiverToBarometricPressure = location.CompareDiverToBarometricPressure,
                IsProcessed = measurement?.RealTimeTime?.IsProcessed ?? false,
                DiverManualMeasurementDifference = location.DiverManualMeasurementDifference,
                ParameterPressureUnit = measurement?.DiverPressureUnit ?? applicationContext.Settings?.PressureUnitExportName,
                BarometricPressureUnit = measurement?.BarometricPressureUnit ?? applicationContext.Settings?.PressureUnitExportName,
                CableLength = measurement?.CableLength,
                CableLengthTime = measurement?.CableLengthTime ?? projectTimeProvider?.GetCurrentProjectTime() ?? DateTime.Now,
                DiverPressure = measurement?.DiverPressure,
                DiverPressureTime = measurement?.DiverPressureTime,
                DiverTime = measurement?.RealTimeTime?.DiverTime,
                BarometricPressure = measurement?.BarometricPressure,
                BarometricPressureTime = measurement?.BarometricPressureTime,
                ManualMeasurementTime = measurement?.DateTime
            };
        }
    }

    /// <summary>
    /// The list of the project's monitoring points.
    /// </summary>
    public class MainViewModel : Screen
    {
        /// <summary>
        /// Shared with the other screens; LoadLocations overwrites its Locations and leaves
        /// CurrentLocation as it was.
        /// </summary>
        private readonly ApplicationContext _applicationContext;
        private readonly IDbService _dbService;
        private readonly ProjectTimeProvider _projectTimeProvider;

        public MainViewModel(ApplicationContext applicationContext, IDbService dbService, ProjectTimeProvider projectTimeProvider)
        {
            _applicationContext = applicationContext;
            _dbService = dbService;
            _projectTimeProvider = projectTimeProvider;
        }

        public async Task LoadLocations(int projectId)
        {
            var locations = await _dbService.GetLocations(projectId);
            // ToArray runs FromLocation once per location at load time, so each fallback cable
            // length time is taken now.
            _applicationContext.Locations = locations.Select(l => LocationViewModel.FromLocation(l, _applicationContext, _projectTimeProvider)).ToArray();
        }
    }

    /// <summary>The screen that programs the visited point's logger.</summary>
    public class ProgramDiverViewModel : Screen
    {
    }

    /// <summary>The About dialog.</summary>
    public class AboutViewModel : Screen
    {
    }
}
