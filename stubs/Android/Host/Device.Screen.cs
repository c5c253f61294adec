// Stand-in for the Android device: the screen as text (no renderer): the title, the visible view tree, the open dialogs and the notifications.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Support.Design.Widget;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public static partial class Device
    {
        private static readonly Type[] plainContainers = { typeof(LinearLayout), typeof(FrameLayout), typeof(RelativeLayout), typeof(ScrollView), typeof(TableLayout), typeof(TableRow), typeof(WindowDecor), typeof(ViewGroup), typeof(DrawerLayout), typeof(ViewPager) };

        private static string Print()
        {
            var text = new StringBuilder();
            if (Crash != null)
            {
                return text.AppendLine("CRASH (the app has stopped): " + Crash).ToString();
            }
            Activity activity = CurrentActivity;
            if (activity == null)
            {
                text.AppendLine("(home screen)");
            }
            else
            {
                text.AppendLine("== " + activity.GetType().Name + ": " + activity.ShownTitle + " ==");
                PrintView(text, activity.Decor, 0);
            }
            foreach (Java.Lang.Object window in windows)
            {
                PrintWindow(text, window);
            }
            lock (notifications)
            {
                if (notifications.Count > 0)
                {
                    text.AppendLine("-- notifications --");
                    for (int i = 0; i < notifications.Count; i++)
                    {
                        text.AppendLine("[" + i + "] " + notifications[i].Notification.Title + ": " + notifications[i].Notification.Text);
                    }
                }
            }
            return text.ToString();
        }

        private static void PrintWindow(StringBuilder text, Java.Lang.Object window)
        {
            switch (window)
            {
                case DatePickerDialog date:
                    text.AppendLine("-- date picker: " + date.Date.ToString("yyyy-MM-dd") + " (buttons: positive, negative) --");
                    break;
                case TimePickerDialog time:
                    text.AppendLine("-- time picker: " + time.Time.ToString(@"hh\:mm") + " (buttons: positive, negative) --");
                    break;
                case AlertDialog alert:
                    text.AppendLine("-- dialog" + (alert.Title == null ? "" : ": " + alert.Title) + " --");
                    if (alert.Message != null)
                    {
                        text.AppendLine(alert.Message);
                    }
                    for (int i = 0; i < (alert.Items?.Length ?? 0); i++)
                    {
                        text.AppendLine("[" + i + "] " + (alert.CheckedItems[i] ? "[x] " : "[ ] ") + alert.Items[i]);
                    }
                    PrintView(text, alert.Decor, 0);
                    text.AppendLine("buttons: " + string.Join(", ", alert.Buttons.OrderBy(b => -b.Key).Select(b => (b.Key == AlertDialog.Positive ? "positive" : b.Key == AlertDialog.Negative ? "negative" : "neutral") + " \"" + b.Value.Text + "\"")));
                    break;
                case Dialog dialog:
                    text.AppendLine("-- dialog --");
                    PrintView(text, dialog.Decor, 0);
                    break;
                case PopupMenu popup:
                    text.AppendLine("-- popup menu --");
                    PrintMenu(text, (Views.Menu)popup.Menu, 0, -1);
                    break;
            }
        }

        private static void PrintView(StringBuilder text, View view, int depth)
        {
            string id = view.Id == -1 ? null : AppResources.NameOf(view.Id)?.Split('/')[1];
            string describe = view is AbsSpinner spinner ? DescribeSpinner(spinner) : view.Describe() ?? Foreign(view);
            bool plain = id == null && describe == null && (plainContainers.Contains(view.GetType()) || !(view is ViewGroup));
            if (!plain)
            {
                text.Append(new string(' ', depth * 2)).Append(view.GetType().Name);
                if (id != null)
                {
                    text.Append(' ').Append(id);
                }
                if (describe != null)
                {
                    text.Append(' ').Append(describe.Replace("\n", Environment.NewLine + new string(' ', depth * 2 + 4)));
                }
                text.Append(view.Enabled ? "" : " [disabled]").AppendLine(view.HasFocus ? " [focus]" : "");
                depth++;
            }
            switch (view)
            {
                case AbsSpinner _:
                    return;
                case AdapterView list:
                    for (int i = 0; i < list.ChildCount; i++)
                    {
                        View row = list.GetChildAt(i);
                        if (row.Visibility == ViewStates.Visible)
                        {
                            text.Append(new string(' ', depth * 2)).AppendLine("#" + i);
                            PrintView(text, row, depth + 1);
                        }
                    }
                    return;
            }
            foreach (View child in view.Shown())
            {
                PrintView(text, child, depth);
            }
            if (view is BottomNavigationView bottom)
            {
                PrintMenu(text, bottom.Items, depth, bottom.SelectedItemId);
            }
            if (view is NavigationView navigation)
            {
                PrintMenu(text, navigation.Items, depth, -1);
            }
        }

        private static void PrintMenu(StringBuilder text, Views.Menu menu, int depth, int selected)
        {
            foreach (Views.MenuItem item in menu.Items.Where(i => i.Visible))
            {
                string id = item.ItemId == 0 ? "" : AppResources.NameOf(item.ItemId)?.Split('/')[1] + " ";
                text.Append(new string(' ', depth * 2)).Append("* ").Append(id).Append('"').Append(item.Title).Append('"').AppendLine(item.ItemId == selected || item.Checked ? " [selected]" : "");
                if (item.Sub != null)
                {
                    int position = 0;
                    foreach (Views.MenuItem sub in item.Sub.Items)
                    {
                        if (sub.Visible)
                        {
                            text.Append(new string(' ', depth * 2 + 2)).AppendLine("[" + position + "] \"" + sub.Title + "\"" + (sub.Checked ? " [selected]" : ""));
                        }
                        position++;
                    }
                }
            }
        }

        // The selected item and every item of the dropdown, from the adapter's views.
        private static string DescribeSpinner(AbsSpinner spinner)
        {
            IAdapter adapter = spinner.RawAdapter;
            if (adapter == null)
            {
                return "(no adapter)";
            }
            string selected = spinner.ChildCount > 0 ? TextOf(spinner.GetChildAt(0)) : "";
            var items = Enumerable.Range(0, adapter.Count).Select(i => i + " " + TextOf(adapter is ISpinnerAdapter dropDown ? dropDown.GetDropDownView(i, null, spinner) : adapter.GetView(i, null, spinner)));
            return "\"" + selected + "\" of [" + string.Join(" | ", items) + "]";
        }

        // A view of another stand-in (say a Xamarin.Forms page's host) tells what it shows through its ToString.
        private static string Foreign(View view)
        {
            System.Type declaring = view.GetType().GetMethod("ToString", System.Type.EmptyTypes).DeclaringType;
            return declaring.Assembly != typeof(View).Assembly && declaring != typeof(object) ? view.ToString() : null;
        }

        private static string TextOf(View view)
        {
            return string.Join(" ", ShownTree(view).OfType<TextView>().Select(t => t.Text).Where(t => t.Length > 0));
        }
    }
}
