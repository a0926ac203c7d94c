/*
 * Static helpers over the Telnetia.Ms.Units UnitConverter that recognise unit-name aliases, expose
 * the library's canonical unit strings and convert values between units. The UnitIs* checks
 * lower-case the name and compare it against a fixed alias list, so "CM" and "cm" both match.
 * Conversions come in two kinds. Direct ones take both unit names from the caller.
 * Application-unit ones pick a target unit per ParameterType from
 * ApplicationUnitController.GetInstance().CurrentApplicationUnits. The matching
 * FromApplicationUnit methods convert back out using the same selection. The class keeps no state
 * of its own, so each call uses whatever selection is current at that moment.
 */
using System;
using System.Text;
using Telnetia.Ms.Units;

namespace DiverOffice.BL
{
    /// <summary>
    /// 單位換算輔助類別
    /// </summary>
    public class UnitConvertWrapper
    {
        /// <summary>
        /// 單位名稱是否為「公尺」
        /// </summary>
        public static bool UnitIsMeter(string unitName) { return unitName.ToLower() == "m" || unitName.ToLower() == "meter" || unitName.ToLower() == "m sl" || unitName.ToLower() == "meters" || unitName.ToLower() == "mh2o"; }
        /// <summary>
        /// 單位名稱是否為「公分」
        /// </summary>
        public static bool UnitIsCentiMeter(string unitName) { return unitName.ToLower() == "cm" || unitName.ToLower() == "centimeter" || unitName.ToLower() == "centimeters" || unitName.ToLower() == "cmh2o" || unitName.ToLower() == "cm wc" || unitName.ToLower() == "cm wk"; }
        /// <summary>
        /// 單位名稱是否為「公寸」
        /// </summary>
        public static bool UnitIsDeciMeter(string unitName) { return unitName.ToLower() == "dm" || unitName.ToLower() == "decimeter" || unitName.ToLower() == "decimeters" || unitName.ToLower() == "dmh2o"; }
        /// <summary>
        /// 單位名稱是否為「公釐」
        /// </summary>
        public static bool UnitIsMiliMeter(string unitName) { return unitName.ToLower() == "mm" || unitName.ToLower() == "milimeter" || unitName.ToLower() == "milimeters" || unitName.ToLower() == "mmh2o"; }
        /// <summary>
        /// 單位名稱是否為「英吋」
        /// </summary>
        public static bool UnitIsInch(string unitName) { return unitName.ToLower() == "in" || unitName.ToLower() == "inch" || unitName.ToLower() == "inchs" || unitName.ToLower() == "inh2o" || unitName.ToLower() == "inchh2o"; }
        /// <summary>
        /// 單位名稱是否為「英呎」
        /// </summary>
        public static bool UnitIsFeet(string unitName) { return unitName.ToLower() == "ft" || unitName.ToLower() == "feet" || unitName.ToLower() == "feets" || unitName.ToLower() == "fth2o" || unitName.ToLower() == "feeth2o" || unitName.ToLower() == "ft wc"; }
        /// <summary>
        /// 單位名稱是否為「巴」
        /// </summary>
        public static bool UnitIsBar(string unitName) { return unitName.ToLower() == "bar" || unitName.ToLower() == "bars" || unitName.ToLower() == "barh2o"; }
        /// <summary>
        /// 單位名稱是否為「毫巴」
        /// </summary>
        public static bool UnitIsMiliBar(string unitName) { return unitName.ToLower() == "mbar" || unitName.ToLower() == "mbars" || unitName.ToLower() == "mbarsh2o"; }
        /// <summary>
        /// 單位名稱是否為「帕澳」
        /// </summary>
        public static bool UnitIsPascal(string unitName) { return unitName.ToLower() == "pa" || unitName.ToLower() == "pah2o"; }
        /// <summary>
        /// 單位名稱是否為「仟帕澳」
        /// </summary>
        public static bool UnitIsKiloPascal(string unitName) { return unitName.ToLower() == "kpa" || unitName.ToLower() == "kpah20"; }
        /// <summary>
        /// 單位名稱是否為「百帕澳」
        /// </summary>
        public static bool UnitIsHectoPascal(string unitName) { return unitName.ToLower() == "hpa" || unitName.ToLower() == "hpah2o"; }
        /// <summary>
        /// 單位名稱是否為「磅每平方英吋」
        /// </summary>
        public static bool UnitIsPoundPerSquareInch(string unitName) { return unitName.ToLower() == "psi" || unitName.ToLower() == "psih2o"; }
        /// <summary>
        /// 單位名稱是否為「磅每平方英呎」
        /// </summary>
        public static bool UnitIsPoundPerSquareFeet(string unitName) { return unitName.ToLower() == "psf" || unitName.ToLower() == "psfh2o" || unitName.ToLower() == "lb/ft^2"; }
        /// <summary>
        /// 單位名稱是否為「噸每平方英呎」
        /// </summary>
        public static bool UnitIsTonPerSquareFeet(string unitName) { return unitName.ToLower() == "tsf" || unitName.ToLower() == "tsfh20"; }
        /// <summary>
        /// 單位名稱是否為「大氣壓力」
        /// </summary>
        public static bool UnitIsAtmosphere(string unitName) { return unitName.ToLower() == "atmosphere"; }
        /// <summary>
        /// 單位名稱是否為「英吋汞柱」
        /// </summary>
        public static bool UnitIsInch_HG(string unitName) { return unitName.ToLower() == "inhg" || unitName.ToLower() == "inhgh2o"; }
        /// <summary>
        /// 單位名稱是否為「公釐汞柱」
        /// </summary>
        public static bool UnitIsMilimeter_HG(string unitName) { return unitName.ToLower() == "mmhg" || unitName.ToLower() == "mmhgh2o"; }
        /// <summary>
        /// 單位名稱是否為「攝氏」
        /// </summary>
        public static bool UnitIsCelsius(string unitName) { return UnitConverter.Temperature.UnitIsCelsius(unitName); }


        /// <summary>
        /// 國際單位標準 cmH2O 字串
        /// </summary>
        public static string CMH2O { get { return UnitConverter.Pressure.CMH2O; } }
        /// <summary>
        /// 國際單位標準 mH2O 字串
        /// </summary>
        public static string MH2O { get { return UnitConverter.Pressure.MH2O; } }
        /// <summary>
        /// 國際單位標準 dmH2O 字串 
        /// </summary>
        public static string DMH2O { get { return UnitConverter.Pressure.DMH2O; } }
        /// <summary>
        /// 國際單位標準 mmH2O 字串
        /// </summary>
        public static string MMH2O { get { return UnitConverter.Pressure.MMH2O; } }
        /// <summary>
        /// 國際單位標準 inchH2O 字串
        /// </summary>
        public static string INCHH2O { get { return UnitConverter.Pressure.INCHH2O; } }
        /// <summary>
        /// 國際單位標準 feetH2O 字串
        /// </summary>
        public static string FEET_H2O { get { return UnitConverter.Pressure.FEET_H2O; } }
        /// <summary>
        /// 國際單位標準 Bar 字串
        /// </summary>
        public static string BAR { get { return UnitConverter.Pressure.BAR; } }
        /// <summary>
        /// 國際單位標準 mBar 字串
        /// </summary>
        public static string MILLIBAR { get { return UnitConverter.Pressure.MILLIBAR; } }

        /// <summary>
        /// 國際單位標準 Pa 字串
        /// </summary>
        public static string PASCAL { get { return UnitConverter.Pressure.PASCAL; } }
        /// <summary>
        /// 國際單位標準 kPa 字串
        /// </summary>
        public static string KILO_PASCAL { get { return UnitConverter.Pressure.KILO_PASCAL; } }
        /// <summary>
        /// 國際單位標準 hPa 字串
        /// </summary>
        public static string HECTO_PASCAL { get { return UnitConverter.Pressure.HECTO_PASCAL; } }
        /// <summary>
        /// 國際單位標準 psiH2O 字串
        /// </summary>
        public static string POUND_PER_SQUARE_INCH { get { return UnitConverter.Pressure.POUND_PER_SQUARE_INCH; } }
        /// <summary>
        /// 國際單位標準 psf 字串
        /// </summary>
        public static string POUND_PER_SQUARE_FEET { get { return UnitConverter.Pressure.POUND_PER_SQUARE_FEET; } }
        /// <summary>
        /// 國際單位標準 tsfH20 字串
        /// </summary>
        public static string TON_PER_SQUARE_FEET { get { return UnitConverter.Pressure.TON_PER_SQUARE_FEET; } }
        /// <summary>
        /// 國際單位標準 atmosphere 字串
        /// </summary>
        public static string ATMOSPHERE { get { return UnitConverter.Pressure.ATMOSPHERE; } }
        /// <summary>
        /// 國際單位標準 inHgH2O 字串
        /// </summary>
        public static string INCH_HG { get { return UnitConverter.Pressure.INCH_HG; } }
        /// <summary>
        /// 國際單位標準 mmHgH2O 字串
        /// </summary>
        public static string MILLIMETER_HG { get { return UnitConverter.Pressure.MILLIMETER_HG; } }
        /// <summary>
        /// 國際單位標準 °C 字串
        /// </summary>
        public static string CELSIUS { get { return UnitConverter.Temperature.Celsius; } }
        /// <summary>
        /// 國際單位標準 m 字串
        /// </summary>
        public static string Meter { get { return UnitConverter.Length.Meter; } }
        /// <summary>
        /// 國際單位標準 cm 字串
        /// </summary>
        public static string CentiMeter { get { return UnitConverter.Length.CentiMeter; } }
        /// <summary>
        /// 國際單位標準 ft 字串
        /// </summary>
        public static string Feet { get { return UnitConverter.Length.Feet; } }
        /// <summary>
        /// 國際單位標準 mm 字串
        /// </summary>
        public static string MiliMeter { get { return UnitConverter.Length.MiliMeter; } }
        /// <summary>
        /// 國際單位標準 dm 字串
        /// </summary>
        public static string DeciMeter { get { return UnitConverter.Length.DeciMeter; } }
        /// <summary>
        /// 國際單位標準 inch 字串
        /// </summary>
        public static string Inch { get { return UnitConverter.Length.Inch; } }
        #region ConvertValue method

        /// <summary>
        /// 壓力轉換(cmH20)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="destinationUnit"></param>
        /// <returns></returns>
        public static double ConvertPressureFromCMH2O(double value, string destinationUnit)
        {
            // cmH2O is the fixed source here. The paired ConvertPressureToCMH2O below only swaps
            // the two unit arguments, so the two together move a value into and out of cmH2O.
            return UnitConverter.Pressure.Convert(value, UnitConvertWrapper.CMH2O, destinationUnit);
        }
        /// <summary>
        /// 壓力轉換(cmH20)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="sourceUnit"></param>
        /// <returns></returns>
        public static double ConvertPressureToCMH2O(double value, string sourceUnit)
        {
            // sourceUnit is handed to the library exactly as given. The UnitIs* alias checks above
            // are not applied, so the string must be a name the library's pressure converter
            // accepts.
            return UnitConverter.Pressure.Convert(value, sourceUnit, UnitConvertWrapper.CMH2O);
        }

        /// <summary>
        /// 長度轉換(cm)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="destinationUnit"></param>
        /// <returns></returns>
        public static double ConvertLengthFromCM(double value, string destinationUnit)
        {
            // Centimetres are the fixed source. For example, 150 with destinationUnit "m" gives
            // 1.5 under the standard factor of 100 cm per metre.
            return UnitConverter.Length.Convert(value, UnitConvertWrapper.CentiMeter, destinationUnit);
        }
        /// <summary>
        /// 長度轉換(cm)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="sourceUnit"></param>
        /// <returns></returns>
        public static double ConvertLengthToCM(double value, string sourceUnit)
        {
            // This is the inverse direction of ConvertLengthFromCM: the caller supplies the source
            // and centimetres are the fixed destination.
            return UnitConverter.Length.Convert(value, sourceUnit, UnitConvertWrapper.CentiMeter);
        }
        /// <summary>
        /// 長度轉換(ft)
        /// </summary>
        /// <param name="value"></param>
        /// <param name="sourceUnit"></param>
        /// <returns></returns>
        public static double ConvertLengthToFT(double value, string sourceUnit)
        {
            // Only a "to feet" direction exists. To convert out of feet, call ConvertLength with
            // Feet as unitFrom.
            return UnitConverter.Length.Convert(value, sourceUnit, UnitConvertWrapper.Feet);
        }
        #endregion

        /// <summary>
        /// 因為於DB的資料均為公制單位，所以import進來的數值要先轉換成國際公制，再轉換成應用單位
        /// 只需傳入來源單位即可，目的單位會依據 ApplicationUnitController
        /// </summary>
        /// <param name="nValue"></param>
        /// <param name="strUnit"></param>
        /// <param name="ptParameterType"></param>
        /// <returns></returns>
        public static ValueUnit ConvertValueUnitToApplicationUnit(double nValue, string strUnit, ParameterType ptParameterType)
        {
            // The raw value and unit are wrapped in a ValueUnit and passed to the ValueUnit
            // overload. Both entry points therefore share one per-type switch and one
            // application-unit lookup.
            return UnitConvertWrapper.ConvertValueUnitToApplicationUnit(new ValueUnit(nValue, strUnit), ptParameterType);
        }
        /// <summary>
        /// 只需傳入來源值、來源單位、目的單位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitFrom"></param>
        /// <param name="unitTo"></param>
        /// <returns></returns>
        public static double ConvertPressure(double value, string unitFrom, string unitTo)
        {
            // This is a pure pass-through with no application-unit lookup. Use it when both ends
            // of the conversion are already known.
            return Telnetia.Ms.Units.UnitConverter.Pressure.Convert(value, unitFrom, unitTo);
        }
        /// <summary>
        /// 只需傳入來源值、來源單位、目的單位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitFrom"></param>
        /// <param name="unitTo"></param>
        /// <returns></returns>
        public static double ConvertLength(double value, string unitFrom, string unitTo)
        {
            // This is the length pass-through. A plain double argument binds to this overload
            // rather than the nullable one below.
            return Telnetia.Ms.Units.UnitConverter.Length.Convert(value, unitFrom, unitTo);
        }

        /// <summary>
        /// A missing value stays missing.
        /// </summary>
        public static double? ConvertLength(double? value, string unitFrom, string unitTo)
        {
            // A null input returns null without calling the library. Any other value, e.g. 2.0, is
            // unwrapped and sent to the double overload, and the result is wrapped again.
            return value.HasValue ? ConvertLength(value.Value, unitFrom, unitTo) : (double?)null;
        }

        /// <summary>
        /// 只需傳入來源值、來源單位、目的單位
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unitFrom"></param>
        /// <param name="unitTo"></param>
        /// <returns></returns>
        public static double ConvertConductivity(double value, string unitFrom, string unitTo)
        {
            // Conductivity has no application-unit variant in this class, so the caller must name
            // both units.
            return Telnetia.Ms.Units.UnitConverter.Conductivity.Convert(value, unitFrom, unitTo);
        }

        /// <summary>
        /// 因為於DB的資料均為公制單位，所以import進來的數值要先轉換成國際公制，再轉換成應用單位
        /// 會依據 ApplicationUnitController
        /// </summary>
        /// <param name="vuSource"></param>
        /// <param name="ptParameterType"></param>
        /// <returns></returns>
        public static ValueUnit ConvertValueUnitToApplicationUnit(ValueUnit vuSource, ParameterType ptParameterType)
        {
            // The singleton's CurrentApplicationUnits is read inside each case at call time. The
            // target unit therefore follows whatever selection is in effect when the method runs.
            ApplicationUnitController auc = ApplicationUnitController.GetInstance();
            // The value and both unit names are copied up front. For a ParameterType outside the
            // five cases, the result is an unconverted copy, and vuSource itself is never written
            // to.
            ValueUnit vuResult = new ValueUnit(vuSource.Value, vuSource.ExportUnit, vuSource.GuiUnit);

            // Only vuSource.ExportUnit is fed to the converter as the source name. GuiUnit is
            // carried along but takes no part in the arithmetic.
            switch (ptParameterType)
            {
                // DiverPressure and CompensatedPressure (handled further down) both convert to
                // DiverPressureUnit, so both kinds of pressure end up in one shared unit.
                case ParameterType.DiverPressure://壓力(Pressure)
                    vuResult.Value = UnitConverter.Pressure.Convert(vuSource.Value, vuSource.ExportUnit, auc.CurrentApplicationUnits.DiverPressureUnit.ExportName);
                    // The export and GUI names are both replaced together with the converted
                    // value. This keeps the number and its labels describing the same unit.
                    vuResult.ExportUnit = auc.CurrentApplicationUnits.DiverPressureUnit.ExportName;
                    vuResult.GuiUnit = auc.CurrentApplicationUnits.DiverPressureUnit.GuiName;
                    break;
                // Length targets LengthUnit while Altitude targets AltitudeUnit. The two can
                // differ even though both go through the length converter.
                case ParameterType.Length://長度(Length)
                    vuResult.Value = UnitConverter.Length.Convert(vuSource.Value, vuSource.ExportUnit, auc.CurrentApplicationUnits.LengthUnit.ExportName);
                    vuResult.ExportUnit = auc.CurrentApplicationUnits.LengthUnit.ExportName;
                    vuResult.GuiUnit = auc.CurrentApplicationUnits.LengthUnit.GuiName;
                    break;
                // Temperature scales are offset from each other, not just scaled. For example, 0
                // °C becomes 32 °F, so a zero value can change under conversion.
                case ParameterType.Temperature://攝氏溫度(Temperature)
                    vuResult.Value = UnitConverter.Temperature.Convert(vuSource.Value, vuSource.ExportUnit, auc.CurrentApplicationUnits.TemperatureUnit.ExportName);
                    vuResult.ExportUnit = auc.CurrentApplicationUnits.TemperatureUnit.ExportName;
                    vuResult.GuiUnit = auc.CurrentApplicationUnits.TemperatureUnit.GuiName;
                    break;
                // This is the same target as DiverPressure. Changing one of these cases without
                // the other would leave the two pressure kinds in different units.
                case ParameterType.CompensatedPressure://壓力(Pressure)
                    vuResult.Value = UnitConverter.Pressure.Convert(vuSource.Value, vuSource.ExportUnit, auc.CurrentApplicationUnits.DiverPressureUnit.ExportName);
                    vuResult.ExportUnit = auc.CurrentApplicationUnits.DiverPressureUnit.ExportName;
                    vuResult.GuiUnit = auc.CurrentApplicationUnits.DiverPressureUnit.GuiName;
                    break;
                // Altitude has its own application unit. Values converted here must be converted
                // back with ParameterType.Altitude so the same unit is used.
                case ParameterType.Altitude://長度(Length)
                    vuResult.Value = UnitConverter.Length.Convert(vuSource.Value, vuSource.ExportUnit, auc.CurrentApplicationUnits.AltitudeUnit.ExportName);
                    vuResult.ExportUnit = auc.CurrentApplicationUnits.AltitudeUnit.ExportName;
                    vuResult.GuiUnit = auc.CurrentApplicationUnits.AltitudeUnit.GuiName;
                    break;
            }

            return vuResult;
        }

        /// <summary>
        /// 當由資料庫內讀出的數值轉換至應用單位之後，需要轉換為目的單位時使用此函式。
        /// </summary>
        /// <param name="nValueInApplicationUnit"></param>
        /// <param name="strDestinationUnit"></param>
        /// <param name="ptParameterType"></param>
        /// <returns></returns>
        public static ValueUnit ConvertValueUnitFromApplicationUnit(ValueUnit nValueInApplicationUnit, string strDestinationUnit, ParameterType ptParameterType)
        {
            // The numeric part is delegated to the double overload. The result is paired with
            // strDestinationUnit, so the incoming ValueUnit's unit names are ignored and its value
            // is assumed to be in the current application unit.
            return new ValueUnit(UnitConvertWrapper.ConvertValueUnitFromApplicationUnit(nValueInApplicationUnit.Value, strDestinationUnit, ptParameterType), strDestinationUnit);
        }
        /// <summary>
        /// 將數值從「來源單位」轉換成「目的單位」。
        /// </summary>
        /// <param name="nValueSource"></param>
        /// <param name="unitSource"></param>
        /// <param name="unitDest"></param>
        /// <param name="ptParameterType"></param>
        /// <returns></returns>
        public static double ConvertValueFromSourceToDestination(double nValueSource, string unitSource, string unitDest, ParameterType ptParameterType)
        {
            // The result stays 0.0 for any ParameterType not matched by a case below.
            double nResult = 0.0;
            // The type only selects the library converter (pressure, length or temperature). Both
            // unit names come from the caller, so DiverPressure behaves exactly like
            // CompensatedPressure here, and Length like Altitude.
            switch (ptParameterType)
            {
                case ParameterType.DiverPressure://壓力(Pressure)
                    nResult = UnitConverter.Pressure.Convert(nValueSource, unitSource, unitDest); ;
                    break;
                case ParameterType.Length://長度(Length)
                    nResult = UnitConverter.Length.Convert(nValueSource, unitSource, unitDest); ;
                    break;
                case ParameterType.Temperature://攝氏溫度(Temperature)
                    // The temperature converter applies any scale offset, e.g. 212 with "°F" to
                    // "°C" gives 100.
                    nResult = UnitConverter.Temperature.Convert(nValueSource, unitSource, unitDest);
                    break;
                case ParameterType.CompensatedPressure://壓力(Pressure)
                    nResult = UnitConverter.Pressure.Convert(nValueSource, unitSource, unitDest); ;
                    break;
                case ParameterType.Altitude://長度(Length)
                    nResult = UnitConverter.Length.Convert(nValueSource, unitSource, unitDest); ;
                    break;
            }
            return nResult;
        }
        /// <summary>
        /// 當由資料庫內讀出的數值轉換至應用單位之後，需要轉換為目的單位時使用此函式。
        /// </summary>
        /// <param name="nValueInApplicationUnit"></param>
        /// <param name="strDestinationUnit"></param>
        /// <param name="ptParameterType"></param>
        /// <returns></returns> 
        public static double ConvertValueUnitFromApplicationUnit(double nValueInApplicationUnit, string strDestinationUnit, ParameterType ptParameterType)
        {
            // This reverses ConvertValueUnitToApplicationUnit: the source unit is the current
            // application unit for the type and the destination comes from the caller. For
            // example, with cmH2O as the pressure selection and "mH2O" as the destination, 250
            // becomes 2.5.
            ApplicationUnitController auc = ApplicationUnitController.GetInstance();
            // The result stays 0.0 when ptParameterType matches none of the cases.
            double nResult = 0.0;
            switch (ptParameterType)
            {
                // The source is DiverPressureUnit, the same unit the forward conversion targets
                // for this type.
                case ParameterType.DiverPressure://壓力(Pressure)
                    nResult = UnitConverter.Pressure.Convert(nValueInApplicationUnit, auc.CurrentApplicationUnits.DiverPressureUnit.ExportName, strDestinationUnit);
                    break;
                case ParameterType.Length://長度(Length)
                    nResult = UnitConverter.Length.Convert(nValueInApplicationUnit, auc.CurrentApplicationUnits.LengthUnit.ExportName, strDestinationUnit);
                    break;
                case ParameterType.Temperature://攝氏溫度(Temperature)
                    nResult = UnitConverter.Temperature.Convert(nValueInApplicationUnit, auc.CurrentApplicationUnits.TemperatureUnit.ExportName, strDestinationUnit);
                    break;
                // CompensatedPressure also reads back from DiverPressureUnit, matching the forward
                // direction.
                case ParameterType.CompensatedPressure://壓力(Pressure)
                    nResult = UnitConverter.Pressure.Convert(nValueInApplicationUnit, auc.CurrentApplicationUnits.DiverPressureUnit.ExportName, strDestinationUnit);
                    break;
                case ParameterType.Altitude://長度(Length)
                    // The source is AltitudeUnit, not LengthUnit. A value converted in as Altitude
                    // must come back out as Altitude to use the right source unit.
                    nResult = UnitConverter.Length.Convert(nValueInApplicationUnit, auc.CurrentApplicationUnits.AltitudeUnit.ExportName, strDestinationUnit);
                    break;
            }
            return nResult;
        }

        /// <summary>
        /// 此函式為ConvertValueUnitToApplicationUnit()的多值運用版。
        /// </summary>
        /// <param name="nOriginalValues"></param>
        /// <param name="strOriginalUnit"></param>
        /// <param name="ptParameterType"></param>
        /// <returns></returns>
        public static double[] ConvertValueUnitToApplicationUnit(double[] nOriginalValues, string strOriginalUnit, ParameterType ptParameterType)
        {
            // This is the array form: every element shares the single source unit strOriginalUnit,
            // and the application selection is read once for the whole batch.
            ApplicationUnitController auc = ApplicationUnitController.GetInstance();
            // For an unmatched ParameterType, the caller receives its own input array back,
            // unconverted, rather than a new array.
            double[] nResultVal = nOriginalValues;
            switch (ptParameterType)
            {
                case ParameterType.DiverPressure://壓力(Pressure)
                    // The whole array is converted in one library call, from one source unit to
                    // the current DiverPressureUnit.
                    nResultVal = UnitConverter.Pressure.Convert(nOriginalValues, strOriginalUnit, auc.CurrentApplicationUnits.DiverPressureUnit.ExportName);
                    break;
                case ParameterType.Length://長度(Length)
                    nResultVal = UnitConverter.Length.Convert(nOriginalValues, strOriginalUnit, auc.CurrentApplicationUnits.LengthUnit.ExportName);
                    break;
                case ParameterType.Temperature://攝氏溫度(Temperature)
                    nResultVal = UnitConverter.Temperature.Convert(nOriginalValues, strOriginalUnit, auc.CurrentApplicationUnits.TemperatureUnit.ExportName);
                    break;
                case ParameterType.CompensatedPressure://壓力(Pressure)
                    nResultVal = UnitConverter.Pressure.Convert(nOriginalValues, strOriginalUnit, auc.CurrentApplicationUnits.DiverPressureUnit.ExportName);
                    break;
                // Altitude values go to AltitudeUnit, consistent with the single-value overloads.
                case ParameterType.Altitude://長度(Length)
                    nResultVal = UnitConverter.Length.Convert(nOriginalValues, strOriginalUnit, auc.CurrentApplicationUnits.AltitudeUnit.ExportName);
                    break;
            }
            return nResultVal;
        }

        /// <summary>
        /// 單位轉換(流量，轉換為應用單位)
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="originalUnit"></param>
        /// <returns></returns>
        public static double ConvertVolumePerTimeToApplicationUnit(double originalValue, string originalUnit)
        {
            // The flow-rate target is read from the current selections on every call, so no
            // conversion result is cached.
            String destinationUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.VolumePerTime.ExportName;
            // originalUnit is passed as given and must be a name the VolumePerTime converter
            // accepts.
            return UnitConverter.VolumePerTime.Convert(originalValue, originalUnit, destinationUnit);
        }
        /// <summary>
        /// 單位轉換（速度，轉換為應用單位）
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="originalUnit"></param>
        /// <returns></returns>
        public static double ConvertVelocityToApplicationUnit(double originalValue, string originalUnit)
        {
            // The velocity target comes from the current selection's Velocity entry.
            String destinationUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.Velocity.ExportName;
            return UnitConverter.Velocity.Convert(originalValue, originalUnit, destinationUnit);
        }
        /// <summary>
        /// 單位轉換（轉換為使用者單位）
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="originalUnit"></param>
        /// <returns></returns>
        public static double ConvertLengthTimeToApplicationUnit(double originalValue, string originalUnit)
        {
            // The target name comes from LengthTimeUnit, but the conversion runs through the
            // Velocity converter. The names held in LengthTimeUnit must therefore be ones that
            // converter accepts.
            string destinationUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.LengthTimeUnit.ExportName;
            return UnitConverter.Velocity.Convert(originalValue, originalUnit, destinationUnit);
        }
        /// <summary>
        /// 角度轉弧度
        /// </summary>
        /// <param name="degree">degree</param>
        /// <returns></returns>
        public static double ConvertDegreeToRadian(double degree)
        {
            // The angle range is not normalised. For example, 180 gives π, 90 gives π/2 and 540
            // gives 3π.
            return degree * Math.PI / 180d;
        }

        /// <summary>
        /// 將[T] [unitFrom] 溫度轉成攝氏度
        /// </summary>
        /// <param name="T"></param>
        /// <param name="unitFrom"></param>
        /// <returns></returns>
        public static double ConvertTemperatureToCelsius(double T, string unitFrom)
        {
            // The destination is fixed to the library's Celsius name. For example, 32 with "°F"
            // gives 0.
            return UnitConverter.Temperature.Convert(T, unitFrom, UnitConvertWrapper.CELSIUS);
        }

        /// <summary>
        /// 壓力變化率轉換（轉換為應用單位）
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="originalUnit"></param>
        /// <returns></returns>
        public static double ConvertPressurePerTimeToApplicationUnit(double originalValue, string originalUnit)
        {
            // The target is the selection's PressureTimeUnit, and the conversion uses the
            // library's PressureTime converter.
            string destinationUnit = ApplicationUnitController.GetInstance().CurrentApplicationUnits.PressureTimeUnit.ExportName;
            return UnitConverter.PressureTime.Convert(originalValue, originalUnit, destinationUnit);
        }
    }
}
