// Primjer: OneMoreFabValues kroz binding, nad Java stranom (boja, veličina, zastavica, slika, stanje, kopija, atributi).
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Com.Brirobex.Omfm.Utils;
using Java.Side;

namespace Primjer
{
    public static class Program
    {
        /// <summary>
        /// Prints the same kind of object in four states: at its defaults, after five setters, as a
        /// copy, and as read from layout-style attributes.
        /// </summary>
        public static void Main()
        {
            Context kontekst = Android.App.Application.Context;
            var vrijednosti = new OneMoreFabValues(kontekst);
            Ispisi("Pocetne", vrijednosti);

            var slika = new BitmapDrawable(new Bitmap { Width = 24, Height = 24 });
            // 0xFF2196F3 (4280391411) is larger than int.MaxValue, so the cast needs unchecked; it
            // stores -14575885.
            vrijednosti.ColorMainButton = unchecked((int)0xFF2196F3);
            vrijednosti.MainFabSize = 1;
            vrijednosti.CloseOnClick = false;
            vrijednosti.MainCollapsedDrawable = slika;
            vrijednosti.State = OneMoreFabUtils.Direction.Expanded;
            Ispisi("Postavljene", vrijednosti);
            // Shows whether the drawable and state getters give back the objects just set.
            Console.WriteLine("Ista slika: {0}, stanje je Expanded: {1}", vrijednosti.MainCollapsedDrawable == slika, vrijednosti.State == OneMoreFabUtils.Direction.Expanded);

            Ispisi("Kopija", vrijednosti.Copy(kontekst));

            var izAtributa = new OneMoreFabValues(kontekst);
            // Every attribute value is a string, as in an XML layout, and "android:id" is passed
            // along with the three fab attributes.
            izAtributa.InitializeValues(new AttributeSet(("colorMainButton", "#4CAF50"), ("fabSpacing", "24dp"), ("closeOnClick", "false"), ("android:id", "@+id/fab")));
            Ispisi("Iz atributa", izAtributa);
        }

        private static void Ispisi(string naslov, OneMoreFabValues v)
        {
            // Only a BitmapDrawable shows its size; any other drawable, or none, prints "nema".
            string slika = v.MainCollapsedDrawable is BitmapDrawable b ? $"{b.Bitmap.Width}x{b.Bitmap.Height}" : "nema";
            // X8 prints the int as eight hex digits, so -14575885 prints as FF2196F3.
            Console.WriteLine($"{naslov}: boja #{v.ColorMainButton:X8}, velicina {v.MainFabSize}, razmak {v.FabSpacing}, zatvori na klik {v.CloseOnClick}, slika {slika}, stanje {v.State}, elevacija {v.ChildElevation}");
        }
    }
}
