/*
 * Declares an internal class with no fields, properties or methods, so it carries no state or
 * behavior of its own.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using Altatec.Web.Models.Request.BaseModule.Ucenik;
using Altatec.Web.Models.Request.KorisnikModule.Korisnik.Korisnik;
using Altatec.Web.Models.Request.SISMobile;
using RestSharp;
using RestSharp.Authenticators;


namespace brojMobitela
{
    internal class AfterTextChanged
    {
    }
}
