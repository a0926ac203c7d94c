/*
 * Declares three enums of configuration choices; each radio band member carries a Description
 * attribute with its display text.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ALTALIX.Diver.GateSConfigurator
{
    #region Search Mode

    public enum SearchMode
    {
        Manual,
        Automatic
    }

    #endregion

    #region Radio band

    public enum GSMRadioBand
    {
        [DescriptionAttribute("GSM-900 and GSM-1800")]
        EU = 0x1, //Single band GSM-900 and GSM-1800
        [DescriptionAttribute("GSM-850 and GSM-1900")]
        US = 0x2, //Single band GSM-850 and GSM-1900
        /// <summary>
        /// Both is 0x3, the bitwise OR of EU (0x1) and US (0x2), so it covers both single-band
        /// settings.
        /// </summary>
        [DescriptionAttribute("Quad-band GSM-850/900/1800/1900")]
        Both = 0x3
    }

    #endregion

    #region APN config mode

    public enum APNSettingsMode
    {
        Automatic,
        UniversalSim,
        Manual
    }

    #endregion
}
