/*
 * Three values, each carrying a Description attribute from System.ComponentModel with its display
 * text.
 */
using System.ComponentModel;

namespace SISMobileAndroid.Constants
{
    public enum Jezici
    {
        [Description("Bosanski jezik")]
        bs_BA,
        [Description("Hrvatski jezik")]
        hr_BA,
        [Description("Srpski jezik")]
        sr_BA
    }
}
