// Stand-in for the Android platform: dialogs; a shown dialog is the device's open dialog, and a pressed button or a set value calls the app's listener.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Host;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        /// <summary>
        /// Internal here, unlike Android's public Dialog(Context), so app code can't create a plain
        /// Dialog; it gets one through a builder or a subclass.
        /// </summary>
        internal Dialog(Context context)
        {
            Context = context;
            Decor = new WindowDecor(context);
        }

        public event EventHandler DismissEvent;

        internal Context Context { get; }
        internal WindowDecor Decor { get; }
        internal bool Cancelable { get; private set; } = true;
        internal IDialogInterfaceOnCancelListener CancelListener { get; set; }

        public void SetCancelable(bool flag)
        {
            Cancelable = flag;
        }

        public void Show()
        {
            Device.Open(this);
        }

        // The listeners hear of it in a message of their own, as on Android.
        public void Dismiss()
        {
            if (Device.Close(this))
            {
                Device.Post(() => DismissEvent?.Invoke(this, EventArgs.Empty));
            }
        }

        public void Cancel()
        {
            if (Device.IsOpen(this))
            {
                Device.Post(() => CancelListener?.OnCancel(this));
            }
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        internal const int Positive = -1;
        internal const int Negative = -2;
        internal const int Neutral = -3;

        internal AlertDialog(Context context) : base(context)
        {
        }

        internal string Title { get; set; }
        internal string Message { get; set; }
        internal string[] Items { get; set; }
        internal bool[] CheckedItems { get; set; }
        internal IDialogInterfaceOnMultiChoiceClickListener MultiChoiceListener { get; set; }
        internal Dictionary<int, (string Text, Action<IDialogInterface, int> Handler)> Buttons { get; } = new Dictionary<int, (string, Action<IDialogInterface, int>)>();

        internal void SetView(View view)
        {
            Decor.RemoveAllViews();
            if (view != null)
            {
                Decor.AddView(view);
            }
        }

        // A button's listener runs, then the dialog goes.
        internal virtual void Press(int which)
        {
            Action<IDialogInterface, int> handler = Buttons[which].Handler;
            Device.Post(() => handler?.Invoke(this, which));
            Device.Post(Dismiss);
        }

        internal void Check(int which)
        {
            CheckedItems[which] = !CheckedItems[which];
            MultiChoiceListener?.OnClick(this, which, CheckedItems[which]);
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context context;
            private string title;
            private string message;
            private View view;
            private bool cancelable = true;
            private string[] items;
            private bool[] checkedItems;
            private IDialogInterfaceOnMultiChoiceClickListener multiChoiceListener;
            private IDialogInterfaceOnCancelListener cancelListener;
            private readonly Dictionary<int, (string, Action<IDialogInterface, int>)> buttons = new Dictionary<int, (string, Action<IDialogInterface, int>)>();

            public Builder(Context context)
            {
                this.context = context;
            }

            public Builder SetTitle(string title)
            {
                this.title = title;
                return this;
            }

            public Builder SetMessage(string message)
            {
                this.message = message;
                return this;
            }

            public Builder SetView(View view)
            {
                this.view = view;
                return this;
            }

            public Builder SetCancelable(bool cancelable)
            {
                this.cancelable = cancelable;
                return this;
            }

            public Builder SetOnCancelListener(IDialogInterfaceOnCancelListener onCancelListener)
            {
                cancelListener = onCancelListener;
                return this;
            }

            public Builder SetMultiChoiceItems(string[] items, bool[] checkedItems, IDialogInterfaceOnMultiChoiceClickListener listener)
            {
                this.items = items;
                this.checkedItems = checkedItems ?? new bool[items.Length];
                multiChoiceListener = listener;
                return this;
            }

            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return Button(Positive, text, handler);
            }

            public Builder SetPositiveButton(string text, IDialogInterfaceOnClickListener listener)
            {
                buttons[Positive] = (text, listener == null ? null : listener.OnClick);
                return this;
            }

            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler)
            {
                return Button(Negative, text, handler);
            }

            public AlertDialog Create()
            {
                AlertDialog dialog = Make(context);
                dialog.Title = title;
                dialog.Message = message;
                dialog.Items = items;
                dialog.CheckedItems = checkedItems;
                dialog.MultiChoiceListener = multiChoiceListener;
                dialog.CancelListener = cancelListener;
                dialog.SetCancelable(cancelable);
                dialog.SetView(view);
                foreach (var button in buttons)
                {
                    dialog.Buttons[button.Key] = button.Value;
                }
                return dialog;
            }

            public AlertDialog Show()
            {
                AlertDialog dialog = Create();
                dialog.Show();
                return dialog;
            }

            internal virtual AlertDialog Make(Context context)
            {
                return new AlertDialog(context);
            }

            private Builder Button(int which, string text, EventHandler<DialogClickEventArgs> handler)
            {
                buttons[which] = (text, handler == null ? null : (dialog, w) => handler(dialog, new DialogClickEventArgs(w)));
                return this;
            }
        }
    }

    // The date a user sets reaches the listener with a 0-based month, as on Android.
    public class DatePickerDialog : AlertDialog
    {
        private readonly IOnDateSetListener listener;

        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            Date = new DateTime(year, month + 1, dayOfMonth);
            Buttons[Positive] = ("OK", null);
            Buttons[Negative] = ("Cancel", null);
        }

        internal DateTime Date { get; set; }

        internal override void Press(int which)
        {
            if (which == Positive)
            {
                DateTime date = Date;
                // The listener gets a new DatePicker, not a picker shown by this dialog as on
                // Android; the year, month and day are the only real values.
                Device.Post(() => listener?.OnDateSet(new DatePicker(Context), date.Year, date.Month - 1, date.Day));
            }
            Device.Post(Dismiss);
        }

        public interface IOnDateSetListener
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }

    public class TimePickerDialog : AlertDialog
    {
        private readonly EventHandler<TimeSetEventArgs> callBack;

        /// <summary>
        /// is24HourView is ignored here, while on Android it picks the picker's 12- or 24-hour
        /// display.
        /// </summary>
        public TimePickerDialog(Context context, EventHandler<TimeSetEventArgs> callBack, int hourOfDay, int minute, bool is24HourView) : base(context)
        {
            this.callBack = callBack;
            Time = new TimeSpan(hourOfDay, minute, 0);
            Buttons[Positive] = ("OK", null);
            Buttons[Negative] = ("Cancel", null);
        }

        internal TimeSpan Time { get; set; }

        internal override void Press(int which)
        {
            if (which == Positive)
            {
                TimeSpan time = Time;
                // As with the date dialog, the TimePicker passed is a new one, not the dialog's
                // own.
                Device.Post(() => callBack?.Invoke(this, new TimeSetEventArgs(new TimePicker(Context), time.Hours, time.Minutes)));
            }
            Device.Post(Dismiss);
        }

        public interface IOnTimeSetListener
        {
            void OnTimeSet(TimePicker view, int hourOfDay, int minute);
        }

        public class TimeSetEventArgs : EventArgs
        {
            internal TimeSetEventArgs(TimePicker timePicker, int hourOfDay, int minute)
            {
                TimePicker = timePicker;
                HourOfDay = hourOfDay;
                Minute = minute;
            }

            public TimePicker TimePicker { get; }
            public int HourOfDay { get; }
            public int Minute { get; }
        }
    }
}
