// Stand-in for the Java side of com.brirobex.omfm.utils.OneMoreFabValues: the values of a floating-action-button menu.
using System;
using System.Globalization;
using System.Reflection;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;

namespace Java.Side.Omfm
{
    public sealed class OneMoreFabValues
    {
        private Context context;
        private float childElevation = 6f;
        private bool closeOnClick = true;
        private bool enableMainAsAction;
        private bool rotateMainButton = true;
        private int colorMainButton = unchecked((int)0xFF3F51B5);
        private int colorSecondaryButtons = unchecked((int)0xFFFF4081);
        private int expandedBackgroundColor = unchecked((int)0x80FFFFFF);
        private int labelBackgroundColor = unchecked((int)0xFFFFFFFF);
        private int labelTextColor = unchecked((int)0xFF000000);
        private int labelBackgroundDrawable;
        private int fabSpacing = 16;
        private int initialFabBottomMargin = 16;
        private int initialFabRightMargin = 16;
        private int initialFabSpacing = 16;
        private int labelPadding = 8;
        private int labelSpacing = 8;
        private int mainFabSize;
        private int secondaryFabSize = 1;
        private int maxButtonHeight;
        private int maxButtonWidth;
        private MenuInflater inflater;
        private IMenu options;
        private Drawable mainCollapsedDrawable;
        private Drawable mainExpandedDrawable;
        private OneMoreFabUtils.Direction state = OneMoreFabUtils.Direction.COLLAPSED;

        public OneMoreFabValues(Context context)
        {
            this.context = context;
        }

        public float getChildElevation() => childElevation;
        public bool getCloseOnClick() => closeOnClick;
        public void setCloseOnClick(bool value) => closeOnClick = value;
        public bool getEnableMainAsAction() => enableMainAsAction;
        public void setEnableMainAsAction(bool value) => enableMainAsAction = value;
        public bool getRotateMainButton() => rotateMainButton;
        public void setRotateMainButton(bool value) => rotateMainButton = value;
        public int getColorMainButton() => colorMainButton;
        public void setColorMainButton(int value) => colorMainButton = value;
        public int getColorSecondaryButtons() => colorSecondaryButtons;
        public void setColorSecondaryButtons(int value) => colorSecondaryButtons = value;
        public int getExpandedBackgroundColor() => expandedBackgroundColor;
        public void setExpandedBackgroundColor(int value) => expandedBackgroundColor = value;
        public int getLabelBackgroundColor() => labelBackgroundColor;
        public void setLabelBackgroundColor(int value) => labelBackgroundColor = value;
        public int getLabelTextColor() => labelTextColor;
        public void setLabelTextColor(int value) => labelTextColor = value;
        public int getLabelBackgroundDrawable() => labelBackgroundDrawable;
        public void setLabelBackgroundDrawable(int value) => labelBackgroundDrawable = value;
        public int getFabSpacing() => fabSpacing;
        public void setFabSpacing(int value) => fabSpacing = value;
        public int getInitialFabBottomMargin() => initialFabBottomMargin;
        public int getInitialFabRightMargin() => initialFabRightMargin;
        public int getInitialFabSpacing() => initialFabSpacing;
        public int getLabelPadding() => labelPadding;
        public int getLabelSpacing() => labelSpacing;
        public int getMainFabSize() => mainFabSize;
        public void setMainFabSize(int value) => mainFabSize = value;
        public int getSecondaryFabSize() => secondaryFabSize;
        public void setSecondaryFabSize(int value) => secondaryFabSize = value;
        public int getMaxButtonHeight() => maxButtonHeight;
        public void setMaxButtonHeight(int value) => maxButtonHeight = value;
        public int getMaxButtonWidth() => maxButtonWidth;
        public void setMaxButtonWidth(int value) => maxButtonWidth = value;
        public MenuInflater getInflater() => inflater;
        public void setInflater(MenuInflater value) => inflater = value;
        public IMenu getOptions() => options;
        public void setOptions(IMenu value) => options = value;
        public Drawable getMainCollapsedDrawable() => mainCollapsedDrawable;
        public void setMainCollapsedDrawable(Drawable value) => mainCollapsedDrawable = value;
        public Drawable getMainExpandedDrawable() => mainExpandedDrawable;
        public void setMainExpandedDrawable(Drawable value) => mainExpandedDrawable = value;
        public OneMoreFabUtils.Direction getState() => state;
        public void setState(OneMoreFabUtils.Direction value) => state = value;

        public OneMoreFabValues copy(Context context)
        {
            var copy = (OneMoreFabValues)MemberwiseClone();
            copy.context = context;
            return copy;
        }

        // Takes each attribute that names one of the values (colours as #RRGGBB or #AARRGGBB, sizes as 16, 16dp or 16px at a density of 1, flags as true/false); other attributes belong to the view.
        public void initializeValues(IAttributeSet attrs)
        {
            for (int i = 0; i < attrs.AttributeCount; i++)
            {
                FieldInfo field = GetType().GetField(attrs.GetAttributeName(i), BindingFlags.Instance | BindingFlags.NonPublic);
                if (field != null && field.Name != nameof(context))
                {
                    field.SetValue(this, Parse(attrs.GetAttributeValue(i), field.FieldType));
                }
            }
        }

        private static object Parse(string value, Type type)
        {
            if (type == typeof(bool))
            {
                return bool.Parse(value);
            }
            if (type != typeof(int) && type != typeof(float))
            {
                throw new NotSupportedException("OneMoreFabValues attribute of type " + type.Name + ": " + value);
            }
            if (value.StartsWith("#"))
            {
                uint argb = Convert.ToUInt32(value.Substring(1), 16);
                return unchecked((int)(value.Length == 7 ? argb | 0xFF000000 : argb));
            }
            float number = float.Parse(value.TrimEnd('d', 'i', 'p', 's', 'x'), CultureInfo.InvariantCulture);
            return type == typeof(float) ? number : (object)(int)number;
        }
    }
}
