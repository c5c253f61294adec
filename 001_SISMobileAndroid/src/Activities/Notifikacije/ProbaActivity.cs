/*
 * Shows the "id" string extra of the launching intent in a text view. When a later intent reaches
 * the existing instance, it only shows a toast, and only if that intent carries a non-empty id.
 * The text view keeps the first value.
 */
using Android.App;
using Android.OS;
using Android.Widget;

namespace SISMobileAndroid.Activities.Notifikacije
{
    [Activity(Label = "ProbaActivity")]
    public class ProbaActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);


            SetContentView(Resource.Layout.probaFragment);
            string id = this.Intent.Extras.GetString("id");
            var tekstProba = FindViewById<TextView>(Resource.Id.tekstProba);
            tekstProba.Text = id;
        }

        protected override void OnNewIntent(Android.Content.Intent intent)
        {
            string id = intent.GetStringExtra("id");
            if (!string.IsNullOrEmpty(id))
            {
                Toast.MakeText(this, "On new Intent", ToastLength.Short).Show();
            }
        }
    }
}
