// Stand-in for the Android platform: builds views from the app's layout XML (element name → view type; id, text, hint, visibility, orientation, checked, enabled).
using System;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.Content;
using Android.Host;
using Android.Util;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly string[] shortPrefixes = { "Android.Widget.", "Android.Webkit.", "Android.Views." };
        private readonly Context context;

        private LayoutInflater(Context context)
        {
            this.context = context;
        }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            XElement element = AppResources.Xml(resource).Root;
            if (element.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot)
                {
                    throw new Java.Lang.RuntimeException("InflateException: <merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                }
                AddChildren(element, root);
                return root;
            }
            View view = Create(element, root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        private View Create(XElement element, ViewGroup parent)
        {
            if (element.Name.LocalName == "include")
            {
                int layout = AppResources.Id("layout", Attr(element, "layout", false).Substring(8));
                if (AppResources.Xml(layout).Root.Name.LocalName == "merge")
                {
                    Inflate(layout, parent, true);
                    return null;
                }
                View included = Inflate(layout, parent, false);
                // Width and height always come from the include tag here, as wrap_content when
                // missing. Android keeps the included layout's own size unless the include gives
                // both.
                Apply(included, element, parent);
                return included;
            }
            Type type = ViewType(element.Name.LocalName);
            var attrs = new Java.Side.AttributeSet(element.Attributes().Where(a => !a.IsNamespaceDeclaration).Select(a => (a.Name.LocalName, a.Value)).ToArray());
            ConstructorInfo withAttrs = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            View view = (View)(withAttrs != null
                ? withAttrs.Invoke(BindingFlags.DoNotWrapExceptions, null, new object[] { context, attrs }, null)
                : Activator.CreateInstance(type, BindingFlags.DoNotWrapExceptions | BindingFlags.Public | BindingFlags.Instance, null, new object[] { context }, null));
            Apply(view, element, parent);
            if (element.HasElements)
            {
                AddChildren(element, view as ViewGroup ?? throw new Java.Lang.RuntimeException("InflateException: <" + element.Name.LocalName + "> cannot hold children"));
            }
            return view;
        }

        private void AddChildren(XElement element, ViewGroup parent)
        {
            foreach (XElement child in element.Elements())
            {
                View view = Create(child, parent);
                if (view != null)
                {
                    parent.AddView(view);
                }
            }
        }

        // Short names are framework widgets; dotted ones are support/design widgets (android.support.v4.widget.DrawerLayout) or the app's own views by full name.
        private static Type ViewType(string name)
        {
            Assembly platform = typeof(View).Assembly;
            Type type = !name.Contains('.')
                ? shortPrefixes.Select(p => platform.GetType(p + name)).FirstOrDefault(t => t != null)
                : AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null)
                    ?? platform.GetType(string.Join(".", name.Split('.').Select(s => char.ToUpperInvariant(s[0]) + s.Substring(1))));
            return type != null && typeof(View).IsAssignableFrom(type) ? type : throw new Java.Lang.RuntimeException("InflateException: Error inflating class " + name);
        }

        private static void Apply(View view, XElement element, ViewGroup parent)
        {
            int? id = AppResources.IdOf(Attr(element, "id"));
            if (id != null)
            {
                view.Id = id.Value;
            }
            switch (Attr(element, "visibility"))
            {
                case "invisible":
                    view.Visibility = ViewStates.Invisible;
                    break;
                case "gone":
                    view.Visibility = ViewStates.Gone;
                    break;
            }
            if (Attr(element, "enabled") == "false")
            {
                view.Enabled = false;
            }
            if (view is TextView textView)
            {
                textView.InflateText(AppResources.Text(Attr(element, "text")), AppResources.Text(Attr(element, "hint")), Attr(element, "inputType")?.Contains("Password") == true);
            }
            if (view is ToggleButton toggle)
            {
                toggle.SetOnOff(AppResources.Text(Attr(element, "textOn")), AppResources.Text(Attr(element, "textOff")));
            }
            if (view is CompoundButton compound && Attr(element, "checked") == "true")
            {
                compound.Checked = true;
            }
            if (view is LinearLayout linear && Attr(element, "orientation") == "vertical")
            {
                linear.Orientation = Orientation.Vertical;
            }
            if (parent != null)
            {
                var layoutParams = parent.GenerateDefaultLayoutParams();
                layoutParams.Width = Size(Attr(element, "layout_width"));
                layoutParams.Height = Size(Attr(element, "layout_height"));
                view.LayoutParameters = layoutParams;
            }
        }

        private static int Size(string value)
        {
            // Units are not converted: only the leading digits are read, so "16dp" gives 16, where
            // Android gives 48 pixels at this stub's density of 3. A value with no leading digits
            // gives 0.
            return value == "match_parent" || value == "fill_parent" ? ViewGroup.LayoutParams.MatchParent : value == null || value == "wrap_content" ? ViewGroup.LayoutParams.WrapContent : int.TryParse(new string(value.TakeWhile(char.IsDigit).ToArray()), out int size) ? size : 0;
        }

        private static string Attr(XElement element, string name, bool android = true)
        {
            return element.Attribute(android ? AppResources.Android + name : name)?.Value;
        }
    }
}
