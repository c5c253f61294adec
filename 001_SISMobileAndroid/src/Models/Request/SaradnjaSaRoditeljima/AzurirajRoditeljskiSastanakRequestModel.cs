/*
 * Matches KreirajRoditeljskiSastanakRequestModel, but adds RoditeljskiSastanakId, DogadjajId and a
 * Dogadjaj string, makes RazredId a plain int and has no SkolaId. Dates and times stay strings.
 * StatusRoditeljskog is a plain int, and OdabraniUcenici carries RoditeljskiUcenikPrisustvoModel
 * entries.
 */
using System.Collections.Generic;
using SISMobileAndroid.Models.Response.SaradnjaSaRoditeljima;
using SISMobileAndroid.Constants;

namespace SISMobileAndroid.Models.Request.SaradnjaSaRoditeljima
{
    public class AzurirajRoditeljskiSastanakRequestModel 
    {
        public string Priprema { get; set; }
        public string Zapisnik { get; set; }
        public string DatumVrijemeOdrzavanja { get; set; }
        public int StatusRoditeljskog { get; set; }
        public int DogadjajId { get; set; }
        public string Dogadjaj { get; set; }
        public int RazredId { get; set; }
        public int RoditeljskiSastanakId { get; set; }
        public string Naziv { get; set; }
        public string Mjesto { get; set; }
        public string VrijemeOd { get; set; }
        public string VrijemeDo { get; set; }
        public List<RoditeljskiUcenikPrisustvoModel> OdabraniUcenici { get; set; }
    }
}
