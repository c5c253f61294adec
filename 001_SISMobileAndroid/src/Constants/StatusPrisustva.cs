/*
 * Three values, implicitly numbered 0, 1 and 2 by declaration order.
 */
namespace SISMobileAndroid.Constants
{
    public enum StatusPrisustva
    {
        Neodredeno,
        Prisutan,
        Odsutan
    }
}
