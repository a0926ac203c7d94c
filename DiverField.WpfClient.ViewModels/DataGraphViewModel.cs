/*
 * Turns a DataSeriesGraph into three LiveCharts line series (pressure, temperature and
 * conductivity) for a WPF chart view. The constructor calls InitializeGraph, which first derives
 * the X-axis mapper, the label formatter and SeparatorStep from the record's sample rate. It then
 * fills each series with points converted to the units chosen in application settings, and hides
 * any chart whose parameter is absent or has no points. IsLoading stays true until all three
 * Is...Loaded flags are true, and each flag's setter raises change notification for it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Caliburn.Micro;
using DiverField.Common.Events.DataGraphEvents;
using DiverField.Common.Events.FlashEvents;
using DiverField.Common.Events.ShellEvents;
using DiverField.Common.Events.TabItemEvents;
using DiverField.Common.Events.ToolTipEvents;
using DiverField.Common.Events.TopMessageEvents;
using DiverField.Common.Events.WindowsEvents;
using DiverField.Core.Contracts.Services;
using DiverField.Core.Domain;
using DiverField.Core.Enums;
using DiverField.Core.Extensions;
using DiverField.WpfClient.Models;
using LiveCharts;
using LiveCharts.Configurations;
using LiveCharts.Wpf;
using NLog;
using DiverField.Core.Services;
using DiverOffice.BL;
using DiverField.WpfClient.Properties;

namespace DiverField.WpfClient.ViewModels
{
    public class DataGraphViewModel : PropertyChangedBase
    {
        private readonly ApplicationContext _applicationContext;

        /// <summary>
        /// Loaded once for the type. It must hold PrimaryBrush, ReadyForProcessingBrush and
        /// ErrorBrush, because InitializeGraph casts each of them to SolidColorBrush.
        /// </summary>
        private static readonly ResourceDictionary ResourceDictionary =
            (ResourceDictionary) Application.LoadComponent(new Uri("\\Dictionaries\\Styles.xaml", UriKind.Relative));

        private SeriesCollection _conductivitySeriesCollection;
        private Func<double, string> _graphXFormatter;
        private bool _isConductivityLoaded;
        private bool _isPressureLoaded;
        private bool _isTemperatureLoaded;
        private SeriesCollection _pressureSeriesCollection;
        private decimal _separatorStep;
        private SeriesCollection _temperatureSeriesCollection;

        /// <summary>
        /// If dataSeriesGraph is null, InitializeGraph returns at once and all series collections
        /// stay null.
        /// </summary>
        public DataGraphViewModel(DataSeriesGraph dataSeriesGraph, ApplicationContext applicationContext)
        {
            _applicationContext = applicationContext;

            InitializeGraph(dataSeriesGraph);
        }

        public SeriesCollection ConductivitySeriesCollection
        {
            get => _conductivitySeriesCollection;
            set => Set(ref _conductivitySeriesCollection, value);
        }

        /// <summary>
        /// These are plain auto-properties with no change notification. SetChartVisibility sets
        /// them during construction, before any binding reads them, so a later change would not
        /// reach the view.
        /// </summary>
        public bool IsConductivityGraphHidden { get; set; }

        public bool IsPressureGraphHidden { get; set; }

        public bool IsTemperatureGraphHidden { get; set; }

        public bool IsPressureLoaded
        {
            get => _isPressureLoaded;
            set
            {
                Set(ref _isPressureLoaded, value);
                // IsLoading is computed from the three flags, so its change has to be raised by
                // hand from each setter.
                NotifyOfPropertyChange(() => IsLoading);
            }
        }
        public bool IsTemperatureLoaded
        {
            get => _isTemperatureLoaded;
            set
            {
                Set(ref _isTemperatureLoaded, value);
                NotifyOfPropertyChange(() => IsLoading);
            }
        }

        public bool IsConductivityLoaded
        {
            get => _isConductivityLoaded;
            set
            {
                Set(ref _isConductivityLoaded, value);
                NotifyOfPropertyChange(() => IsLoading);
            }
        }

        /// <summary>
        /// Any flag still false keeps this true. For example, pressure and temperature loaded but
        /// conductivity not still counts as loading.
        /// </summary>
        public bool IsLoading => !IsPressureLoaded || !IsTemperatureLoaded || !IsConductivityLoaded;

        /// <summary>
        /// Turns an axis X value back into date text. SetGraphFormatterAndMapper assigns it.
        /// </summary>
        public Func<double, string> GraphXFormatter
        {
            get => _graphXFormatter;
            set => Set(ref _graphXFormatter, value);
        }

        public SeriesCollection PressureSeriesCollection
        {
            get => _pressureSeriesCollection;
            set => Set(ref _pressureSeriesCollection, value);
        }

        /// <summary>
        /// The number of X-axis units between separators. SetTimeConfigAndSeparatorStep computes
        /// it.
        /// </summary>
        public decimal SeparatorStep
        {
            get => _separatorStep;
            set => Set(ref _separatorStep, value);
        }

        public SeriesCollection TemperatureSeriesCollection
        {
            get => _temperatureSeriesCollection;
            set => Set(ref _temperatureSeriesCollection, value);
        }

        /// <summary>
        /// Gives the target unit for conversion. Any other parameter type yields an empty string.
        /// </summary>
        private string GetAppUnit(ParameterType parameterType)
        {
            switch (parameterType)
            {
                case ParameterType.Pressure:
                    return _applicationContext.Settings.PressureUnitExportName;
                case ParameterType.Temperature:
                    return _applicationContext.Settings.TemperatureUnitExportName;
                case ParameterType.Conductivity:
                    return _applicationContext.Settings.ConductivityUnitExportName;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Matches the parameter by the enum's integer value. SingleOrDefault throws if two
        /// parameters share that type. With no match, the chart is hidden and an empty collection
        /// is returned.
        /// </summary>
        private ChartValues<ChartDataModel> GetChartValues(DataSeriesGraph ds, ParameterType parameterType)
        {
            var chartValues = new ChartValues<ChartDataModel>();

            var graphParameter = ds.Parameters.SingleOrDefault(p => p.ParameterTypeId.Equals((int) parameterType));

            if (graphParameter == null)
            {
                SetChartVisibility(0, parameterType);
                return chartValues;
            }

            var parameterUnit = graphParameter.ParameterUnit;

            var appUnit = GetAppUnit(parameterType);

            var dataPoints = graphParameter.DataPoints.ToArray();

            var chartArray = new ChartDataModel[dataPoints.Length];

            // A parameter that exists but has zero points also hides its chart.
            SetChartVisibility(dataPoints.Length, parameterType);

            for (var i = 0; i < dataPoints.Length; i++)
            {
                // A missing timestamp becomes DateTime.MinValue and a null conversion becomes 0,
                // so every source point yields a chart point rather than being dropped.
                chartArray[i] = new ChartDataModel
                {
                    DateTime = dataPoints[i].ParameterTime ?? DateTime.MinValue,
                    Value = dataPoints[i].ParameterValue.GetConvertedUnit(parameterUnit, appUnit, parameterType) ?? 0
                };
            }

            chartValues.AddRange(chartArray);

            return chartValues;
        }

        private void InitializeGraph(DataSeriesGraph dataSeriesGraph)
        {
            if (dataSeriesGraph == null)
            {
                return;
            }

            // Runs before the series are built because it also sets GraphXFormatter and
            // SeparatorStep, and the same mapper is shared by all three collections.
            var mapper = SetTimeConfigAndSeparatorStep(dataSeriesGraph);

            // Each fill reuses its stroke's style color at 20% opacity, so the area under a line
            // is a lighter tint of the line itself.
            var primaryFillSolidColorBrush = new SolidColorBrush
            {
                Opacity = 0.2,
                Color = ((SolidColorBrush)ResourceDictionary["PrimaryBrush"]).Color
            };

            var readyForProcessingFillSolidColorBrush = new SolidColorBrush
            {
                Opacity = 0.2,
                Color = ((SolidColorBrush)ResourceDictionary["ReadyForProcessingBrush"]).Color
            };

            var errorFillSolidColorBrush = new SolidColorBrush
            {
                Opacity = 0.2,
                Color = ((SolidColorBrush)ResourceDictionary["ErrorBrush"]).Color
            };

            // Besides building values, each call may set the matching hidden flag.
            var pressureValues = GetChartValues(dataSeriesGraph, ParameterType.Pressure);

            var temperatureValues = GetChartValues(dataSeriesGraph, ParameterType.Temperature);

            var conductivityValues = GetChartValues(dataSeriesGraph, ParameterType.Conductivity);

            PressureSeriesCollection = new SeriesCollection(mapper)
            {
                new LineSeries
                {
                    // The title joins the localized name, the unit name from settings and the
                    // literal "H2O".
                    Title = Resources.DiverPressure + $" {_applicationContext.Settings.PressureUnitExportName}" + "H2O",
                    Values = pressureValues,
                    DataLabels = false,
                    PointGeometry = pressureValues.Count.Equals(1) ? DefaultGeometries.Circle : null,
                    Fill = primaryFillSolidColorBrush,
                    Stroke = (SolidColorBrush) ResourceDictionary["PrimaryBrush"],
                    LineSmoothness = 0.1
                }
            };

            TemperatureSeriesCollection = new SeriesCollection(mapper)
            {
                new LineSeries
                {
                    Title =
                        Resources.Temperature + $" {_applicationContext.Settings.TemperatureUnitExportName}",
                    Values = temperatureValues,
                    PointGeometry = temperatureValues.Count.Equals(1) ? DefaultGeometries.Circle : null,
                    Fill = readyForProcessingFillSolidColorBrush,
                    Stroke = (SolidColorBrush) ResourceDictionary["ReadyForProcessingBrush"],
                    LineSmoothness = 0.1
                }
            };

            ConductivitySeriesCollection = new SeriesCollection(mapper)
            {
                new LineSeries
                {
                    // The "ms" to "mS" replacement only changes the title text. GetAppUnit still
                    // passes the unchanged setting to the conversion.
                    Title = Resources.Conductivity +
                            $" {_applicationContext.Settings.ConductivityUnitExportName.Replace("ms", "mS")}",
                    Values = conductivityValues,
                    PointGeometry = conductivityValues.Count.Equals(1) ? DefaultGeometries.Circle : null,
                    Fill = errorFillSolidColorBrush,
                    Stroke = (SolidColorBrush) ResourceDictionary["ErrorBrush"],
                    LineSmoothness = 0.1
                }
            };
        }

        /// <summary>
        /// Acts only on a zero count and only sets flags to true, so it never un-hides a chart.
        /// Other parameter types are ignored.
        /// </summary>
        private void SetChartVisibility(int count, ParameterType parameterType)
        {
            if (count > 0)
                return;

            switch (parameterType)
            {
                case ParameterType.Pressure:
                    IsPressureGraphHidden = true;
                    break;
                case ParameterType.Temperature:
                    IsTemperatureGraphHidden = true;
                    break;
                case ParameterType.Conductivity:
                    IsConductivityGraphHidden = true;
                    break;
            }
        }

        /// <summary>
        /// Counts how many sample intervals the record spans and spreads them over at most six
        /// separators. For example, with unit "M", rate 15, a six-hour span and at least six
        /// points: 360 / 15 = 24 intervals, and 24 / 6 gives a SeparatorStep of 4.
        /// </summary>
        private CartesianMapper<ChartDataModel> SetTimeConfigAndSeparatorStep(DataSeriesGraph dataSeriesGraph)
        {
            var sampleRateValue = dataSeriesGraph.SampleRateValue;

            var startTime = dataSeriesGraph.StartTime;

            var span = dataSeriesGraph.EndTime - startTime;

            // The point count comes only from the first parameter. A zero or missing count is
            // raised to 1 so that samplesNumber is never zero in the divisions below.
            var dataPointsCount = dataSeriesGraph?.Parameters?.FirstOrDefault()?.DataPoints.Count ?? 0;

            if (dataPointsCount == 0)
                dataPointsCount = 1;

            // Caps the separators at six. Fewer points give fewer separators.
            var samplesNumber = dataPointsCount < 6 ? dataPointsCount : 6;

            switch (dataSeriesGraph.SampleRateUnit.ToUpper())
            {
                case "D":
                    var days = span.TotalDays / sampleRateValue;
                    // Raising the interval count to at least samplesNumber keeps the step at 1 or
                    // more. For example, a 2-day span at rate 1 with 6 points becomes 6 intervals
                    // and a step of 1. Math.Round on decimal rounds halves to even, so 2.5 becomes
                    // 2. A zero rate makes the quotient infinite, and the decimal cast then throws
                    // OverflowException.
                    days = days < samplesNumber ? samplesNumber : days;
                    SeparatorStep = Math.Round((decimal) days / samplesNumber, 0);
                    return SetGraphFormatterAndMapper(TimeSpan.FromDays(sampleRateValue));
                case "H":
                    var hours = span.TotalHours / sampleRateValue;
                    hours = hours < samplesNumber ? samplesNumber : hours;
                    SeparatorStep = Math.Round((decimal) hours / samplesNumber, 0);
                    return SetGraphFormatterAndMapper(TimeSpan.FromHours(sampleRateValue));
                case "M":
                    var minutes = span.TotalMinutes / sampleRateValue;
                    minutes = minutes < samplesNumber ? samplesNumber : minutes;
                    SeparatorStep = Math.Round((decimal) minutes / samplesNumber, 0);
                    return SetGraphFormatterAndMapper(TimeSpan.FromMinutes(sampleRateValue));
                case "S":
                    var seconds = span.TotalSeconds / sampleRateValue;
                    seconds = seconds < samplesNumber ? samplesNumber : seconds;
                    SeparatorStep = Math.Round((decimal) seconds / samplesNumber, 0);
                    return SetGraphFormatterAndMapper(TimeSpan.FromSeconds(sampleRateValue));
                // "T" is handled as milliseconds.
                case "T":
                    var milliseconds = span.TotalMilliseconds / sampleRateValue;
                    milliseconds = milliseconds < samplesNumber ? samplesNumber : milliseconds;
                    SeparatorStep = Math.Round((decimal) milliseconds / samplesNumber, 0);
                    return SetGraphFormatterAndMapper(TimeSpan.FromMilliseconds(sampleRateValue));
            }

            // For an unrecognized unit, GraphXFormatter and SeparatorStep stay unset and the
            // series get a null mapper.
            return null;
        }

        /// <summary>
        /// X is a point's time counted in whole sample intervals since tick zero. The long division
        /// truncates, so times inside the same interval share one X value.
        /// </summary>
        private CartesianMapper<ChartDataModel> SetGraphFormatterAndMapper(TimeSpan span)
        {
            // Reverses the mapping: X times the interval's ticks gives back a DateTime. Negative
            // axis values, such as padding left of the first point, get an empty label.
            GraphXFormatter =
                value => value < 0 ? string.Empty : new DateTime((long) (value * span.Ticks)).ToString("G", CultureInfo.CurrentCulture);

            // With a 15-minute span of 9,000,000,000 ticks, two readings at 10:00 and 10:07 map to
            // the same X.
            var mapper = Mappers.Xy<ChartDataModel>()
                .X(dateModel => dateModel.DateTime.Ticks / span.Ticks)
                .Y(dateModel => Math.Round((double) dateModel.Value, 3));
            return mapper;
        }
    }
}
