/*
 * Rewrites the unit attributes in DODataObjectList.xml, from the common product data folder, so
 * they match the current application unit selections. The file is then saved back in place. For
 * each tag it takes the first element with that name and overwrites the attribute at index 1, so
 * the attribute order in the file matters. Some export names are reshaped before writing.
 */
using System;
using System.Linq;
using System.IO.Ports;

using System.Xml;
using System.Xml.Serialization;

namespace DiverOffice.BL
{
    public class UnitUpdaterXML
    {
        public static void UpdateUnits()
        {
            ApplicationUnitController auc = ApplicationUnitController.GetInstance();
            XmlDocument doc = new XmlDocument();
            // With no resolver set, external DTDs and entities referenced by the file are not
            // fetched while it loads.
            doc.XmlResolver = null;
            string fileName = Utility.GetCommonProductDataFilePath("DODataObjectList.xml");
            doc.Load(fileName);
            XmlAttributeCollection xmlAtts = doc.GetElementsByTagName("Pressure")[0].Attributes;
            ApplicationUnitSelections apu = auc.CurrentApplicationUnits;

            // "inch" is shortened to "in" before the suffix is added. Any other export name gets
            // the suffix appended unchanged.
            if (apu.DiverPressureUnit.ExportName == "inch")
            {
                xmlAtts[1].Value = "inH20";
            }
            else
            {
                xmlAtts[1].Value = apu.DiverPressureUnit.ExportName + "H20";
            }
            
            xmlAtts = doc.GetElementsByTagName("Length")[0].Attributes;
            if (apu.LengthUnit.ExportName == "inch")
            {
                xmlAtts[1].Value = "in";
            }
            else
            {
                xmlAtts[1].Value = apu.LengthUnit.ExportName;
            }

            xmlAtts = doc.GetElementsByTagName("PumpingRate")[0].Attributes;
            // Lower-case "sec" is checked before "Sec". For example, "m3/sec" is written as
            // "m3/s".
            if (apu.VolumePerTime.ExportName.Contains("sec"))
            {
                xmlAtts[1].Value = apu.VolumePerTime.ExportName.Replace("sec", "s");
            }
            else if (apu.VolumePerTime.ExportName.Contains("Sec"))
            {
                xmlAtts[1].Value = apu.VolumePerTime.ExportName.Replace("Sec", "s");
            }
            else
            {
                xmlAtts[1].Value = apu.VolumePerTime.ExportName;
            }
            
            xmlAtts = doc.GetElementsByTagName("Altitude")[0].Attributes;
            xmlAtts[1].Value = apu.AltitudeUnit.ExportName;
            
            xmlAtts = doc.GetElementsByTagName("Temperature")[0].Attributes;
            // Only °C and °F are mapped. Any other temperature name leaves the attribute as
            // loaded.
            switch (apu.TemperatureUnit.ExportName)
            {
                case "°C":
                    xmlAtts[1].Value = "^oC";
                    break;
                case "°F":
                    xmlAtts[1].Value = "^oF";
                    break;
                  
            }

            xmlAtts = doc.GetElementsByTagName("Velocity")[0].Attributes;
            xmlAtts[1].Value = apu.Velocity.ExportName;

            // Saving overwrites the same file that was loaded.
            doc.Save(fileName);
        }
    }
}
