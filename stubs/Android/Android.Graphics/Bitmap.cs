// Stand-in for the Android platform: a bitmap keeps its size and bytes (BitmapFactory reads a PNG or JPEG header); nothing is drawn.
using System;

namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public byte[] Bytes { get; set; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            return new Bitmap { Width = width, Height = height, Bytes = new byte[width * height * 4] };
        }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
        {
            // The source bytes are shared, not resampled, unlike Android, which makes a new scaled
            // bitmap.
            return new Bitmap { Width = dstWidth, Height = dstHeight, Bytes = src.Bytes };
        }

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config();

            private Config()
            {
            }
        }
    }

    public static class BitmapFactory
    {
        // Null when the bytes are neither a PNG nor a JPEG, as on Android.
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            // Android also decodes GIF, WebP and BMP, which give null here, and Bytes keeps the
            // encoded file rather than pixels.
            var bytes = new ReadOnlySpan<byte>(data, offset, length);
            if (bytes.Length >= 24 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
            {
                return new Bitmap { Width = BigEndian(bytes, 16, 4), Height = BigEndian(bytes, 20, 4), Bytes = bytes.ToArray() };
            }
            for (int i = 2; bytes.Length > 1 && bytes[0] == 0xFF && bytes[1] == 0xD8 && i + 9 < bytes.Length && bytes[i] == 0xFF; i += 2 + BigEndian(bytes, i + 2, 2))
            {
                if (bytes[i + 1] >= 0xC0 && bytes[i + 1] <= 0xC3)
                {
                    return new Bitmap { Width = BigEndian(bytes, i + 7, 2), Height = BigEndian(bytes, i + 5, 2), Bytes = bytes.ToArray() };
                }
            }
            return null;
        }

        private static int BigEndian(ReadOnlySpan<byte> bytes, int at, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | bytes[at + i];
            }
            return value;
        }
    }
}
