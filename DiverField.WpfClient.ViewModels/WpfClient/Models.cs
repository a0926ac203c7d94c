using System;

namespace DiverField.WpfClient.Models
{
    /// <summary>One point of a chart: its time and its value in the application unit.</summary>
    public class ChartDataModel
    {
        public DateTime DateTime { get; set; }
        public double Value { get; set; }
    }
}

namespace DiverField.WpfClient.Enums
{
    /// <summary>The field action planned for a monitoring point's logger.</summary>
    public enum ActionsEnum
    {
        None,
        RestartDiver,
        ReprogramDiver,
        ReplaceDiver,
        InstallDiver
    }
}
