/*
 * Maps a service provider XML document onto objects for XmlSerializer: the root holds countries,
 * each country its providers, each provider a gsm element with APN entries, and each APN its
 * plans, usages, credentials and DNS servers. The ToString overrides give the text a list shows
 * for a country (its code), a provider (its first name) and an APN (its value). Nothing here
 * validates the data, and absent elements leave the arrays null.
 */
using System.Xml.Serialization;

namespace ALTALIX.Diver.GateSConfigurator
{
    // Classes for serviceproviders.xml (the mobile-broadband-provider-info format), beside the
    // providerPrimary and planType enums in SettingsFile.cs; elements the wizard doesn't read
    // are skipped by the XmlSerializer.
#pragma warning disable 1591

    [XmlRoot("serviceproviders")]
    public class serviceproviders
    {
        [XmlElement("country")]
        public country[] country { get; set; }

        [XmlAttribute]
        public string format { get; set; }
    }

    public class country
    {
        [XmlElement("provider")]
        public provider[] provider { get; set; }

        [XmlAttribute]
        public string code { get; set; }

        public override string ToString()
        {
            return code;
        }
    }

    public class provider
    {
        [XmlElement("name")]
        public string[] name { get; set; }

        public gsm gsm { get; set; }

        [XmlAttribute]
        public providerPrimary primary { get; set; }

        /// <summary>
        /// Follows XmlSerializer's Specified pattern: it is false when the primary attribute is
        /// absent, so the enum's default value is not taken for a given one, and while it is false
        /// the attribute is not written.
        /// </summary>
        [XmlIgnore]
        public bool primarySpecified { get; set; }

        public override string ToString()
        {
            // A provider with no name element shows as an empty string instead of throwing.
            return name != null && name.Length > 0 ? name[0] : string.Empty;
        }
    }

    public class gsm
    {
        [XmlElement("apn")]
        public apn[] apn { get; set; }
    }

    public class apn
    {
        [XmlElement("plan")]
        public plan[] plan { get; set; }

        [XmlElement("usage")]
        public usage[] usage { get; set; }

        public string username { get; set; }

        public string password { get; set; }

        [XmlElement("dns")]
        public string[] dns { get; set; }

        [XmlAttribute]
        public string value { get; set; }

        public override string ToString()
        {
            return value;
        }
    }

    public class plan
    {
        [XmlAttribute]
        public planType type { get; set; }
    }

    public class usage
    {
        [XmlAttribute]
        public usageType type { get; set; }
    }

    public enum usageType
    {
        internet,
        mms,
        wap,
        ia,
        /// <summary>
        /// Hyphenated attribute text maps to these members.
        /// </summary>
        [XmlEnum("mms-internet-hipri")]
        mmsinternethipri,
        [XmlEnum("mms-internet-hipri-fota")]
        mmsinternethiprifota,
    }
#pragma warning restore 1591
}
