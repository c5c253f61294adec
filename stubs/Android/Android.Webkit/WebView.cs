// Stand-in for the Android platform: a web view keeps the HTML it was given and shows it as text.
using System.Net;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    public class WebView : ViewGroup
    {
        private string data;

        public WebView(Context context) : base(context)
        {
        }

        public void LoadData(string data, string mimeType, string encoding)
        {
            this.data = data;
            RequestLayout();
        }

        // The page's text without tags, styles and scripts.
        internal override string Describe()
        {
            if (data == null)
            {
                return null;
            }
            string text = Regex.Replace(data, @"<(style|script)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            return "\"" + WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(text, "<[^>]+>", " "), @"\s+", " ").Trim()) + "\"";
        }
    }
}
