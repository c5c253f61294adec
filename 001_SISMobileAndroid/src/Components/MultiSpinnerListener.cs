/*
 * Callback contract whose single method receives a bool array and returns nothing.
 */
namespace SISMobileAndroid.Components
{
    public interface MultiSpinnerListener
    {
        void onItemsSelected(bool[] selected);
    }
}
