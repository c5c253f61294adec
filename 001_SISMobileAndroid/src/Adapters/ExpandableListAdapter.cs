/*
 * Shows FAQ entries in an expandable list. Each group is a FAQListModelItem: its Naziv is shown as
 * the header and is also the key into the child dictionary. Each child is one FAQPitanje from the
 * list under that key. GetChild packs a child's Pitanje and Odgovor into one string joined by '|'.
 * GetChildView splits that string again, putting the question in a TextView and the answer, as
 * HTML, in a WebView. Group and child ids are plain positions, and HasStableIds is false.
 */
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using SISMobileAndroid.Models.Response;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SISMobileAndroid.Adapters
{
    public class ExpandableListAdapter : BaseExpandableListAdapter
    {
        private Context context;
        private List<FAQListModelItem> listGroup;
        private Dictionary<string, List<FAQPitanje>> lstChild;

        public ExpandableListAdapter(Context context, List<FAQListModelItem> listGroup, Dictionary<String, List<FAQPitanje>> lstChild)
        {
            this.context = context;
            this.listGroup = listGroup;
            this.lstChild = lstChild;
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
            List<FAQPitanje> child = new List<FAQPitanje>();
            // The group's Naziv is the key, so lstChild needs an entry for every group name. The
            // out parameter replaces the list created on the line above.
            lstChild.TryGetValue(listGroup[groupPosition].Naziv, out child);

            string pitanje = child[childPosition].Pitanje;
            string odgovor = child[childPosition].Odgovor;

            // For example, Pitanje "Q" and Odgovor "A|B" give "Q|A|B". GetChildView relies on this
            // format when it splits the string.
            return pitanje + "|" + odgovor;
        }

        public override long GetChildId(int groupPosition, int childPosition)
        {
            return childPosition;
        }

        public override int GetChildrenCount(int groupPosition)
        {
            List<FAQPitanje> child = new List<FAQPitanje>();
            lstChild.TryGetValue(listGroup[groupPosition].Naziv, out child);

            // This uses the same Naziv lookup as GetChild, so the child count comes from the same
            // list that GetChild indexes.
            return child.Count;
        }

        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                LayoutInflater layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
                convertView = layoutInflater.Inflate(Resource.Layout.layout_expand_child, null);
            }

            var textView = convertView.FindViewById<TextView>(Resource.Id.textViewExpListVeza);
            var webView = convertView.FindViewById<Android.Webkit.WebView>(Resource.Id.webView);

            string child = (string)GetChild(groupPosition, childPosition);

            // The answer is all that follows the first '|', so a bar in the answer stays in it.
            textView.Text = child.Split('|', StringSplitOptions.None).First();

            // The style rule scales images to the WebView's width. With "Q|A|B", a split limited
            // to 2 parts yields "A|B" as the HTML body.
            webView.LoadData("<style>img{display: inline;height: auto;max-width: 100%;}</style>" + child.Split('|', 2, StringSplitOptions.None).Last(), "text/html; charset=utf-8", "utf-8");

            return convertView;
        }

        public override Java.Lang.Object GetGroup(int groupPosition)
        {
            // GetGroupView casts this value back to string. The Naziv string is converted to
            // Java.Lang.Object on return.
            return listGroup[groupPosition].Naziv;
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
                convertView = layoutInflater.Inflate(Resource.Layout.layout_expand_parent, null);
            }

            TextView textView = convertView.FindViewById<TextView>(Resource.Id.expand_parent_textview);
            textView.Text = headerText;

            return convertView;

        }

        public override bool IsChildSelectable(int groupPosition, int childPosition)
        {
            // Returning true lets child rows receive click events.
            return true;
        }
    }
}
