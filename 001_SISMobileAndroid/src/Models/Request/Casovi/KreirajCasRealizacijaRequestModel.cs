/*
 * Groups a CasId and two counters with method units, given either as a list of
 * MetodskaJedinicaSmjer or as one MetodskaJedinicaGrupaBezSmjera entry, plus a nullable GrupaId.
 */
using SISMobileAndroid.Models.Response.MetodskeJedinice;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Request.Casovi
{
    public class KreirajCasRealizacijaRequestModel
    {
        public int CasId { get; set; }
        public int CasGodine { get; set; }
        public int CasSemestra { get; set; }
        public List<MetodskaJedinicaSmjer> SmjerMetodskeJedinice { get; set; }
        public MetodskaJedinicaGrupaBezSmjera MetodskeJediniceGrupa { get; set; }
        public int? GrupaId { get; set; }
    }
}
