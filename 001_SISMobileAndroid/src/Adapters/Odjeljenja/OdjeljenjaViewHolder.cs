/*
 * Holds the four TextViews of an OdjeljenjaAdapter row; it derives from Java.Lang.Object so it can
 * be stored in View.Tag.
 */
using Android.Widget;
using Java.Lang;

namespace SISMobileAndroid.Adapters.Odjeljenja
{
    class OdjeljenjaViewHolder : Java.Lang.Object
    {
        public TextView Odjeljenje { get; set; }
        public TextView Predmet { get; set; }
        public TextView SvrhaPredmeta { get; set; }
        public TextView Grupa { get; set; }
    }
}
