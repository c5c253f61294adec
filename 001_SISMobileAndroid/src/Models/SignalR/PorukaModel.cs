/*
 * PorukaModel pairs a Username with a NotifikacijeModel, while User holds a Name and a set of
 * connection id strings.
 */
using System.Collections.Generic;

namespace SISMobileAndroid.Models.SignalR
{
    public class PorukaModel
    {
        public string Username { get; set; }
        public NotifikacijeModel Notifikacija { get; set; }
    }

    public class User
    {
        public string Name { get; set; }
        /// <summary>
        /// A HashSet, so each connection id is kept at most once.
        /// </summary>
        public HashSet<string> ConnectionIds { get; set; }
    }
}
