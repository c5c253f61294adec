// Stand-in for the Android platform: colours, fonts and the drawing types; Canvas drawing does nothing.
using System.Globalization;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;

        public Color(int argb)
        {
            this.argb = argb;
        }

        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public static Color LightGray => new Color(unchecked((int)0xFFD3D3D3));
        public static Color Blue => new Color(unchecked((int)0xFF0000FF));

        public int ToArgb()
        {
            return argb;
        }

        // #RRGGBB or #AARRGGBB, as Color.parseColor reads it.
        public static Color ParseColor(string colorString)
        {
            // Unlike Android, colour names such as "red" are not accepted and no leading '#' is
            // checked, and bad hex throws FormatException here rather than
            // IllegalArgumentException.
            uint value = uint.Parse(colorString.Substring(1), NumberStyles.HexNumber);
            return new Color(unchecked((int)(colorString.Length == 7 ? value | 0xFF000000 : value)));
        }
    }

    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1
    }

    public enum Format
    {
        Unknown = 0
    }

    public sealed class Typeface : Java.Lang.Object
    {
        public static readonly Typeface Default = new Typeface(TypefaceStyle.Normal);

        private readonly TypefaceStyle style;

        private Typeface(TypefaceStyle style)
        {
            this.style = style;
        }

        public static Typeface Create(Typeface family, TypefaceStyle style)
        {
            // The family is ignored, so only the style is kept, while Android derives the new
            // typeface from the given family.
            return new Typeface(style);
        }
    }

    public class Rect : Java.Lang.Object
    {
        public Rect(int left, int top, int right, int bottom)
        {
        }
    }

    public class RectF : Java.Lang.Object
    {
        public RectF(Rect r)
        {
        }
    }

    public class Xfermode : Java.Lang.Object
    {
    }

    public class PorterDuffXfermode : Xfermode
    {
        public PorterDuffXfermode(PorterDuff.Mode mode)
        {
        }
    }

    public sealed class PorterDuff : Java.Lang.Object
    {
        public sealed class Mode : Java.Lang.Object
        {
            public static readonly Mode SrcIn = new Mode();

            private Mode()
            {
            }
        }
    }

    public class Paint : Java.Lang.Object
    {
        public bool AntiAlias { get; set; }

        public Xfermode SetXfermode(Xfermode xfermode)
        {
            return xfermode;
        }
    }

    public class Canvas : Java.Lang.Object
    {
        public Canvas(Bitmap bitmap)
        {
        }

        public void DrawARGB(int a, int r, int g, int b)
        {
        }

        public void DrawOval(RectF oval, Paint paint)
        {
        }

        public void DrawBitmap(Bitmap bitmap, Rect src, Rect dst, Paint paint)
        {
        }
    }
}
