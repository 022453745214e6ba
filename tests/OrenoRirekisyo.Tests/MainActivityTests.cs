/*
 * These tests drive MainActivity through the stub host by setting fields and performing clicks
 * directly, then compare the screen text that Launcher.Screen renders. The constructor gives each
 * test a fresh data directory and redirects console output, so saved preferences and printed
 * toasts start empty. Relaunching a new activity checks which inputs survive through the saved
 * preferences. Expected résumé lines are built from the lib.txt asset as regex alternations, and
 * the expected ages come from the current year.
 */
using Android.Content;
using Android.Widget;
using Xunit;
using static OrenoRirekisyo.Resource.Id;

namespace OrenoRirekisyo.Tests;

public class MainActivityTests
{
    readonly StringWriter output = new StringWriter();
    readonly int now = DateTime.Now.Year;
    MainActivity activity;

    public MainActivityTests()
    {
        // With a new empty directory, nothing is saved before the first launch, so the defaults on
        // screen are the ones asserted in LaunchFillsEntryScreenFromSavedInputs.
        Context.DataDir = Directory.CreateTempSubdirectory().FullName;
        // Toast.Show writes to the console, so toasts collect in output.
        Console.SetOut(output);
        Launch();
    }

    void Launch()
    {
        activity = new MainActivity();
        activity.Launch();
    }

    /// <summary>
    /// Checked is set directly rather than clicked, so the box ends in exactly the requested state.
    /// Digit-only input is not checked here either.
    /// </summary>
    void Make(string name, string year, bool early = false)
    {
        activity.FindViewById<EditText>(NameEt).Text = name;
        activity.FindViewById<EditText>(BirthEt).Text = year;
        activity.FindViewById<CheckBox>(chkArly).Checked = early;
        Tap(Makebtn);
    }

    void Tap(int id) => activity.FindViewById<Button>(id).PerformClick();
    string Screen() => Launcher.Screen(activity);

    [Fact]
    public void LaunchFillsEntryScreenFromSavedInputs()
    {
        Assert.Equal("NameEt: \nBirthEt: 1968\nchkArly [ ] 早生まれ\nMakebtn 作成\nAboutbtn 情報", Screen());
        Make("山田", "1990", true);
        Launch();
        Assert.StartsWith("NameEt: 山田\nBirthEt: 1990\nchkArly [x] 早生まれ\n", Screen());
    }

    [Fact]
    public void MakeShowsResumeFromLibSections()
    {
        // Splitting on '[' makes lib[0] the text before the first section. Each section drops its
        // header line and joins the rest into a group, so "[x]\na\nb" becomes "(a|b)", which
        // matches any one of its entries.
        string[] lib = new StreamReader(activity.Assets.Open("lib.txt")).ReadToEnd().Split('[').Select(section => "(" + string.Join("|", section.Split('\n', StringSplitOptions.RemoveEmptyEntries).Skip(1)) + ")").ToArray();
        foreach (int early in new[] { 0, 1 })
        {
            Make("山田", "1990", early == 1);
            // With early birth, every school date moves one year back, so for 1990 the elementary
            // school line reads 2002年3月.
            int y = 1990 - early;
            Assert.Matches($"^氏名:山田\n.+\n1990年 : {lib[1]}生まれる\n{y + 13}年3月 : {lib[2]}小学校卒業\n{y + 16}年3月 : {lib[2]}中学校卒業\n"
                + $"{y + 19}年3月 : {lib[2]}高校卒業\n({y + 23}年3月 : {lib[2]}大学卒業\n{y + 23}年4月 : {lib[4]}となる|"
                + $"{y + 19}年4月 : {lib[3]}として生まれ変わる\n)\n{lib[5]}\n{lib[6]}\nCopybtn", Screen());
        }
    }

    [Fact]
    public void MakeWithEmptyFieldToastsAndSavesNothing()
    {
        Make("", "1990");
        Assert.Equal("Toast: 情報を入力してください\n", output.ToString());
        Assert.StartsWith("NameEt: \nBirthEt: 1990\n", Screen());
        Launch();
        Assert.StartsWith("NameEt: \nBirthEt: 1968\n", Screen());
    }

    [Fact]
    public void AgeShowsOnlyFrom23To120YearsBack()
    {
        // The pairs test both sides of each edge: 22 and 121 years back show an empty age line.
        foreach ((int back, string age) in new[] { (22, ""), (23, "(23歳)"), (120, "(120歳)"), (121, "") })
        {
            Make("山田", (now - back).ToString());
            Assert.StartsWith($"氏名:山田\n{age}\n", Screen());
        }
    }

    [Fact]
    public void CopyPutsResumeOnClipboard()
    {
        Make("山田", "1990");
        Tap(Copybtn);
        string clip = ((ClipboardManager)activity.GetSystemService(Context.ClipboardService)).PrimaryClip.Text;
        Assert.StartsWith($"履歴書\n氏名:山田({now - 1990}歳)\n\n", clip);
        Assert.EndsWith("\n以上", clip);
        // The range [2..^2] drops the name and age lines and the last two screen lines, and each
        // remaining résumé line must appear in the copied text.
        Assert.All(Screen().Split('\n')[2..^2], line => Assert.Contains(line, clip));
    }

    [Fact]
    public void BackReturnsToEntryScreenAndAboutToasts()
    {
        Make("山田", "1990");
        Tap(Backbtn);
        Tap(Aboutbtn);
        Assert.StartsWith("NameEt: 山田\nBirthEt: 1990\n", Screen());
        // Only the About toast is expected, since a Make with both fields filled prints no toast.
        Assert.Equal("Toast: 俺の履歴書 by PrireZa(C)1998/2014/2021\n", output.ToString());
    }
}
