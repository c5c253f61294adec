/*
 * Four values, implicitly numbered 0 to 3 in declaration order.
 */
namespace SISMobileAndroid.Constants
{
    public enum VrstaSkole
    {
        Osnovna,
        OsnovnaMuzicka,
        Srednja,
        SrednjaGimnazija
    }
}
