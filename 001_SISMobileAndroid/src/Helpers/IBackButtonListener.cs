/*
 * Contract with one parameterless void method for implementing types to supply.
 */
namespace SISMobileAndroid.Helpers
{
    public interface IBackButtonListener
    {
        void OnBackPressed();
    }
}
