// Stand-in for Xamarin.Forms' Android platform: PageExtensions.CreateSupportFragment, a support
// Fragment whose view holds the page, so the device can print the page's elements.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Xamarin.Forms.Platform.Android
{
    public static class PageExtensions
    {
        public static global::Android.Support.V4.App.Fragment CreateSupportFragment(this ContentPage view, Context context)
        {
            return new PageFragment(view, context);
        }
    }

    class PageFragment : global::Android.Support.V4.App.Fragment
    {
        readonly ContentPage page;
        readonly Context context;

        public PageFragment(ContentPage page, Context context)
        {
            this.page = page;
            this.context = context;
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return new PageView(context, page);
        }
    }

    /// <summary>
    /// The page's native view: it keeps the page; its text is the text of the page's visible
    /// labels and buttons, one a line (a horizontal layout's on one line), in tree order. A user
    /// taps a button by its text.
    /// </summary>
    public class PageView : FrameLayout, global::Android.Host.IForeignView
    {
        public PageView(Context context, Page page) : base(context)
        {
            Page = page;
        }

        public Page Page { get; }

        public override string ToString()
        {
            return string.Join("\n", Tekstovi(Page));
        }

        public System.Action Tap(string text)
        {
            Button dugme = Vidljivi(Page).OfType<Button>().FirstOrDefault(b => b.IsEnabled && b.Text == text);
            return dugme == null ? null : dugme.SendClicked;
        }

        static IEnumerable<Element> Vidljivi(Element element)
        {
            if (element is VisualElement vidljiv && !vidljiv.IsVisible)
            {
                return Enumerable.Empty<Element>();
            }
            return new[] { element }.Concat(((IElementController)element).LogicalChildren.SelectMany(Vidljivi));
        }

        static IEnumerable<string> Tekstovi(Element element)
        {
            if (element is VisualElement vidljiv && !vidljiv.IsVisible)
            {
                return Enumerable.Empty<string>();
            }
            if (element is Label label)
            {
                return new[] { label.Text };
            }
            if (element is Button dugme)
            {
                return new[] { dugme.Text };
            }
            var tekstovi = ((IElementController)element).LogicalChildren.SelectMany(Tekstovi);
            return element is StackLayout { Orientation: StackOrientation.Horizontal } ? new[] { string.Join(" ", tekstovi) } : tekstovi;
        }
    }
}
