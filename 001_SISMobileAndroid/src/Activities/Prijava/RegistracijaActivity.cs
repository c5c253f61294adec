/*
 * Lets a user type or scan a 10-character activation code plus an eID and checks them with the
 * server before parent registration. The camera feeds Mobile Vision's QR detector. As surface
 * callback, the activity starts the camera once the preview surface exists and permission is
 * granted, and stops it when the surface goes. As detector processor, it copies the first decoded
 * QR value into the code field. The check button POSTs both values. On success it starts
 * RegistracijaRoditeljaActivity with the student id, code and eID as extras.
 */
using Android.App;
using Android.Content;
using Android.Gms.Vision;
using Android.Gms.Vision.Barcodes;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Support.V7.Widget;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Widget;
using Altatec.Web.Models.Request.BaseModule.Ucenik;
using Altatec.Web.Models.Request.KorisnikModule.Korisnik.Korisnik;
using Altatec.Web.Models.Request.SISMobile;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Helpers;
using SISMobileAndroid.Models.Response.Prijava;
using System;
using System.Threading.Tasks;

namespace SISMobileAndroid.Activities.Prijava
{
    [Activity(Label = "RegistracijaActivity", Theme = "@style/SISTheme",ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait, NoHistory =true)]
    public class RegistracijaActivity : AppCompatActivity,ISurfaceHolderCallback, Android.Gms.Vision.Detector.IProcessor
    {
        EditText sisKod;
        EditText eID;
        ProvjeriSISKodRequestModel provjeriSISKodRequestModel;
        Button provjeraBtn;
        SurfaceView surfaceView;
        BarcodeDetector barcodeDetector;
        CameraSource cameraSource;
        /// <summary>
        /// Request code matched in OnRequestPermissionsResult to recognise the camera permission
        /// reply.
        /// </summary>
        const int RequestCameraPermisionID = 1001;
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_registracija);
            SetTitle(Resource.String.registracija_title);

            sisKod = FindViewById<EditText>(Resource.Id.sisKod);
            eID = FindViewById<EditText>(Resource.Id.eID);
            provjeraBtn = FindViewById<Button>(Resource.Id.provjeraBtn);
            surfaceView = FindViewById<SurfaceView>(Resource.Id.surfaceView);

            provjeraBtn.Click += ProvjeraBtn_Click;

            // Only QR codes are decoded; the camera source is bound to this detector, so captured
            // frames end up in ReceiveDetections.
            barcodeDetector = new BarcodeDetector.Builder(this).SetBarcodeFormats(BarcodeFormat.QrCode).Build();
             cameraSource = new CameraSource.Builder(this, barcodeDetector).
                SetRequestedPreviewSize(580, 580).
                SetAutoFocusEnabled(true).
                Build();

            // Registering both callbacks ties the camera's lifetime to the surface and routes
            // detections to this activity.
            surfaceView.Holder.AddCallback(this);
            barcodeDetector.SetProcessor(this);
        }
        /// <summary>
        /// Runs on the detector's thread, not the UI thread, so the text is set through
        /// sisKod.Post. Only the first detected code is used. Detections keep arriving while the
        /// camera runs, so the field is overwritten as long as a code is in view.
        /// </summary>
        public void ReceiveDetections(Android.Gms.Vision.Detector.Detections detections)
        {
            SparseArray qrcodes = detections.DetectedItems;

            if (qrcodes.Size() > 0)
            {
                sisKod.Post(() =>
                {
                    sisKod.Text= ((Barcode)qrcodes.ValueAt(0)).RawValue;
                });
            }
        }

        private async void ProvjeraBtn_Click(object sender, EventArgs e)
        {
            // The code must be exactly 10 characters; the eID is sent unchecked.
            if (sisKod.Text.Length != 10)
            {
                Toast.MakeText(this, "Aktivaciski kod  mora biti duzine 10 karaktera!", ToastLength.Short).Show();
                return;
            }

            await ProvjeraSISKoda(sisKod.Text,eID.Text);
        }

        private async Task ProvjeraSISKoda(string sisKod,string eID)
        {
            // Hiding the SurfaceView destroys its surface, which triggers SurfaceDestroyed and
            // stops the camera before the request is sent.
            surfaceView.Visibility = ViewStates.Gone;
            RestClient restClient = new RestClient(Configuration.ApiUrl);
            RestRequest ZahtevZaProvjeru = new RestRequest("/sismobile/provjera-koda", Method.POST);

            ZahtevZaProvjeru.RequestFormat = DataFormat.Json;
            provjeriSISKodRequestModel = new ProvjeriSISKodRequestModel();
            provjeriSISKodRequestModel.SisKod = sisKod;
            provjeriSISKodRequestModel.EID = eID;
            
            string json = JsonConvert.SerializeObject(provjeriSISKodRequestModel);
            ZahtevZaProvjeru.AddParameter("application/json", json, ParameterType.RequestBody);

            
            IRestResponse restResponse = await restClient.ExecuteTaskAsync(ZahtevZaProvjeru);

            // Status 200 and 999 both count as success; the body is read as
            // DodavanjeUcenikaRoditeleju. Any other status, including a failed request, only shows
            // a toast, and the camera stays hidden.
            if ((int)restResponse.StatusCode == 200 || (int)restResponse.StatusCode == 999)
            {
                DodavanjeUcenikaRoditeleju korisnik = JsonConvert.DeserializeObject<DodavanjeUcenikaRoditeleju>(restResponse.Content);

                Intent intent = new Intent(this, typeof(RegistracijaRoditeljaActivity));
                // The keys "ucenikId", "siskod" and "eID" must match those read in
                // RegistracijaRoditeljaActivity.
                intent.PutExtra("ucenikId", korisnik.Ucenik);
                intent.PutExtra("siskod", sisKod);
                intent.PutExtra("eID", eID);
                
                StartActivity(intent);
            }
            else
            {
                Toast.MakeText(this, "Pogrešan !", ToastLength.Short).Show();
            }
        }

        public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height)
        {
            
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            // Without the permission the preview is not started here; it starts once the user
            // grants the permission (OnRequestPermissionsResult).
            if (ContextCompat.CheckSelfPermission(this.ApplicationContext, Android.Manifest.Permission.Camera) != Android.Content.PM.Permission.Granted)
            {
                ActivityCompat.RequestPermissions(this, new string[] { Android.Manifest.Permission.Camera }, RequestCameraPermisionID);
                return;

            }
            try
            {
                cameraSource.Start(surfaceView.Holder);
            }
            catch (System.InvalidOperationException)
            {

            }
        }
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            // Starts the preview only when this is the camera request and the first result is a
            // grant; a denial leaves the preview blank.
            if (requestCode == RequestCameraPermisionID && grantResults.Length > 0 && grantResults[0] == Android.Content.PM.Permission.Granted)
            {
                cameraSource.Start(surfaceView.Holder);
            }
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
            // Stopping here releases the camera whenever the surface disappears, including when
            // ProvjeraSISKoda hides the view.
            cameraSource.Stop();
        }

        public void Release()
        {
        }
    }
}
