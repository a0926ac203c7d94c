using System;
using DiverField.Core.Domain;
using DiverField.WpfClient.ViewModels;

namespace DiverField.WpfClient
{
    /// <summary>
    /// What the screens share: the open project, its monitoring points, the one being visited,
    /// the settings, and the air pressure kept from the last point saved.
    /// </summary>
    public class ApplicationContext
    {
        public Project CurrentProject { get; set; }
        public AppSettings Settings { get; set; }
        public LocationViewModel[] Locations { get; set; } = new LocationViewModel[0];
        public LocationViewModel CurrentLocation { get; set; }
        public double? CurrentBarometricPressure { get; set; }
        public DateTime? CurrentBarometricPressureTime { get; set; }
    }
}
