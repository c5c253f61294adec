/*
 * Collects the new parent account's details and sends them in one POST to /sismobile/, together
 * with the activation code, eID and student id passed in from RegistracijaActivity. Password
 * length and email format are checked on focus changes, and the confirmation field is compared on
 * every edit. These checks only set error messages, apart from the match check, which also toggles
 * the create button. On success the server's reply is shown and the login screen is started; on
 * any other status only the reply is shown.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Altatec.Web.Models.Request.BaseModule.Ucenik;
using Altatec.Web.Models.Request.KorisnikModule.Korisnik.Korisnik;
using Altatec.Web.Models.Request.SISMobile;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Auth;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace SISMobileAndroid.Activities.Prijava
{
    [Activity(Label = "RegistracijaRoditeljaActivity")]
    public class RegistracijaRoditeljaActivity : Activity
    {
        EditText korisnickoIme;
        EditText lozinka;
        EditText potvrdiLozinku;
        EditText imePrezime;
        EditText email;
        EditText brojMobitela;
        TextView textViewPotvrdiLozinku;
        Button kreirajRoditeljaBtn;
        /// <summary>
        /// ucenikId, sisKod and eID are read from the intent only when the create button is
        /// pressed.
        /// </summary>
        int ucenikId;
        string sisKod;
        string eID;

        KreirajKorisnikaRoditeljRequestModel kreirajKorisnika;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_registracija_roditelja);

            korisnickoIme = FindViewById<EditText>(Resource.Id.editTextKorisnickoIme);
            lozinka = FindViewById<EditText>(Resource.Id.editTextLozinka);
            potvrdiLozinku = FindViewById<EditText>(Resource.Id.editTextPotvrdiLozinku);
            imePrezime = FindViewById<EditText>(Resource.Id.editTextIme);
            email = FindViewById<EditText>(Resource.Id.editTextEmail);
            brojMobitela = FindViewById<EditText>(Resource.Id.editTextBrojMobitela);
            textViewPotvrdiLozinku = FindViewById<TextView>(Resource.Id.textViewPotvrdiLoznuk);

            kreirajRoditeljaBtn = FindViewById<Button>(Resource.Id.kreirajRoditeljaBtn);

            kreirajRoditeljaBtn.Click += KreirajRoditeljaBtn_Click;
            lozinka.FocusChange += Lozinka_FocusChange;
            potvrdiLozinku.AfterTextChanged += PotvrdiLozinku_AfterTextChanged;
            email.FocusChange += Email_FocusChange;
        }

        /// <summary>
        /// FocusChange fires on both gaining and losing focus, and HasFocus is not checked, so this
        /// runs both ways. Accepted lengths are 7 to 31: 6 characters hits the first branch and 32
        /// hits the second.
        /// </summary>
        private void Lozinka_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if(lozinka.Text.Length <= 6)
            {
                lozinka.Error = "Lozinka mora biti duza od 6 i manja od 32 karaktera!";
                return;
            }
            else if(lozinka.Text.Length >= 32)
            {
                lozinka.Error = "Lozinka mora biti duza od 6 i manja od 32 karaktera!";
                return;
            }
            else
            {
                lozinka.ClearFocus();
            }
        }

        private void Email_FocusChange(object sender, View.FocusChangeEventArgs e)
        {
            if (!email.Text.Equals(""))
            {

                Regex regex = new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
                Match match = regex.Match(email.Text);

                if (!match.Success)
                {
                    email.Error = "Email nije ispravno unesen!";
                }
            }
        }

        /// <summary>
        /// Runs after each edit of the confirmation, so the button follows the current match state.
        /// A mismatch disables it and turns it gray; a match enables it and turns it blue. Only
        /// this check changes the button; length and email errors do not block it.
        /// </summary>
        private void PotvrdiLozinku_AfterTextChanged(object sender, AfterTextChangedEventArgs e)
        {
            Task.Delay(2000);
            if (!lozinka.Text.Equals(potvrdiLozinku.Text))
            {
                kreirajRoditeljaBtn.Enabled = false;
                kreirajRoditeljaBtn.SetBackgroundColor(Color.Gray);
                potvrdiLozinku.Error = "Loznke se ne podudaraju";
            }
            else
            {
                lozinka.ClearFocus();

                kreirajRoditeljaBtn.Enabled = true;
                kreirajRoditeljaBtn.SetBackgroundColor(Color.Blue);
                potvrdiLozinku.ClearFocus();
            }
        }

        private async void KreirajRoditeljaBtn_Click(object sender, EventArgs e)
        {
            await KreirajKorisnika();
        }

        private async Task KreirajKorisnika()
        {
            // A missing ucenikId extra reads as 0.
            ucenikId = Intent.GetIntExtra("ucenikId", 0);
            sisKod = Intent.GetStringExtra("siskod");
            eID = Intent.GetStringExtra("eID");
            RestClient restClient = new RestClient(Configuration.ApiUrl);

            RestRequest kreirajKorisnikaRoditelja = new RestRequest("/sismobile/", Method.POST);

            kreirajKorisnikaRoditelja.RequestFormat = DataFormat.Json;

            kreirajKorisnika = new KreirajKorisnikaRoditeljRequestModel();
            kreirajKorisnika.KorisnickoIme = korisnickoIme.Text;
            kreirajKorisnika.Lozinka = lozinka.Text;
            kreirajKorisnika.PonovljenaLozinka = potvrdiLozinku.Text;
            kreirajKorisnika.Email = email.Text;
            kreirajKorisnika.PunoIme = imePrezime.Text;
            kreirajKorisnika.Siskod = sisKod;
            kreirajKorisnika.EID = eID;
            kreirajKorisnika.BrojMobitela = brojMobitela.Text;

            // A single role entry links the new account to the one student found by the checked
            // code; the other ids are sent as 0.
            DodavanjeUlogeKorisnika dodavanjeUlogeKorisnika = new DodavanjeUlogeKorisnika()
            {
                VrstaUlogeId = 24,
                Ucenici = new List<int> { ucenikId },
                OsobaId = 0,
                SkolaId = 0,
                GrupaSkoleId = 0,
            };

            kreirajKorisnika.Uloge = new List<DodavanjeUlogeKorisnika> { dodavanjeUlogeKorisnika };


            string json = JsonConvert.SerializeObject(kreirajKorisnika);

            kreirajKorisnikaRoditelja.AddParameter("application/json", json, ParameterType.RequestBody);


            IRestResponse restResponse = await restClient.ExecuteTaskAsync(kreirajKorisnikaRoditelja);

            // 200 and 999 both count as success, as in RegistracijaActivity; the response body is
            // shown as a toast either way.
            if((int)restResponse.StatusCode == 200 || (int)restResponse.StatusCode == 999)
            {
                Intent intent = new Intent(this, typeof(PrijavaActivity));
                Toast.MakeText(this, restResponse.Content, ToastLength.Short).Show();
                StartActivity(intent);
                
            }
            else
            {
                Toast.MakeText(this, restResponse.Content, ToastLength.Short).Show();
            }
        }
    }
}
