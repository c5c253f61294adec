/*
 * Two values, implicitly numbered 0 and 1 in declaration order.
 */
namespace SISMobileAndroid.Constants
{
    public enum GrupaSkole
    {
        Osnovna,
        Srednja
    }
}
