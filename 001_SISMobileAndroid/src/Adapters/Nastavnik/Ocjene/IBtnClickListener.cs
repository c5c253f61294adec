/*
 * Declares the callback a row uses to report a button press by position.
 */
namespace SISMobileAndroid.Adapters.Nastavnik.Ocjene
{
    public interface IBtnClickListener
    {
        void OnBtnClick(int position);

    }
}
