// The launcher plays the device: it starts MainActivity, prints the screen and takes input lines (see README).
using Android.App;
using Android.Views;
using Android.Widget;
using OrenoRirekisyo;

public static class Launcher
{
    static void Main()
    {
        MainActivity activity = new MainActivity();
        activity.Launch();
        Console.WriteLine(Screen(activity));
        while (Console.ReadLine() != null)
        {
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
