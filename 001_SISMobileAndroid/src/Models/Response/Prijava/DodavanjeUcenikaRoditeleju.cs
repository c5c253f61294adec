/*
 * Wraps a single Int32 named Ucenik, which is 0 until set.
 */
using System;

namespace SISMobileAndroid.Models.Response.Prijava
{
    public class DodavanjeUcenikaRoditeleju
    {
        public Int32 Ucenik { get; set; }
    }
}
