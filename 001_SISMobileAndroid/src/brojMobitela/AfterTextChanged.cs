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
using Org.Json;
using RestSharp;
using RestSharp.Authenticators;
using SISAPP.BaseViewModels;
using SISAPP.Domain;
using SISAPP.Helpers;
using SISAPP.IoC;
using SISAPP.Models.Responses.MobileModule.RequestResponse;
using SISAPP.Util;
using SISAPP.ViewModels;
using SISMobile.Shared.Services.Api.Contracts;


namespace brojMobitela
{
    /// <summary>
    /// Empty type with no members; it holds no phone-number input handling itself.
    /// </summary>
    internal class AfterTextChanged
    {
    }
}
