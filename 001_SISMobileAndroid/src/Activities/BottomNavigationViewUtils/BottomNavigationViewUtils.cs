/*
 * Extension method that switches the shifting behaviour of a support-library BottomNavigationView
 * on or off. It does this first for the menu view, by writing its private field through Java
 * reflection, and then for each item. Any exception is swallowed, so a failure partway leaves
 * whatever changes were already made.
 */
using System;
using Android.Runtime;
using Android.Support.Design.Widget;
using Android.Views;
using Android.Support.Design.Internal;
using Java.Lang.Reflect;

namespace SISMobileAndroid.Activities.BottomNavigationViewUtils
{
    public static class BottomNavigationViewUtils
    {
        public static void SetShiftMode(this BottomNavigationView bottomNavigationView, bool enableShiftMode, bool enableItemShiftMode)
        {
            try
            {
                // Only the first child is checked; if it is not the menu view, nothing is changed.
                if (!(bottomNavigationView.GetChildAt(0) is BottomNavigationMenuView menuView))
                {
                    return;
                }

                Field shiftingMode = menuView.Class.GetDeclaredField("mShiftingMode");
                shiftingMode.Accessible = true;
                shiftingMode.SetBoolean(menuView, enableShiftMode);
                shiftingMode.Accessible = false;
                shiftingMode.Dispose();

                for (int i = 0; i < menuView.ChildCount; i++)
                {
                    if (!(menuView.GetChildAt(i) is BottomNavigationItemView item))
                    {
                        continue;
                    }

                    item.SetShiftingMode(enableItemShiftMode);
                    // set once again checked value, so view will be updated

                    item.SetChecked(item.ItemData.IsChecked);
                }
                // Items were re-checked above and the menu view is rebuilt, so the new mode shows
                // on screen.
                menuView.UpdateMenuView();
            }
            catch (Exception)
            {
            }
        }
    }
}
