/*
 * Configures a HID joystick device: lists the devices the HID layer finds, draws the selected
 * device's axes, buttons and hats every frame with Direct2D, and edits their settings in a
 * property grid. Control moves three ways. HID callbacks enter reportApp and run on the UI thread.
 * A mouse drag on the drawing panel fills currentAxis and currentButton, which setProperty turns
 * into grid rows. Each grid edit is sent to HID.addReport as one or more Reports, mirrored into
 * HID.joy, and followed by a SetOK report and a rebuild of the grid. Most visible text comes from
 * GetLS, which reads the language .ini selected in LL. An imported file replaces HID.joy, and its
 * values are then replayed to the device report by report.
 */
using FoxH.HID;
using Microsoft.Win32;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using SharpDX.Windows;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;

namespace EasyJoy32
{
    /// <summary>
    /// Main window. The Direct2D resources, the drag and selection state and the parallel language
    /// tables below are fields shared by the render methods, the mouse handlers and the
    /// property-grid code.
    /// </summary>
    public class EasyJoy32 : Form
    {
        /// <summary>
        /// Shown in the window title set in EasyJoy32_Load, which replaces the designer's title,
        /// and in the About box.
        /// </summary>
        public const string version = "2.1.2";
        private System.ComponentModel.IContainer components;
        private ToolStrip toolStrip1;
        private StatusStrip statusStrip1;
        private ToolStripComboBox joyList;
        private ToolStripButton reGetJoy;
        private ToolStripStatusLabel log1;
        private ToolStripButton toolStripButton1;
        private ToolStripLabel toolStripLabel1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton4;
        private ToolStripButton buttonSave;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripButton3;
        /// <summary>
        /// Origin of the whole drawing. RenderAxis, RenderButton, RenderHat and Render add fixed
        /// offsets to it. HID.joy.GetAxisRect and GetButtonRect receive the same point, so
        /// hit-testing in selectItems lines up with what is drawn.
        /// </summary>
        private System.Drawing.Point start = new System.Drawing.Point(40, 40);
        private ToolStripComboBox LL;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;
        /// <summary>
        /// Per-user settings file beside the executable. Only the chosen language name is read from
        /// it and written back to it, under the key "Language".
        /// </summary>
        private string SettingPath = Application.StartupPath + "\\Settings.ini";
        private string fontType = "Arial";
        /// <summary>
        /// Size of TextFormat, used for axis names, values, header bars and the larger button
        /// labels.
        /// </summary>
        private float fontSize = 12f;
        /// <summary>
        /// Size of TextFormatMin, used for button numbers and for key names longer than four
        /// characters.
        /// </summary>
        private float fontSizeMin = 10f;
        /// <summary>
        /// Both text formats are created in initDX2D and centre their text in whatever rectangle
        /// DrawText is given.
        /// </summary>
        public TextFormat TextFormat;
        public TextFormat TextFormatMin;

        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Indices of the axes inside the last drag rectangle, in ascending order. setProperty
        /// shows only the first entry's values, while a grid edit is applied to every entry.
        /// </summary>
        private List<int> currentAxis = new List<int>();
        /// <summary>
        /// Button counterpart of currentAxis, filled by the same selectItems pass and used in the
        /// same way: the first entry for display, all entries for edits.
        /// </summary>
        private List<int> currentButton = new List<int>();

        private Panel panel1;
        /// <summary>
        /// The one collection bound to propertyGrid1. setProperty clears and refills this instance
        /// instead of binding a new object, then calls Refresh.
        /// </summary>
        private PropertyProps propertyProps = new PropertyProps();
        private PropertyGrid propertyGrid1;
        /// <summary>
        /// pixelFormat, hwndProperties and renderProperties are filled once in initDX2D and used
        /// only to create RenderTarget2D.
        /// </summary>
        private PixelFormat pixelFormat;
        private HwndRenderTargetProperties hwndProperties;
        private RenderTargetProperties renderProperties;
        public SharpDX.Direct2D1.Factory Factory2D;
        /// <summary>
        /// Created on panel1's window handle. Every brush below is made against this target, so the
        /// brushes belong to it.
        /// </summary>
        public WindowRenderTarget RenderTarget2D;
        public SharpDX.DirectWrite.Factory FactoryDWrite;
        /// <summary>
        /// One brush reused for nearly every solid fill, outline and text. Each draw sets its Color
        /// just before use, so the colour left over from the previous draw does not matter.
        /// </summary>
        public SolidColorBrush SceneColorBrush;
        /// <summary>
        /// Radial gradient used for the shaded fills. Its Center and radii are moved onto each
        /// shape just before that shape is filled.
        /// </summary>
        public RadialGradientBrush ShadowColorBrush;
        /// <summary>
        /// Latest mouse position over the panel, updated on every move. Render uses it only while
        /// clickDown is set.
        /// </summary>
        private Point posDrag;
        /// <summary>
        /// Anchor of the current drag, recorded on MouseDown.
        /// </summary>
        private Point posDown;
        /// <summary>
        /// True from MouseDown until MouseUp. While it is set, Render draws the red rubber band and
        /// MouseUp turns the band into a selection.
        /// </summary>
        private bool clickDown;
        /// <summary>
        /// Status label that shows unrecognised reportApp message types. It is cleared on a
        /// device-list change and on a License reply.
        /// </summary>
        private ToolStripStatusLabel ERROR;
        private ToolStripStatusLabel LOG;
        /// <summary>
        /// Handle to the "Settings" section of Settings.ini, used to persist the chosen language
        /// name.
        /// </summary>
        private iniString Settings;
        /// <summary>
        /// LanguageString[i], LanguagePath[i] and LL.Items[i] describe the same language file.
        /// GetLS indexes both lists with LL.SelectedIndex, so all three must be filled and cleared
        /// together.
        /// </summary>
        private List<iniString> LanguageString;
        private List<string> LanguagePath;
        private SplitContainer splitContainer1;

        public EasyJoy32()
        {
            // HID and Direct2D are started later, in EasyJoy32_Load. Only the controls are built
            // here.
            InitializeComponent();
            // Mono's PropertyGrid has none of these colours, so they are set on Windows alone.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetGridColors();
            }
        }

        /// <summary>
        /// Sets the PropertyGrid colours that InitializeComponent leaves at their defaults. It is
        /// called only from the constructor, and only on Win32NT.
        /// </summary>
        private void SetGridColors()
        {
            this.propertyGrid1.CommandsBorderColor = System.Drawing.Color.Black;
            this.propertyGrid1.DisabledItemForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(127)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))), ((int)(((byte)(227)))));
            this.propertyGrid1.HelpBorderColor = System.Drawing.Color.Black;
            this.propertyGrid1.SelectedItemWithFocusBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(194)))), ((int)(((byte)(74)))), ((int)(((byte)(75)))));
            this.propertyGrid1.ViewBorderColor = System.Drawing.Color.Black;
        }

        /// <summary>
        /// Startup order matters. Settings and the two language lists must exist before
        /// GetLanguageSet, because selecting an entry in LL fires LL_SelectedIndexChanged, which
        /// writes Settings and calls GetLS. initDX2D comes last because RenderLoop.Run inside it
        /// loops until the form closes, so this handler does not return while the window is open.
        /// </summary>
        private void EasyJoy32_Load(object sender, EventArgs e)
        {
            Text = "Easy Joy 32 One v" + version;
            // reportApp becomes the HID layer's callback. Each message arrives as a type string
            // plus four bytes, whose meaning depends on the type.
            HID.Init(new HID.ReportEventHandler(reportApp));
            Settings = new iniString("Settings");
            LanguageString = new List<iniString>();
            LanguagePath = new List<string>();
            // Fills LL, and through LL's change event also sets the toolbar captions and the first
            // grid contents, before the grid is bound on the next line.
            GetLanguageSet();
            // Binding happens once. Later rebuilds only change the contents of propertyProps.
            propertyGrid1.SelectedObject = propertyProps;
            initDX2D();
        }

        protected override void WndProc(ref Message m)
        {
            try
            {
                int n = m.WParam.ToInt32();
                // WM_DEVICECHANGE (0x0219) with a wParam of 7, DBT_DEVNODES_CHANGED: the device
                // list is rescanned and the old error text is cleared. The base WndProc still runs
                // for every message.
                if (m.Msg == 0x0219 && n == DBT_DEVNODES_CHANGED)
                {
                    ERROR.Text = "";
                    // Rescans devices. joyList itself is rebuilt only when reportApp receives a
                    // "HIDCount" message.
                    HID.GetJoy();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Relabels the toolbar in the current language, then rebuilds the grid, whose category
        /// names, row names and drop-down lists also come from GetLS. It runs after a language
        /// change and after an import.
        /// </summary>
        private void ReSetLanguage()
        {
            buttonSave.Text = GetLS("Save");
            toolStripButton5.Text = GetLS("Output");
            toolStripButton6.Text = GetLS("Input");
            toolStripLabel1.Text = GetLS("List");
            reGetJoy.Text = GetLS("Refresh");
            toolStripButton3.Text = GetLS("GetInfo");
            toolStripButton1.Text = GetLS("TestLink");
            toolStripButton4.Text = GetLS("About");
            setProperty();
        }

        /// <summary>
        /// Rebuilds the language choice from every file in the startup folder. A file counts as a
        /// language if its extension is exactly ".ini" (case-sensitive, so ".INI" is skipped) and
        /// reading its "Language" value gives a non-empty name. Settings.ini lies in the same
        /// folder, is read the same way, and is listed only if that read returns a name.
        /// </summary>
        private void GetLanguageSet()
        {
            LL.Items.Clear();
            LanguageString.Clear();
            LanguagePath.Clear();
            // Name saved from the last session. It is matched against each file's display name,
            // not against the file path.
            string language = Settings.IniReadValue("Language", SettingPath);
            string[] files = Directory.GetFiles(Application.StartupPath);
            int index = 0;
            foreach (string s in files)
            {
                if (s.Substring(s.LastIndexOf(".")) == ".ini")
                {
                    iniString languageString = new iniString("Language");
                    string languageName = languageString.IniReadValue("Language", s);
                    // Files with no name are skipped before anything is added, which keeps the
                    // three lists aligned.
                    if (!languageName.Equals(""))
                    {
                        LL.Items.Add(languageName);
                        LanguageString.Add(languageString);
                        LanguagePath.Add(s);
                        if (languageName == language)
                        {
                            // Setting the index here fires LL_SelectedIndexChanged at once, in the
                            // middle of the scan. That handler rewrites Settings.ini and relabels
                            // the UI using the entry just added.
                            LL.SelectedIndex = index;
                        }
                        // Counts accepted files only. For example, if a.ini has no name and b.ini
                        // is named "English", b.ini gets index 0.
                        index++;
                    }
                }
            }
            // No file matched the saved name, so the first language is chosen and saved. With no
            // language files at all, LL stays empty and nothing is written.
            if (LL.SelectedIndex == -1 && LL.Items.Count > 0)
            {
                LL.SelectedIndex = 0;
                Settings.IniWriteValue("Language", LL.Items[LL.SelectedIndex].ToString(), SettingPath);
            }
        }

        /// <summary>
        /// Entry point for HID messages. BeginInvoke queues the body on the form's UI thread and
        /// returns without waiting, so handlers run in the order the calls arrive and can touch the
        /// controls.
        /// </summary>
        public void reportApp(string type, byte key1, byte key2, byte key3, byte key4)
        {
            this.BeginInvoke(new MethodInvoker(() =>
            {
                switch (type)
                {
                    // Rebuilds joyList from HID.HidOutList and selects the first device.
                    // HID.selectedIndex is set directly as well, because
                    // joyList_SelectedIndexChanged ignores -1 and so would not clear it when the
                    // list is empty.
                    case "HIDCount":
                        {
                            joyList.Items.Clear();
                            for (int i = 0; i < HID.HidOutList.Count; i++)
                            {
                                // Devices are labelled from 0: with two devices the entries read
                                // "No. 0" and "No. 1".
                                joyList.Items.Add("Easy Joy 32 One No. " + i);
                            }
                            if (HID.HidOutList.Count <= 0)
                            {
                                joyList.SelectedIndex = -1;
                                HID.selectedIndex = -1;
                            }
                            else
                            {
                                joyList.SelectedIndex = 0;
                                HID.selectedIndex = 0;
                            }
                        }
                        break;
                    case "ReGetJoy":
                        {
                            // Lets the HID layer ask for the same rescan the Refresh button
                            // performs.
                            HID.GetJoy();
                        }
                        break;
                    case "License":
                        {
                            // key1 is the registration flag, where 0 means unregistered. key2,
                            // key3 and key4 are joined as the version: bytes 2, 1, 0 show as
                            // "2.1.0".
                            MessageBox.Show("Easy Joy 32 One " + GetLS("LinkOK") + "\n" + GetLS("Version") + " ： " + key2 + "." + key3 + "." + key4 + "\n" + (key1 == 0 ? GetLS("Unregistered") : GetLS("Registered")));
                            ERROR.Text = "";
                            // Rebuilds the grid from HID.joy once the device has answered.
                            setProperty();
                            // An unregistered board is offered the registration dialog; the key is
                            // sent as 16 bytes, high hex digit first, and the board checks it.
                            if (key1 == 0)
                            {
                                LicenseKey licenseKey = new LicenseKey(HID.LicenseKey);
                                if (licenseKey.ShowDialog(this) == DialogResult.OK)
                                {
                                    // The loop below reads 32 characters from this string, so the
                                    // four parts together must supply at least 32. Any extra
                                    // characters are ignored.
                                    string key = licenseKey.licenseKey1 + licenseKey.licenseKey2 + licenseKey.licenseKey3 + licenseKey.licenseKey4;
                                    byte[] bytes = new byte[16];
                                    for (int i = 0; i < bytes.Length; i++)
                                    {
                                        // Each character pair becomes one byte, high digit first.
                                        // For "3F", char2byte gives 3 and 15, and (3 << 4) + 15 =
                                        // 63, which is 0x3F.
                                        bytes[i] = (byte)((char2byte(key[2 * i]) << 4) + char2byte(key[2 * i + 1]));
                                    }
                                    // The whole 16-byte key goes to the device in a single
                                    // LicenseKey report.
                                    HID.addReport(new Report(ReportMode.LicenseKey, bytes));
                                }
                            }
                        }
                        break;
                    case "Save":
                        {
                            // Confirmation that the device saved its settings. The registry update
                            // below follows it.
                            MessageBox.Show("Easy Joy 32 One " + GetLS("SaveOK"));
                            LOG.Text = GetLS("SaveOK");
                            // The registry step is Windows-only: Mono has no WindowsIdentity.
                            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                            {
                                break;
                            }
                            // Path under HKEY_USERS for the current user's SID, ending at the
                            // joystick OEM key named in the string. Nothing here creates the key.
                            string version = WindowsIdentity.GetCurrent().User.ToString() + "\\System\\CurrentControlSet\\Control\\MediaProperties\\PrivateProperties\\Joystick\\OEM\\VID_00FF&PID_0142";
                            using (RegistryKey retkeyName = Microsoft.Win32.Registry.Users.OpenSubKey(version, true))
                            {
                                // When the key is missing, nothing is written. Otherwise the key
                                // is opened writable and its OEMName value is set to the name held
                                // in HID.joy.
                                if (retkeyName != null)
                                    retkeyName.SetValue("OEMName", HID.joy.name);
                            }
                        }
                        break;
                    case "Set":
                        {
                            // Acknowledgement of a settings change. Only the status label is
                            // updated.
                            LOG.Text = GetLS("SetupSuccessfully");
                        }
                        break;
                    case "Report":
                        {
                            // key1 from 0 to 6 appends that many dots to the sent-data text. For
                            // example, 3 gives "DataSent..." in the current language. Higher
                            // values leave LOG unchanged.
                            switch (key1)
                            {
                                case 0x00:
                                    LOG.Text = GetLS("DataSent");
                                    break;

                                case 0x01:
                                    LOG.Text = GetLS("DataSent") + ".";
                                    break;

                                case 0x02:
                                    LOG.Text = GetLS("DataSent") + "..";
                                    break;

                                case 0x03:
                                    LOG.Text = GetLS("DataSent") + "...";
                                    break;

                                case 0x04:
                                    LOG.Text = GetLS("DataSent") + "....";
                                    break;

                                case 0x05:
                                    LOG.Text = GetLS("DataSent") + ".....";
                                    break;

                                case 0x06:
                                    LOG.Text = GetLS("DataSent") + "......";
                                    break;

                                default:
                                    break;
                            }
                        }
                        break;

                    default:
                        // Any type string not handled above is shown word for word in the ERROR
                        // label.
                        ERROR.Text = type;
                        break;
                }
            }));
        }

        /// <summary>
        /// Creates the Direct2D and DirectWrite objects for panel1, then runs the frame loop.
        /// RenderLoop.Run calls OnUpdate and then Render on every iteration and returns only when
        /// the form closes. The false argument makes RenderLoop pump Windows messages itself
        /// instead of calling Application.DoEvents.
        /// </summary>
        private void initDX2D()
        {
            // 32-bit BGRA surface. AlphaMode.Ignore treats every pixel as opaque.
            pixelFormat = new PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Ignore);
            Factory2D = new SharpDX.Direct2D1.Factory();
            hwndProperties.Hwnd = panel1.Handle;
            // Initial size comes from the panel. panel1_Resize keeps the target in step after
            // that.
            hwndProperties.PixelSize = new Size2(panel1.Width, panel1.Height);
            hwndProperties.PresentOptions = PresentOptions.None;
            // A hardware target. DPI values of 0 make Direct2D use its default DPI.
            renderProperties = new RenderTargetProperties(RenderTargetType.Hardware, pixelFormat, 0, 0, RenderTargetUsage.None, FeatureLevel.Level_DEFAULT);
            RenderTarget2D = new WindowRenderTarget(Factory2D, renderProperties, hwndProperties);
            FactoryDWrite = new SharpDX.DirectWrite.Factory();
            SceneColorBrush = new SolidColorBrush(RenderTarget2D, Color.Green);
            // The gradient runs from black at the centre to light gray at the edge. The 32-unit
            // centre and radii set here are overwritten before every fill that uses the brush.
            RadialGradientBrushProperties properties = new RadialGradientBrushProperties();
            properties.Center = new Vector2(32, 32);
            properties.GradientOriginOffset = new Vector2(0, 0);
            properties.RadiusX = 32;
            properties.RadiusY = 32;
            GradientStop[] stops = new GradientStop[2];
            stops[0].Color = Color.Black;
            stops[0].Position = 0.0f;
            stops[1].Color = Color.LightGray;
            stops[1].Position = 1.0f;
            GradientStopCollection stopCollection = new GradientStopCollection(RenderTarget2D, stops);
            ShadowColorBrush = new RadialGradientBrush(RenderTarget2D, properties, stopCollection);
            TextFormat = new TextFormat(FactoryDWrite, fontType, FontWeight.Bold, FontStyle.Normal, fontSize);
            TextFormatMin = new TextFormat(FactoryDWrite, fontType, FontWeight.Bold, FontStyle.Normal, fontSizeMin);
            // Both formats centre text horizontally and vertically inside the DrawText rectangle,
            // so the render code gives boxes rather than text origins.
            TextFormat.TextAlignment = TextAlignment.Center;
            TextFormat.ParagraphAlignment = ParagraphAlignment.Center;
            TextFormatMin.TextAlignment = TextAlignment.Center;
            TextFormatMin.ParagraphAlignment = ParagraphAlignment.Center;
            // ClearType anti-aliasing for all text on this target.
            RenderTarget2D.TextAntialiasMode = TextAntialiasMode.Cleartype;
            RenderLoop.Run(this, () =>
            {
                OnUpdate();
                Render();
            }, false);
        }

        private void OnUpdate()
        {
            // MaxWorkingSet is written back with its current value on every frame, on Windows
            // alone: under Mono it throws. The Process object is disposed each time to avoid
            // leaking handles.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            Process p = Process.GetCurrentProcess();
            p.MaxWorkingSet = p.MaxWorkingSet;
            p.Dispose();
        }

        /// <summary>
        /// Draws one axis row. A tag with the axis name sits at top + index * Axis.tipH. Every
        /// enabled axis draws its sample history in the same 204.8-high plot area right of the
        /// tags, each in its own colour, followed by an arrow and the latest value. A disabled axis
        /// gets only an empty tag.
        /// </summary>
        private void RenderAxis(byte index)
        {
            try
            {
                float left = start.X;
                float top = start.Y;
                Axis axis = HID.joy.axisList[index];

                RoundedRectangle renderAxisName = new RoundedRectangle();
                renderAxisName.RadiusX = 3f;
                renderAxisName.RadiusY = 3f;
                // Outer tag, 60 by 21.6, filled with the gradient and outlined in black. Each row
                // moves down by Axis.tipH.
                renderAxisName.Rect = new RectangleF(left + 2, index * Axis.tipH + top + 2, 60f, 21.6f);
                SceneColorBrush.Color = Color.Gray;
                // The gradient is centred 12.8 units inside the tag's top-left corner and
                // stretched to the size of one tag.
                ShadowColorBrush.Center = new Vector2(renderAxisName.Rect.X + 12.8f, renderAxisName.Rect.Y + 12.8f);
                ShadowColorBrush.RadiusX = Axis.tipW;
                ShadowColorBrush.RadiusY = Axis.tipH;
                RenderTarget2D.FillRoundedRectangle(renderAxisName, ShadowColorBrush);
                SceneColorBrush.Color = Color.Black;
                RenderTarget2D.DrawRoundedRectangle(renderAxisName, SceneColorBrush, 1f);
                renderAxisName.RadiusX = 2f;
                renderAxisName.RadiusY = 2f;
                // Inner gray plate, 52 by 13.6, behind the name text.
                renderAxisName.Rect = new RectangleF(left + 6, index * Axis.tipH + top + 4, 52f, 13.6f);
                SceneColorBrush.Color = Color.Gray;
                RenderTarget2D.FillRoundedRectangle(renderAxisName, SceneColorBrush);
                SceneColorBrush.Color = axis.GetColor();
                // When an axis has On equal to BOOL.关, drawing stops after the empty plate: no
                // name, no plot and no value are drawn.
                if (axis.On != BOOL.关)
                {
                    // The label text comes from the language keys "AxisName0", "AxisName1" and so
                    // on, one per index.
                    RenderTarget2D.DrawText(GetLS("AxisName" + index), TextFormat, new RectangleF(left, index * Axis.tipH + top - 2, Axis.tipW, Axis.tipH), SceneColorBrush);
                }
                else
                {
                    return;
                }
                left += Axis.tipW;
                // The plot and the value label below both need at least one sample.
                float[] datas = axis.GetSourceData();
                float x, y;
                float x1 = 0;
                float y1 = 0;
                PathGeometry pathGeometry = new PathGeometry(Factory2D);
                GeometrySink sink = pathGeometry.Open();
                for (int i = 0; i < datas.Length; i++)
                {
                    // Spreads the samples over at most 603 units. For 100 samples the last point
                    // lands at 603 * 99 / 109, about 547.7 units in, which leaves room for the
                    // arrow and the value text.
                    x = left + 603f * (i / (datas.Length + 9f));
                    // Scales each sample so that 0 maps to top and 4095 maps to top + 204.8.
                    // Larger values are therefore drawn lower.
                    y = top + 204.8f * (datas[i] / 4095);
                    if (i == 0)
                    {
                        sink.BeginFigure(new Vector2(x, y), FigureBegin.Filled);
                    }
                    else
                    {
                        sink.AddLine(new Vector2(x, y));
                    }
                    if (i == datas.Length - 1)
                    {
                        // The last point is kept because the arrow and the value text are anchored
                        // to it.
                        x1 = x; y1 = y;
                    }
                }
                // An open figure stroked at 2 units draws a polyline, not a closed shape.
                sink.EndFigure(FigureEnd.Open);
                sink.Close();
                RenderTarget2D.DrawGeometry(pathGeometry, SceneColorBrush, 2f);
                // The geometries are created and disposed on every call, once per axis per frame.
                pathGeometry.Dispose();
                sink.Dispose();
                PathGeometry pathGeometry2 = new PathGeometry(Factory2D);
                GeometrySink sink2 = pathGeometry2.Open();
                // A filled triangle points left at the last sample: the tip is at (x1, y1) and the
                // base lies 10 units to the right, 10 units tall.
                sink2.BeginFigure(new Vector2(x1, y1), FigureBegin.Filled);
                sink2.AddLine(new Vector2(x1 + 10, y1 - 5));
                sink2.AddLine(new Vector2(x1 + 10, y1 + 5));
                sink2.AddLine(new Vector2(x1, y1));
                sink2.EndFigure(FigureEnd.Closed);
                sink2.Close();
                RenderTarget2D.FillGeometry(pathGeometry2, SceneColorBrush);
                pathGeometry2.Dispose();
                sink2.Dispose();
                // The latest raw value, in a 64 by 25.6 box just right of the arrow and centred
                // close to y1.
                RenderTarget2D.DrawText(datas[datas.Length - 1].ToString(), TextFormat, new RectangleF(x1 + 12, y1 - 13, 64f, 25.6f), SceneColorBrush);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Draws one button cell in a grid that starts 30 units below the 204.8-high axis plot. The
        /// row is index / Button.ColCount and the column is index % Button.ColCount. With a
        /// ColCount of 8, for example, index 10 is drawn in row 1, column 2.
        /// </summary>
        private void RenderButton(byte index)
        {
            try
            {
                float left = start.X;
                float top = start.Y + 204.8f + 30f;
                Button b = HID.joy.buttonList[index];
                int row = index / Button.ColCount;
                int column = index % Button.ColCount;
                RoundedRectangle renderButtonBackground = new RoundedRectangle();//圆角矩形  
                renderButtonBackground.RadiusX = 3f;
                renderButtonBackground.RadiusY = 3f;
                // Outer cell of Button.W by Button.H, dim gray with a 2-unit black outline.
                renderButtonBackground.Rect = new RectangleF(left + (column * Button.W) + 0, top + row * Button.H + 0, Button.W, Button.H);
                SceneColorBrush.Color = Color.DimGray;
                RenderTarget2D.FillRoundedRectangle(renderButtonBackground, SceneColorBrush);
                SceneColorBrush.Color = Color.Black;
                RenderTarget2D.DrawRoundedRectangle(renderButtonBackground, SceneColorBrush, 2f);
                renderButtonBackground.RadiusX = 2f;
                renderButtonBackground.RadiusY = 2f;
                // Inner 32 by 24 face. It is coloured by Mode when State is 0, and any nonzero
                // State paints it red whatever the mode.
                renderButtonBackground.Rect = new RectangleF(left + (column * Button.W) + 2, top + row * Button.H + 2, 32f, 24f);
                if (b.State == 0)//反相显示   
                {
                    switch (b.Mode)
                    {
                        case ButtonMode.点击:
                            SceneColorBrush.Color = Color.LightGray;
                            break;

                        case ButtonMode.开关:
                            SceneColorBrush.Color = Color.White;
                            break;

                        case ButtonMode.连击:
                            SceneColorBrush.Color = Color.LightSkyBlue;
                            break;

                        case ButtonMode.开脉冲:
                            SceneColorBrush.Color = Color.LightBlue;
                            break;

                        case ButtonMode.关脉冲:
                            SceneColorBrush.Color = Color.LightCyan;
                            break;

                        case ButtonMode.全脉冲:
                            SceneColorBrush.Color = Color.LightGoldenrodYellow;
                            break;

                        case ButtonMode.编码器:
                            SceneColorBrush.Color = Color.LightGreen;
                            break;

                        default:
                            // Any Mode value not listed above gets light pink.
                            SceneColorBrush.Color = Color.LightPink;
                            break;
                    }
                }
                else
                {
                    SceneColorBrush.Color = Color.Red;
                }
                RenderTarget2D.FillRoundedRectangle(renderButtonBackground, SceneColorBrush);
                renderButtonBackground.RadiusX = 2f;
                renderButtonBackground.RadiusY = 2f;
                // A 6-unit strip along the bottom of the cell shows the backlight colour stored in
                // R, G and B.
                renderButtonBackground.Rect = new RectangleF(left + (column * Button.W) + 2, top + row * Button.H + Button.H - 8f, 32f, 6f);
                SceneColorBrush.Color = new Color(b.R, b.G, b.B);
                RenderTarget2D.FillRoundedRectangle(renderButtonBackground, SceneColorBrush);
                SceneColorBrush.Color = new Color(0, 0, 0);
                // On decides the label. ButtonType.关闭 shows only the 1-based cell number. 手柄 also
                // shows Count + 1 in the larger font. 键盘 shows the key name. Any other value draws
                // no text.
                switch (b.On)
                {
                    case ButtonType.关闭:
                        // Cells are numbered from 1, so index 0 is labelled "1".
                        RenderTarget2D.DrawText((index + 1).ToString(), TextFormatMin, new RectangleF(left + (column * Button.W) + 4, top + row * Button.H + 4, Button.W, Button.H), SceneColorBrush);
                        break;

                    case ButtonType.手柄:
                        RenderTarget2D.DrawText((index + 1).ToString(), TextFormatMin, new RectangleF(left + (column * Button.W) + 4, top + row * Button.H + 4, Button.W, Button.H), SceneColorBrush);
                        // This switch has only a default branch, so every mode draws the same
                        // label.
                        switch (b.Mode)
                        {
                            default:
                                // Count is stored from 0 and shown from 1. This matches grid row
                                // 201, whose handler subtracts 1 from the entered value.
                                RenderTarget2D.DrawText((b.Count + 1).ToString(), TextFormat, new RectangleF(left + (column * Button.W), top + row * Button.H - 8f, Button.W, Button.H), SceneColorBrush);
                                break;
                        }
                        break;

                    case ButtonType.键盘:
                        string t = KeyList.getKey(b.code).getName();
                        // Key names longer than four characters switch to TextFormatMin to fit the
                        // cell.
                        RenderTarget2D.DrawText(t, t.Length > 4 ? TextFormatMin : TextFormat, new RectangleF(left + (column * Button.W), top + row * Button.H - 4f, Button.W, Button.H), SceneColorBrush);
                        break;

                    default:
                        break;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Draws one hat as a circle. The gradient's dark centre is moved toward the current
        /// direction, so the dark spot marks where the hat points.
        /// </summary>
        private void RenderHat(byte index)
        {
            try
            {
                // Hats sit 144 units apart, starting 144 right of start.X. Hat 1, for example, is
                // centred at start.X + 288.
                float left = start.X + 144f + 144f * index;

                // Below the axis plot (204.8 + 30) and the button area (252 + 30).
                float top = start.Y + 204.8f + 30f + 252 + 30f;

                Hat hat = HID.joy.hatList[index];
                Vector2 vectorHatCenter = new Vector2(left, top + 20);
                Vector2 vectorHatDirection = new Vector2(left, top + 20);
                // States 0 to 7 go clockwise from up in steps of 45 degrees: 0 up, 2 right, 4
                // down, 6 left. Any other value leaves the spot at the centre.
                switch (hat.State)
                {
                    case 0:
                        vectorHatDirection.Y -= Hat.stateRadius;
                        break;

                    case 1:
                        // The diagonals move sqrt(200), about 14.14, along each axis, which puts
                        // the spot 20 units from the centre.
                        vectorHatDirection.Y -= (float)Math.Sqrt(200);
                        vectorHatDirection.X += (float)Math.Sqrt(200);
                        break;

                    case 2:
                        vectorHatDirection.X += Hat.stateRadius;
                        break;

                    case 3:
                        vectorHatDirection.X += (float)Math.Sqrt(200);
                        vectorHatDirection.Y += (float)Math.Sqrt(200);
                        break;

                    case 4:
                        vectorHatDirection.Y += Hat.stateRadius;
                        break;

                    case 5:
                        vectorHatDirection.X -= (float)Math.Sqrt(200);
                        vectorHatDirection.Y += (float)Math.Sqrt(200);
                        break;

                    case 6:
                        vectorHatDirection.X -= Hat.stateRadius;
                        break;

                    case 7:
                        vectorHatDirection.X -= (float)Math.Sqrt(200);
                        vectorHatDirection.Y -= (float)Math.Sqrt(200);
                        break;

                    default:
                        break;
                };
                ShadowColorBrush.Center = vectorHatDirection;
                // The dark spot has radius 15, whatever Hat.Radius is.
                ShadowColorBrush.RadiusX = 15;
                ShadowColorBrush.RadiusY = 15;
                RenderTarget2D.FillEllipse(new Ellipse(vectorHatCenter, Hat.Radius, Hat.Radius), ShadowColorBrush);
                SceneColorBrush.Color = Color.Black;
                RenderTarget2D.DrawEllipse(new Ellipse(vectorHatCenter, Hat.Radius, Hat.Radius), SceneColorBrush, 2f);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Draws one frame between BeginDraw and EndDraw. The order is: clear, the "Axis" and
        /// "Button" header bars, all axes, buttons and hats, the rubber band, then the red outlines
        /// of the selected items. Later draws paint over earlier ones.
        /// </summary>
        private void Render()
        {
            try
            {
                RenderTarget2D.BeginDraw();
                RenderTarget2D.Clear(new Color4(0.13671875f, 0.15234375f, 0.1875f, 1.0f));
                float left = start.X;
                float top = start.Y;
                RoundedRectangle renderAxisBorder = new RoundedRectangle();
                renderAxisBorder.RadiusX = 3f;
                renderAxisBorder.RadiusY = 3f;
                // The axis header bar is 644 by 20 and sits 24 units above the plot area.
                renderAxisBorder.Rect = new RectangleF(left + 2, top - 24f, 644f, 20f);
                SceneColorBrush.Color = Color.Gray;
                // The gradient is stretched flat, 360 by 10, across the bar so that it shades the
                // bar's length.
                ShadowColorBrush.Center = new Vector2(renderAxisBorder.Rect.X + 360f, renderAxisBorder.Rect.Y + 10f);
                ShadowColorBrush.RadiusX = 360f;
                ShadowColorBrush.RadiusY = 10f;
                RenderTarget2D.FillRoundedRectangle(renderAxisBorder, ShadowColorBrush);
                SceneColorBrush.Color = Color.Black;
                RenderTarget2D.DrawRoundedRectangle(renderAxisBorder, SceneColorBrush, 1f);
                SceneColorBrush.Color = Color.White;
                RenderTarget2D.DrawText("Axis", TextFormat, renderAxisBorder.Rect, SceneColorBrush);
                // 212.8 is the 204.8-high plot plus 8. The button header therefore covers 212.8 to
                // 232.8 below start.Y, just above the button grid at 234.8.
                top += 212.8f;

                RoundedRectangle renderButtonBorder = new RoundedRectangle();
                renderButtonBorder.RadiusX = 3f;
                renderButtonBorder.RadiusY = 3f;
                renderButtonBorder.Rect = new RectangleF(left + 2, top, 644f, 20f);
                SceneColorBrush.Color = Color.Gray;
                ShadowColorBrush.Center = new Vector2(renderButtonBorder.Rect.X + 360f, renderButtonBorder.Rect.Y + 10f);
                ShadowColorBrush.RadiusX = 360f;
                ShadowColorBrush.RadiusY = 10f;
                RenderTarget2D.FillRoundedRectangle(renderButtonBorder, ShadowColorBrush);
                SceneColorBrush.Color = Color.Black;
                RenderTarget2D.DrawRoundedRectangle(renderButtonBorder, SceneColorBrush, 1f);
                SceneColorBrush.Color = Color.White;
                RenderTarget2D.DrawText("Button", TextFormat, renderButtonBorder.Rect, SceneColorBrush);
                SceneColorBrush.Color = Color.Red;

                // Axes, buttons and hats are drawn in list order, each by index from HID.joy.
                for (byte ai = 0; ai < HID.joy.axisList.Count; ai++)
                {
                    RenderAxis(ai);
                }
                for (byte bi = 0; bi < HID.joy.buttonList.Count; bi++)
                {
                    RenderButton(bi);
                }
                for (byte hi = 0; hi < HID.joy.hatList.Count; hi++)
                {
                    RenderHat(hi);
                }

                // The band is built the same way MouseUp builds the selection, whatever the drag
                // direction. Down at (100, 80) and the pointer at (60, 120) give X 60, width 40, Y
                // 80, height 40.
                if (clickDown)
                {
                    SceneColorBrush.Color = Color.Red;
                    RectangleF rect = new RectangleF();
                    if (posDrag.X < posDown.X)
                    {
                        rect.X = posDrag.X;
                        rect.Width = posDown.X - posDrag.X;
                    }
                    else
                    {
                        rect.X = posDown.X;
                        rect.Width = posDrag.X - posDown.X;
                    }
                    if (posDrag.Y < posDown.Y)
                    {
                        rect.Y = posDrag.Y;
                        rect.Height = posDown.Y - posDrag.Y;
                    }
                    else
                    {
                        rect.Y = posDown.Y;
                        rect.Height = posDrag.Y - posDown.Y;
                    }
                    RenderTarget2D.DrawRectangle(rect, SceneColorBrush, 1f);
                }
                // Every selected item gets a 2-unit red frame, grown by 1 unit on each side of its
                // hit rectangle so that it stays clear of the item's own outline.
                foreach (int index in currentAxis)
                {
                    Rectangle rect = HID.joy.GetAxisRect(start, index);
                    rect.X -= 1;
                    rect.Y -= 1;
                    rect.Width += 2;
                    rect.Height += 2;
                    SceneColorBrush.Color = Color.Red;
                    RenderTarget2D.DrawRectangle(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), SceneColorBrush, 2f);
                }
                 foreach (int index in currentButton)
                {
                    Rectangle rect = HID.joy.GetButtonRect(start, index);
                    rect.X -= 1;
                    rect.Y -= 1;
                    rect.Width += 2;
                    rect.Height += 2;
                    SceneColorBrush.Color = Color.Red;
                    RenderTarget2D.DrawRectangle(new RectangleF(rect.X, rect.Y, rect.Width, rect.Height), SceneColorBrush, 2f);
                }

                RenderTarget2D.EndDraw();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
        }

        /// <summary>
        /// Manual rescan. The list refresh arrives later as a "HIDCount" message.
        /// </summary>
        private void reGetJoy_Click(object sender, EventArgs e)
        {
            HID.GetJoy();
        }

        /// <summary>
        /// Keeps the render target's pixel size equal to the panel so the drawing is not stretched.
        /// The null check covers resizes that happen before initDX2D has created the target.
        /// </summary>
        private void panel1_Resize(object sender, EventArgs e)
        {
            try
            {
                if (RenderTarget2D != null)
                    RenderTarget2D.Resize(new Size2(panel1.Width, panel1.Height));
            }
            catch (Exception E)
            {
                MessageBox.Show(E.ToString());
            }
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            // Sends a test report with no payload.
            HID.addReport(new Report(ReportMode.ReportTest));
        }

        private void joyList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Indices outside the device list are ignored, so selectedIndex only changes for a
            // device that exists.
            if (joyList.SelectedIndex >= 0 && joyList.SelectedIndex < HID.HidOutList.Count)
            {
                HID.selectedIndex = joyList.SelectedIndex;
            }
        }

        private void panel1_MouseDown(object sender, MouseEventArgs e)
        {
            // Starts a drag. posDrag keeps its last value until the next MouseMove.
            posDown.X = e.X;
            posDown.Y = e.Y;
            clickDown = true;
        }

        private void panel1_MouseMove(object sender, MouseEventArgs e)
        {
            // Updates on every move over the panel, whether or not a button is held.
            posDrag.X = e.X;
            posDrag.Y = e.Y;
        }

        /// <summary>
        /// Replaces both selections with the items whose hit rectangles meet r1. Nothing is
        /// selected unless HID.selectedIndex names a listed device. The overlap test takes the
        /// larger left/top and the smaller right/bottom and accepts when they do not cross.
        /// </summary>
        private void selectItems(Rectangle r1)
        {
            currentAxis.Clear();
            currentButton.Clear();
            if (HID.selectedIndex >= 0 && HID.selectedIndex < HID.HidOutList.Count)
            {
                Rectangle r2 = new Rectangle();
                for (int i = 0; i < HID.joy.axisList.Count; i++)
                {
                    r2 = HID.joy.GetAxisRect(start, i);
                    int left = r1.X >= r2.X ? r1.X : r2.X;
                    int top = r1.Y >= r2.Y ? r1.Y : r2.Y;
                    int right = r1.X + r1.Width <= r2.X + r2.Width ? r1.X + r1.Width : r2.X + r2.Width;
                    int bottom = r1.Y + r1.Height <= r2.Y + r2.Height ? r1.Y + r1.Height : r2.Y + r2.Height;
                    // The comparison is inclusive, so edges that only touch count. r1 at X 10,
                    // width 5 and an item at X 15 give left 15 and right 15, so the item is
                    // selected. A plain click with no drag therefore selects the item under the
                    // pointer.
                    if (left <= right && top <= bottom)
                    {
                        currentAxis.Add(i);
                    }
                }
                for (int i = 0; i < HID.joy.buttonList.Count; i++)
                {
                    r2 = HID.joy.GetButtonRect(start, i);
                    int left = r1.X >= r2.X ? r1.X : r2.X;
                    int top = r1.Y >= r2.Y ? r1.Y : r2.Y;
                    int right = r1.X + r1.Width <= r2.X + r2.Width ? r1.X + r1.Width : r2.X + r2.Width;
                    int bottom = r1.Y + r1.Height <= r2.Y + r2.Height ? r1.Y + r1.Height : r2.Y + r2.Height;
                    if (left <= right && top <= bottom)
                    {
                        currentButton.Add(i);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up key in the selected language file on every call. A missing or empty entry comes
        /// back as the key with " - ERROR" appended, for example "Save - ERROR". LL must have a
        /// selection before this is called.
        /// </summary>
        public string GetLS(string key)
        {
            string result;
            result = LanguageString[LL.SelectedIndex].IniReadValue(key, LanguagePath[LL.SelectedIndex]);
            if (result.Equals(""))
                return key + " - ERROR";
            return result;
        }

        /// <summary>
        /// High and Low split a 16-bit value for a report: 0x1234 gives 0x12 and 0x34.
        /// </summary>
        public byte High(UInt16 data)
        {
            return (byte)(data >> 8);
        }

        public byte Low(UInt16 data)
        {
            return (byte)(data);
        }

        /// <summary>
        /// Rebuilds every grid row from HID.joy and the current selection. The first argument of
        /// each PropertyProp is the row ID that propertyGrid1_PropertyValueChanged switches on, so
        /// an ID must mean the same thing in both places. The numbered category prefixes order the
        /// categories under Categorized sorting. They also keep the device-wide and per-button
        /// "BackLight" groups apart.
        /// </summary>
        public void setProperty()
        {
            try
            {
                propertyProps.Clear();
                // Reaches at most 8 when both axes and buttons are selected, so the single-digit
                // prefixes still sort in numeric order.
                int typeCount = 0;
                typeCount++;
                PropertyProp p5 = new PropertyProp(5, typeCount + " - " + GetLS("Driver"), false
                    , GetLS("Name"), HID.joy.name, typeof(string)
                    , null, GetLS("NameDescription"));
                propertyProps.Add(p5);
                PropertyProp p1 = new PropertyProp(0, typeCount + " - " + GetLS("Driver"), false
                    , GetLS("maxButton"), HID.joy.currentButton, typeof(byte)
                    , null, GetLS("DriverDescription"));
                propertyProps.Add(p1);
                PropertyProp p2 = new PropertyProp(1, typeCount + " - " + GetLS("Driver"), false
                    , GetLS("maxAxis"), HID.joy.currentAxis, typeof(byte)
                    , null, GetLS("DriverDescription"));
                propertyProps.Add(p2);
                PropertyProp p3 = new PropertyProp(2, typeCount + " - " + GetLS("Driver"), false
                    , GetLS("maxHat"), HID.joy.currentHat, typeof(byte)
                    , null, GetLS("DriverDescription"));
                propertyProps.Add(p3);

                typeCount++;
                PropertyProp p61 = new PropertyProp(3, typeCount + " - " + GetLS("BackLight"), false
                    , GetLS("LightMode"), (int)HID.joy.BLM, typeof(MyComboItemConvert)
                    , new MyComboItemConvert(GetLS("LightModeList")), GetLS("LightModeDescription"));
                propertyProps.Add(p61);
                PropertyProp p62 = new PropertyProp(4, typeCount + " - " + GetLS("BackLight"), false
                    , GetLS("BrightnessValue"), HID.joy.BackLightBrightness, typeof(byte)
                    , null, GetLS("BrightnessValueDescription"));
                propertyProps.Add(p62);
                // 色彩
                PropertyProp p64 = new PropertyProp(6, typeCount + " - " + GetLS("BackLight"), false
                  , GetLS("ColorOrder"), (int)HID.joy.ColorOrder, typeof(MyComboItemConvert)
                  , new MyComboItemConvert(GetLS("ColorOrderType")), GetLS("ColorOrderDescription"));
                propertyProps.Add(p64);

                // Axis rows appear only while at least one axis is selected. They show the first
                // selected axis's values, while an edit is applied to all selected axes.
                if (currentAxis.Count > 0)
                {
                    typeCount++;
                    PropertyProp p7 = new PropertyProp(100, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisSwitch"), (int)HID.joy.axisList[currentAxis[0]].On
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff"))
                        , GetLS("AxisSwitchDescription"));
                    propertyProps.Add(p7);
                    PropertyProp p712 = new PropertyProp(101, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisDeviation"), HID.joy.axisList[currentAxis[0]].maxPC
                        , typeof(byte), null
                        , GetLS("AxisFilteringDescription"));
                    propertyProps.Add(p712);
                    PropertyProp p713 = new PropertyProp(102, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisExceed"), HID.joy.axisList[currentAxis[0]].maxCC
                        , typeof(byte), null
                        , GetLS("AxisFilteringDescription"));
                    propertyProps.Add(p713);
                    PropertyProp p714 = new PropertyProp(103, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisSamples"), HID.joy.axisList[currentAxis[0]].maxCY
                        , typeof(byte), null
                        , GetLS("AxisFilteringDescription"));
                    propertyProps.Add(p714);
                    PropertyProp p72 = new PropertyProp(104, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisMapping"), HID.joy.axisList[currentAxis[0]].mapping + 1
                        , typeof(byte), null, GetLS("AxisMappingDescription"));
                    propertyProps.Add(p72);
                    PropertyProp p8 = new PropertyProp(105, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisReverse"), (int)HID.joy.axisList[currentAxis[0]].reverse
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff"))
                        , GetLS("AxisReverseDescription"));
                    propertyProps.Add(p8);
                    PropertyProp p82 = new PropertyProp(106, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisAutoValue"), (int)HID.joy.axisList[currentAxis[0]].AutoValue
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("AxisAutoType"))
                        , GetLS("AxisAutoValueDescription"));
                    propertyProps.Add(p82);
                    PropertyProp p92 = new PropertyProp(107, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisMinValue"), HID.joy.axisList[currentAxis[0]].minValue
                        , typeof(UInt16), null, GetLS("AxisMinValueDescription"));
                    propertyProps.Add(p92);
                    PropertyProp p93 = new PropertyProp(108, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisMidValue"), HID.joy.axisList[currentAxis[0]].midValue
                        , typeof(UInt16), null, GetLS("AxisMidValueDescription"));
                    propertyProps.Add(p93);
                    PropertyProp p94 = new PropertyProp(109, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisMaxValue"), HID.joy.axisList[currentAxis[0]].maxValue
                        , typeof(UInt16), null, GetLS("AxisMaxValueDescription"));
                    propertyProps.Add(p94);
                    PropertyProp p95 = new PropertyProp(110, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisMinDZone"), HID.joy.axisList[currentAxis[0]].minDzone
                        , typeof(byte), null, GetLS("AxisMinDZoneDescription"));
                    propertyProps.Add(p95);
                    PropertyProp p96 = new PropertyProp(111, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisMidDZone"), HID.joy.axisList[currentAxis[0]].midDzone
                        , typeof(byte), null, GetLS("AxisMidDZoneDescription"));
                    propertyProps.Add(p96);
                    PropertyProp p97 = new PropertyProp(112, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisMaxDZone"), HID.joy.axisList[currentAxis[0]].maxDzone
                        , typeof(byte), null, GetLS("AxisMaxDZoneDescription"));
                    propertyProps.Add(p97);
                    PropertyProp p98 = new PropertyProp(113, typeCount + " - " + GetLS("Axis")
                        , false, GetLS("AxisIdentification"), (int)HID.joy.axisList[currentAxis[0]].Identification
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("IdentificationList"))
                        , GetLS("AxisIdentificationDescription"));
                    propertyProps.Add(p98);
                }
                // Button rows appear only while at least one button is selected. They also carry
                // settings for the whole device, such as debounce, pulse times and the keyboard
                // switch, so those settings can be edited only with a button selected.
                if (currentButton.Count > 0)
                {
                    typeCount++;
                    PropertyProp p101 = new PropertyProp(200, typeCount + " - " + GetLS("Button")
                        , false, GetLS("ButtonType"), (int)HID.joy.buttonList[currentButton[0]].On
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("TypeList")), GetLS("ButtonTypeDescription"));
                    propertyProps.Add(p101);
                    PropertyProp p102 = new PropertyProp(201, typeCount + " - " + GetLS("Button")
                        , false, GetLS("ButtonCount"), HID.joy.buttonList[currentButton[0]].Count + 1
                        , typeof(byte), null, GetLS("ButtonCountDescription"));
                    propertyProps.Add(p102);
                    PropertyProp p103 = new PropertyProp(202, typeCount + " - " + GetLS("Button")
                        , false, GetLS("ButtonMode"), (int)HID.joy.buttonList[currentButton[0]].Mode
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("ModeList"))
                        , GetLS("ButtonModeDescription"));
                    propertyProps.Add(p103);

                    typeCount++;
                    PropertyProp p104 = new PropertyProp(203, typeCount + " - " + GetLS("PublicButton")
                        , false, GetLS("ButtonDebounce"), HID.joy.buttonDebounce
                        , typeof(byte), null, GetLS("ButtonDebounceDescription"));
                    propertyProps.Add(p104);
                    PropertyProp p105 = new PropertyProp(204, typeCount + " - " + GetLS("PublicButton")
                        , false, GetLS("ButtonPulseTime"), HID.joy.PulseTime
                        , typeof(UInt16), null, GetLS("ButtonPulseTimeDescription"));
                    propertyProps.Add(p105);
                    PropertyProp p1051 = new PropertyProp(205, typeCount + " - " + GetLS("PublicButton")
                        , false, GetLS("ButtonPulseLow"), HID.joy.PulseLow
                        , typeof(UInt16), null, GetLS("ButtonPulseTimeDescription"));
                    propertyProps.Add(p1051);
                    PropertyProp p1052 = new PropertyProp(206, typeCount + " - " + GetLS("PublicButton")
                        , false, GetLS("ButtonPulseMid"), HID.joy.PulseMid
                        , typeof(UInt16), null, GetLS("ButtonPulseTimeDescription"));
                    propertyProps.Add(p1052);
                    PropertyProp p1053 = new PropertyProp(207, typeCount + " - " + GetLS("PublicButton")
                        , false, GetLS("ButtonPulseHigh"), HID.joy.PulseHigh
                        , typeof(UInt16), null, GetLS("ButtonPulseTimeDescription"));
                    propertyProps.Add(p1053);
                    typeCount++;

                    // The grid edits the first selected button's colour as a System.Drawing.Color
                    // built from its R, G and B bytes.
                    PropertyProp p108 = new PropertyProp(208, typeCount + " - " + GetLS("BackLight")
                        , false, GetLS("LightColor"), System.Drawing.Color.FromArgb(HID.joy.buttonList[currentButton[0]].R, HID.joy.buttonList[currentButton[0]].G,
                        HID.joy.buttonList[currentButton[0]].B)
                        , typeof(System.Drawing.Color), null
                        , GetLS("LightColorDescription"));
                    propertyProps.Add(p108);
                    PropertyProp p109 = new PropertyProp(219, typeCount + " - " + GetLS("BackLight")
                        , false, GetLS("LightLink"), (int)HID.joy.buttonList[currentButton[0]].lightLink
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("LightLinkType"))
                        , GetLS("LightLinkDescription"));
                    propertyProps.Add(p109);
                    typeCount++;
                    PropertyProp p12 = new PropertyProp(209, typeCount + " - " + GetLS("PublicKeyBoard")
                        , false, GetLS("KeyBoardSwitch"), (int)HID.joy.KeyBoardSwitch
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff")), GetLS("KeyBoardDescription"));
                    propertyProps.Add(p12);
                    typeCount++;
                    // Modifier rows 210 to 217 each show one bit of fun as 0 or 1: 0x01 LCtrl,
                    // 0x02 LShift, 0x04 LAlt, 0x08 LWin, 0x10 RCtrl, 0x20 RShift, 0x40 RAlt, 0x80
                    // RWin. For example, a fun of 0x05 shows LCtrl and LAlt as 1.
                    PropertyProp p13 = new PropertyProp(210, typeCount + " - " + GetLS("KeyBoard")
                        , false, GetLS("LCtrl"), ((HID.joy.buttonList[currentButton[0]].fun & 0x01) == 0x01) ? 1 : 0
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff")), GetLS("KeyBoardFunctionDescription"));
                    propertyProps.Add(p13);

                    PropertyProp p14 = new PropertyProp(211, typeCount + " - " + GetLS("KeyBoard")
                        , false, GetLS("LShift"), ((HID.joy.buttonList[currentButton[0]].fun & 0x02) == 0x02) ? 1 : 0
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff")), GetLS("KeyBoardFunctionDescription"));
                    propertyProps.Add(p14);

                    PropertyProp p15 = new PropertyProp(212, typeCount + " - " + GetLS("KeyBoard")
                        , false, GetLS("LAlt"), ((HID.joy.buttonList[currentButton[0]].fun & 0x04) == 0x04) ? 1 : 0
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff")), GetLS("KeyBoardFunctionDescription"));
                    propertyProps.Add(p15);

                    PropertyProp p16 = new PropertyProp(213, typeCount + " - " + GetLS("KeyBoard")
                        , false, GetLS("LWin"), ((HID.joy.buttonList[currentButton[0]].fun & 0x08) == 0x08) ? 1 : 0
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff")), GetLS("KeyBoardFunctionDescription"));
                    propertyProps.Add(p16);

                    PropertyProp p17 = new PropertyProp(214, typeCount + " - " + GetLS("KeyBoard")
                        , false, GetLS("RCtrl"), ((HID.joy.buttonList[currentButton[0]].fun & 0x10) == 0x10) ? 1 : 0
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff")), GetLS("KeyBoardFunctionDescription"));
                    propertyProps.Add(p17);

                    PropertyProp p18 = new PropertyProp(215, typeCount + " - " + GetLS("KeyBoard")
                        , false, GetLS("RShift"), ((HID.joy.buttonList[currentButton[0]].fun & 0x20) == 0x20) ? 1 : 0
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff")), GetLS("KeyBoardFunctionDescription"));
                    propertyProps.Add(p18);

                    PropertyProp p19 = new PropertyProp(216, typeCount + " - " + GetLS("KeyBoard")
                        , false, GetLS("RAlt"), ((HID.joy.buttonList[currentButton[0]].fun & 0x40) == 0x40) ? 1 : 0
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff")), GetLS("KeyBoardFunctionDescription"));
                    propertyProps.Add(p19);

                    PropertyProp p20 = new PropertyProp(217, typeCount + " - " + GetLS("KeyBoard")
                        , false, GetLS("RWin"), ((HID.joy.buttonList[currentButton[0]].fun & 0x80) == 0x80) ? 1 : 0
                        , typeof(MyComboItemConvert), new MyComboItemConvert(GetLS("OnOff")), GetLS("KeyBoardFunctionDescription"));
                    propertyProps.Add(p20);
                    PropertyProp p21 = new PropertyProp(218, typeCount + " - " + GetLS("KeyBoard")
                        , false, GetLS("KeyValue"), KeyList.getKeyCount(HID.joy.buttonList[currentButton[0]].code)
                        , typeof(MyComboItemConvert), new MyComboItemConvert(KeyList.getKeyStringList())
                        , GetLS("KeyValueDescription"));
                    propertyProps.Add(p21);
                }
                // Redraws the grid from the refilled propertyProps.
                propertyGrid1.Refresh();
            }
            catch (Exception E)
            {
                MessageBox.Show(E.ToString());
            }
        }

        /// <summary>
        /// Applies one grid edit. Most cases parse the new value as byte or UInt16, send it to the
        /// device, and store it in HID.joy for one setting or for every selected item. A value that
        /// does not parse, such as "300" for a byte row, changes nothing, but the method still ends
        /// by sending SetOK and rebuilding the grid, which puts back the stored value.
        /// </summary>
        private void propertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // The switch depends on the changed row carrying a PropertyPropDescriptor whose ID is
            // the one given in setProperty.
            PropertyPropDescriptor descriptor = e.ChangedItem.PropertyDescriptor as PropertyPropDescriptor;
            object xVal = e.ChangedItem.Value;//此case中，此对象为set方法的参数  
            switch (descriptor.ID)
            {
                case 0:
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            // HIDInfo always carries all three counts. The new button count is
                            // sent with the stored axis and hat counts, and the model is updated
                            // after the report is built.
                            HID.addReport(new Report(ReportMode.HIDInfo, value, HID.joy.currentAxis, HID.joy.currentHat));
                            HID.joy.currentButton = value;
                        }
                    }
                    break;

                case 1:
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            HID.addReport(new Report(ReportMode.HIDInfo, HID.joy.currentButton, value, HID.joy.currentHat));
                            HID.joy.currentAxis = value;
                        }
                    }
                    break;

                case 2:
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            HID.addReport(new Report(ReportMode.HIDInfo, HID.joy.currentButton, HID.joy.currentAxis, value));
                            HID.joy.currentHat = value;
                        }
                    }
                    break;
                case 3:
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            HID.addReport(new Report(ReportMode.BackLightMode, value));
                            // The byte is cast straight to BackLightMode, and the same applies to
                            // the other enum cases below. A value parses as long as it fits in a
                            // byte.
                            HID.joy.BLM = (BackLightMode)value;
                        }
                    }
                    break;

                case 4:
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            HID.addReport(new Report(ReportMode.BlackLightBrightness, value));
                            HID.joy.BackLightBrightness = value;
                        }
                    }
                    break;

                case 5:
                    {
                        // The name is stored before the report is built from it. Encoding.ASCII
                        // replaces any non-ASCII character with '?'.
                        HID.joy.name = xVal.ToString();
                        HID.addReport(new Report(ReportMode.Name, Encoding.ASCII.GetBytes(HID.joy.name)));
                    }
                    break;

                case 6:
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            HID.addReport(new Report(ReportMode.ColorOrder, value));
                            HID.joy.ColorOrder = (RgbOrder)value;
                        }
                    }
                    break;

                case 100://on
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisOn, (byte)currentAxis[i], value));
                                // Value 0 becomes BOOL.关 and any other value becomes BOOL.开. The
                                // same rule applies to reverse in case 105.
                                HID.joy.axisList[currentAxis[i]].On = value == 0 ? BOOL.关 : BOOL.开;
                            }
                        }
                    }
                    break;

                case 101://优化偏斜
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisPC, (byte)currentAxis[i], value));
                                HID.joy.axisList[currentAxis[i]].maxPC = value;
                            }
                        }
                    }
                    break;

                case 102://优化超越
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisCC, (byte)currentAxis[i], value));
                                HID.joy.axisList[currentAxis[i]].maxCC = value;
                            }
                        }
                    }
                    break;

                case 103://优化采样
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisCY, (byte)currentAxis[i], value));
                                HID.joy.axisList[currentAxis[i]].maxCY = value;
                            }
                        }
                    }
                    break;

                case 104://关联
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            // The row shows the mapping from 1, so an entered 1 becomes 0. An
                            // entered 0 also stays 0.
                            if (value > 0) value--;
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisMapping, (byte)currentAxis[i], value));
                                HID.joy.axisList[currentAxis[i]].mapping = value;
                            }
                        }
                    }
                    break;

                case 105://方向
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisReverse, (byte)currentAxis[i], value));
                                HID.joy.axisList[currentAxis[i]].reverse = value == 0 ? BOOL.关 : BOOL.开;
                            }
                        }
                    }
                    break;

                case 106://回中
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisAutoVlaue, (byte)currentAxis[i], value));
                                HID.joy.axisList[currentAxis[i]].AutoValue = (AxisAutoType)value;
                            }
                        }
                    }
                    break;

                case 107://轴输出最小值
                    {
                        UInt16 value = 0;
                        if (UInt16.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                // The 16-bit value is sent high byte first: 3000 (0x0BB8) goes out
                                // as 0x0B, 0xB8.
                                HID.addReport(new Report(ReportMode.AxisMin, (byte)currentAxis[i], (byte)(value >> 8), (byte)value));
                                HID.joy.axisList[currentAxis[i]].minValue = value;
                            }
                        }
                    }
                    break;

                case 108://轴输出默认值
                    {
                        UInt16 value = 0;
                        if (UInt16.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisMid, (byte)currentAxis[i], (byte)(value >> 8), (byte)value));
                                HID.joy.axisList[currentAxis[i]].midValue = value;
                            }
                        }
                    }
                    break;

                case 109://轴输出最大值
                    {
                        UInt16 value = 0;
                        if (UInt16.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisMax, (byte)currentAxis[i], (byte)(value >> 8), (byte)value));
                                HID.joy.axisList[currentAxis[i]].maxValue = value;
                            }
                        }
                    }
                    break;

                case 110://轴输出最小死区
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            // Values above 40 are clamped to 40.
                            if (value > 40) value = 40;
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisMinDZone, (byte)currentAxis[i], value));
                                HID.joy.axisList[currentAxis[i]].minDzone = value;
                            }
                        }
                    }
                    break;

                case 111://轴输出中间死区
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            // The middle dead zone is clamped to 20.
                            if (value > 20) value = 20;
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisMidDZone, (byte)currentAxis[i], value));
                                HID.joy.axisList[currentAxis[i]].midDzone = value;
                            }
                        }
                    }
                    break;

                case 112://轴输出最大死区
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            if (value > 40) value = 40;
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisMaxDZone, (byte)currentAxis[i], value));
                                HID.joy.axisList[currentAxis[i]].maxDzone = value;
                            }
                        }
                    }
                    break;

                case 113://轴输出映射方式
                    {
                        byte value = 0;
                        if (Byte.TryParse(xVal.ToString(), out value))
                        {
                            // Values above 8 are replaced by 0, not clamped to 8.
                            if (value > 8) value = 0;
                            for (int i = 0; i < currentAxis.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.AxisIdentification, (byte)currentAxis[i], value));
                                HID.joy.axisList[currentAxis[i]].Identification = (AxisIdentification)value;
                            }
                        }
                    }
                    break;

                case 200://按钮开关
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.ButtonOn, (byte)currentButton[i], value));
                                HID.joy.buttonList[currentButton[i]].On = (ButtonType)value;
                            }
                        }
                    }
                    break;

                case 201://按钮映射

                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            // Same shift as case 104: the count is entered from 1 and stored from
                            // 0.
                            if (value > 0) value--;
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                HID.addReport(new Report(ReportMode.ButtonIndex, (byte)currentButton[i], value));
                                HID.joy.buttonList[currentButton[i]].Count = value;
                            }
                        }
                    }
                    break;

                case 202://按钮工作方式
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                // For each selected button, the partner in its pair gets the mode
                                // change too.
                                byte button = (byte)(currentButton[i]);
                                ButtonMode oldMode = HID.joy.buttonList[button].Mode;
                                HID.addReport(new Report(ReportMode.ButtonMode, button, (ButtonMode)value));
                                HID.joy.buttonList[button].Mode = (ButtonMode)value;
                                byte buttonOp;
                                // 将操作反馈给相对应按钮
                                if (button % 2 == 1)
                                {
                                    buttonOp = (byte)(button - 1);
                                }
                                else
                                {
                                    buttonOp = (byte)(button + 1);
                                }
                                // 如果是编码器，则另一个按键也added编码器模式
                                if ((ButtonMode)value == ButtonMode.编码器)
                                {
                                    HID.addReport(new Report(ReportMode.ButtonMode, buttonOp, (ButtonMode)value));
                                    HID.joy.buttonList[buttonOp].Mode = (ButtonMode)value;
                                }
                                // 如果是编码器，则另一个按键也撤销编码器模式
                                if (oldMode == ButtonMode.编码器)
                                {
                                    HID.addReport(new Report(ReportMode.ButtonMode, buttonOp, (ButtonMode)value));
                                    HID.joy.buttonList[buttonOp].Mode = (ButtonMode)value;
                                }
                            }
                        }
                    }
                    break;

                case 203:
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            HID.addReport(new Report(ReportMode.Debounce, value));
                            HID.joy.buttonDebounce = value;
                        }
                    }
                    break;

                case 204:
                    {
                        UInt16 value = 0;
                        if (UInt16.TryParse(xVal.ToString(), out value))
                        {
                            // The four pulse settings travel in one PulseCount report, each split
                            // high byte first by High and Low. The new value is stored first, so
                            // the report built next carries it along with the other three
                            // unchanged values. Cases 205 to 207 follow the same order.
                            HID.joy.PulseTime = value;
                            HID.addReport(new Report(ReportMode.PulseCount
                            , High(HID.joy.PulseTime),
                            Low(HID.joy.PulseTime),
                            High(HID.joy.PulseLow),
                            Low(HID.joy.PulseLow),
                            High(HID.joy.PulseMid),
                            Low(HID.joy.PulseMid),
                            High(HID.joy.PulseHigh),
                            Low(HID.joy.PulseHigh)
                            ));
                        }
                    }
                    break;

                case 205:
                    {
                        UInt16 value = 0;
                        if (UInt16.TryParse(xVal.ToString(), out value))
                        {
                            HID.joy.PulseLow = value;
                            HID.addReport(new Report(ReportMode.PulseCount
                            , High(HID.joy.PulseTime),
                            Low(HID.joy.PulseTime),
                            High(HID.joy.PulseLow),
                            Low(HID.joy.PulseLow),
                            High(HID.joy.PulseMid),
                            Low(HID.joy.PulseMid),
                            High(HID.joy.PulseHigh),
                            Low(HID.joy.PulseHigh)
                            ));
                        }
                    }
                    break;

                case 206:
                    {
                        UInt16 value = 0;
                        if (UInt16.TryParse(xVal.ToString(), out value))
                        {
                            HID.joy.PulseMid = value;
                            HID.addReport(new Report(ReportMode.PulseCount
                            , High(HID.joy.PulseTime),
                            Low(HID.joy.PulseTime),
                            High(HID.joy.PulseLow),
                            Low(HID.joy.PulseLow),
                            High(HID.joy.PulseMid),
                            Low(HID.joy.PulseMid),
                            High(HID.joy.PulseHigh),
                            Low(HID.joy.PulseHigh)
                            ));
                        }
                    }
                    break;

                case 207:
                    {
                        UInt16 value = 0;
                        if (UInt16.TryParse(xVal.ToString(), out value))
                        {
                            HID.joy.PulseHigh = value;
                            HID.addReport(new Report(ReportMode.PulseCount
                            , High(HID.joy.PulseTime),
                            Low(HID.joy.PulseTime),
                            High(HID.joy.PulseLow),
                            Low(HID.joy.PulseLow),
                            High(HID.joy.PulseMid),
                            Low(HID.joy.PulseMid),
                            High(HID.joy.PulseHigh),
                            Low(HID.joy.PulseHigh)
                            ));
                        }
                    }
                    break;

                case 208:
                    {
                        // A colour row's value is already a System.Drawing.Color, so it is cast
                        // rather than parsed. Each selected button gets its own BackLight report.
                        System.Drawing.Color color = (System.Drawing.Color)xVal;
                        for (int i = 0; i < currentButton.Count; i++)
                        {
                            HID.addReport(new Report(ReportMode.BackLight, (byte)currentButton[i],
                                color.R, color.G, color.B));
                            HID.joy.buttonList[currentButton[i]].R = color.R;
                            HID.joy.buttonList[currentButton[i]].G = color.G;
                            HID.joy.buttonList[currentButton[i]].B = color.B;
                        }
                    }
                    break;

                case 209://键盘开关
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            // Sets the keyboard switch for the whole device, not per button.
                            HID.addReport(new Report(ReportMode.KeyBoardOn, value));
                            HID.joy.KeyBoardSwitch = (BOOL)value;
                        }
                    }
                    break;

                case 210://键盘开关      修改左Ctrl 0001
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                byte button = (byte)(currentButton[i]);
                                // The report is built after the assignment, so it carries fun and
                                // code as they stand once the modifier has been set. Cases 211 to
                                // 217 do the same for the other modifiers.
                                HID.joy.buttonList[button].L_Ctrl = (BOOL)value;
                                HID.addReport(new Report(ReportMode.SetKeyBoard, button, HID.joy.buttonList[button].fun,
                                    HID.joy.buttonList[button].code));
                            }
                        }
                    }
                    break;

                case 211://键盘开关       修改左Shift 0010
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                byte button = (byte)(currentButton[i]);
                                HID.joy.buttonList[button].L_Shift = (BOOL)value;
                                HID.addReport(new Report(ReportMode.SetKeyBoard, button, HID.joy.buttonList[button].fun,
                                  HID.joy.buttonList[button].code));
                            }
                        }
                    }
                    break;

                case 212://键盘开关      修改左Alt 0100
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                byte button = (byte)(currentButton[i]);
                                HID.joy.buttonList[button].L_Alt = (BOOL)value;
                                HID.addReport(new Report(ReportMode.SetKeyBoard, button, HID.joy.buttonList[button].fun,
                                     HID.joy.buttonList[button].code));
                            }
                        }
                    }
                    break;

                case 213://键盘开关        修改左Win  1000
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                byte button = (byte)(currentButton[i]);
                                HID.joy.buttonList[button].L_Win = (BOOL)value;
                                HID.addReport(new Report(ReportMode.SetKeyBoard, button, HID.joy.buttonList[button].fun,
                                  HID.joy.buttonList[button].code));
                            }
                        }
                    }
                    break;

                case 214://键盘开关          修改右Ctrl  0001 0000
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                byte button = (byte)(currentButton[i]);
                                HID.joy.buttonList[button].R_Ctrl = (BOOL)value;
                                HID.addReport(new Report(ReportMode.SetKeyBoard, button, HID.joy.buttonList[button].fun,
                                   HID.joy.buttonList[button].code));
                            }
                        }
                    }
                    break;

                case 215://键盘开关           修改右Shift 0010 0000
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                byte button = (byte)(currentButton[i]);
                                HID.joy.buttonList[button].R_Shift = (BOOL)value;
                                HID.addReport(new Report(ReportMode.SetKeyBoard, button, HID.joy.buttonList[button].fun,
                                   HID.joy.buttonList[button].code));
                            }
                        }
                    }
                    break;

                case 216://键盘开关         修改右Alt 0100 0000
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                byte button = (byte)(currentButton[i]);
                                HID.joy.buttonList[button].R_Alt = (BOOL)value;
                                HID.addReport(new Report(ReportMode.SetKeyBoard, button, HID.joy.buttonList[button].fun,
                                     HID.joy.buttonList[button].code));
                            }
                        }
                    }
                    break;

                case 217:

                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                byte button = (byte)(currentButton[i]);
                                HID.joy.buttonList[button].R_Win = (BOOL)value;
                                HID.addReport(new Report(ReportMode.SetKeyBoard, button, HID.joy.buttonList[button].fun,
                                     HID.joy.buttonList[button].code));
                            }
                        }
                    }
                    break;

                case 218://键盘键值
                    {
                        byte code = 0;
                        if (byte.TryParse(xVal.ToString(), out code))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                byte button = (byte)(currentButton[i]);
                                // Converts the grid's list position back to a key code, then sends
                                // it together with the button's current modifier byte.
                                HID.joy.buttonList[button].code = KeyList.getKeyHex(code);
                                HID.addReport(new Report(ReportMode.SetKeyBoard, button, HID.joy.buttonList[button].fun,
                                     HID.joy.buttonList[button].code));
                            }
                        }
                    }
                    break;

                case 219:
                    //灯光关联按钮
                    {
                        byte value = 0;
                        if (byte.TryParse(xVal.ToString(), out value))
                        {
                            for (int i = 0; i < currentButton.Count; i++)
                            {
                                byte button = (byte)(currentButton[i]);
                                HID.joy.buttonList[button].lightLink = (LightLinkType)value;
                                HID.addReport(new Report(ReportMode.LightLink, (byte)currentButton[i], value));
                            }
                        }
                    }
                    break;

                default:
                    // An ID with no case is shown as a number. SetOK and the grid rebuild below
                    // still run.
                    MessageBox.Show(descriptor.ID.ToString());
                    break;
            }
            // Every edit, including a failed parse, ends with SetOK and a rebuild of the grid from
            // HID.joy.
            HID.addReport(new Report(ReportMode.SetOK));
            setProperty();
        }

        /// <summary>
        /// Converts one hex digit: '0' to '9' and 'A' to 'F' give 0 to 15. Lowercase letters and
        /// any other character give 0.
        /// </summary>
        public byte char2byte(Char _num)
        {
            switch (_num)
            {
                case '0': return 0x00;
                case '1': return 0x01;
                case '2': return 0x02;
                case '3': return 0x03;
                case '4': return 0x04;
                case '5': return 0x05;
                case '6': return 0x06;
                case '7': return 0x07;
                case '8': return 0x08;
                case '9': return 0x09;
                case 'A': return 0x0A;
                case 'B': return 0x0B;
                case 'C': return 0x0C;
                case 'D': return 0x0D;
                case 'E': return 0x0E;
                case 'F': return 0x0F;
                default: return 0x00;
            }
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            // The labels come from the language file, and the version text uses the constant
            // above.
            MessageBox.Show(GetLS("Developer")+"：040.BravaNia\nQQ" + GetLS("Group") + "：10000000\n" + GetLS("Version") + " v" + version);
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Asks the device to save. When a "Save" message comes back, reportApp's "Save" case
            // shows the confirmation and updates the registry name.
            HID.addReport(new Report(ReportMode.Save));
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            // Requests device information. No payload is sent.
            HID.addReport(new Report(ReportMode.GetInfo));
        }

        private void LL_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Saves the chosen name to Settings.ini, then relabels everything. This also runs
            // whenever GetLanguageSet selects an entry.
            Settings.IniWriteValue("Language", LL.Items[LL.SelectedIndex].ToString(), SettingPath);
            ReSetLanguage();
        }

        /// <summary>
        /// Sends the whole HID.joy model to the device: 14 reports per axis, 6 per button, then 8
        /// for the whole device. With 8 axes and 32 buttons, for example, that is 112 + 192 + 8 =
        /// 312 reports. It sends neither SetOK nor Save.
        /// </summary>
        private void UpdateEjoy()
        {
            for (int i = 0; i < HID.joy.axisList.Count; i++)
            {
                HID.addReport(new Report(ReportMode.AxisOn, (byte)i, (byte)HID.joy.axisList[i].On));
                HID.addReport(new Report(ReportMode.AxisPC, (byte)i, HID.joy.axisList[i].maxPC));
                HID.addReport(new Report(ReportMode.AxisCC, (byte)i, HID.joy.axisList[i].maxCC));
                HID.addReport(new Report(ReportMode.AxisCY, (byte)i, HID.joy.axisList[i].maxCY));
                HID.addReport(new Report(ReportMode.AxisMapping, (byte)i, HID.joy.axisList[i].mapping));
                HID.addReport(new Report(ReportMode.AxisReverse, (byte)i, (byte)HID.joy.axisList[i].reverse));
                HID.addReport(new Report(ReportMode.AxisAutoVlaue, (byte)i, (byte)HID.joy.axisList[i].AutoValue));
                // The axis limits go out high byte first, in the same layout as cases 107 to 109.
                HID.addReport(new Report(ReportMode.AxisMin, (byte)i, (byte)(HID.joy.axisList[i].minValue >> 8), (byte)HID.joy.axisList[i].minValue));
                HID.addReport(new Report(ReportMode.AxisMid, (byte)i, (byte)(HID.joy.axisList[i].midValue >> 8), (byte)HID.joy.axisList[i].midValue));
                HID.addReport(new Report(ReportMode.AxisMax, (byte)i, (byte)(HID.joy.axisList[i].maxValue >> 8), (byte)HID.joy.axisList[i].maxValue));
                HID.addReport(new Report(ReportMode.AxisMinDZone, (byte)i, HID.joy.axisList[i].minDzone));
                HID.addReport(new Report(ReportMode.AxisMidDZone, (byte)i, HID.joy.axisList[i].midDzone));
                HID.addReport(new Report(ReportMode.AxisMaxDZone, (byte)i, HID.joy.axisList[i].maxDzone));
                HID.addReport(new Report(ReportMode.AxisIdentification, (byte)i, (byte)HID.joy.axisList[i].Identification));
            }

            for (int i = 0; i < HID.joy.buttonList.Count; i++)
            {
                HID.addReport(new Report(ReportMode.ButtonOn, (byte)i, (byte)HID.joy.buttonList[i].On));
                HID.addReport(new Report(ReportMode.ButtonIndex, (byte)i, HID.joy.buttonList[i].Count));
                HID.addReport(new Report(ReportMode.ButtonMode, (byte)i, HID.joy.buttonList[i].Mode));
                HID.addReport(new Report(ReportMode.BackLight, (byte)i, HID.joy.buttonList[i].R, HID.joy.buttonList[i].G, HID.joy.buttonList[i].B));
                HID.addReport(new Report(ReportMode.SetKeyBoard, (byte)i, HID.joy.buttonList[i].fun,
                     HID.joy.buttonList[i].code));
                HID.addReport(new Report(ReportMode.LightLink, (byte)i, (byte)HID.joy.buttonList[i].lightLink));
            }

            // The settings for the whole device follow the per-item reports, and the pulse times
            // are again sent together.
            HID.addReport(new Report(ReportMode.Debounce, HID.joy.buttonDebounce));
            HID.addReport(new Report(ReportMode.PulseCount
                , High(HID.joy.PulseTime),
                Low(HID.joy.PulseTime),
                High(HID.joy.PulseLow),
                Low(HID.joy.PulseLow),
                High(HID.joy.PulseMid),
                Low(HID.joy.PulseMid),
                High(HID.joy.PulseHigh),
                Low(HID.joy.PulseHigh)
                ));
            HID.addReport(new Report(ReportMode.KeyBoardOn, (byte)HID.joy.KeyBoardSwitch));
            HID.addReport(new Report(ReportMode.HIDInfo, HID.joy.currentButton, HID.joy.currentAxis, HID.joy.currentHat));
            HID.addReport(new Report(ReportMode.BackLightMode, (byte)HID.joy.BLM));
            HID.addReport(new Report(ReportMode.BlackLightBrightness, HID.joy.BackLightBrightness));
            HID.addReport(new Report(ReportMode.Name, Encoding.ASCII.GetBytes(HID.joy.name)));
            HID.addReport(new Report(ReportMode.ColorOrder, (byte)HID.joy.ColorOrder));
        }

        /// <summary>
        /// Writes HID.joy to a .ejoy file with BinaryFormatter and overwrites any existing file.
        /// The button that triggers this is hidden in InitializeComponent.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            try
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.Filter = "EJoy|*.ejoy";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    using (System.IO.FileStream s = new System.IO.FileStream(dialog.FileName, System.IO.FileMode.Create))
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        formatter.Serialize(s, HID.joy);
                        s.Dispose();
                    }
                }
            }
            catch (Exception E)
            {
                MessageBox.Show(GetLS("Save") + " : " + E.Message + "\n" + E.StackTrace);
            }
        }

        /// <summary>
        /// Reads a .ejoy file back into HID.joy through JoyBinder, pushes it to the device with
        /// UpdateEjoy, then rebuilds the captions and the grid. Cancelling the dialog shows the
        /// LoadFail message. This button is also hidden in InitializeComponent.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog open = new OpenFileDialog();
                open.Filter = "EJoy|*.ejoy";
                if (open.ShowDialog() == DialogResult.OK)
                {
                    using (System.IO.FileStream s = new System.IO.FileStream(open.FileName, System.IO.FileMode.Open))
                    {
                        BinaryFormatter formatter = new BinaryFormatter();
                        // Every type in the stream is resolved through JoyBinder, so a stream
                        // naming any other type fails before an object of that type is created.
                        formatter.Binder = new JoyBinder();
                        // HID.joy is replaced before UpdateEjoy and ReSetLanguage run, so both
                        // work from the loaded model.
                        HID.joy = formatter.Deserialize(s) as Joy;
                        s.Dispose();
                        UpdateEjoy();
                        ReSetLanguage();
                        MessageBox.Show(GetLS("LoadOK"));
                    }
                }
                else
                {
                    MessageBox.Show(GetLS("LoadFail"));
                }
            }
            catch (Exception E)
            {
                MessageBox.Show(GetLS("Open") + " : " + E.Message + "\n" + E.StackTrace);
            }
        }

        /// <summary>
        /// Accepts types only from Joy's assembly, from this form's assembly, or from
        /// System.Collections.Generic in the assembly that holds System.Object. Any other type name
        /// ends the read with a SerializationException that carries the type name.
        /// </summary>
        private sealed class JoyBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Reduces the full assembly display name in the stream to its simple name, such as
                // mscorlib, before the comparison.
                string name = new System.Reflection.AssemblyName(assemblyName).Name;
                bool allowed = name == typeof(Joy).Assembly.GetName().Name
                    || name == typeof(EasyJoy32).Assembly.GetName().Name
                    || (name == typeof(object).Assembly.GetName().Name && typeName.StartsWith("System.Collections.Generic."));
                if (!allowed)
                    throw new System.Runtime.Serialization.SerializationException(typeName);
                // Passing true makes a type that cannot be resolved throw instead of returning
                // null.
                return Type.GetType(typeName + ", " + assemblyName, true);
            }
        }

        private void EasyJoy32_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Lets the HID layer release its device on close.
            HID.DisposeJoy();
        }

        private void panel1_MouseUp(object sender, MouseEventArgs e)
        {
            // A release without a press on the panel is ignored.
            if (!clickDown) return;
            // The rectangle is built the same way as Render's rubber band, so the selection
            // matches the red box the user saw.
            Rectangle r1 = new Rectangle();
            if (e.X < posDown.X)
            {
                r1.X = e.X;
                r1.Width = posDown.X - e.X;
            }
            else
            {
                r1.X = posDown.X;
                r1.Width = e.X - posDown.X;
            }
            if (e.Y < posDown.Y)
            {
                r1.Y = e.Y;
                r1.Height = posDown.Y - e.Y;
            }
            else
            {
                r1.Y = posDown.Y;
                r1.Height = e.Y - posDown.Y;
            }
            // The grid is rebuilt from the new selection before the drag ends, and the cleared
            // flag stops Render from drawing the band.
            selectItems(r1);
            setProperty();
            clickDown = false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a toolbar of actions plus the device and language lists, a status strip
        /// with the ERROR and LOG labels, and a split container with the property grid on the left
        /// (at least 192 wide) and the Direct2D panel on the right (at least 648). ReSetLanguage
        /// replaces the toolbar captions set here, and EasyJoy32_Load replaces the title. The
        /// panel's mouse and resize handlers are attached here too.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EasyJoy32));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.buttonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton6 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.joyList = new System.Windows.Forms.ToolStripComboBox();
            this.reGetJoy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.LL = new System.Windows.Forms.ToolStripComboBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.log1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.ERROR = new System.Windows.Forms.ToolStripStatusLabel();
            this.LOG = new System.Windows.Forms.ToolStripStatusLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.buttonSave,
            this.toolStripSeparator4,
            this.toolStripButton5,
            this.toolStripButton6,
            this.toolStripSeparator1,
            this.toolStripLabel1,
            this.joyList,
            this.reGetJoy,
            this.toolStripButton3,
            this.toolStripSeparator2,
            this.toolStripButton1,
            this.toolStripSeparator3,
            this.toolStripButton4,
            this.LL});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(944, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // buttonSave
            // 
            this.buttonSave.BackColor = System.Drawing.Color.LightGreen;
            this.buttonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.buttonSave.Image = ((System.Drawing.Image)(resources.GetObject("buttonSave.Image")));
            this.buttonSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(36, 22);
            this.buttonSave.Text = "保存";
            this.buttonSave.ToolTipText = "保存配置";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton5
            // 
            this.toolStripButton5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
            this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton5.Name = "toolStripButton5";
            this.toolStripButton5.Size = new System.Drawing.Size(36, 22);
            this.toolStripButton5.Text = "导出";
            this.toolStripButton5.Visible = false;
            this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
            // 
            // toolStripButton6
            // 
            this.toolStripButton6.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton6.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton6.Image")));
            this.toolStripButton6.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton6.Name = "toolStripButton6";
            this.toolStripButton6.Size = new System.Drawing.Size(36, 22);
            this.toolStripButton6.Text = "导入";
            this.toolStripButton6.Visible = false;
            this.toolStripButton6.Click += new System.EventHandler(this.toolStripButton6_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(56, 22);
            this.toolStripLabel1.Text = "设备列表";
            // 
            // joyList
            // 
            this.joyList.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.joyList.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.joyList.Name = "joyList";
            this.joyList.Size = new System.Drawing.Size(160, 25);
            this.joyList.SelectedIndexChanged += new System.EventHandler(this.joyList_SelectedIndexChanged);
            // 
            // reGetJoy
            // 
            this.reGetJoy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.reGetJoy.Image = ((System.Drawing.Image)(resources.GetObject("reGetJoy.Image")));
            this.reGetJoy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.reGetJoy.Name = "reGetJoy";
            this.reGetJoy.Size = new System.Drawing.Size(60, 22);
            this.reGetJoy.Text = "刷新设备";
            this.reGetJoy.Click += new System.EventHandler(this.reGetJoy_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
            this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Size = new System.Drawing.Size(60, 22);
            this.toolStripButton3.Text = "获取信息";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(60, 22);
            this.toolStripButton1.Text = "测试连接";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
            this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Size = new System.Drawing.Size(36, 22);
            this.toolStripButton4.Text = "关于";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // LL
            // 
            this.LL.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.LL.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LL.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.LL.Name = "LL";
            this.LL.Size = new System.Drawing.Size(121, 25);
            this.LL.SelectedIndexChanged += new System.EventHandler(this.LL_SelectedIndexChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.log1,
            this.ERROR,
            this.LOG});
            this.statusStrip1.Location = new System.Drawing.Point(0, 669);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(944, 22);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // log1
            // 
            this.log1.Name = "log1";
            this.log1.Size = new System.Drawing.Size(0, 17);
            // 
            // ERROR
            // 
            this.ERROR.Name = "ERROR";
            this.ERROR.Size = new System.Drawing.Size(60, 17);
            this.ERROR.Text = "ERROR : ";
            // 
            // LOG
            // 
            this.LOG.Name = "LOG";
            this.LOG.Size = new System.Drawing.Size(32, 17);
            this.LOG.Text = " ……";
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(724, 642);
            this.panel1.TabIndex = 0;
            this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseDown);
            this.panel1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseMove);
            this.panel1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.panel1_MouseUp);
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.CategoryForeColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid1.CommandsForeColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid1.Font = new System.Drawing.Font("Microsoft YaHei", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.propertyGrid1.HelpBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(34)))), ((int)(((byte)(40)))));
            this.propertyGrid1.HelpForeColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid1.LineColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(31)))), ((int)(((byte)(46)))));
            this.propertyGrid1.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.PropertySort = System.Windows.Forms.PropertySort.Categorized;
            this.propertyGrid1.Size = new System.Drawing.Size(212, 642);
            this.propertyGrid1.TabIndex = 0;
            this.propertyGrid1.ToolbarVisible = false;
            this.propertyGrid1.ViewBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(29)))), ((int)(((byte)(34)))), ((int)(((byte)(40)))));
            this.propertyGrid1.ViewForeColor = System.Drawing.SystemColors.ControlLight;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Black;
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.propertyGrid1);
            this.splitContainer1.Panel1MinSize = 192;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2MinSize = 648;
            this.splitContainer1.Size = new System.Drawing.Size(944, 644);
            this.splitContainer1.SplitterDistance = 214;
            this.splitContainer1.TabIndex = 2;
            // 
            // EasyJoy32
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(944, 691);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "EasyJoy32";
            this.Text = "Easy Joy 32 One v1.0.0";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EasyJoy32_FormClosing);
            this.Load += new System.EventHandler(this.EasyJoy32_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// WndProc compares WM_DEVICECHANGE's wParam with this value before it rescans.
        /// </summary>
        private const int DBT_DEVNODES_CHANGED = 0x7;
    }
}
