/*
 * Describes one local notification: Title, Body, Id, IconId and a NotifyTime, plus Uloga,
 * Korisnik, Fragment, a FromBackground flag and a Token carried alongside.
 */
using System;

namespace SISMobileAndroid.Models.Request
{
    public class LocalNotification
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public int Id { get; set; }
        public int IconId { get; set; }
        public DateTime NotifyTime { get; set; }
        public string Uloga {get;set;}
        public string Korisnik { get; set; }
        public string Fragment { get; set; }
        public bool FromBackground { get; set; }
        public string Token { get; set; }
    }
}
