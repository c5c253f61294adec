/*
 * A flat property bag with no behaviour.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using SISMobileAndroid.Constants;
namespace SISMobileAndroid.Models.Response.Prijava.Korisnik
{
    public class SkolaOsnovniModel
    {
        public int Id { get; set; }
        public string Naziv { get; set; }
        public bool Podrucna { get; set; }
        public bool Tranzicijska { get; set; }
        /// <summary>
        /// With StringEnumConverter, Json.NET writes VrstaSkole as the member name. VrstaSkoleId
        /// has the same enum type but no attribute, so it is written as its number. GrupaSkole and
        /// GrupaSkoleId follow the same split.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]

        public VrstaSkole VrstaSkole { get; set; }

        public VrstaSkole VrstaSkoleId { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public GrupaSkole GrupaSkole { get; set; }
        public GrupaSkole GrupaSkoleId { get; set; }
        public bool UcestvujeNaOnlineUpisu { get; set; }
        public bool ImaSpecijalanSmjer { get; set; }
        public int? VrstaDnevnikaId { get; set; }
    }
}
