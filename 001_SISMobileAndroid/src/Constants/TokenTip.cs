/*
 * Four values numbered 0 to 3; reordering them changes these numbers.
 */
namespace SISMobileAndroid.Constants
{
    public enum TokenTip
    {
        Sesija,
        Temp,
        Email,
        AndroidSesija
    }
}
