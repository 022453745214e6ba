/*
 * Generates a joke résumé. On creation it loads phrase lists from the bundled lib.txt asset, fills
 * the title form with the last saved name, birth year and checkbox state, and wires four buttons.
 * The make button saves the inputs and reads them back into fields. It then fills the name/age
 * line and the randomly picked history lines, hides the title form and shows the main form.
 * GamenSet2 also builds TotalText, which the copy button puts on the clipboard, and the back
 * button swaps the forms again.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.OS;
using Java.IO;
using Android.Net;
using Android.Content;
using Android.Util;
using Android.Content.Res;

namespace OrenoRirekisyo
{
    [Activity(Label = "@string/app_name", MainLauncher = true, Icon = "@drawable/ic_114")]
    public partial class MainActivity : Activity
    {
        /// <summary>
        /// Phrase table from lib.txt: the first index is the section, in header order, and the
        /// second is the entry within it, up to 10 sections of 100 entries.
        /// </summary>
        string[,] Text = new string[10, 100];
        /// <summary>
        /// Entry count per section, used as the exclusive bound for random picks so indexes stay
        /// from 0 to count-1.
        /// </summary>
        int[] MaxKazu = new int[10];
        /// <summary>
        /// Placeholder until OnCreate sets the current year used for the age check.
        /// </summary>
        int NowYear = -9999;

        /// <summary>
        /// Plain-text résumé assembled by GamenSet2 for the clipboard.
        /// </summary>
        string TotalText;

        int BornIn;
        string Nenreitxt;
        string MyName;
        /// <summary>
        /// True when the early-birth checkbox was saved checked, which shifts every graduation and
        /// job year one earlier.
        /// </summary>
        bool Hayaumare;

        TextView tx1;
        TextView tx2;
        TextView tx3;
        TextView tx4;
        TextView tx5;
        TextView tx6;
        TextView tx7;
        TextView tx8;
        EditText et1;
        EditText et2;
        CheckBox chkHayau;

        LinearLayout Titleform;
        LinearLayout Mainform;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.activity_main);

            // Phrases are loaded before any button can trigger generation.
            FileRead();

            NowYear = DateTime.Now.Year;


            Button btn1 = FindViewById<Button>(Resource.Id.Aboutbtn);
            Button btn2 = FindViewById<Button>(Resource.Id.Copybtn);
            Button btn3 = FindViewById<Button>(Resource.Id.Backbtn);
            Button btn4 = FindViewById<Button>(Resource.Id.Makebtn);
            Mainform = FindViewById<LinearLayout>(Resource.Id.Main_layout);
            Titleform = FindViewById<LinearLayout>(Resource.Id.Title_layout);

            btn1.Click += delegate {SetAbout(); };
            btn2.Click += delegate {SetCopy(); };
            btn3.Click += delegate {GetBack(); };
            btn4.Click += delegate { Makerireki(); };

            Title();
        }
        public void SetCopy()
        {
            CopyClip();         

        }
        public void CopyClip()
        {
            ClipboardManager cm = (ClipboardManager)GetSystemService(ClipboardService);
            // Replaces the clipboard content with whatever GamenSet2 last built, under the given
            // label.
            cm.PrimaryClip = ClipData.NewPlainText("履歴書", TotalText);
        }
        public void SetAbout()
        {
            Toast.MakeText(this, "俺の履歴書 by PrireZa(C)1998/2014/2021", ToastLength.Long).Show();
        }
        public void GetBack()
        {

            // Invisible, unlike Gone, keeps the main form's layout space while the input form is
            // shown.
            Titleform.Visibility = ViewStates.Visible;
            Mainform.Visibility = ViewStates.Invisible;
        }

        public void FileRead()
        {
            // Expects one line to skip, then sections that each open with a line starting with
            // "[".
            BufferedReader br = new BufferedReader(new InputStreamReader(this.Assets.Open("lib.txt")));

            int Y = -1;
            int X = -1;

            try
            {
                // The first line is consumed and discarded, so data starts on the second line.
                String l = br.ReadLine();
                while (br.Ready())
                {
                    l = br.ReadLine();
                    // A header stores the previous section's count, moves to the next row and
                    // reads the following line at once, so header text is never stored. For
                    // example, the lines "[a]", "x", "y", "[b]" put x and y in row 0, and then
                    // MaxKazu[0] becomes 2.
                    if (l.StartsWith("["))
                    {
                        if (Y >= 0)
                        {
                            MaxKazu[Y] = X;
                        }

                        Y++;
                        X = 0;
                        l = br.ReadLine();
                    }
                    Text[Y, X] = l;
                    X++;
                }
                br.Close();
            }catch(Exception e)
            {
                // Read errors are only logged, and the arrays keep whatever was filled before the
                // failure.
                Log.Error("PrireZa", e.ToString());
            }
        }

        public void GamenSet1()
        {
            tx1 = FindViewById<TextView>(Resource.Id.TextView2);
            tx2 = FindViewById<TextView>(Resource.Id.TextView3);

            tx1.Text = "氏名:" + MyName;
            // Age shows only from 23 to 120 years after birth, inclusive. For example, born 1968
            // in 2021 lies within 1991..2088 and gives "(53歳)".
            if (NowYear < BornIn + 23 || NowYear > BornIn + 120)
            {
                Nenreitxt = "";
            }
            else
            {
                Nenreitxt = "(" + (NowYear - BornIn).ToString() + "歳)";
            }

            tx2.Text = Nenreitxt;
        }        

        public void GamenSet2()
        {
            string ln1;
            string ln2;
            string ln3;
            string ln4;
            string ln5;
            string ln6;
            string ln7;
            string ln8;
            string ln9;

            Random rd = new Random();

            // Subtracted from each school year. For example, born 1968 gives 1981, 1984, 1987 and
            // 1991, or 1980, 1983, 1986 and 1990 when checked.
            int Hya = 0;
            if (Hayaumare)
            {
                Hya = -1;
            }

            // Each line picks a random entry from one section: 0 birth, 1 for all four schools, 2
            // rebirth, 3 job, 4 hobby, 5 qualification.
            ln1 = BornIn.ToString() + "年 : " + Text[0, rd.Next(MaxKazu[0])] + "生まれる";
            ln2 = (BornIn + 13 + Hya).ToString() + "年3月 : " + Text[1, rd.Next(MaxKazu[1])] + "小学校卒業";
            ln3 = (BornIn + 16 + Hya).ToString() + "年3月 : " + Text[1, rd.Next(MaxKazu[1])] + "中学校卒業";
            ln4 = (BornIn + 19 + Hya).ToString() + "年3月 : " + Text[1, rd.Next(MaxKazu[1])] + "高校卒業";
            ln5 = (BornIn + 23 + Hya).ToString() + "年3月 : " + Text[1, rd.Next(MaxKazu[1])] + "大学卒業";
            ln6 = (BornIn + 19+Hya).ToString() + "年4月 : " + Text[2, rd.Next(MaxKazu[2])] + "として生まれ変わる";
            ln7 = (BornIn + 23+Hya).ToString() + "年4月 : " + Text[3, rd.Next(MaxKazu[3])] + "となる";
            ln8 = Text[4, rd.Next(MaxKazu[4])];
            ln9 = Text[5, rd.Next(MaxKazu[5])];

            tx1 = FindViewById<TextView>(Resource.Id.TextView11);
            tx2 = FindViewById<TextView>(Resource.Id.TextView7);
            tx3 = FindViewById<TextView>(Resource.Id.TextView4);
            tx4 = FindViewById<TextView>(Resource.Id.TextView6);
            tx5 = FindViewById<TextView>(Resource.Id.TextView5);
            tx6 = FindViewById<TextView>(Resource.Id.TextView9);
            tx7 = FindViewById<TextView>(Resource.Id.TextView8);
            tx8 = FindViewById<TextView>(Resource.Id.TextView10);

            tx1.Text = ln1;
            tx2.Text = ln2;
            tx3.Text = ln3;
            tx4.Text = ln4;

            // The copy text starts with the heading, the name plus the age text (empty when out of
            // range) and the four school lines.
            TotalText = "履歴書\n氏名:" + MyName + Nenreitxt + "\n\n" + ln1 + "\n" + ln2 + "\n" + ln3 + "\n" + ln4 + "\n";

            tx5.Text = ln5;
            tx6.Text = ln7;
            // rd.Next(100) yields 0..99, so values 0 to 4 give a 5 percent chance that the rebirth
            // line replaces both university graduation and the job, in the views and in the copy
            // text.
            if (rd.Next(100) < 5)
            {
                tx5.Text = ln6;
                tx6.Text = "";
                TotalText = TotalText + ln6 + "\n\n";
            }
            else
            {
                TotalText = TotalText + ln5 + "\n" + ln7 + "\n\n";
            }
            tx7.Text = ln8;
            tx8.Text = ln9;
            TotalText = TotalText + "趣味:" + ln8 + "\n資格・特技:" + ln9 + "\n以上";
        }

        public void Title()
        {
            et1 = FindViewById<EditText>(Resource.Id.NameEt);
            et2 = FindViewById<EditText>(Resource.Id.BirthEt);
            chkHayau= FindViewById<CheckBox>(Resource.Id.chkArly);

            // Uses the same preference file and keys that Makerireki writes, with an empty name
            // and 1968 as defaults.
            ISharedPreferences prefs = this.GetSharedPreferences("OreNoRirekisyo", FileCreationMode.Private);
            MyName = prefs.GetString("Namae", "");
            // The birth year is stored as text, so it is parsed back here.
            BornIn = int.Parse(prefs.GetString("Birth", "1968"));


            et1.Text = MyName;

            et2.Text = BornIn.ToString();


            if (prefs.GetInt("Hayaumare", 0) == 1)
            {
                chkHayau.Checked = true;
            }
            else
            {
                chkHayau.Checked = false;
            }
        }

        public void Makerireki()
        {
            et1 = FindViewById<EditText>(Resource.Id.NameEt);
            et2 = FindViewById<EditText>(Resource.Id.BirthEt);
            chkHayau = FindViewById<CheckBox>(Resource.Id.chkArly);

            // The product is zero when either field is empty, so both fields are required.
            if (et1.Length() * et2.Length() == 0)
            {
                Toast.MakeText(this, "情報を入力してください", ToastLength.Short).Show();
                return;
            }
            else
            {
                ISharedPreferences prefs = this.GetSharedPreferences("OreNoRirekisyo", FileCreationMode.Private);
                ISharedPreferencesEditor editor = prefs.Edit();

                editor.PutString("Namae", et1.Text);
                editor.PutString("Birth", et2.Text);
                if (chkHayau.Checked)
                {
                    editor.PutInt("Hayaumare", 1);
                }
                else
                {
                    editor.PutInt("Hayaumare", 0);
                }
                // Commit writes synchronously, so the reads just below see the new values.
                editor.Commit();

                // The fields are refreshed from preferences rather than from the views, so they
                // match what was stored.
                MyName = prefs.GetString("Namae", "");
                BornIn = int.Parse(prefs.GetString("Birth", "1968"));

                Hayaumare = false;

                if (prefs.GetInt("Hayaumare", 0) == 1)
                {
                    Hayaumare = true;
                }

                // GamenSet1 must run first because GamenSet2 copies Nenreitxt into TotalText.
                GamenSet1();
                GamenSet2();

                Titleform.Visibility = ViewStates.Invisible;
                Mainform.Visibility = ViewStates.Visible;
            }
        }

        /// <summary>
        /// Only forwards to the base class.
        /// </summary>
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }
    }
}
