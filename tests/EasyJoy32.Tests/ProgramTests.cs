using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using EasyJoy32;
using Xunit;

/// <summary>
/// One test for each thing the program does, run on the started program with the stand-in board.
/// </summary>
[Collection("App")]
public class ProgramTests
{
    private readonly App app;

    /// <summary>
    /// xUnit hands every test class in the App collection the same fixture instance, so the form
    /// and HID's static state carry over from one test to the next.
    /// </summary>
    public ProgramTests(App _app)
    {
        app = _app;
    }

    [Fact]
    public void Start_opens_the_window_lists_the_board_and_gets_its_settings()
    {
        Assert.Equal("Easy Joy 32 One v2.1.2", app.Ui(() => app.Form.Text));
        string[] languages = app.Ui(() => app.Combo("LL").Items.Cast<string>().ToArray());
        Assert.Contains("简体中文", languages);
        Assert.Contains("English", languages);
        // Substring(9) drops the nine characters of "Language=", which leaves the name of the
        // saved language to compare with the combo's selection.
        string saved = File.ReadAllLines(Path.Combine(app.Folder, "Settings.ini")).Single(l => l.StartsWith("Language=")).Substring(9);
        Assert.Equal(saved, app.Ui(() => app.Combo("LL").SelectedItem));
        Assert.Equal(new object[] { "Easy Joy 32 One No. 0" }, app.Ui(() => app.Combo("joyList").Items.Cast<object>().ToArray()));
        Assert.Equal(0, app.Ui(() => app.Combo("joyList").SelectedIndex));
        Assert.Equal(0, HID.selectedIndex);
        // GetInfo was answered: the board's calibration replaced Joy's own defaults.
        Assert.Equal(4095, HID.joy.axisList[7].maxValue);
        Assert.Equal(0, HID.joy.axisList[7].minValue);
        Assert.Equal(AxisIdentification.Dial, HID.joy.axisList[7].Identification);
    }

    /// <summary>
    /// Captures the panel on the UI thread, as the control shows it at that moment; the caller owns
    /// the bitmap and disposes it.
    /// </summary>
    private Bitmap Canvas()
    {
        return app.Ui(() =>
        {
            Panel panel = (Panel)app.Field("panel1");
            Bitmap bitmap = new Bitmap(panel.Width, panel.Height);
            panel.DrawToBitmap(bitmap, new Rectangle(0, 0, panel.Width, panel.Height));
            return bitmap;
        });
    }

    [Fact]
    public void Live_view_draws_the_board_reports_with_mode_colours_and_pressed_buttons_in_red()
    {
        // Waits for axis 0's reading to change, which shows that live reports from the board are
        // reaching the model before any pixels are checked.
        float first = HID.joy.axisList[0].GetData();
        App.Until(() => HID.joy.axisList[0].GetData() != first);
        // Switching button 127 to ButtonMode.开关 gives it a different colour from button 126 (white
        // against light gray); the finally block sets it back to ButtonMode.点击.
        app.Ui(() => HID.joy.buttonList[127].Mode = ButtonMode.开关);
        try {
            App.Until(() =>
            {
                // Takes the first pressed button and returns false, so Until polls again, unless
                // its index lies between 0 and 119.
                int pressed = HID.joy.buttonList.FindIndex(b => b.State == 1);
                if (pressed < 0 || pressed >= 120) return false;
                // The 60 ms pause covers several of the render loop's 15 ms timer frames, so the
                // canvas shows the current state before it is read.
                Thread.Sleep(60);
                using (Bitmap canvas = Canvas()) {
                    // State is read again after the capture, so a button that was released while
                    // drawing does not fail the red check; each pixel is taken 3 pixels inside the
                    // button's square.
                    return HID.joy.buttonList[pressed].State == 1
                        && canvas.GetPixel(app.Button(pressed).X + 3, app.Button(pressed).Y + 3).ToArgb() == Color.Red.ToArgb()
                        && canvas.GetPixel(app.Button(127).X + 3, app.Button(127).Y + 3).ToArgb() == Color.White.ToArgb()
                        && canvas.GetPixel(app.Button(126).X + 3, app.Button(126).Y + 3).ToArgb() == Color.LightGray.ToArgb()
                        && canvas.GetPixel(5, 5).ToArgb() == Color.FromArgb(35, 39, 48).ToArgb();
                }
            });
        }
        finally {
            app.Ui(() => HID.joy.buttonList[127].Mode = ButtonMode.点击);
        }
    }

    [Fact]
    public void Select_outlines_the_items_under_the_box_and_shows_their_rows()
    {
        // From the middle of axis 1 down to button 19 (row 1, column 1).
        app.Drag(70, 70, app.Button(19).X + 5, app.Button(19).Y + 5);
        // Enumerable.Range(1, 7) is axes 1 through 7; with button 19 at row 1, column 1, the box
        // also covers buttons 0, 1, 18 and 19.
        Assert.Equal(Enumerable.Range(1, 7), app.Ui(() => ((System.Collections.Generic.List<int>)app.Field("currentAxis")).ToArray()));
        Assert.Equal(new[] { 0, 1, 18, 19 }, app.Ui(() => ((System.Collections.Generic.List<int>)app.Field("currentButton")).ToArray()));
        // This collection is fetched once and checked again after the second drag, so that check
        // relies on the program refilling the same object.
        PropertyProps rows = (PropertyProps)app.Field("propertyProps");
        Assert.Contains(rows, r => r.ID == 100 && (int)r.Value == (int)HID.joy.axisList[1].On);
        // Row 201 shows the button's stored Count plus one.
        Assert.Contains(rows, r => r.ID == 201 && (int)r.Value == HID.joy.buttonList[0].Count + 1);
        Assert.Contains(rows, r => r.ID == 6);
        // A click on empty canvas selects nothing, and the grid keeps the board-wide rows alone.
        app.Drag(700, 600, 700, 600);
        Assert.Empty(app.Ui(() => (System.Collections.Generic.List<int>)app.Field("currentButton")));
        Assert.DoesNotContain(rows, r => r.ID >= 100);
    }

    [Fact]
    public void Edit_sends_a_report_for_every_selected_item_then_SetOK_and_shows_the_answer()
    {
        // The drag runs from y = 97 to y = 118 at x = 42, and the test expects exactly axes 2 and
        // 3 to be selected.
        app.Drag(42, 40 + 2 * 26 + 5, 42, 40 + 3 * 26);
        Assert.Equal(new[] { 2, 3 }, app.Ui(() => ((System.Collections.Generic.List<int>)app.Field("currentAxis")).ToArray()));
        string on = app.Text("OnOff").Split(',')[0];
        // The first OnOff entry, written to row 100, gives one four-byte report for each selected
        // axis (2, then 3) and then the SetOK report; a report whose second byte is 0x20 is
        // compared by its first two bytes only.
        var reports = app.Queued(() => app.Edit(100, on));
        Assert.Equal(new[] { "3 4 2 0", "3 4 3 0", "3 32" }, reports.Select(r => string.Join(" ", r.Take(r[1] == 0x20 ? 2 : 4))));
        Assert.Equal(BOOL.关, HID.joy.axisList[3].On);
        App.Until(() => app.Status("LOG") == app.Text("SetupSuccessfully"));
        // Row 101 set to 9 likewise gives one report for axis 2 and one for axis 3, each carrying
        // the value 9.
        reports = app.Queued(() => app.Edit(101, "9"));
        Assert.Equal(new byte[] { 3, 5, 2, 9 }, reports[0].Take(4));
        Assert.Equal(new byte[] { 3, 5, 3, 9 }, reports[1].Take(4));
        // Puts rows 100 and 101 back for both axes, sending the reports without checking them.
        app.Queued(() => { app.Edit(100, app.Text("OnOff").Split(',')[1]); app.Edit(101, "5"); });
        // Reports queued for two seconds while the queue is being sent each go out once, in order.
        var added = new System.Collections.Generic.List<Report>();
        // Keeps adding SetOK reports for two seconds while the channels are sending them. It then
        // stops the channels, takes what is left and clears it. The leftovers must equal the last
        // entries of added in order, so nothing was skipped, repeated or reordered while adding
        // and sending overlapped.
        for (var watch = System.Diagnostics.Stopwatch.StartNew(); watch.ElapsedMilliseconds < 2000; Thread.SpinWait(100000)) {
            added.Add(new Report(ReportMode.SetOK));
            HID.addReport(added[added.Count - 1]);
        }
        App.Set(typeof(HID), "devReady", false);
        Thread.Sleep(100);
        var left = App.Queue.ToList();
        App.Queue.Clear();
        App.Set(typeof(HID), "devReady", true);
        Assert.Equal(added.Skip(added.Count - left.Count), left);
        // The answers to the reports sent during the loop may still be arriving, so the test waits
        // for them before the next test runs.
        app.Settle();
    }

    [Fact]
    public void Get_info_fills_the_settings_from_the_board_answers()
    {
        // Each field gets a value that the board's answers will not contain, so the wait below can
        // only pass once Get info has overwritten every one of them.
        app.Ui(() =>
        {
            HID.joy.buttonDebounce = 99;
            HID.joy.PulseLow = 1;
            HID.joy.axisList[5].midValue = 1;
            HID.joy.buttonList[40].code = 0x04;
            HID.joy.name = "x";
            HID.joy.currentHat = 0;
            HID.joy.BackLightBrightness = 1;
            HID.joy.axisList[6].Identification = AxisIdentification.Wheel;
        });
        app.Click("toolStripButton3");
        App.Until(() => HID.joy.buttonDebounce == 3 && HID.joy.PulseLow == 800 && HID.joy.axisList[5].midValue == 2047
            && HID.joy.buttonList[40].code == 0xFF && HID.joy.name == "EasyJoy32" && HID.joy.currentHat == 4
            && HID.joy.BackLightBrightness == 255 && HID.joy.axisList[6].Identification == AxisIdentification.Slider);
        app.Settle();
    }

    [Fact]
    public void Test_link_shows_the_firmware_and_the_licence_state_and_offers_registration()
    {
        // The Test link answer arrives as a modal box, and after it is closed the LicenseKey
        // dialog opens.
        app.Click("toolStripButton1");
        string box = app.CloseMessageBox();
        Assert.Contains(app.Text("Version") + " ： 1.0.0", box);
        Assert.EndsWith(app.Text("Unregistered"), box);
        LicenseKey dialog = app.WaitForm<LicenseKey>();
        try {
            // The key must be three groups of eight upper-case hex digits joined by " - ", and the
            // dialog's text box shows that same key.
            Assert.Matches("^([0-9A-F]{8} - ){2}[0-9A-F]{8}$", HID.LicenseKey);
            Assert.Equal(HID.LicenseKey, app.Ui(() => ((TextBox)App.Get(dialog, "textBox1")).Text));
        }
        finally {
            // The dialog is closed even on failure, so WaitForm in a later test does not pick up
            // this one.
            app.Ui(() => dialog.Close());
        }
    }

    [Fact]
    public void Register_refuses_a_wrong_length_sends_the_key_and_the_board_refuses_it()
    {
        app.Click("toolStripButton1");
        app.CloseMessageBox();
        LicenseKey dialog = app.WaitForm<LicenseKey>();
        try {
            // The first part has only seven digits, so the click must be refused with a message
            // box while the dialog stays open.
            string[] parts = { "0123456", "89ABCDEF", "FEDCBA98", "76543210" };
            Action fill = () =>
            {
                for (int i = 0; i < 4; i++) ((TextBox)App.Get(dialog, "key" + (i + 1))).Text = parts[i];
            };
            app.Ui(fill);
            // Later is used because the refusal opens a modal box, and Invoke would wait on that
            // box.
            app.Later(() => ((System.Windows.Forms.Button)App.Get(dialog, "button1")).PerformClick());
            Assert.Equal("注册码格式不正确！", app.CloseMessageBox());
            Assert.True(app.Ui(() => dialog.Visible));
            parts[0] = "01234567";
            app.Ui(fill);
            // With eight digits in every part the click queues exactly one report: bytes 3 and 2,
            // then the four hex parts as 16 bytes in order (01234567 becomes 0x01 0x23 0x45 0x67),
            // then a zero. The board's answer and its box come only once Queued lets the channels
            // run again.
            var reports = app.Queued(() => ((System.Windows.Forms.Button)App.Get(dialog, "button1")).PerformClick());
            Assert.Equal(new byte[] { 3, 2, 0x01, 0x23, 0x45, 0x67, 0x89, 0xAB, 0xCD, 0xEF, 0xFE, 0xDC, 0xBA, 0x98, 0x76, 0x54, 0x32, 0x10, 0 }, reports.Single().Take(19));
            Assert.EndsWith(app.Text("Unregistered"), app.CloseMessageBox());
            // After the refusal the LicenseKey dialog opens again, and this fresh instance is the
            // one the finally block closes.
            dialog = app.WaitForm<LicenseKey>();
        }
        finally {
            app.Ui(() => dialog.Close());
        }
    }

    [Fact]
    public void Save_is_answered_by_the_board_and_shown()
    {
        app.Click("buttonSave");
        // The box shows the board name followed by the SaveOK text, and the LOG status label then
        // shows SaveOK as well.
        Assert.Equal("Easy Joy 32 One " + app.Text("SaveOK"), app.CloseMessageBox());
        App.Until(() => app.Status("LOG") == app.Text("SaveOK"));
    }

    [Fact]
    public void Refresh_with_no_board_empties_the_list_and_sends_nothing()
    {
        try {
            // EASYJOY32_BOARDS set to "0" makes the rescan find no board, so the list empties,
            // selectedIndex drops to -1 and there are no output channels.
            app.Rescan("0");
            App.Until(() => app.Ui(() => app.Combo("joyList").Items.Count == 0));
            Assert.Equal(-1, HID.selectedIndex);
            Assert.Empty(HID.HidOutList);
            int queued = App.Queue.Count;
            // Get info with no board adds exactly one report to the queue, and it stays there
            // because no channel takes it.
            app.Click("toolStripButton3");
            Thread.Sleep(200);
            Assert.Equal(queued + 1, App.Queue.Count);
        }
        finally {
            // Clearing the variable brings board 0 back, and Settle waits until it is listed,
            // selected and has answered everything queued.
            app.Rescan(null);
            app.Settle();
        }
    }

    [Fact]
    public void Choosing_a_board_sends_GetInfo_to_it()
    {
        try {
            // Two boards are listed, and the wait on the empty queue makes sure the GetInfo sent
            // by the rescan has gone out.
            app.Rescan("2");
            App.Until(() => app.Ui(() => app.Combo("joyList").Items.Count == 2) && App.Queue.Count == 0);
            Assert.Equal("Easy Joy 32 One No. 1", app.Ui(() => app.Combo("joyList").Items[1]));
            // Board 0 gets its own debounce, so the answers tell the boards apart.
            HID.addReport(new Report(ReportMode.Debounce, 7));
            app.Click("toolStripButton3");
            App.Until(() => HID.joy.buttonDebounce == 7);
            // Selecting board 1 sends it GetInfo, and its answer brings back 3; selecting board 0
            // again brings back 7.
            app.Ui(() => app.Combo("joyList").SelectedIndex = 1);
            Assert.Equal(1, HID.selectedIndex);
            App.Until(() => HID.joy.buttonDebounce == 3);
            app.Ui(() => app.Combo("joyList").SelectedIndex = 0);
            App.Until(() => HID.joy.buttonDebounce == 7);
        }
        finally {
            app.Ui(() => app.Combo("joyList").SelectedIndex = 0);
            // Board 0's debounce goes back to 3 and the queue is drained before the rescan, so the
            // report is not lost with the second board's channel.
            HID.addReport(new Report(ReportMode.Debounce, 3));
            App.Until(() => App.Queue.Count == 0);
            app.Rescan(null);
            app.Settle();
        }
    }

    [Fact]
    public void Language_is_saved_and_relabels_the_toolbar_and_the_grid()
    {
        int before = app.Ui(() => app.Combo("LL").SelectedIndex);
        try {
            // 1 - before swaps between index 0 and 1, so the test always picks the language that
            // is not showing.
            app.Ui(() => app.Combo("LL").SelectedIndex = 1 - before);
            string chosen = app.Ui(() => (string)app.Combo("LL").SelectedItem);
            Assert.Contains("Language=" + chosen, File.ReadAllLines(Path.Combine(app.Folder, "Settings.ini")));
            // Finds the language file whose [Language] section names the chosen language, written
            // with "\n" line endings. Substring(5) and Substring(7) then strip "Save=" and
            // "Driver=", and the values must match the Save button and the category of grid row 0.
            string file = Directory.GetFiles(app.Folder, "*.ini").Single(f => File.ReadAllText(f).Contains("[Language]\nLanguage=" + chosen + "\n"));
            string save = File.ReadAllLines(file).Single(l => l.StartsWith("Save=")).Substring(5);
            Assert.Equal(save, app.Ui(() => ((ToolStripButton)app.Field("buttonSave")).Text));
            string driver = File.ReadAllLines(file).Single(l => l.StartsWith("Driver=")).Substring(7);
            Assert.Contains((PropertyProps)app.Field("propertyProps"), r => r.ID == 0 && r.Category == "1 - " + driver);
        }
        finally {
            app.Ui(() => app.Combo("LL").SelectedIndex = before);
        }
    }

    [Fact]
    public void About_shows_developer_group_and_version()
    {
        app.Click("toolStripButton4");
        string box = app.CloseMessageBox();
        Assert.StartsWith(app.Text("Developer"), box);
        Assert.Contains(app.Text("Group"), box);
        // The About box opens with the Developer text, contains the Group text and ends with the
        // version.
        Assert.EndsWith(app.Text("Version") + " v2.1.2", box);
    }

    [Fact]
    public void Export_and_import_keep_the_settings_and_resend_them_to_the_board()
    {
        string path = Path.Combine(Path.GetTempPath(), "easyjoy32-test.ejoy");
        File.Delete(path);
        app.Ui(() => HID.joy.axisList[6].maxCY = 42);
        // The handlers are called through Later because the file dialog they open is modal;
        // AnswerFileDialog then types the path and clicks its button.
        app.Later(() => App.Call(app.Form, "toolStripButton5_Click", null, EventArgs.Empty));
        app.AnswerFileDialog(path);
        // Waits for a non-empty file, because the export finishes after the dialog closes.
        App.Until(() => File.Exists(path) && new FileInfo(path).Length > 0);
        app.Ui(() => HID.joy.axisList[6].maxCY = 5);
        app.Later(() => App.Call(app.Form, "toolStripButton6_Click", null, EventArgs.Empty));
        app.AnswerFileDialog(path);
        Assert.Equal(app.Text("LoadOK"), app.CloseMessageBox());
        // The import put back the exported 42 in place of the 5 set after the export.
        Assert.Equal(42, HID.joy.axisList[6].maxCY);
        // The board got every setting again: Get info reads the imported value back.
        App.Until(() => App.Queue.Count == 0);
        app.Ui(() => HID.joy.axisList[6].maxCY = 0);
        app.Click("toolStripButton3");
        App.Until(() => HID.joy.axisList[6].maxCY == 42);
        // Sets the board's axis 6 value to 5 again, and Settle waits for that report to be
        // answered.
        HID.addReport(new Report(ReportMode.AxisCY, 6, 5));
        app.Settle();
        // JoyBinder lets no other type in.
        using (FileStream s = File.Create(path)) {
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(s, new System.Collections.ArrayList());
        }
        Joy joy = HID.joy;
        app.Later(() => App.Call(app.Form, "toolStripButton6_Click", null, EventArgs.Empty));
        app.AnswerFileDialog(path);
        // A file that holds any other serialized type is refused with an Open message naming that
        // type, and HID.joy stays the same object, so the current settings are kept.
        Assert.StartsWith(app.Text("Open") + " : System.Collections.ArrayList", app.CloseMessageBox());
        Assert.Same(joy, HID.joy);
        File.Delete(path);
    }

    [Fact]
    public void Device_change_message_rescans()
    {
        try {
            // The variable is set without a refresh click, so only the device-change message below
            // can make the program rescan; after the rescan the ERROR label must be empty.
            Environment.SetEnvironmentVariable("EASYJOY32_BOARDS", "2");
            // Windows sends WM_DEVICECHANGE with DBT_DEVNODES_CHANGED when a device comes or goes.
            app.Ui(() => App.Call(app.Form, "WndProc", Message.Create(app.Form.Handle, 0x0219, (IntPtr)7, IntPtr.Zero)));
            App.Until(() => app.Ui(() => app.Combo("joyList").Items.Count == 2));
            Assert.Equal("", app.Status("ERROR"));
        }
        finally {
            app.Rescan(null);
            app.Settle();
        }
    }

    [Fact]
    public void Errors_close_every_channel_and_search_again()
    {
        var joy = HID.JoyList[0];
        // Closing board 0's channel from outside makes the program report an OnJoy error and
        // reopen the board; the new JoyList entry must be a different object from the closed one,
        // with board 0 still selected.
        joy.Close();
        App.Until(() => app.Status("ERROR").StartsWith("EasyJoy32 OnJoy ERROR : "));
        App.Until(() => HID.JoyList.Count == 1 && HID.JoyList[0] != joy && HID.selectedIndex == 0);
        try {
            // With EASYJOY32_BOARDS set to "none" the search itself fails, and no input channel is
            // left open.
            app.Rescan("none");
            App.Until(() => app.Status("ERROR").StartsWith("xXx EasyJoy32 搜索失败 : "));
            Assert.Equal(0, HID.HidInList.Count);
        }
        finally {
            Environment.SetEnvironmentVariable("EASYJOY32_BOARDS", null);
            // No refresh click follows, so Settle relies on the program's own new search to find
            // board 0 once the variable is cleared.
            app.Settle();
        }
    }
}
