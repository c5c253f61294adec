/*
 * Carries an optional RazlogIzostankaId, a KomentarObrade, a StatusIzostanka value and the
 * ObradiSveIzostankeDana flag.
 */
using SISMobileAndroid.Constants;

namespace SISMobileAndroid.Models.Request.Prisustvo
{
    public class ObradiIzostanakRequestModel
    {
        public int? RazlogIzostankaId { get; set; }
        public string KomentarObrade { get; set; }
        public StatusIzostanka StatusIzostanka { get; set; }
        public bool ObradiSveIzostankeDana { get; set; }
    }
}
