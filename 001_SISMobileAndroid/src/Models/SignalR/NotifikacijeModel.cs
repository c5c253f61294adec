/*
 * Two nullable DateTimes, a Poruka string, an Otvorena flag and an integer NotifikacijaId;
 * PorukaModel embeds this type.
 */
using System;

namespace SISMobileAndroid.Models.SignalR
{
    public class NotifikacijeModel
    {
        public DateTime? DatumKreiranja { get; set; }
        public DateTime? DatumIzmjene { get; set; }
        public string Poruka { get; set; }
        public bool Otvorena { get; set; }
        public int NotifikacijaId { get; set; }
    }
}
