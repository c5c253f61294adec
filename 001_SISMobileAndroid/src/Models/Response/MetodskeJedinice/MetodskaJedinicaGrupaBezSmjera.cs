/*
 * Two parallel lists, one of ids and one of names. Nothing in the class keeps them the same
 * length.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.MetodskeJedinice
{
    public class MetodskaJedinicaGrupaBezSmjera
    {
        public List<Int32> MetodskeJediniceId { get; set; }
        public List<String> MetodskeJedinice { get; set; }
    }
}
