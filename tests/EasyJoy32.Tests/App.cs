using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using EasyJoy32;
using Xunit;

/// <summary>
/// Starts the program once, as Program.Main does, on its own UI thread, with the stand-in board;
/// the tests of the App collection share it. Helpers reach the form's private members by name.
/// </summary>
public sealed class App : IDisposable
{
    [DllImport("__Internal")]
    private static extern int mono_runtime_set_main_args(int argc, string[] argv);

    public readonly string Folder = Path.GetDirectoryName(typeof(App).Assembly.Location);
    public readonly EasyJoy32.EasyJoy32 Form;
    private const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    private readonly Thread ui;
    private int sets;

    public App()
    {
        // The test host runs from the SDK's folder; the program looks for its language files and
        // Settings.ini beside itself, so it is started as if run from this folder.
        mono_runtime_set_main_args(1, new[] { Path.Combine(Folder, "EasyJoy32.exe") });
        File.Delete(Path.Combine(Folder, "Settings.ini"));
        Environment.SetEnvironmentVariable("EASYJOY32_BOARDS", null);
        HID.ReportEvent += (type, key1, key2, key3, key4) =>
        {
            if (type == "Set") Interlocked.Increment(ref sets);
        };
        ui = new Thread(() => typeof(EasyJoy32.EasyJoy32).Assembly.EntryPoint.Invoke(null, null));
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        Until(() => Application.OpenForms.OfType<EasyJoy32.EasyJoy32>().Any());
        Form = Application.OpenForms.OfType<EasyJoy32.EasyJoy32>().First();
        // The form's handle is made again while it is shown, so Invoke may fail until then.
        Until(() =>
        {
            try {
                return Ui(() => Form.Visible);
            }
            catch (InvalidOperationException) {
                return false;
            }
        });
        Settle();
    }

    public T Ui<T>(Func<T> f)
    {
        return (T)Form.Invoke(f);
    }

    public void Ui(Action a)
    {
        Form.Invoke(a);
    }

    /// <summary>
    /// Runs a on the UI thread without waiting, for steps that open a modal window.
    /// </summary>
    public void Later(Action a)
    {
        Form.BeginInvoke(a);
    }

    public static void Until(Func<bool> condition, int seconds = 15)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition()) {
            Assert.True(DateTime.Now < end, "timed out waiting");
            Thread.Sleep(20);
        }
    }

    public static object Get(object o, string name)
    {
        Type t = o as Type ?? o.GetType();
        object target = o is Type ? null : o;
        for (; t != null; t = t.BaseType) {
            FieldInfo f = t.GetField(name, Any);
            if (f != null) return f.GetValue(target);
            PropertyInfo p = t.GetProperty(name, Any);
            if (p != null) return p.GetValue(target);
        }
        throw new MissingMemberException(name);
    }

    public static void Set(object o, string name, object value)
    {
        Type t = o as Type ?? o.GetType();
        t.GetField(name, Any).SetValue(o is Type ? null : o, value);
    }

    public static object Call(object o, string name, params object[] args)
    {
        Type t = o as Type ?? o.GetType();
        MethodInfo m = t.GetMethods(Any)
            .First(x => x.Name == name && x.GetParameters().Length == args.Length);
        return m.Invoke(o is Type ? null : o, args);
    }

    public object Field(string name)
    {
        return Get(Form, name);
    }

    public ToolStripComboBox Combo(string name)
    {
        return (ToolStripComboBox)Get(Form, name);
    }

    public string Status(string label)
    {
        return Ui(() => ((ToolStripStatusLabel)Get(Form, label)).Text);
    }

    public void Click(string button)
    {
        Later(() => ((ToolStripButton)Get(Form, button)).PerformClick());
    }

    public string Text(string key)
    {
        return Ui(() => Form.GetLS(key));
    }

    public static List<Report> Queue
    {
        get { return (List<Report>)Get(typeof(HID), "reportList"); }
    }

    /// <summary>
    /// Runs a with the board's channels idle, so the reports it queues (at least count) stay in
    /// HID's queue to be read; they are sent once the channels run again (and Queued waits for
    /// that), or dropped.
    /// </summary>
    public List<byte[]> Queued(Action a, int count = 1, bool send = true)
    {
        Set(typeof(HID), "devReady", false);
        Thread.Sleep(100);
        int before = Queue.Count;
        try {
            Ui(a);
            Until(() => Queue.Count >= before + count);
            return Queue.Skip(before).Select(r => r.getReport()).ToList();
        }
        finally {
            if (!send) {
                Queue.RemoveRange(before, Queue.Count - before);
            }
            Set(typeof(HID), "devReady", true);
            Until(() => Queue.Count == 0);
        }
    }

    public void Rescan(string boards)
    {
        Environment.SetEnvironmentVariable("EASYJOY32_BOARDS", boards);
        Click("reGetJoy");
    }

    /// <summary>
    /// Waits for board 0 alone to be listed and selected, and for every answer that it owes: the
    /// board answers in turn, so the Set answer to a SetOK comes after all of them.
    /// </summary>
    public void Settle()
    {
        Until(() => Ui(() => Combo("joyList").Items.Count == 1) && HID.selectedIndex == 0 && HID.HidOutList.Count == 1);
        int before = sets;
        HID.addReport(new Report(ReportMode.SetOK));
        Until(() => sets > before);
    }

    public T WaitForm<T>() where T : Form
    {
        T form = null;
        Until(() => (form = Ui(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible))) != null);
        return form;
    }

    /// <summary>
    /// Waits for a message box, closes it and returns its text.
    /// </summary>
    public string CloseMessageBox()
    {
        Form box = null;
        Until(() => (box = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible))) != null);
        string text = (string)Get(box, "msgbox_text");
        Ui(() => box.Close());
        Until(() => Ui(() => !box.Visible));
        return text;
    }

    /// <summary>
    /// Answers the open file dialog with path.
    /// </summary>
    public void AnswerFileDialog(string path)
    {
        Form dialog = null;
        Until(() => (dialog = Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible))) != null);
        object fileDialog = Get(dialog, "owner");
        Ui(() =>
        {
            ((ComboBox)Get(fileDialog, "fileNameComboBox")).Text = path;
            ((System.Windows.Forms.Button)Get(fileDialog, "openSaveButton")).PerformClick();
        });
    }

    /// <summary>
    /// Button i's square on the canvas, as the program's own hit test finds it.
    /// </summary>
    public SharpDX.Rectangle Button(int i)
    {
        return HID.joy.GetButtonRect((System.Drawing.Point)Get(Form, "start"), i);
    }

    /// <summary>
    /// Drags a selection box over the canvas, as a mouse would.
    /// </summary>
    public void Drag(int x1, int y1, int x2, int y2)
    {
        Ui(() =>
        {
            Call(Form, "panel1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
            Call(Form, "panel1_MouseMove", null, new MouseEventArgs(MouseButtons.Left, 0, x2, y2, 0));
            Call(Form, "panel1_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, x2, y2, 0));
        });
    }

    /// <summary>
    /// Types text into the grid row with the given id, as the grid does when an edit is committed.
    /// </summary>
    public void Edit(int id, string text)
    {
        Ui(() =>
        {
            PropertyGrid grid = (PropertyGrid)Get(Form, "propertyGrid1");
            GridItem row = Rows((GridItem)Get(grid, "RootGridItem")).First(r => r.PropertyDescriptor is PropertyPropDescriptor && ((PropertyPropDescriptor)r.PropertyDescriptor).ID == id);
            // The grid makes no change, and raises no event, for the value that a row already shows.
            if ((string)row.GetType().GetProperty("ValueText").GetValue(row) == text) return;
            object[] args = { text, null };
            Assert.True((bool)row.GetType().GetMethod("SetValue").Invoke(row, args), id + ": " + args[1] + " was " + row.Value);
        });
    }

    private static IEnumerable<GridItem> Rows(GridItem item)
    {
        return new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Rows));
    }

    public void Dispose()
    {
        Later(() => Form.Close());
        ui.Join(10000);
    }
}

[CollectionDefinition("App")]
public class AppCollection : ICollectionFixture<App>
{
}
