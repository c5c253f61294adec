/*
 * Three values, implicitly numbered 0 to 2 in declaration order.
 */
namespace SISMobileAndroid.Constants
{
    public enum StatusUpisaSkole
    {
        AktivanUpis,
        ZavršenUpis,
        PrekinutUpis
    }
}
