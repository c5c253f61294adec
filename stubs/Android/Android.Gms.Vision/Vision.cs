// Stand-in for Google Play Services Vision: a camera source feeds its detector; the device's camera (Device.Scan) shows it a code.
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Views;

namespace Android.Gms.Vision
{
    public abstract class Detector : Java.Lang.Object
    {
        internal IProcessor Processor { get; private set; }

        public void SetProcessor(IProcessor processor)
        {
            Processor = processor;
        }

        // What this detector finds in a frame that shows the given text as a code.
        internal abstract SparseArray Detect(string code);

        public interface IProcessor
        {
            void ReceiveDetections(Detections detections);
            void Release();
        }

        public class Detections : Java.Lang.Object
        {
            internal Detections(SparseArray detectedItems)
            {
                DetectedItems = detectedItems;
            }

            public SparseArray DetectedItems { get; }
        }
    }

    public class CameraSource : Java.Lang.Object
    {
        private readonly Detector detector;

        private CameraSource(Detector detector)
        {
            this.detector = detector;
        }

        // The camera needs the CAMERA permission, as on Android.
        public CameraSource Start(ISurfaceHolder surfaceHolder)
        {
            if (Support.V4.Content.ContextCompat.CheckSelfPermission(Android.App.Application.Context, Manifest.Permission.Camera) != Content.PM.Permission.Granted)
            {
                throw new Java.Lang.RuntimeException("SecurityException: camera permission not granted");
            }
            Device.Camera = this;
            return this;
        }

        public void Stop()
        {
            if (Device.Camera == this)
            {
                Device.Camera = null;
            }
        }

        // One frame: the detector's finds go to its processor, on the camera's thread.
        internal void Show(string code)
        {
            detector.Processor?.ReceiveDetections(new Detector.Detections(detector.Detect(code)));
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Detector detector;

            public Builder(Context context, Detector detector)
            {
                this.detector = detector;
            }

            public Builder SetRequestedPreviewSize(int width, int height)
            {
                return this;
            }

            public Builder SetAutoFocusEnabled(bool autoFocusEnabled)
            {
                return this;
            }

            public CameraSource Build()
            {
                return new CameraSource(detector);
            }
        }
    }
}
