/*
 * Gathers Priprema, Zapisnik, Naziv and Mjesto text, a DatumVrijemeOdrzavanja string with separate
 * VrijemeOd and VrijemeDo strings, a StatusRoditeljskog int, and the OdabraniUcenici list.
 */
using SISMobileAndroid.Models.Response.SaradnjaSaRoditeljima;
using SISMobileAndroid.Constants;

namespace SISMobileAndroid.Models.Request.SaradnjaSaRoditeljima
{
    public class KreirajRoditeljskiSastanakRequestModel
    {
        public string Priprema { get; set; }
        public string DatumVrijemeOdrzavanja { get; set; }
        public int StatusRoditeljskog { get; set; }
        public string Zapisnik { get; set; }
        /// <summary>
        /// RazredId and SkolaId are both nullable, so either can be sent as null.
        /// </summary>
        public int? RazredId { get; set; }
        public int? SkolaId { get; set; }
        public string VrijemeOd { get; set; }
        public string VrijemeDo { get; set; }
        public string Mjesto { get; set; }
        public string Naziv { get; set; }
        public System.Collections.Generic.List<RoditeljskiUcenikPrisustvoModel> OdabraniUcenici { get; set; }
    }
}
