// Stand-in for the Android device: the app's resources, from the XML and images embedded in its assembly; names and ids match through the app's Resource constants.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Android.Host
{
    internal static class AppResources
    {
        internal static readonly XNamespace Android = "http://schemas.android.com/apk/res/android";
        internal const int FrameworkText1 = 16908308;

        private static readonly Dictionary<int, string> frameworkNames = new Dictionary<int, string>
        {
            [global::Android.Resource.Id.Home] = "id/home",
            [FrameworkText1] = "id/text1"
        };

        private static Assembly app;
        private static Dictionary<int, string> names;
        private static Dictionary<string, int> ids;
        private static Dictionary<string, string> files;
        private static Dictionary<string, string> strings;
        private static ManifestInfo manifest;

        internal static Assembly App
        {
            get { return app ?? throw new InvalidOperationException("No app is installed on the device: call Device.Start first."); }
        }

        internal static ManifestInfo Manifest
        {
            get { return manifest ??= new ManifestInfo(XDocument.Load(App.GetManifestResourceStream(App.GetManifestResourceNames().Single(n => n.EndsWith(".AndroidManifest.xml"))))); }
        }

        // Installs an app: its Resource.<Kind> constants (kind/name ↔ id) and its embedded Resources/<folder>/<name>.<ext> files.
        internal static void Load(Assembly assembly)
        {
            if (assembly == app)
            {
                return;
            }
            Type resource = assembly.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedType("Layout") != null)
                ?? throw new InvalidOperationException(assembly.GetName().Name + " has no Resource class");
            names = new Dictionary<int, string>(frameworkNames);
            ids = new Dictionary<string, int>();
            foreach (Type kind in resource.GetNestedTypes())
            {
                foreach (FieldInfo field in kind.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)))
                {
                    string key = kind.Name.ToLowerInvariant() + "/" + field.Name;
                    int value = (int)field.GetRawConstantValue();
                    ids[key] = value;
                    names.TryAdd(value, key);
                }
            }
            files = new Dictionary<string, string>();
            foreach (string name in assembly.GetManifestResourceNames())
            {
                int start = name.IndexOf(".Resources.", StringComparison.Ordinal);
                string[] parts = start < 0 ? null : name.Substring(start + 11).Split('.');
                if (parts != null && parts.Length == 3)
                {
                    // Density folders (drawable_hdpi) serve as drawable; other qualified folders (values_hr…) are not read.
                    string folder = parts[0].StartsWith("drawable") || parts[0].StartsWith("mipmap") ? parts[0].Split('_')[0] : parts[0];
                    files[folder + "/" + parts[1] + "." + parts[2]] = name;
                }
            }
            app = assembly;
            manifest = null;
            strings = new Dictionary<string, string>();
            foreach (string values in files.Keys.Where(k => k.StartsWith("values/")).ToList())
            {
                foreach (XElement element in Load(values).Root.Elements())
                {
                    strings["@" + element.Name.LocalName + "/" + element.Attribute("name")?.Value] = Unescape(element.Value);
                }
            }
        }

        // "layout/login" for an id, or null when nothing has that id.
        internal static string NameOf(int id)
        {
            return names != null && names.TryGetValue(id, out string name) ? name : frameworkNames.GetValueOrDefault(id);
        }

        internal static int Id(string kind, string name)
        {
            if (ids.TryGetValue(kind + "/" + name, out int id))
            {
                return id;
            }
            // A missing resource throws a RuntimeException that names Resources$NotFoundException
            // only in its message, unlike Android's Resources.NotFoundException type, so a catch
            // of that type does not see it.
            return frameworkNames.FirstOrDefault(p => p.Value == kind + "/" + name).Key is int framework && framework != 0
                ? framework
                : throw new Java.Lang.RuntimeException("Resources$NotFoundException: the app has no Resource." + char.ToUpper(kind[0]) + kind.Substring(1) + "." + name);
        }

        internal static int? TryId(string kind, string name)
        {
            string key = kind + "/" + name;
            return ids != null && ids.TryGetValue(key, out int id) ? id : frameworkNames.FirstOrDefault(p => p.Value == key).Key is int framework && framework != 0 ? framework : (int?)null;
        }

        // "@+id/name", "@id/name" or "@android:id/name" as an id; null stays null.
        internal static int? IdOf(string reference)
        {
            if (reference == null)
            {
                return null;
            }
            Match match = Regex.Match(reference, @"^@\+?(android:)?id/(\w+)$");
            return match.Success ? Id("id", match.Groups[2].Value) : throw new Java.Lang.RuntimeException("InflateException: bad id " + reference);
        }

        // An attribute's text: a literal, or a @string/ reference.
        internal static string Text(string value)
        {
            if (value == null || !value.StartsWith("@string/"))
            {
                return value == null ? null : Unescape(value);
            }
            Id("string", value.Substring(8));
            return strings.TryGetValue(value, out string text) ? text : throw new Java.Lang.RuntimeException("Resources$NotFoundException: no text for " + value + " in values/strings.xml");
        }

        internal static string String(int id)
        {
            string name = NameOf(id);
            return name != null && name.StartsWith("string/") ? Text("@" + name) : throw new Java.Lang.RuntimeException("Resources$NotFoundException: String resource ID #0x" + id.ToString("x"));
        }

        // The XML file of a layout, menu or drawable id.
        internal static XDocument Xml(int id)
        {
            return Load(File(id, "xml"));
        }

        internal static byte[] Bytes(int id, out string extension)
        {
            string key = File(id, "png", "jpg", "xml");
            extension = Path.GetExtension(key);
            using var stream = App.GetManifestResourceStream(files[key]);
            using var memory = new MemoryStream();
            stream.CopyTo(memory);
            return memory.ToArray();
        }

        private static string File(int id, params string[] extensions)
        {
            string name = NameOf(id) ?? throw new Java.Lang.RuntimeException("Resources$NotFoundException: Resource ID #0x" + id.ToString("x"));
            return extensions.Select(e => name + "." + e).FirstOrDefault(files.ContainsKey)
                ?? throw new Java.Lang.RuntimeException("Resources$NotFoundException: Resources/" + name + "." + string.Join("|", extensions) + " is not in the app");
        }

        private static XDocument Load(string file)
        {
            using var stream = App.GetManifestResourceStream(files[file]);
            return XDocument.Load(stream);
        }

        // As aapt reads resource text: surrounding quotes go, \n \t \' \" \\ \@ are escapes, runs of white space become one space.
        private static string Unescape(string text)
        {
            text = text.Trim();
            if (text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"')
            {
                text = text.Substring(1, text.Length - 2);
            }
            else
            {
                text = Regex.Replace(text, @"\s+", " ");
            }
            return Regex.Replace(text, @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value);
        }

        internal sealed class ManifestInfo
        {
            internal ManifestInfo(XDocument xml)
            {
                Package = xml.Root.Attribute("package")?.Value;
                VersionName = xml.Root.Attribute(Android + "versionName")?.Value;
                Label = Text(xml.Root.Element("application")?.Attribute(Android + "label")?.Value);
                Permissions = xml.Root.Elements("uses-permission").Select(e => e.Attribute(Android + "name")?.Value).ToList();
            }

            internal string Package { get; }
            internal string VersionName { get; }
            internal string Label { get; }
            internal IReadOnlyList<string> Permissions { get; }
        }
    }
}
