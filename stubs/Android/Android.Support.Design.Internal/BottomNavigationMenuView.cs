// Stand-in for the Android Design library: the bottom navigation's inner views that BottomNavigationViewUtils names.
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Android.Support.Design.Internal
{
    public class BottomNavigationMenuView : ViewGroup
    {
        public BottomNavigationMenuView(Context context) : base(context)
        {
        }

        /// <summary>
        /// Only requests a layout here, while the library re-reads each menu item into its item
        /// view.
        /// </summary>
        public void UpdateMenuView()
        {
            RequestLayout();
        }
    }

    public class BottomNavigationItemView : FrameLayout
    {
        public BottomNavigationItemView(Context context) : base(context)
        {
        }

        public IMenuItem ItemData { get; internal set; }

        public bool ShiftingMode { get; private set; }

        public void SetShiftingMode(bool enabled)
        {
            ShiftingMode = enabled;
        }

        public void SetChecked(bool @checked)
        {
            ItemData?.SetChecked(@checked);
        }
    }
}
