/*
 * Declares the operations the host supplies for the field database, downloading, clock sync,
 * DiverHubUid programming and saving a visit, with the contexts and results they pass. Two
 * concrete helpers follow. ProjectTimeProvider reads the current project's time type from the
 * application context and asks the business layer for the time in that type.
 * MonSerializationService turns a data series into text, with a logger settings header, one block
 * per channel and then one row per distinct timestamp across all channels. It writes that text to
 * the project folder and returns the path.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using DiverField.Core.Domain;
using DiverField.WpfClient;

namespace DiverField.Core.Services
{
    // The services below are handed in by the application that hosts these view models.

    /// <summary>
    /// The field database of monitoring points, measurements and data series.
    /// </summary>
    public interface IDbService
    {
        Task<Location[]> GetLocations(int projectId);
        Task<Location> GetLocationDetails(int locationId);
        Task<DataSeriesGraph> GetDataSeriesGraphByLocationId(int locationId, AppSettings settings);
        Task SaveLocation(Location location);
        Task UpdateActionDiverCompleted(int locationId, bool completed);
        Task UpdateActionDiverStatus(int locationId, string status);
        Task AppendToFieldNotes(int locationId, string text);
        Task<bool> IsLastDataSeriesDownloaded(int locationId);
    }

    /// <summary>
    /// Downloads a connected logger's data series.
    /// </summary>
    public interface IDataDownloader
    {
        Task<DownloadResult> Download(DiverOffice.BL.Logger logger, DownloadContext context, CancellationToken token, DiverOffice.BL.Baudrate baudrate);
    }

    /// <summary>
    /// Sets the logger's clock to project time and starts it in the future.
    /// </summary>
    public interface IClockUpdater
    {
        Task<ClockSyncResponse> Sync(DiverOffice.BL.Logger logger);
    }

    public interface IDiverProgrammer
    {
        Task<bool> ProgramDiverHubUid(string diverHubUid, DiverOffice.BL.Logger logger);
    }

    /// <summary>
    /// Saves a monitoring point visit and returns the location's id.
    /// </summary>
    public interface ILocationSaver
    {
        Task<int> Save(WpfClient.Services.LocationSaveContext context);
    }

    public class DownloadContext
    {
        /// <summary>The series to fill, with its location and logger set.</summary>
        public DataSeries DataSeries { get; set; }
        /// <summary>Takes the percentage done; returns true when the user has cancelled.</summary>
        public Func<int, bool> ProgressNotify { get; set; }
        public AppSettings Settings { get; set; }
        public string CurrentProjectFolder { get; set; }
    }

    public class DownloadResult
    {
        public DataSeries DataSeries { get; set; }
        public DataSeriesGraph Graph { get; set; }
        public byte[] RawData { get; set; }
        public string DatFileName { get; set; }
        public bool IsSuccess { get; set; }
        public bool IsCompleted { get; set; }
        public string Error { get; set; }
    }

    public class ClockSyncResponse
    {
        public Exception Exception { get; set; }
        public bool IsClockSynced { get; set; }
        public bool IsLoggerFutureStarted { get; set; }
        public DateTime? FutureStart { get; set; }
        public DiverOffice.BL.LoggerStatus LoggerStatus { get; set; }
    }

    /// <summary>
    /// The current time in the current project's time type; none without a project.
    /// </summary>
    public class ProjectTimeProvider
    {
        /// <summary>
        /// May be null, in which case the ?. below gives null, just as when there is no current
        /// project.
        /// </summary>
        private readonly ApplicationContext _applicationContext;

        public ProjectTimeProvider(ApplicationContext applicationContext)
        {
            _applicationContext = applicationContext;
        }

        public DateTime? GetCurrentProjectTime()
        {
            var project = _applicationContext?.CurrentProject;
            if (project == null)
                return null;
            // The stored int is cast to the enum, and C# allows any int here, even one that
            // matches no member.
            return DiverOffice.BL.ProjectController.GetProjectTime((DiverOffice.BL.ProjectTimeType)project.ProjectTimeType);
        }
    }

    /// <summary>
    /// Writes a downloaded data series as a MON text file in the project folder:
    /// &lt;location&gt;_&lt;serial number&gt;_&lt;yyyyMMddHHmmss&gt;.MON.
    /// </summary>
    public class MonSerializationService
    {
        public string Export(DataSeries dataSeries, Location location, DiverOffice.BL.Logger logger, Project project, AppSettings settings)
        {
            // The union of all channels' timestamps, deduplicated and sorted; points without a
            // time are dropped. Example: pressure at 10:00 and 10:10 and temperature at 10:00 and
            // 10:05 give rows for 10:00, 10:05 and 10:10.
            var times = dataSeries.Parameters.SelectMany(p => p.DataPoints).Where(d => d.ParameterTime.HasValue)
                .Select(d => d.ParameterTime.Value).Distinct().OrderBy(t => t).ToList();
            var text = new StringBuilder();
            text.AppendLine("Data file for DataLogger.");
            text.AppendLine(new string('=', 78));
            text.AppendLine("[Logger settings]");
            text.AppendLine("  Serial number     =" + logger.SerialNumber);
            text.AppendLine("  Location          =" + location.Name);
            text.AppendLine("  Sample period     =" + logger.SampleRate);
            // Invariant culture keeps the slashes and digits fixed, since '/' in a format string
            // otherwise becomes the current culture's date separator.
            text.AppendLine("  Start date / time =" + logger.StartDateTime.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
            text.AppendLine("  Number of channels=" + dataSeries.Parameters.Count);
            for (var i = 0; i < dataSeries.Parameters.Count; i++)
            {
                text.AppendLine($"[Channel {i + 1}]");
                // Concatenating the cast enum writes the member's name; an id with no member
                // writes the number.
                text.AppendLine("  Identification    =" + (DiverOffice.BL.ParameterType)dataSeries.Parameters[i].ParameterTypeId);
                text.AppendLine("  Unit              =" + dataSeries.Parameters[i].ParameterUnit);
            }
            text.AppendLine("[Data]");
            // The row count is the number of distinct times, not DataLength; with no timed points
            // it is 0 and no rows follow.
            text.AppendLine(times.Count.ToString(CultureInfo.InvariantCulture));
            // Builds one lookup per channel, in header order. GroupBy with First keeps the first
            // value when a channel has two points at one time, where a plain ToDictionary would
            // throw on the duplicate key.
            var values = dataSeries.Parameters.Select(p => p.DataPoints.Where(d => d.ParameterTime.HasValue)
                .GroupBy(d => d.ParameterTime.Value).ToDictionary(g => g.Key, g => g.First().ParameterValue)).ToList();
            foreach (var time in times)
            {
                text.Append(time.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture));
                foreach (var channel in values)
                    text.Append(channel.TryGetValue(time, out var value) && value.HasValue ? value.Value.ToString("0.000", CultureInfo.InvariantCulture).PadLeft(12) : new string(' ', 12));
                text.AppendLine();
            }
            text.AppendLine("END OF DATA FILE OF DATALOGGER FOR WINDOWS");

            // Creates the folder and any missing parents, and does nothing if the folder exists.
            Directory.CreateDirectory(project.ProjectFolder);
            // The timestamp is the local time of export, to the second. A second export for the
            // same location and logger within that second gets the same name, and
            // File.WriteAllText overwrites the first file.
            var fileName = Path.Combine(project.ProjectFolder, $"{location.Name}_{logger.SerialNumber}_{DateTime.Now:yyyyMMddHHmmss}.MON");
            File.WriteAllText(fileName, text.ToString());
            return fileName;
        }
    }
}
