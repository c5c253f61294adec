// Stand-in for Xamarin.Forms' Android platform: Forms.Init gives the served Xamarin.Forms its
// platform services, with the device's UI thread as the main thread.
using System;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        public static void Init(Context activity, Bundle bundle)
        {
            Device.PlatformServices = new PlatformServices(SynchronizationContext.Current ?? new SynchronizationContext());
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
        }

        class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                // Returns an empty dictionary, so Device.Styles keys such as the body or title
                // style find nothing. The Android platform's provider fills these keys with its
                // text styles.
                return new ResourceDictionary();
            }
        }

        class PlatformServices : IPlatformServices
        {
            readonly SynchronizationContext ui;

            public PlatformServices(SynchronizationContext ui)
            {
                this.ui = ui;
            }

            public bool IsInvokeRequired => SynchronizationContext.Current != ui;
            /// <summary>
            /// Always reports Light. The Android platform reports the device's own dark or light
            /// setting.
            /// </summary>
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;

            public void BeginInvokeOnMainThread(Action action)
            {
                ui.Post(_ => action(), null);
            }

            public Ticker CreateTicker()
            {
                return new UiTicker(ui);
            }

            public Assembly[] GetAssemblies()
            {
                return AppDomain.CurrentDomain.GetAssemblies();
            }

            public string GetHash(string input)
            {
                return GetMD5Hash(input);
            }

            public string GetMD5Hash(string input)
            {
                return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input)));
            }

            // Android's text sizes in sp.
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Body: case NamedSize.Subtitle: return 16;
                    case NamedSize.Title: return 24;
                    case NamedSize.Header: return 96;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name)
            {
                return Color.Default;
            }

            public Task<System.IO.Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
            {
                return new HttpClient().GetStreamAsync(uri, cancellationToken);
            }

            public IIsolatedStorageFile GetUserStoreForApplication()
            {
                // Throws here. Xamarin.Forms on Android returns the app's isolated storage
                // instead.
                throw new NotSupportedException();
            }

            public void OpenUriAction(Uri uri)
            {
                // Throws here. The Android platform opens the URI through a view intent instead.
                throw new NotSupportedException();
            }

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => ui.Post(__ =>
                {
                    if (!callback())
                    {
                        timer.Dispose();
                    }
                }, null), null, interval, interval);
            }

            public void QuitApplication()
            {
            }

            // Nothing is drawn, so a view has no measured size of its own.
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
            {
                return new SizeRequest(Size.Zero);
            }
        }

        class UiTicker : Ticker
        {
            readonly SynchronizationContext ui;
            Timer timer;

            public UiTicker(SynchronizationContext ui)
            {
                this.ui = ui;
            }

            protected override void EnableTimer()
            {
                timer = new Timer(_ => ui.Post(__ => SendSignals(), null), null, 16, 16);
            }

            protected override void DisableTimer()
            {
                timer?.Dispose();
                timer = null;
            }
        }
    }
}
