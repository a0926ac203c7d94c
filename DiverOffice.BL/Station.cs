/*
 * Lists the KNMI stations as enum members whose numeric values are station numbers, each with a
 * DescriptionAttribute holding its written name. GetDisplayName turns a member back into that
 * name: it finds the enum field with the member's own name by reflection and reads the first
 * Description on it.
 */
using System.ComponentModel;

namespace DiverOffice.BL.KNMI
{
    /// <summary>
    /// The KNMI weather stations that measure air pressure. The member names are those of the
    /// station buttons in the KNMI import form; the values are KNMI's station numbers.
    /// </summary>
    public enum Station
    {
        /// <summary>
        /// Members are in ascending order of number. The Description is the text shown for a
        /// station, and it can differ from the member name (hoorn is "Hoorn (Terschelling)",
        /// westdorp is "Westdorpe").
        /// </summary>
        [Description("Valkenburg")] valkenburg = 210,
        [Description("Voorschoten")] voorschoten = 215,
        [Description("IJmuiden")] ijmuiden = 225,
        [Description("De Kooy")] deKooy = 235,
        [Description("Schiphol")] schiphol = 240,
        [Description("Vlieland")] vlieland = 242,
        [Description("Berkhout")] berkhout = 249,
        [Description("Hoorn (Terschelling)")] hoorn = 251,
        [Description("Wijk aan Zee")] wijkAanZee = 257,
        [Description("De Bilt")] deBilt = 260,
        [Description("Soesterberg")] soesterberg = 265,
        [Description("Stavoren")] stavoren = 267,
        [Description("Lelystad")] lelyStad = 269,
        [Description("Leeuwarden")] leeuwarden = 270,
        [Description("Marknesse")] marknesse = 273,
        [Description("Deelen")] deelen = 275,
        [Description("Lauwersoog")] lauwersoog = 277,
        [Description("Heino")] heino = 278,
        [Description("Hoogeveen")] hoogeveen = 279,
        [Description("Eelde")] eelde = 280,
        [Description("Hupsel")] hupsel = 283,
        [Description("Nieuw Beerta")] nieuwBeerta = 286,
        [Description("Twenthe")] twenthe = 290,
        [Description("Vlissingen")] vlissingen = 310,
        [Description("Westdorpe")] westdorp = 319,
        [Description("Wilhelminadorp")] wilhelminadorp = 323,
        [Description("Hoek van Holland")] hoekVanHolland = 330,
        [Description("Woensdrecht")] woensdrecht = 340,
        [Description("Rotterdam")] rotterdam = 344,
        [Description("Cabauw")] cabauw = 348,
        [Description("Gilze-Rijen")] gilzeRijen = 350,
        [Description("Herwijnen")] herwijnen = 356,
        [Description("Eindhoven")] eindhoven = 370,
        [Description("Volkel")] volkel = 375,
        [Description("Ell")] ell = 377,
        [Description("Maastricht")] maastricht = 380,
        [Description("Arcen")] arcen = 391
    }

    /// <summary>
    /// Extension methods on Station, so callers can write station.GetDisplayName().
    /// </summary>
    public static class StationExtensions
    {
        /// <summary>
        /// The station's name as KNMI writes it.
        /// </summary>
        public static string GetDisplayName(this Station station)
        {
            // The value must be a defined member: for Station.deBilt, ToString gives "deBilt",
            // which names the field whose Description is "De Bilt". An undefined number gives only
            // digits as its name, and no field has that name.
            var attributes = (DescriptionAttribute[])typeof(Station).GetField(station.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Each member must carry a Description, or this index finds no element; a new station
            // needs one.
            return attributes[0].Description;
        }
    }
}
