/*
 * Holds a notification's Poruka, Otvorena flag and NotifikacijaId, with nullable DatumKreiranja
 * and DatumIzmjene.
 */
using System;

namespace SISMobileAndroid.Models.Request.SignalR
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
