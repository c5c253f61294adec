/*
 * Three string fields, used as the element type in KomunikacijskiKanaliListModelItem and
 * PorukaListModelItem.
 */
namespace SISMobileAndroid.Models.Response.SistemPoruka
{
    public class KorisnikSistemaPorukaListModelItem
    {
        public string ImePrezime { get; set; }
        public string Oznaka { get; set; }
        public string KorisnickoIme { get; set; }
    }
}
