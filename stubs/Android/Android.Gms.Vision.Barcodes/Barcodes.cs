// Stand-in for Google Play Services Vision: the barcode detector (the device's codes are QR codes).
using System;
using Android.Content;
using Android.Util;

namespace Android.Gms.Vision.Barcodes
{
    [Flags]
    public enum BarcodeFormat
    {
        QrCode = 256
    }

    public class Barcode : Java.Lang.Object
    {
        internal Barcode(string rawValue)
        {
            RawValue = rawValue;
        }

        public string RawValue { get; }
    }

    public class BarcodeDetector : Detector
    {
        private readonly BarcodeFormat formats;

        private BarcodeDetector(BarcodeFormat formats)
        {
            this.formats = formats;
        }

        /// <summary>
        /// Unlike the library, which decodes a camera frame, this returns the given text as one
        /// barcode at key 0 when QR is enabled.
        /// </summary>
        internal override SparseArray Detect(string code)
        {
            var found = new SparseArray();
            if (formats.HasFlag(BarcodeFormat.QrCode))
            {
                found.Put(0, new Barcode(code));
            }
            return found;
        }

        public class Builder : Java.Lang.Object
        {
            private BarcodeFormat formats = BarcodeFormat.QrCode;

            public Builder(Context context)
            {
            }

            public Builder SetBarcodeFormats(BarcodeFormat format)
            {
                formats = format;
                return this;
            }

            public BarcodeDetector Build()
            {
                return new BarcodeDetector(formats);
            }
        }
    }
}
