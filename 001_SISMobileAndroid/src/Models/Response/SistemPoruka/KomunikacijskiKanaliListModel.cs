/*
 * A list wrapper whose items each hold an Id, a list of KorisnikSistemaPorukaListModelItem
 * entries, a SadrzajZadnjePoruke string and a nullable VrijemeZadnjePoruke.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.SistemPoruka
{
    public class KomunikacijskiKanaliListModel
    {
        public List<KomunikacijskiKanaliListModelItem> Items { get; set; }
    }

    public class KomunikacijskiKanaliListModelItem
    {
        public int Id { get; set; }
        public List<KorisnikSistemaPorukaListModelItem> Korisnici { get; set; }
        public string SadrzajZadnjePoruke { get; set; }
        /// <summary>
        /// Nullable, so an item can carry no time value.
        /// </summary>
        public DateTime? VrijemeZadnjePoruke { get; set; }
    }
}
