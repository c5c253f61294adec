/*
 * Carries a Base64Value string and a nullable DatumIzmjene timestamp.
 */
using System;

namespace SISMobileAndroid.Models.Response
{
    public class ImageModel
    {
        public string Base64Value { get; set; }
        public DateTime? DatumIzmjene { get; set; }
    }
}
