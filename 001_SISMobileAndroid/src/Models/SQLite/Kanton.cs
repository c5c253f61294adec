/*
 * Three plain properties, with no SQLite table or key attributes.
 */
namespace SISMobileAndroid.Models.SQLite
{
    public class Kanton
    {
        public int Sifra { get; set; }
        public string Naziv { get; set; }
        public string Url { get; set; }
    }
}
