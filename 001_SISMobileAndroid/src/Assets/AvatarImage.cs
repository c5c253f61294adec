/*
 * Turns server-held images into Android bitmaps and crops them to a circle for avatar display.
 * GetProfileImage fetches a document's base64 text through ClientRequest, Base64ToBitmap strips a
 * fixed data-URI prefix and decodes the bytes, and CreateRoundedBitmap can then mask the result.
 * VratiSlikuUcenika looks up a pupil's image record by full name, synchronously. Both requests
 * return null unless the response is OK and non-empty.
 */
using Android.Graphics;
using Newtonsoft.Json;
using SISMobileAndroid.Auth;
using SISMobileAndroid.Models.Response;
using SISMobileAndroid.Models.Response.Izostanci;
using System;
using System.Threading.Tasks;

namespace SISMobileAndroid.Assets
{
    public class AvatarImage
    {
        /// <summary>
        /// The output is a square whose side is the source width, so only the top-left Width×Width
        /// region of the source is used; a 200×300 bitmap yields a 200×200 circle.
        /// </summary>
        public Bitmap CreateRoundedBitmap(Bitmap bitmap)
        {
            //create a new bitmap with square dimensions and a transparent background
            var output = Bitmap.CreateBitmap(bitmap.Width, bitmap.Width, Bitmap.Config.Argb8888);

            //render the output bitmp on a canvas
            var canvas = new Canvas(output);

            // create sa new anti-aliased Paint
            var paint = new Paint();
            paint.AntiAlias = true;

            // define the rectangle to copy the original dimensions from the original bitmap
            var rect = new Rect(0, 0, bitmap.Width, bitmap.Width);

            // define the rectangle to draw on the new bitmap with the same dimensions
            var rectDest = new RectF(rect);

            // // fill the entire canvas with a transparent background
            canvas.DrawARGB(0, 0, 0, 0);

            // // draw a circle of appropriate size in the middle of canvas
            canvas.DrawOval(rectDest, paint);

            //draw the bitmap on given dimensions defined in rect, using defined paint
            paint.SetXfermode(new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
            canvas.DrawBitmap(bitmap, rect, rect, paint);

            return output;
        }

        public async Task<Bitmap> GetProfileImage(int dokumentId)
        {
            var request = new ClientRequest("upload/{id}/base64", RestSharp.Method.GET);
            // Fills the {id} placeholder in the resource path with the document id.
            request.AddParameter("id", dokumentId, RestSharp.ParameterType.UrlSegment);

            ClientResponse response = await request.ExecuteAsync();
            if (response.IsOkNotEmpty())
            {
                var slika = Newtonsoft.Json.JsonConvert.DeserializeObject<ImageModel>(response.Content);

                return Base64ToBitmap(slika.Base64Value);
            }

            return null;
        }

        public Bitmap Base64ToBitmap(string base64String)
        {
            //remove prefix from string
            string prefix = "data:image/png;base64,";
            // Only the prefix length is used, so the first 22 characters are cut whatever they
            // are, and a string shorter than that makes Substring throw.
            var textString = base64String.Substring(prefix.Length);

            byte[] decodedBytes = Convert.FromBase64String(textString);
            return BitmapFactory.DecodeByteArray(decodedBytes, 0, decodedBytes.Length);
        }

        public SlikaUcenikaModel VratiSlikuUcenika(string imePrezime)
        {
            var request = new ClientRequest("korisnici/slika-ucenika", RestSharp.Method.GET);
            request.AddParameter("imePrezime", imePrezime, RestSharp.ParameterType.QueryString);

            var response = request.Execute();
            if (response.IsOkNotEmpty())
            {
                return Newtonsoft.Json.JsonConvert.DeserializeObject<SlikaUcenikaModel>(response.Content);
            }

            return null;
        }
    }
}
