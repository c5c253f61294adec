/*
 * Defines a support-library fragment that adds no behaviour of its own: both lifecycle overrides
 * only call their base versions.
 */
using Android.Appwidget;
using Android.OS;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Views;
using Android.Widget;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using RestSharp;
using SISMobileAndroid.Activities.Prijava;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Helpers;




namespace SISMobileAndroid.Activities.Raspored
{
    public class RasporedFragment:Android.Support.V4.App.Fragment
    {
        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        /// <summary>
        /// No layout is inflated here, so any view comes from the base implementation.
        /// </summary>
        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
            
        }
    }
}
