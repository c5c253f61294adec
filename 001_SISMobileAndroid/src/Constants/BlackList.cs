/*
 * Holds a static list of OfflineBlackList entries, each pairing a path with a RestSharp HTTP
 * method. The static constructor builds the list once. Paths appear both with and without a
 * leading slash. "korisnici/jezik" and "/poruka" each appear twice, with different methods.
 */
using System.Collections.Generic;
using SISMobileAndroid.Auth;
using static RestSharp.Method;

namespace SISMobileAndroid.Constants
{
    public class BlackList
    {
        public static List<OfflineBlackList> Lista;
        public BlackList()
        {
            
        }

        /// <summary>
        /// Runs once before the class is first used, so Lista holds these seven entries before any
        /// caller reads it.
        /// </summary>
        static BlackList()
        {
            List<OfflineBlackList> lista = new List<OfflineBlackList>();
            lista.Add(new OfflineBlackList("korisnici/jezik", POST));
            lista.Add(new OfflineBlackList("korisnici/jezik", GET));
            lista.Add(new OfflineBlackList("/notifikacije/otvori", PUT));
            lista.Add(new OfflineBlackList("/poruka", POST));
            lista.Add(new OfflineBlackList("/komunikacijskikanal", POST));
            lista.Add(new OfflineBlackList("/poruka", GET));
            lista.Add(new OfflineBlackList("/korisnici/slika-korisnika", GET));
            Lista = lista;
        }
    }
}
