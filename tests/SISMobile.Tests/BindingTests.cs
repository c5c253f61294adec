// Testovi bindinga OneMoreFabValues: vrijednosti idu kroz binding do Java strane i nazad.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Com.Brirobex.Omfm.Utils;
using Xunit;

namespace SISMobile.Tests
{
    public class BindingTests
    {
        /// <summary>
        /// Every values object and its copy are built against the application context, so the tests
        /// need a running Android application.
        /// </summary>
        private readonly Context kontekst = Android.App.Application.Context;

        [Fact]
        public void PostavljeneVrijednostiSeCitajuIKopiraju()
        {
            // A fresh object starts collapsed. The default child elevation is captured here so
            // that the copy can later be checked against the untouched value rather than against a
            // fixed number.
            var vrijednosti = new OneMoreFabValues(kontekst);
            Assert.Equal(OneMoreFabUtils.Direction.Collapsed, vrijednosti.State);
            float elevacija = vrijednosti.ChildElevation;

            // Later assertions use Assert.Same on this drawable, so the copy must share this exact
            // instance rather than hold a clone.
            var slika = new BitmapDrawable(new Bitmap { Width = 24, Height = 24 });
            vrijednosti.ColorMainButton = unchecked((int)0xFF2196F3);
            vrijednosti.MainFabSize = 1;
            vrijednosti.CloseOnClick = false;
            vrijednosti.MainCollapsedDrawable = slika;
            vrijednosti.State = OneMoreFabUtils.Direction.Expanded;

            // The copy must be a new object that carries every field set above, for both the
            // original and the copy in the loop below.
            var kopija = vrijednosti.Copy(kontekst);
            Assert.NotSame(vrijednosti, kopija);
            foreach (OneMoreFabValues v in new[] { vrijednosti, kopija })
            {
                Assert.Equal(unchecked((int)0xFF2196F3), v.ColorMainButton);
                Assert.Equal(1, v.MainFabSize);
                Assert.False(v.CloseOnClick);
                Assert.Same(slika, v.MainCollapsedDrawable);
                // State is compared by reference, so each direction is expected to be a single
                // shared instance on both objects.
                Assert.Same(OneMoreFabUtils.Direction.Expanded, v.State);
                Assert.Equal(elevacija, v.ChildElevation);
            }

            // Changing the copy must leave the original unchanged, which shows the copy is not an
            // alias of it.
            kopija.CloseOnClick = true;
            Assert.False(vrijednosti.CloseOnClick);
        }

        [Fact]
        public void VrijednostiSeUzimajuIzAtributa()
        {
            var vrijednosti = new OneMoreFabValues(kontekst);
            // Spacing is read before the attributes are applied so the test can show that a key
            // missing from the attribute set keeps its default.
            int razmak = vrijednosti.FabSpacing;

            // Attribute values arrive as strings. The six-digit colour string must come back as an
            // int with a full alpha byte, and "false" and "1" must parse to a bool and an int.
            vrijednosti.InitializeValues(new Java.Side.AttributeSet(("colorMainButton", "#4CAF50"), ("closeOnClick", "false"), ("mainFabSize", "1")));

            Assert.Equal(unchecked((int)0xFF4CAF50), vrijednosti.ColorMainButton);
            Assert.False(vrijednosti.CloseOnClick);
            Assert.Equal(1, vrijednosti.MainFabSize);
            Assert.Equal(razmak, vrijednosti.FabSpacing);
        }
    }
}
