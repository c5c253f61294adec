// Stand-in for the Android platform: a bitmap keeps its size and bytes; nothing is drawn.
namespace Android.Graphics
{
    public class Bitmap : Java.Lang.Object
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public byte[] Bytes { get; set; }
    }
}
