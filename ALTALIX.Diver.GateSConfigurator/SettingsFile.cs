using System;
using System.Xml;
using System.Xml.Serialization;

namespace ALTALIX.Diver.GateSConfigurator
{
    #region ConfigMode enum

    public enum ConfigMode
    {
        Simple = 0,
        Advance = 1,
        GSMRadioBand = 2
    }

    #endregion

    #region providerPrimary enum

#pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum providerPrimary
    {
        
        /// <remarks/>
        @true,
        
        /// <remarks/>
        @false,
    }

    #endregion

    #region planType enum

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.17929")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public enum planType
    {
        
        /// <remarks/>
        prepaid,
        
        /// <remarks/>
        postpaid,
    }

    #endregion
#pragma warning restore 1591
}
