/*
 * Three values numbered 0 to 2; inserting one shifts later numbers.
 */
namespace SISMobileAndroid.Constants
{
    public enum StatusRoditeljskog
    {
        Neodržan,
        Održan,
        Odgođen
    }
}
