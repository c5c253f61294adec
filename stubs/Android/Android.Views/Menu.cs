// Stand-in for the Android platform: menus (options, bottom navigation, drawer, popup) and their items, inflated from the app's menu XML.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Android.Host;

namespace Android.Views
{
    public partial interface IMenu
    {
        void Clear();
        IMenuItem FindItem(int id);
        IMenuItem GetItem(int index);
        int Size();
        void SetGroupVisible(int group, bool visible);
    }

    public interface ISubMenu : IMenu
    {
        IMenuItem Add(string title);
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        bool IsChecked { get; }
        ISubMenu SubMenu { get; }
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetVisible(bool visible);
    }

    internal sealed class Menu : Java.Lang.Object, ISubMenu
    {
        internal readonly List<MenuItem> Items = new List<MenuItem>();

        public void Clear()
        {
            Items.Clear();
            Device.RequestTraversal();
        }

        public IMenuItem FindItem(int id)
        {
            foreach (MenuItem item in Items)
            {
                if (item.ItemId == id)
                {
                    return item;
                }
                IMenuItem found = item.Sub?.FindItem(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public IMenuItem GetItem(int index)
        {
            return Items[index];
        }

        public int Size()
        {
            return Items.Count;
        }

        public void SetGroupVisible(int group, bool visible)
        {
            foreach (MenuItem item in Items.Where(i => i.GroupId == group))
            {
                item.SetVisible(visible);
            }
        }

        public IMenuItem Add(string title)
        {
            var item = new MenuItem { Title = title };
            Items.Add(item);
            Device.RequestTraversal();
            return item;
        }

        // The items of a menu resource: <item android:id android:title android:visible android:checked>, <group android:id>, nested <menu>.
        internal void Inflate(int menuRes)
        {
            Inflate(AppResources.Xml(menuRes).Root, 0);
            Device.RequestTraversal();
        }

        private void Inflate(XElement menu, int group)
        {
            foreach (XElement element in menu.Elements())
            {
                if (element.Name.LocalName == "group")
                {
                    Inflate(element, AppResources.IdOf(element.Attribute(AppResources.Android + "id")?.Value) ?? 0);
                    continue;
                }
                // Any other element throws in this stub, where Android's MenuInflater skips an
                // unknown tag.
                if (element.Name.LocalName != "item")
                {
                    throw new Java.Lang.RuntimeException("InflateException: unknown menu element <" + element.Name.LocalName + ">");
                }
                var item = new MenuItem
                {
                    ItemId = AppResources.IdOf(element.Attribute(AppResources.Android + "id")?.Value) ?? 0,
                    GroupId = group,
                    Title = AppResources.Text(element.Attribute(AppResources.Android + "title")?.Value),
                    Visible = element.Attribute(AppResources.Android + "visible")?.Value != "false",
                    Checked = element.Attribute(AppResources.Android + "checked")?.Value == "true"
                };
                XElement sub = element.Element("menu");
                if (sub != null)
                {
                    item.Sub = new Menu();
                    item.Sub.Inflate(sub, 0);
                }
                // android:orderInCategory is not read, so items keep their document order, where
                // Android sorts them by their order value.
                Items.Add(item);
            }
        }
    }

    internal sealed class MenuItem : Java.Lang.Object, IMenuItem
    {
        public int ItemId { get; internal set; }
        internal int GroupId;
        internal string Title;
        internal bool Visible = true;
        internal bool Checked;
        internal Menu Sub;

        public bool IsChecked
        {
            get { return Checked; }
        }

        public ISubMenu SubMenu
        {
            get { return Sub; }
        }

        public IMenuItem SetChecked(bool @checked)
        {
            Checked = @checked;
            Device.RequestTraversal();
            return this;
        }

        public IMenuItem SetVisible(bool visible)
        {
            Visible = visible;
            Device.RequestTraversal();
            return this;
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
