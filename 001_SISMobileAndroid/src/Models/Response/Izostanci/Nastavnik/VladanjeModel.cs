/*
 * VladanjeUcenikaModel carries one chosen VrstaVladanjaId and VrstaVladanja pair together with a
 * list of VladanjeVrsta id-name pairs. Nothing in the class checks that the chosen id appears in
 * that list.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Izostanci.Nastavnik
{
    public class VladanjeUcenikaModel
    {
        public int VrstaVladanjaId { get; set; }
        public string VrstaVladanja { get; set; }
        public DateTime DatumUnosa { get; set; }
        public DateTime? AktivanOd { get; set; }
        public string Komentar { get; set; }
        public List<VladanjeVrsta> Vladanja { get; set; }
    }
    public class VladanjeVrsta
    {
        public int Id { get; set; }
        public string Naziv { get; set; }
    }
}
