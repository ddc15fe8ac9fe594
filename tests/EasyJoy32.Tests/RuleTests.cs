using System;
using System.IO;
using System.Linq;
using EasyJoy32;
using Xunit;

/// <summary>
/// The rules that the program's work rests on: the grid's edits, the settings that are resent,
/// the combo rows' conversion, the INI files and the axis history.
/// </summary>
[Collection("App")]
public class RuleTests
{
    private readonly App app;

    public RuleTests(App _app)
    {
        app = _app;
    }

    /// <summary>
    /// Queues the edit with the channels idle and returns the first report it produced; the report
    /// is then sent.
    /// </summary>
    private byte[] One(int id, string text)
    {
        return app.Queued(() => app.Edit(id, text)).First();
    }

    [Fact]
    public void Grid_edits_follow_the_program_rules()
    {
        string[] onOff = app.Text("OnOff").Split(',');
        try {
            // A click at (50, 50) selects the single item under it, and the edits to rows 104 to
            // 111 below apply to that item.
            app.Drag(50, 50, 50, 50);
            // Dead zones are capped, the 1-based mapping is taken back, 16-bit values go high byte first.
            Assert.Equal(new byte[] { 3, 0x19, 0, 40 }, One(110, "55").Take(4));
            Assert.Equal(new byte[] { 3, 0x1A, 0, 20 }, One(111, "30").Take(4));
            // Row 104 set to 3 sends 2, while 0 still sends 0.
            Assert.Equal(new byte[] { 3, 0x12, 0, 2 }, One(104, "3").Take(4));
            Assert.Equal(new byte[] { 3, 0x12, 0, 0 }, One(104, "0").Take(4));
            Assert.Equal(new byte[] { 3, 0x16, 0, 0x03, 0xE8 }, One(107, "1000").Take(5));
            // The name is sent with a '\n' after it.
            Assert.Equal(new byte[] { 3, 0x1D, (byte)'J', (byte)'o', (byte)'y', (byte)'2', (byte)'\n', 0 }, One(5, "Joy2").Take(8));

            // After the selection moves to button 4, row 205 set to 1000 sends 0x03 0xE8 inside
            // the button's ten-byte report.
            SelectButton(4);
            Assert.Equal(new byte[] { 3, 0x0C, 0, 80, 0x03, 0xE8, 1, 144, 0, 200 }, One(205, "1000").Take(10));
            // An encoder takes its pair button along, and leaving it releases the pair too.
            string[] modes = app.Text("ModeList").Split(',');
            // modes[9] is the encoder mode. Button 4 and its pair, button 5, each get a mode
            // report with value 9, and going back to modes[0] sends 0 for both.
            var reports = app.Queued(() => app.Edit(202, modes[9]), 3);
            Assert.Equal(new[] { "9 4 9", "9 5 9" }, reports.Take(2).Select(r => string.Join(" ", r.Skip(1).Take(3))));
            Assert.Equal(ButtonMode.编码器, HID.joy.buttonList[5].Mode);
            reports = app.Queued(() => app.Edit(202, modes[0]), 3);
            Assert.Equal(new[] { "9 4 0", "9 5 0" }, reports.Take(2).Select(r => string.Join(" ", r.Skip(1).Take(3))));
            // Modifier rows set their bit of fun; the key row turns a list position into its code.
            Assert.Equal(new byte[] { 3, 0x11, 4, 0x01, 0xFF }, One(210, onOff[1]).Take(5));
            // Row 218 set to "B" puts 0x05 in the same byte where row 210 put 0xFF.
            Assert.Equal(new byte[] { 3, 0x11, 4, 0x01, 0x05 }, One(218, "B").Take(5));
        }
        finally {
            // Writes the defaults back for button 4 and the board name, then for the axis rows, so
            // later tests see the board as Settle left it.
            SelectButton(4);
            app.Queued(() =>
            {
                app.Edit(210, onOff[0]);
                app.Edit(218, "—");
                app.Edit(205, "800");
                app.Edit(5, "EasyJoy32");
            });
            app.Drag(50, 50, 50, 50);
            app.Queued(() =>
            {
                app.Edit(110, "5");
                app.Edit(111, "5");
                app.Edit(104, "1");
                app.Edit(107, "0");
            });
        }
    }

    /// <summary>
    /// A drag with no movement, 8 pixels inside the square found by the program's own hit test,
    /// selects that button alone.
    /// </summary>
    private void SelectButton(int i)
    {
        SharpDX.Rectangle square = app.Button(i);
        app.Drag(square.X + 8, square.Y + 8, square.X + 8, square.Y + 8);
    }

    [Fact]
    public void Import_resends_each_button_with_its_own_mode()
    {
        app.Ui(() =>
        {
            // The modes are changed only in the local model, so no report is sent for them.
            HID.joy.buttonList[3].Mode = ButtonMode.编码器;
            HID.joy.buttonList[4].Mode = ButtonMode.高速连击;
        });
        try {
            // send: false drops the queued reports instead of sending them, so the board keeps its
            // own modes. Only mode reports (second byte 0x09) are kept, and there must be one per
            // button, 0 to 127 in order, each carrying that button's mode (9 and 5 for buttons 3
            // and 4).
            var modes = app.Queued(() => App.Call(app.Form, "UpdateEjoy"), send: false).Where(r => r[1] == 0x09).ToList();
            Assert.Equal(Enumerable.Range(0, 128), modes.Select(r => (int)r[2]));
            Assert.All(modes, r => Assert.Equal((byte)HID.joy.buttonList[r[2]].Mode, r[3]));
            Assert.Equal(9, modes[3][3]);
            Assert.Equal(5, modes[4][3]);
        }
        finally {
            app.Ui(() =>
            {
                HID.joy.buttonList[3].Mode = ButtonMode.点击;
                HID.joy.buttonList[4].Mode = ButtonMode.点击;
            });
        }
    }

    [Fact]
    public void Combo_rows_convert_between_index_and_text()
    {
        MyComboItemConvert convert = new MyComboItemConvert(app.Text("ModeList"));
        string[] texts = app.Text("ModeList").Split(',');
        // ModeList gives twelve entries, offered as indices 0 to 11 and exclusive; a text converts
        // to its index and back, and an int passes through ConvertFrom unchanged.
        Assert.Equal(Enumerable.Range(0, 12), convert.GetStandardValues(null).Cast<int>());
        Assert.True(convert.GetStandardValuesExclusive(null));
        Assert.Equal(texts[10], convert.ConvertToString(10));
        Assert.Equal(11, convert.ConvertFromString(texts[11]));
        Assert.Equal(3, convert.ConvertFrom(3));
    }

    [Fact]
    public void Ini_files_read_back_what_is_written_and_keep_the_other_keys()
    {
        string folder = Path.Combine(Path.GetTempPath(), "easyjoy32-ini");
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, "Settings.ini");
        File.Delete(file);
        iniString ini = new iniString("Settings");
        // Reading a key from a missing file gives "".
        Assert.Equal("", ini.IniReadValue("Language", file));
        // The program joins its folder and "\Settings.ini".
        ini.IniWriteValue("Language", "简体中文", folder + "\\Settings.ini");
        ini.IniWriteValue("Other", "1", file);
        ini.IniWriteValue("Language", "English", file);
        // The same key under another section stays separate. Later writes replace Language and
        // keep Other, and a 600-character value reads back as 499 characters.
        new iniString("Language").IniWriteValue("Language", "x", file);
        Assert.Equal("English", ini.IniReadValue("Language", file));
        Assert.Equal("1", ini.IniReadValue("Other", file));
        Assert.Equal("", ini.IniReadValue("Missing", file));
        Assert.Equal("x", new iniString("Language").IniReadValue("Language", file));
        ini.IniWriteValue("Long", new string('a', 600), file);
        Assert.Equal(499, ini.IniReadValue("Long", file).Length);
        Directory.Delete(folder, true);
    }

    [Fact]
    public void Axis_history_keeps_the_last_samples_oldest_first()
    {
        Axis axis = new Axis("a", 0);
        for (int i = 1; i <= 130; i++) axis.AddData(i);
        Assert.Equal(130, axis.GetData());
        // After 130 samples GetData returns 130, and the history is Range(2, 128), that is, the
        // 128 values from 2 through 129, oldest first.
        Assert.Equal(Enumerable.Range(2, 128).Select(i => (float)i), axis.GetSourceData());
    }
}
