using Android.Content;
using Android.Widget;
using Xunit;
using static OrenoRirekisyo.Resource.Id;

namespace OrenoRirekisyo.Tests;

public class MainActivityTests
{
    readonly StringWriter output = new StringWriter();
    MainActivity activity;

    public MainActivityTests()
    {
        Context.DataDir = Directory.CreateTempSubdirectory().FullName;
        Console.SetOut(output);
        Launch();
    }

    void Launch()
    {
        activity = new MainActivity();
        activity.Launch();
    }

    void Make(string name, string year, bool early = false)
    {
        activity.FindViewById<EditText>(NameEt).Text = name;
        activity.FindViewById<EditText>(BirthEt).Text = year;
        activity.FindViewById<CheckBox>(chkArly).Checked = early;
        activity.FindViewById<Button>(Makebtn).PerformClick();
    }

    string Screen() => Launcher.Screen(activity);

    [Fact]
    public void LaunchFillsEntryScreenFromSavedInputs()
    {
        Assert.Equal("NameEt: \nBirthEt: 1968\nchkArly [ ] 早生まれ\nMakebtn 作成\nAboutbtn 情報", Screen());
        Make("山田", "1990", true);
        Launch();
        Assert.StartsWith("NameEt: 山田\nBirthEt: 1990\nchkArly [x] 早生まれ\n", Screen());
    }
}
