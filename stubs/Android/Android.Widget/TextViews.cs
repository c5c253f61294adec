// Stand-in for the Android platform: text and button widgets (TextView, EditText, Button, the compound buttons, RadioGroup, images, progress).
using System;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        private string text = "";
        private string error;
        private bool errorChanged;

        public TextView(Context context) : base(context)
        {
        }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;

        public float TextSize { get; set; } = 14;
        public Typeface Typeface { get; private set; } = Typeface.Default;
        public string Hint { get; set; }
        public GravityFlags Gravity { get; set; }
        internal bool Password { get; private set; }

        // As on Android, every setText tells the watchers, and an error the watchers did not set again goes.
        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value ?? "";
                errorChanged = false;
                RequestLayout();
                TextChanged?.Invoke(this, new TextChangedEventArgs());
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs());
                if (error != null && !errorChanged)
                {
                    Error = null;
                }
            }
        }

        public string Error
        {
            get { return error; }
            set { error = value; errorChanged = true; RequestLayout(); }
        }

        public void SetTypeface(Typeface tf, TypefaceStyle style)
        {
            Typeface = Typeface.Create(tf, style);
        }

        /// <summary>
        /// The color is dropped in this stub, whereas Android changes the text's color.
        /// </summary>
        public void SetTextColor(Color color)
        {
        }

        internal void InflateText(string text, string hint, bool password)
        {
            this.text = text ?? this.text;
            Hint = hint;
            Password = password;
        }

        internal override string Describe()
        {
            string shown = text.Length == 0 && Hint != null ? "hint \"" + Hint + "\"" : "\"" + (Password ? new string('•', text.Length) : text) + "\"";
            return shown + (error != null ? " error \"" + error + "\"" : "");
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        internal override bool FocusableInTouch => true;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }
    }

    public class CompoundButton : Button
    {
        private bool isChecked;

        public CompoundButton(Context context) : base(context)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get
            {
                return isChecked;
            }
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                RequestLayout();
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                (ParentGroup as RadioGroup)?.ChildChecked(this);
            }
        }

        // A tap toggles first, then clicks.
        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        internal virtual void Toggle()
        {
            Checked = !Checked;
        }

        internal override string Describe()
        {
            return base.Describe() + (isChecked ? " [x]" : " [ ]");
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            internal CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context)
        {
        }

        internal override void Toggle()
        {
            if (!Checked)
            {
                Checked = true;
            }
        }
    }

    // Its text is textOn or textOff (ON/OFF unless the layout names them).
    public class ToggleButton : CompoundButton
    {
        private string textOn = "ON";
        private string textOff = "OFF";

        public ToggleButton(Context context) : base(context)
        {
            CheckedChange += (sender, e) => Text = e.IsChecked ? textOn : textOff;
            Text = textOff;
        }

        internal void SetOnOff(string on, string off)
        {
            textOn = on ?? textOn;
            textOff = off ?? textOff;
            Text = Checked ? textOn : textOff;
        }
    }

    public class RadioGroup : LinearLayout
    {
        private int checkedId = -1;

        public RadioGroup(Context context) : base(context)
        {
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public void ClearCheck()
        {
            foreach (RadioButton button in Children.OfType<RadioButton>().Where(b => b.Checked))
            {
                button.Checked = false;
            }
            SetChecked(-1);
        }

        internal void ChildChecked(CompoundButton button)
        {
            if (!button.Checked)
            {
                return;
            }
            foreach (RadioButton other in Children.OfType<RadioButton>().Where(b => b != button && b.Checked))
            {
                other.Checked = false;
            }
            SetChecked(button.Id);
        }

        private void SetChecked(int id)
        {
            if (id != checkedId)
            {
                checkedId = id;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id));
            }
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            internal CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }

    public class ImageView : View
    {
        private string image;

        public ImageView(Context context) : base(context)
        {
        }

        public void SetImageBitmap(Bitmap bm)
        {
            image = bm == null ? null : "bitmap " + bm.Width + "x" + bm.Height;
            RequestLayout();
        }

        public void SetImageResource(int resId)
        {
            image = Android.Host.AppResources.NameOf(resId);
            RequestLayout();
        }

        // The image, else the background the code gave it (a grid's dot).
        internal override string Describe()
        {
            string shown = image ?? (BackgroundResource == 0 ? null : Android.Host.AppResources.NameOf(BackgroundResource));
            return shown == null ? null : "(" + shown + ")";
        }
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context)
        {
        }
    }
}
