/*
 * FilterLista holds Id-Naziv pairs. The item class is nested, so outside code names it
 * NastavneCjelineListModel.NastavneCjelineListModelItem.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.Response.MetodskeJedinice
{
    public class NastavneCjelineListModel
    {
        public class NastavneCjelineListModelItem
        {
            public int Id { get; set; }
            public string Naziv { get; set; }
        }
        public List<NastavneCjelineListModelItem> FilterLista { get; set; }
    }
}
