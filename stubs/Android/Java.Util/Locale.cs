// Stand-in for the Android platform: java.util.Locale and ResourceBundle.Control.
namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        private readonly string name;

        public Locale(string language, string country)
        {
            // Joins the arguments exactly as they are given. java.util.Locale lowercases the
            // language, uppercases the country, and gives "en" rather than "en_" when the country
            // is empty.
            name = language + "_" + country;
        }

        public static Locale Default { get; set; } = new Locale("en", "US");

        public override string ToString()
        {
            return name;
        }
    }

    public abstract class ResourceBundle : Java.Lang.Object
    {
        public class Control : Java.Lang.Object
        {
        }
    }
}
