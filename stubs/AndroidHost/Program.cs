// The launcher plays the device: it starts MainActivity, prints the screen and takes input lines (see README).
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using OrenoRirekisyo;

public static class Launcher
{
    static void Main()
    {
        MainActivity activity = new MainActivity();
        activity.Launch();
        ClipData clip = null;
        Console.WriteLine(Screen(activity));
        for (string line; (line = Console.ReadLine()) != null; Console.WriteLine("----\n" + Screen(activity)))
        {
            string[] words = line.Trim().Split(' ', 2).Append("").ToArray();
            View view = Shown(activity.Content).FirstOrDefault(v => Name(v) == words[0]);
            if (view is Button button && words[1] == "") button.PerformClick();
            else if (view is EditText edit && (edit.Attr("inputType") != "number" || words[1].All(char.IsAsciiDigit))) edit.Text = words[1];
            else Console.WriteLine(words[0] + (view == null ? " is not on screen" : view is EditText ? " takes digits only" : " cannot take that"));
            ClipboardManager clipboard = (ClipboardManager)activity.GetSystemService(Context.ClipboardService);
            if (clipboard.PrimaryClip != clip) Console.WriteLine("Clipboard:\n" + (clip = clipboard.PrimaryClip).Text);
        }
    }

    public static string Screen(Activity activity) => string.Join("\n", Shown(activity.Content).OfType<TextView>().Select(view => view switch
    {
        CheckBox check => Name(check) + (check.Checked ? " [x] " : " [ ] ") + check.Text,
        Button button => Name(button) + " " + button.Text,
        EditText edit => Name(edit) + ": " + edit.Text,
        _ => view.Text,
    }));

    static IEnumerable<View> Shown(View view) => view.Visibility == ViewStates.Visible ? view.Children.SelectMany(Shown).Prepend(view) : [];
    static string Name(View view) => view.Attr("id")?.Split('/')[1];
}
