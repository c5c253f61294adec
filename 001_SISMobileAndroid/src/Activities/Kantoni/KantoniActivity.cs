/*
 * Lets the user pick a canton from Configuration.Kantoni in a spinner. On continue, the choice is
 * stored in SQLite through SQLiteConfig and in Configuration.OdabraniKanton, and then
 * PrijavaActivity opens. NoHistory keeps this screen out of the back stack once the user leaves
 * it.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using static Android.Widget.AdapterView;
using SISMobileAndroid.Activities.Prijava;
using SISMobileAndroid.Activities.Kantoni;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models.SQLite;
using System.Linq;

namespace SISMobileAndroid.Activities.Kantoni
{
    [Activity(Label = "@string/kanton", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, NoHistory = true)]
    public class KantoniActivity : Activity
    {
        private Button nastaviBtn;
        private Kanton odabraniKanton;
        Spinner spinner;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_kantoni);
            SetTitle(Resource.String.kanton);

            Xamarin.Essentials.Platform.Init(this, savedInstanceState);

            spinner = FindViewById<Spinner>(Resource.Id.spinner);
            // The names keep the order of Configuration.Kantoni, so a spinner position is also an
            // index into that list.
            List<string> kantoni = Configuration.Kantoni.Select(x => x.Naziv).ToList();
            
            ArrayAdapter<string> adapter = new ArrayAdapter<string>(this, Android.Resource.Layout.SimpleSpinnerItem, kantoni);
            adapter.SetDropDownViewResource(Android.Resource.Layout.SimpleSpinnerDropDownItem);
            spinner.Adapter = adapter;

            nastaviBtn = FindViewById<Button>(Resource.Id.nastaviBtn);
            nastaviBtn.Click += NastaviBtn_Click;
        }

        private void NastaviBtn_Click(object sender, EventArgs e)
        {
            // ArrayAdapter uses the position as the item id, so this is the list index, or -1
            // (InvalidRowId) when nothing is selected. Picking the third name gives 2 and
            // Kantoni[2].
            int idx = (int)spinner.SelectedItemId;
            if (idx == -1)
            {
                Toast.MakeText(this, "Morate odabrati kanton da bi nastavili dalje.", ToastLength.Short).Show();
            }
            else
            {
                odabraniKanton = Configuration.Kantoni[idx];

                SQLiteConfig sqlite = new SQLiteConfig();
                sqlite.ZapamtiKanton(odabraniKanton);

                // Both the stored copy and the in-memory value are set before the login screen
                // starts.
                Configuration.OdabraniKanton = odabraniKanton;

                Intent intent = new Intent(this, typeof(PrijavaActivity));
                StartActivity(intent);
            }
        }
    }
}
