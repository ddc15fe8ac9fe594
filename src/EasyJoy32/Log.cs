/*
 * A log window that appends coloured lines to a rich text box, but only when it was built with
 * test true. addLog posts its work to the form's UI thread, updateLinkInfo writes directly, and
 * the toolbar button empties the box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace EasyJoy32
{
    public partial class Log : Form
    {
        bool test;

        public Log(bool _test)
        {
            
            this.test = _test;
            InitializeComponent();
        }

        private void Log_Load(object sender, EventArgs e)
        {
        }

        public void addLog(String s,Color color)
        {
            if (!test)
            {
                return;
            }
            // BeginInvoke lets callers on other threads log without waiting, but the form's handle
            // must already exist.
            this.BeginInvoke(new MethodInvoker(() =>
            {


                // A zero-length selection at the end makes SelectionColor apply only to the
                // appended text.
                richTextBox1.SelectionStart = richTextBox1.TextLength;
                richTextBox1.SelectionLength = 0;

                richTextBox1.SelectionColor = color;

                richTextBox1.AppendText(s + Environment.NewLine);
                richTextBox1.SelectionColor = richTextBox1.ForeColor;
                richTextBox1.ScrollToCaret();
            }));
        }
        /// <summary>
        /// Ignores test and reassigns the whole Text directly, so call it on the UI thread.
        /// </summary>
        public void updateLinkInfo(String log)
        {
            richTextBox1.Text += log+"\n";
        }

        private void clear_Click(object sender, EventArgs e)
        {
            richTextBox1.Text = "";
        }
    }
}
