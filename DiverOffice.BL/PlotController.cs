/*
 * Keeps one shared plot controller that loads a data series through DataController, converts it
 * into display units, and saves chart settings back through DataController, either for the whole
 * series or for one parameter. It also holds plain classes that describe plot layouts. A Fill
 * method must run before the save methods so that they edit the intended series. Each save changes
 * the in-memory series first and then persists it. PlotSettingsCollection builds two fixed entries
 * when constructed, and each PlotSettings maps plot positions to ParameterPlotSetting values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

using DiverOffice.DB;

namespace DiverOffice.BL
{
    /// <summary>
    /// Only GetInstance creates instances, through the private constructor. Dispose releases the
    /// held controllers and clears the static slot, so the next GetInstance call builds a fresh
    /// instance.
    /// </summary>
    public class PlotController : IDisposable 
    {
        #region Variables
        /// <summary>
        /// Null before the first GetInstance call and again after Dispose.
        /// </summary>
        private static PlotController plotController; //Singleton pattern
        private IDataDB m_db;
        private DataSeries currentDataSeries;
        private DataController dataController;
        private PlotSettingsCollection m_plotSettingsCollection;

        #endregion



        /// <summary>
        /// Takes the database interface and data controller at creation. It starts with an empty
        /// DataSeries so that CurrentDataSeries is not null before any Fill call.
        /// </summary>
        private PlotController()
            : base()
        {
            this.m_db = DataDBController.GetInstance().IDataDB;
            this.currentDataSeries = new DataSeries();
            this.dataController = DataController.GetInstance();
        }

        public static void DisposeInstanceIfExists()
        {
            if (plotController != null)
            {
                plotController.Dispose();
                plotController = null;
            }
        }
        #region IDisposable Members

        /// <summary>
        /// Nulls the current series, disposes both held controllers and clears the static instance.
        /// After this the object has no series to work on, and GetInstance returns a new instance.
        /// </summary>
        public void Dispose()
        {
            this.currentDataSeries = null;
            if (m_db != null)
            {
                m_db.Dispose();
                m_db = null;
            }
            if (dataController != null)
            {
                dataController.Dispose();
                dataController = null;
            }
            plotController = null;
        }

        #endregion

        #region Methods
        public static PlotController GetInstance()
        {
            // Lazily creates the instance on first use; this check is not locked, so it relies on
            // being called from one thread. An existing one takes the shared DataController anew,
            // since a tree drop or a compensation disposes that instance.
            if (plotController != null)
            {
                plotController.dataController = DataController.GetInstance();
            }
            return plotController ?? (plotController = new PlotController());
        }
        #endregion

        #region Properties

        public DataSeries CurrentDataSeries
        {
            get { return this.currentDataSeries; }
        }
        #endregion

        /// <summary>
        /// Loads the series by id and replaces it with its GUI-unit conversion. CurrentDataSeries
        /// and every later save therefore work on display-unit values, not the stored ones.
        /// </summary>
        public void FillCurrentDataSeries(int dataSeriesID)
        {
            this.currentDataSeries = this.dataController.GetDataSeries(dataSeriesID);
            DataSeries newDataSeries = this.dataController.ConvertDataSeriesIntoGuiUnits(this.currentDataSeries);
            this.currentDataSeries = newDataSeries;
        }
        /// <summary>
        /// Same as FillCurrentDataSeries, but for the series merged on one location.
        /// </summary>
        public void FillCurrentDataSeriesOnLocation(int locationID)
        {
            this.currentDataSeries = this.dataController.GetMergedDataSeriesOnLocation(locationID);
            this.currentDataSeries = this.dataController.ConvertDataSeriesIntoGuiUnits(this.currentDataSeries);
        }
        /// <summary>
        /// Copies the legend and 3D flags and the three title ids into the current series'
        /// settings, then persists them; setAsDefault and applyToAll are only passed through. The
        /// ints are cast to ChartTitleOrder without a check, so a number outside the enum is stored
        /// as that number.
        /// </summary>
        public void SavePlotSettings(bool bShowIn3D, bool bShowLegend, int chartTitleID1, int chartTitleID2, int chartTitleID3,
            bool setAsDefault, bool applyToAll)
        {
            this.currentDataSeries.Settings.ShowLegend = bShowLegend;
            this.currentDataSeries.Settings.ShowIn3D = bShowIn3D;

            this.currentDataSeries.Settings.ChartTitleID1 = (DataSeriesSettings.ChartTitleOrder)chartTitleID1;
            this.currentDataSeries.Settings.ChartTitleID2 = (DataSeriesSettings.ChartTitleOrder)chartTitleID2;
            this.currentDataSeries.Settings.ChartTitleID3 = (DataSeriesSettings.ChartTitleOrder)chartTitleID3;

            this.dataController.UpdatePlotSettingsInDataSeries(this.currentDataSeries, setAsDefault, applyToAll);
        }
        /// <summary>
        /// Updates one parameter of the current series in memory, then persists the limits. With
        /// setAsDefaulSettings they go to this series and to the per-type default. With
        /// applySettingsToAllSeries they go to every stored row of the same parameter type. With
        /// neither flag they go to this series only. UpdatePlotSettings4ParameterInDataSeries runs
        /// last in every case.
        /// </summary>
        public void SavePlotSettings4Parameters(int parameterID, ChartAxis chartAxisID, ChartType chartTypeID, ValueUnit chartMaxValue,
            ValueUnit chartMinValue, bool chartAxisInverted, bool chartAxisAutoscale, int chartSeriesColor,
            bool setAsDefaulSettings, bool applySettingsToAllSeries)
        {
            // parameterID is used as the ParameterList index, so it must be valid for the current
            // series.
            LoggerParameter parameter = this.currentDataSeries.ParameterList[parameterID];
            parameter.ChartTypeID = chartTypeID;
            parameter.ChartAxisID = chartAxisID;
            parameter.AxisAutoscale = chartAxisAutoscale;
            parameter.AxisInverted = chartAxisInverted;
            parameter.ChartSeriesColor = chartSeriesColor;

                // Limits are stored in the unit of the parameter's original range. A limit given
                // in another export unit is converted into that unit; a limit in the same unit is
                // kept unchanged. Max and min are checked separately, so each may arrive in a
                // different unit.
                if (parameter.OriginalRange.ExportUnit
                    != chartMaxValue.ExportUnit)
                {
                    ValueUnit ConvertedValue =
                        UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(chartMaxValue, parameter.OriginalRange.ExportUnit,
                                                                     parameter.ParameterType);
                    parameter.ChartMaxValue = ConvertedValue;
                }
                else
                {
                    parameter.ChartMaxValue = chartMaxValue;
                }

                if (parameter.OriginalRange.ExportUnit
                    != chartMinValue.ExportUnit)
                {
                    ValueUnit ConvertedValue =
                        UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(chartMinValue, parameter.OriginalRange.ExportUnit,
                                                                     parameter.ParameterType);
                    parameter.ChartMinValue = ConvertedValue;
                }
                else
                {
                    parameter.ChartMinValue = chartMinValue;
                }
            if (setAsDefaulSettings)
            {
               
                // Runs after the in-memory update above, so the Raw max and min it reads are the
                // new values.
                this.SavePlotSettingsMinMax4CurrentDataSeriesParameter(this.currentDataSeries, parameterID);
                int currentParameterDefaultUnitId =
                    this.GetUnitIdFromDefaultPlotSettingsByParameterType((int)parameter.ParameterType);
                ApplicationUnit defaultUnit =
                    ApplicationUnitController.GetInstance().GetUnitByUnitIdParameterType(currentParameterDefaultUnitId,
                                                                                         parameter.ParameterType);
                // If no unit is found for the stored default unit id, the series limits are still
                // saved, but the per-type default min and max stay as they were.
                if (defaultUnit != null)
                {
                    string units = defaultUnit.ExportName;
                    double maxValue =
                        UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(chartMaxValue.Value, units,
                                                                     parameter.ParameterType);
                    double minValue = UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(chartMinValue.Value, units,
                                                                     parameter.ParameterType);
                    this.UpdatedefaultMinMax4PlotSettingsByParameterType(maxValue, minValue, parameter.ParameterType);
                }
            }

            if (applySettingsToAllSeries)
            {
                // The table gets one row per stored parameter of this type, each with its own
                // unit. An empty table leaves nothing to update.
                DataTable parametersMinMax = new DataTable();
                this.dataController.GetParameterMaxMin((int)parameter.ParameterType, parametersMinMax);
                for (int i = 0; i < parametersMinMax.Rows.Count; i++)
                {
                    string units = parametersMinMax.Rows[i]["parameter_unit"].ToString();
                    double maxValue = chartMaxValue.Value;
                    double minValue = chartMinValue.Value;
                    // Only the max value's unit decides whether both values are converted. When
                    // the row's unit matches it, both raw values are written as given.
                    if (units!=chartMaxValue.ExportUnit)
                    {
                         maxValue = UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(chartMaxValue.Value, units,
                                                                     parameter.ParameterType);
                         minValue = UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(chartMinValue.Value, units,
                                                                     parameter.ParameterType);
                    }
                    parametersMinMax.Rows[i]["chart_max_value"] = maxValue;
                    parametersMinMax.Rows[i]["chart_min_value"] = minValue;
                }
                this.dataController.UpdateParametersMaxMinForExisted(parametersMinMax);
            }

            // With either flag set, the series' own limits were already saved above, so this runs
            // only when neither flag is set.
            if (!setAsDefaulSettings && !applySettingsToAllSeries)
            {
                this.SavePlotSettingsMinMax4CurrentDataSeriesParameter(this.currentDataSeries, parameterID);
            }
            this.dataController.UpdatePlotSettings4ParameterInDataSeries(this.currentDataSeries,
                                     parameterID, setAsDefaulSettings, applySettingsToAllSeries);
        }
        /// <summary>
        /// The max and min passed on are the Raw values of that parameter in currentDataSeries,
        /// read after any edits the caller made.
        /// </summary>
        public void SavePlotSettingsMinMax4CurrentDataSeriesParameter(DataSeries dataSeries, int parameterId)
        {
            this.dataController.SavePlotSettingsMinMax4CurrentDataSeriesParameter(dataSeries, parameterId,
                this.currentDataSeries.ParameterList[parameterId].ChartMaxValueRaw,
                this.currentDataSeries.ParameterList[parameterId].ChartMinValueRaw);
        }
        public void UpdatedefaultMinMax4PlotSettingsByParameterType(double max,double min, ParameterType parameterType)
        {
            this.dataController.UpdatedefaultMinMax4PlotSettingsByParameterType(max, min, parameterType);
        }
        private DataTable GetDefaultPlotSettings()
        {
            DataTable defaultPlotSettings = new DataTable();
            m_db.GetDefaultPlotSettings(defaultPlotSettings);
            return defaultPlotSettings;
        }
        /// <summary>
        /// Returns whatever unit id the database writes into the out parameter.
        /// </summary>
        private int GetUnitIdFromDefaultPlotSettingsByParameterType(int parameterTypeId)
        {
            int unitId;
            m_db.GetUnitIdFromDefaultPlotSettingsByParameterType(parameterTypeId, out unitId);
            return unitId;
        }

    }

    public class PlotSettingsCollection
    {
        Dictionary<PlotPosition, PlotSettings> m_plotSettings = new Dictionary<PlotPosition, PlotSettings>();
       
        public PlotSettingsCollection()
        {
           Init();
        }
        /// <summary>
        /// Adds two fixed entries. Top is a pressure plot from 0 to 10000 in CMH2O. Bottom is a
        /// conductivity plot from 0 to 120 in mS/cm. Both keep their single parameter setting under
        /// the Top key of their inner map. Dictionary.Add throws on a key that is already present,
        /// so calling Init again after the constructor throws.
        /// </summary>
        public void Init()
        {
            PlotSettings settings1 = new PlotSettings();
            settings1.ParameterPlotSettings[PlotPosition.Top] = new ParameterPlotSetting();
            settings1.ParameterPlotSettings[PlotPosition.Top].ColorOfSeries = Color.Blue;
            settings1.ParameterPlotSettings[PlotPosition.Top].Max = 10000;
            settings1.ParameterPlotSettings[PlotPosition.Top].Min = 0;
            settings1.ParameterPlotSettings[PlotPosition.Top].Unit = UnitConvertWrapper.CMH2O;
            settings1.ParameterPlotSettings[PlotPosition.Top].VerticalAxis = PlotVerticalAxis.Left;
            settings1.ParameterPlotSettings[PlotPosition.Top].Style = PlotStyle.Line;
            settings1.ParameterPlotSettings[PlotPosition.Top].TypeOfParameter = ParameterType.DiverPressure;
            this.m_plotSettings.Add(PlotPosition.Top, settings1);
            PlotSettings settings2 = new PlotSettings();
            settings2.ParameterPlotSettings[PlotPosition.Top] = new ParameterPlotSetting();
            settings2.ParameterPlotSettings[PlotPosition.Top].ColorOfSeries = Color.Orange;
            settings2.ParameterPlotSettings[PlotPosition.Top].Max = 120;
            settings2.ParameterPlotSettings[PlotPosition.Top].Min = 0;
            settings2.ParameterPlotSettings[PlotPosition.Top].Unit = Telnetia.Ms.Units.UnitConverter.Conductivity.mScm;
            settings2.ParameterPlotSettings[PlotPosition.Top].VerticalAxis = PlotVerticalAxis.Left;
            settings2.ParameterPlotSettings[PlotPosition.Top].Style = PlotStyle.Line;
            settings2.ParameterPlotSettings[PlotPosition.Top].TypeOfParameter = ParameterType.Conductivity;
            this.m_plotSettings.Add(PlotPosition.Bottom, settings2);
        }
        public Dictionary<PlotPosition, PlotSettings> Collection
        {
            get { return m_plotSettings; }
        }
    }

    /// <summary>
    /// Starts with the legend visible and an empty position map. Entries are added directly through
    /// the ParameterPlotSettings dictionary.
    /// </summary>
    public class PlotSettings
    {
        #region Variables

        private int m_plotTitlePart1 = 0;
        private int m_plotTitlePart2 = 1;
        private int m_plotTitlePart3 = 2;
        Dictionary<PlotPosition, ParameterPlotSetting> m_parameterPlotSetting = new Dictionary<PlotPosition, ParameterPlotSetting>();
        private bool m_legendVisible = true;

        #endregion

        public PlotSettings()
        {
            
        }
        #region Properties

        public bool LegendVisible
        {
            get { return m_legendVisible; }
            set { m_legendVisible = value; }
        }
        public Dictionary<PlotPosition,ParameterPlotSetting> ParameterPlotSettings
        {
            get { return m_parameterPlotSetting; }
        }
        #endregion
    }
    
    /// <summary>
    /// Starts with ParameterId -1, blue colour and an empty unit string. The enum fields and the
    /// autoscale flag keep their zero defaults until set.
    /// </summary>
    public class ParameterPlotSetting
    {
        int m_parameterId = -1;
        #region Variables
        private ParameterType m_parameterType;
        private PlotVerticalAxis m_verticalAxis;
        private double m_max;
        private double m_min;
        private string m_unit = string.Empty;
        private PlotStyle m_style;
        private Color m_color = Color.Blue;
        private PlotPosition m_plotPosition;
        private bool m_autoscale;
        #endregion

        public ParameterPlotSetting()
        {
            
        }
        #region Properties


        public ParameterType TypeOfParameter
        {
            get { return m_parameterType; }
            set { m_parameterType = value; }
        }
        public int ParameterId
        {
            get { return m_parameterId; }
            set { m_parameterId = value; }
        }
        public PlotVerticalAxis VerticalAxis
        {
            get { return m_verticalAxis; }
            set { m_verticalAxis = value; }
        }
        public double Max
        {
            get { return m_max; }
            set { m_max = value; }
        }
        public double Min
        {
            get { return m_min; }
            set { m_min = value; }
        }
        public string Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }
        public  PlotStyle Style
        {
            get { return m_style; }
            set { m_style = value; }
        }
        public Color ColorOfSeries
        {
            get { return m_color; }
            set { m_color = value; }
        }
        public PlotPosition Position
        {
            get { return this.m_plotPosition; }
            set { this.m_plotPosition = value; }
        }
        public bool Autoscale
        {
            get { return m_autoscale; }
            set { m_autoscale = value; }
        }
        #endregion
    }
}
