/*
 * Shows ObavjestenjeListModelItem entries in an expandable list in which every group has exactly
 * one child. GetGroup builds a header string of Naziv and the short publish date, separated by " |
 * ". GetGroupView splits that string back into a title TextView and a date TextView. The single
 * child is the item's Sadrzaj, shown as plain text. Group and child ids are just positions, and
 * views are inflated only when no recycled one is passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Models.Response.Obavjestenja;

namespace SISMobileAndroid.Adapters
{
    public class ObavjestenjaExpandListAdapter : BaseExpandableListAdapter
    {
        private Context context;
        private List<ObavjestenjeListModelItem> listGroup;
        private string child;

        public ObavjestenjaExpandListAdapter(Context context, List<ObavjestenjeListModelItem> listGroup)
        {
            this.context = context;
            this.listGroup = listGroup;
        }

        public override int GroupCount
        {
            get { return listGroup.Count; }
        }

        public override bool HasStableIds
        {
            get { return false; }
        }

        public override Java.Lang.Object GetChild(int groupPosition, int childPosition)
        {

            return listGroup[groupPosition].Sadrzaj;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            // Each group has one child, its Sadrzaj, so childPosition is always 0 and GetChild
            // ignores it.
            return 1;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                convertView = layoutInflater.Inflate(Resource.Layout.layout_sadrzaj_obavjestenja, null);
            }

            var textView = convertView.FindViewById<TextView>(Resource.Id.sadrzaj_obavjestenja);

            string child = (string)GetChild(groupPosition, childPosition);

            textView.Text = child;

            return convertView;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            // For example, Naziv "X" gives "X | " followed by VrijemeObjavljivanja as a short
            // date. The date's format follows the current culture.
            return listGroup[groupPosition].Naziv + " | " + listGroup[groupPosition].VrijemeObjavljivanja.ToShortDateString();
        }

        public override long GetGroupId(int groupPosition)
        {
            return groupPosition;
        }

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent)
        {
            string headerText = (string)GetGroup(groupPosition);

            if (convertView == null)
            {
                LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                convertView = layoutInflater.Inflate(Resource.Layout.layout_expand_dropdown, null);
            }

            TextView textView = convertView.FindViewById<TextView>(Resource.Id.expand_parent_textview_obavjestenja);
            TextView datum = convertView.FindViewById<TextView>(Resource.Id.datum_expanded_listview);

            if (headerText != null)
            {
                // The title is the text before the first " | ". The date is the last segment,
                // because GetGroup appends it last.
                textView.Text = headerText.Split(" | ").FirstOrDefault();
                datum.Text = headerText.Split(" | ").LastOrDefault();
            }

            return convertView;

        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            return true;
        }
    }
}
