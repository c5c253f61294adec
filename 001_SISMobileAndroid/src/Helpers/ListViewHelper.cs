/*
 * Sizes list views to the full height of their content by measuring every row and writing the sum
 * into the layout height, so all rows are laid out at once. The expandable variants walk groups
 * and their children and treat one group index as if its expanded state were flipped, so the
 * height matches the state that follows toggling that group. Both variants substitute a fallback
 * size when the total is under 10 px, but they choose different fallbacks.
 */
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Adapters;

namespace SISMobileAndroid.Helpers
{
    public static class ListViewHelper
    {
        public static void JustifyListViewHeightBasedOnChildren(ListView listView)
        {
            IListAdapter adapter = listView.Adapter;

            if (adapter == null)
            {
                return;
            }

            int totalHeight = 0;

            // Each row is inflated anew and measured with unspecified specs (0), so it reports its
            // natural size; for example, three rows of 100 px with a 2 px divider give 300 + 2×2 =
            // 304. With an empty adapter the result is minus one divider height.
            for (int i = 0; i < adapter.Count; i++)
            {
                View listItem = adapter.GetView(i, null, listView);
                listItem.Measure(0, 0);
                totalHeight += listItem.MeasuredHeight;
            }
            var par = listView.LayoutParameters;
            par.Height = totalHeight + (listView.DividerHeight * (adapter.Count - 1));
            listView.LayoutParameters = par;
            listView.RequestLayout();
        }

        public static void SetListViewHeight(ExpandableListView listView, int group)
        {
            var listAdapter = (ExpandableListAdapter)listView.ExpandableListAdapter;

            int totalHeight = 0;
            // Rows are measured at exactly the list's current width, so wrapped text is measured
            // at the height it will actually take.
            int desiredWidth = View.MeasureSpec.MakeMeasureSpec(listView.Width, MeasureSpecMode.Exactly);

            for (int i = 0; i < listAdapter.GroupCount; i++)
            {
                var groupItem = listAdapter.GetGroupView(i, false, null, listView);
                groupItem.Measure(desiredWidth, View.MeasureSpec.MakeMeasureSpec(listView.Height, MeasureSpecMode.Unspecified));

                totalHeight += groupItem.MeasuredHeight;

                // Children count for expanded groups other than group, and for group itself only
                // when it is currently collapsed, so group is measured as if toggled. For example,
                // with groups 0 and 1 expanded and group = 1, only group 0's children are added.
                if (((listView.IsGroupExpanded(i)) && (i != group))
                    || ((!listView.IsGroupExpanded(i)) && (i == group)))
                {
                    for (int j = 0; j < listAdapter.GetChildrenCount(i); j++)
                    {
                        var listItem = listAdapter.GetChildView(i, j, false, null, listView);
                        listItem.Measure(desiredWidth, View.MeasureSpec.MakeMeasureSpec(listView.Height, MeasureSpecMode.Unspecified));

                        totalHeight += listItem.MeasuredHeight;
                    }
                }
            }

            var par = listView.LayoutParameters;
            var size = totalHeight + (listView.DividerHeight * (listAdapter.GroupCount - 1));
            // A total under 10 px, for instance from an empty list, falls back to a fixed 600 px.
            if(size < 10)
            {
                size = 600;
            }
            par.Height = size;
            listView.LayoutParameters = par;
            listView.RequestLayout();

        }

        public static void SetListViewHeightObavjestenja(ExpandableListView listView, int group)
        {
            var listAdapter = (ObavjestenjaExpandListAdapter)listView.ExpandableListAdapter;

            int totalHeight = 0;
            int desiredWidth = View.MeasureSpec.MakeMeasureSpec(listView.Width, MeasureSpecMode.Exactly);

            for (int i = 0; i < listAdapter.GroupCount; i++)
            {
                var groupItem = listAdapter.GetGroupView(i, false, null, listView);
                groupItem.Measure(desiredWidth, View.MeasureSpec.MakeMeasureSpec(listView.Height, MeasureSpecMode.Unspecified));

                totalHeight += groupItem.MeasuredHeight;

                if (((listView.IsGroupExpanded(i)) && (i != group))
                    || ((!listView.IsGroupExpanded(i)) && (i == group)))
                {
                    for (int j = 0; j < listAdapter.GetChildrenCount(i); j++)
                    {
                        var listItem = listAdapter.GetChildView(i, j, false, null, listView);
                        listItem.Measure(desiredWidth, View.MeasureSpec.MakeMeasureSpec(listView.Height, MeasureSpecMode.Unspecified));

                        totalHeight += listItem.MeasuredHeight;
                    }
                }
            }

            var par = listView.LayoutParameters;
            var size = totalHeight + (listView.DividerHeight * (listAdapter.GroupCount - 1));
            // Unlike SetListViewHeight, a total under 10 px drops to 0, and 5 px is always added,
            // so an empty list ends up 5 px tall.
            if (size < 10)
            {
                size = 0;
            }
            size += 5;
            par.Height = size;
            listView.LayoutParameters = par;
            listView.RequestLayout();
        }

    }
}
