/*
 * UlogaTokenModel wraps a list of UlogaTokenModelItem. Each item has an Id and Naziv plus a
 * nullable VrijednostUAplikaciji, whose null stays distinct from 0.
 */
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.Prijava
{
    public class UlogaTokenModel
    {
        public List<UlogaTokenModelItem> Items { get; set; }
    }
    public class UlogaTokenModelItem
    {
        public int Id { get; set; }
        public string Naziv { get; set; }
        public Int32? VrijednostUAplikaciji { get; set; }
    }
}
