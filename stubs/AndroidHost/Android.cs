// Stand-in for Mono.Android on a device and the Android build's resource designer: what MainActivity calls,
// doing the work for real (layout from Resources/, assets from Assets/, preferences kept in a file).
using System.Text.Json;
using System.Xml.Linq;
using _Microsoft.Android.Resource.Designer;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Views;

namespace _Microsoft.Android.Resource.Designer
{
    public class ResourceConstant
    {
        public class Layout { public const int activity_main = 1; }
        public class Id
        {
            public const int Title_layout = 1, NameEt = 2, BirthEt = 3, chkArly = 4, Makebtn = 5, Aboutbtn = 6, Main_layout = 7,
                TextView2 = 8, TextView3 = 9, TextView11 = 10, TextView7 = 11, TextView4 = 12, TextView6 = 13, TextView5 = 14,
                TextView9 = 15, TextView8 = 16, TextView10 = 17, Copybtn = 18, Backbtn = 19;
        }
    }
}

namespace Android.App
{
    public class ActivityAttribute : Attribute { public string Label, Icon; public bool MainLauncher; }

    public class Activity : Context
    {
        public View Content;
        readonly List<View> views = new List<View>();
        public void Launch() => OnCreate(null);
        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
        /// <summary>
        /// Unlike Android, which searches only the current content view, this looks through every
        /// view inflated so far, so after a second SetContentView the first match can be a view
        /// from an earlier layout.
        /// </summary>
        public T FindViewById<T>(int id) where T : View => (T)views.Find(view => view.Id == id);

        public void SetContentView(int layoutResID)
        {
            string name = typeof(ResourceConstant.Layout).GetFields().First(f => (int)f.GetValue(null) == layoutResID).Name;
            Content = Inflate(XElement.Load(Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml")));
        }

        View Inflate(XElement xml)
        {
            // A tag with no matching Android.Widget class becomes a plain View here, whereas
            // Android's inflater throws.
            View view = (View)Activator.CreateInstance(Type.GetType("Android.Widget." + xml.Name.LocalName) ?? typeof(View));
            views.Add(view);
            view.Xml = xml;
            if (view.Attr("id") is string id) view.Id = (int)typeof(ResourceConstant.Id).GetField(id.Split('/')[1]).GetValue(null);
            if (view is Widget.TextView text) text.Text = view.Attr("text") ?? "";
            view.Visibility = Enum.Parse<ViewStates>(view.Attr("visibility") ?? "visible", true);
            view.Children = xml.Elements().Select(Inflate).ToList();
            return view;
        }
    }
}

namespace Android.Views
{
    /// <summary>
    /// This enum has no Gone state, unlike Android's, so a layout with visibility="gone" fails to
    /// parse.
    /// </summary>
    public enum ViewStates { Visible, Invisible }

    public class View
    {
        public int Id;
        public ViewStates Visibility;
        public List<View> Children;
        public XElement Xml;
        public string Attr(string name) => (string)Xml.Attribute(XNamespace.Get("http://schemas.android.com/apk/res/android") + name);
    }
}

namespace Android.Widget
{
    public class LinearLayout : View { }
    public class EditText : TextView { }
    public class TextView : View { public string Text; public int Length() => Text.Length; }

    public class Button : TextView
    {
        public event EventHandler Click;
        public virtual void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    public class CheckBox : Button
    {
        public bool Checked;
        public override void PerformClick() { Checked = !Checked; base.PerformClick(); }
    }

    public enum ToastLength { Short, Long }

    public record Toast(string Text)
    {
        /// <summary>
        /// The duration is ignored, and Show only prints the text to the console.
        /// </summary>
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public void Show() => Console.WriteLine("Toast: " + Text);
    }
}

namespace Android.Content
{
    public enum FileCreationMode { Private }
    public interface ISharedPreferences { string GetString(string key, string defValue); int GetInt(string key, int defValue); ISharedPreferencesEditor Edit(); }
    public interface ISharedPreferencesEditor { ISharedPreferencesEditor PutString(string key, string value); ISharedPreferencesEditor PutInt(string key, int value); bool Commit(); }

    class Preferences(string path) : ISharedPreferences, ISharedPreferencesEditor
    {
        readonly Dictionary<string, string> values = File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) : new();
        public string GetString(string key, string defValue) => values.GetValueOrDefault(key, defValue);
        public int GetInt(string key, int defValue) => int.Parse(GetString(key, defValue.ToString()));
        /// <summary>
        /// Edit returns the preferences object itself, so Put calls are readable before Commit,
        /// unlike Android, where edits wait until they are committed.
        /// </summary>
        public ISharedPreferencesEditor Edit() => this;
        public ISharedPreferencesEditor PutString(string key, string value) { values[key] = value; return this; }
        public ISharedPreferencesEditor PutInt(string key, int value) => PutString(key, value.ToString());
        public bool Commit() { File.WriteAllText(path, JsonSerializer.Serialize(values)); return true; }
    }

    public class Context
    {
        public const string ClipboardService = "clipboard";
        public static string DataDir = AppContext.BaseDirectory;
        readonly ClipboardManager clipboard = new ClipboardManager();
        public AssetManager Assets { get; } = new AssetManager();
        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) => new Preferences(Path.Combine(DataDir, name + ".json"));
        /// <summary>
        /// Any other service name gives null here, while Android returns that system service.
        /// </summary>
        public object GetSystemService(string name) => name == ClipboardService ? clipboard : null;
    }

    public class ClipboardManager { public ClipData PrimaryClip; }
    /// <summary>
    /// The label is dropped and only the text is kept.
    /// </summary>
    public record ClipData(string Text) { public static ClipData NewPlainText(string label, string text) => new ClipData(text); }
}

namespace Android.Content.Res
{
    public class AssetManager { public Stream Open(string fileName) => File.OpenRead(Path.Combine(AppContext.BaseDirectory, "Assets", fileName)); }
}

namespace Android.Content.PM { public enum Permission { Granted } }
namespace Android.OS { public class Bundle { } }
namespace Android.Runtime { public class GeneratedEnumAttribute : Attribute { } }
namespace Android.Net { }
namespace Android.Util { public static class Log { public static void Error(string tag, string msg) => Console.Error.WriteLine(tag + ": " + msg); } }

namespace Java.IO
{
    public class InputStreamReader(Stream stream) : StreamReader(stream) { }
    public class BufferedReader(StreamReader reader) : StreamReader(reader.BaseStream) { public bool Ready() => Peek() >= 0; }
}
