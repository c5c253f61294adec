/*
 * A Spinner that, when tapped, opens an AlertDialog with one checkbox per item instead of the
 * usual dropdown. SetItems must run before a tap, because PerformClick reads items and selected.
 * The selected array is shared with the dialog and updated on each toggle. The spinner's adapter
 * always holds a single entry: the chosen names joined with ",\n\n". The OK button cancels the
 * dialog, so OK and backing out both end in OnCancel. OnCancel rebuilds that entry, calls the
 * listener and raises OnItemsSelected. OnItemsSelected is invoked without a null check, so a
 * handler must be attached before SetItems or OnCancel runs.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using System;
using System.Collections.Generic;

namespace SISMobileAndroid.Components
{
	public class MultiSpinner : Spinner, IDialogInterfaceOnMultiChoiceClickListener, IDialogInterfaceOnCancelListener
	{
		Context _context;
		List<string> items;
		/// <summary>
		/// Holds one flag per entry in items, with the same index. It is reallocated on every
		/// SetItems call.
		/// </summary>
		bool[] selected;
		MultiSpinnerListener listener;

        public event EventHandler OnItemsSelected;

		public MultiSpinner(Context context) : base(context)
		{
			_context = context;
		}

		public MultiSpinner(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			_context = context;
		}

		public MultiSpinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			_context = context;
		}


		public void OnClick(IDialogInterface dialog, int which, bool isChecked)
		{
			// which is the index of the toggled checkbox, so it lines up with both items and
			// selected.
			if (isChecked)
				selected[which] = true;
			else
				selected[which] = false;
		}

		public override void OnClick(IDialogInterface dialog, int which)
		{
			// The OK button only cancels the dialog. The cancel listener set in PerformClick then
			// routes the work to OnCancel.
			dialog.Cancel();
		}

		public override bool PerformClick()
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(_context);
			builder.SetMultiChoiceItems(items.ToArray(), selected, this);
			builder.SetPositiveButton("OK", this);
			builder.SetOnCancelListener(this);
			builder.Show();
			return true;
		}

        /// <summary>
        /// Returns the same array the dialog writes to, so later toggles show up in the caller's
        /// reference.
        /// </summary>
        public bool[] GetSelected()
        {
            return selected;
        }

		public void SetItems(List<string> items, int[] selectedItems, MultiSpinnerListener listener)
		{
			List<string> selectedItemsNaziv = new List<string>();
			this.items = items;
			this.listener = listener;

			selected = new bool[items.Count];
            // selectedItems holds indexes into items, and each must be in range. For example,
            // items {"a","b","c"} with {0,2} marks the first and third and shows "a,\n\nc". A
            // repeated index lists its name twice.
            foreach(int i in selectedItems)
            {
				selected[i] = true;
                selectedItemsNaziv.Add(items[i]);
            }

			var selectedItemsCombined = String.Join(",\n\n", selectedItemsNaziv);

			var adapter = new ArrayAdapter<string>(_context, Resource.Layout.layout_multispinner, Resource.Id.mstrname, new string[] { selectedItemsCombined });
			this.Adapter = adapter;
            OnItemsSelected(this, new EventArgs());
		}

		public void SetItems(List<string> items, int selectedItem, MultiSpinnerListener listener)
		{
			this.items = items;
			this.listener = listener;
			selected = new bool[items.Count];
            // This overload marks exactly one index and shows that item's name alone.
            selected[selectedItem] = true;

            var adapter = new ArrayAdapter<string>(_context, Resource.Layout.layout_multispinner, Resource.Id.mstrname, new string[] { items[selectedItem] });
			this.Adapter = adapter;
            OnItemsSelected(this, new EventArgs());
        }

		public void OnCancel(IDialogInterface dialog)
		{
			// refresh text on spinner
			Java.Lang.StringBuffer spinnerBuffer = new Java.Lang.StringBuffer();
			List<string> selectedItems = new List<string>();
			for (int i = 0; i < items.Count; i++)
			{
				if (selected[i])
				{
					selectedItems.Add(items[i]);
					spinnerBuffer.Append(items[i]);
					if (i < items.Count - 1)
					{
						spinnerBuffer.Append(",\n\n");
					}
				}
			}

			// Only this joined string reaches the adapter. Flags {true,false,true} over
			// {"a","b","c"} give "a,\n\nc". With nothing checked, the spinner shows one empty
			// entry.
			var selectedItemsCombined = String.Join(",\n\n", selectedItems);

			var adapter = new ArrayAdapter<string>(_context, Resource.Layout.layout_multispinner, Resource.Id.mstrname, new string[] { selectedItemsCombined });
			this.Adapter = adapter;

			// The listener receives the live selected array, not a copy.
			if (listener != null)
				listener.onItemsSelected(selected);

            OnItemsSelected(this, new EventArgs());
		}
	}
}
