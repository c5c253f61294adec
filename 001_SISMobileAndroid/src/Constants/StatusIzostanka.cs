/*
 * Three values numbered 0 to 2; reordering them changes these numbers.
 */
namespace SISMobileAndroid.Constants
{
    public enum StatusIzostanka
    {
        Neobrađen,
        Neopravdan,
        Opravdan
    }
}
