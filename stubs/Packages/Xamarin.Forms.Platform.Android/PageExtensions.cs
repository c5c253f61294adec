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
    /// labels, one a line, in tree order.
    /// </summary>
    public class PageView : FrameLayout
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

        static IEnumerable<string> Tekstovi(Element element)
        {
            if (element is VisualElement vidljiv && !vidljiv.IsVisible)
            {
                return Enumerable.Empty<string>();
            }
            var tekst = element is Label label ? new[] { label.Text } : Enumerable.Empty<string>();
            return tekst.Concat(((IElementController)element).LogicalChildren.SelectMany(Tekstovi));
        }
    }
}
