/*
 * Holds app-wide settings: the fixed list of cantons with their API base addresses, the canton the
 * user picked, and the path of the local SQLite file. ApiUrl reads through OdabraniKanton, so it
 * is null until a canton is assigned.
 */
using System;
using System.Collections.Generic;
using SISMobileAndroid.Models.Response.Prijava.Korisnik;
using SISMobileAndroid.Models.SQLite;
using RestSharp.Serialization.Json;
using SISMobileAndroid.Models.Response;

using System.IO;

namespace SISMobileAndroid.Auth
{
    public static class Configuration
	{
		/*
		  1	-	Unsko-sanski kanton
			2	-	Posavski kanton
			3	-	Tuzlanski kanton
			4	-	Zeničko-dobojski kanton
			5	-	Bosansko-podrinjski kanton
			6	-	Srednjo-bosanski kanton
			7	-	Hercegovačko-neretvanski
			8	-	Zapadnohercegovački kanton
			9	-	Kanton Sarajevo
			10	-	Kanton 10
		 */

		public static Kanton OdabraniKanton = null;

		/// <summary>
		/// Null whenever OdabraniKanton is null, so callers get no base address before a canton is
		/// chosen.
		/// </summary>
		public static string ApiUrl
		{
			get
			{
				return OdabraniKanton?.Url;
			}
		}

		#region ** APP SETTINGS **
		/// <summary>
		/// Sifra runs 1 to 10 in the same order as the comment above; every entry except Sifra 9
		/// shares one base address.
		/// </summary>
		public static readonly List<Kanton> Kantoni = new List<Kanton>()
		{
			new Kanton { Sifra = 1, Naziv = "Unsko-sanski kanton", Url = "https://school-api.example/api" },
			new Kanton { Sifra = 2, Naziv = "Posavski kanton", Url = "https://school-api.example/api"},
			new Kanton { Sifra = 3, Naziv = "Tuzlanski kanton", Url = "https://school-api.example/api"},
            new Kanton { Sifra = 4, Naziv = "Zeničko-dobojski kanton", Url = "https://school-api.example/api"},
            new Kanton { Sifra = 5, Naziv = "Bosansko-podrinjski kanton", Url = "https://school-api.example/api"},
            new Kanton { Sifra = 6, Naziv = "Srednjo-bosanski kanton", Url = "https://school-api.example/api"},
            new Kanton { Sifra = 7, Naziv = "Hercegovačko-neretvanski kanton", Url = "https://school-api.example/api"},
            new Kanton { Sifra = 8, Naziv = "Zapadnohercegovački kanton", Url = "https://school-api.example/api"},
            new Kanton { Sifra = 9, Naziv = "Kanton Sarajevo", Url = "https://web.school-portal.example/api"},
            new Kanton { Sifra = 10, Naziv = "Kanton 10", Url = "https://school-api.example/api"},

        };
		#endregion

		/// <summary>
		/// Resolved once, when the class is first used, to a file in the app's Personal folder;
		/// SQLiteConfig opens this file.
		/// </summary>
		public static string LocalDbPath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "sis_database.db3");
	}
}
