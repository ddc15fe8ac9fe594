/*
 * Dialog that shows a read-only machine code, lets the user copy it, and collects a registration
 * code typed into four boxes. After the dialog closes with OK, the caller reads licenseKey1 to
 * licenseKey4.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace EasyJoy32
{
    public class LicenseKey : Form
    {
        public LicenseKey(string key) {
            this.InitializeComponent();
            // A null key keeps the placeholder text set by InitializeComponent.
            if (key != null) {
                this.textBox1.Text = key;
            }
        }

        private void LicenseKey_Load(object sender, EventArgs e) {

        }

        private void button1_Click(object sender, EventArgs e) {
            // The four fields are filled before the check, so they hold the typed text even when
            // it fails.
            this.licenseKey1 = this.key1.Text;
            this.licenseKey2 = this.key2.Text;
            this.licenseKey3 = this.key3.Text;
            this.licenseKey4 = this.key4.Text;
            // Only the length is checked: each part must be exactly eight characters, otherwise a
            // message shows and the dialog stays open.
            if (this.licenseKey1.Length != 8 || this.licenseKey2.Length != 8 || this.licenseKey3.Length != 8 || this.licenseKey4.Length != 8) {
                MessageBox.Show("注册码格式不正确！");
                return;
            }
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void buttonClipboard_Click(object sender, EventArgs e) {
            // Copies whatever the machine code box shows, the placeholder included when no key was
            // given.
            Clipboard.SetDataObject(this.textBox1.Text);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region 界面
        private void InitializeComponent() {
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.key1 = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.key2 = new System.Windows.Forms.TextBox();
            this.key3 = new System.Windows.Forms.TextBox();
            this.key4 = new System.Windows.Forms.TextBox();
            this.buttonClipboard = new System.Windows.Forms.Button();
            base.SuspendLayout();
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "机器码";
            this.textBox1.Anchor = ((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right);
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(59, 6);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(204, 21);
            this.textBox1.TabIndex = 1;
            this.textBox1.Text = "XXXXXXXX - XXXXXXXX - XXXXXXXX";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "注册码";
            this.key1.Location = new System.Drawing.Point(59, 33);
            this.key1.Name = "key1";
            this.key1.Size = new System.Drawing.Size(64, 21);
            this.key1.TabIndex = 3;
            this.button1.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right);
            this.button1.Location = new System.Drawing.Point(14, 60);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(319, 23);
            this.button1.TabIndex = 4;
            this.button1.Text = "注册";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.key2.Location = new System.Drawing.Point(129, 33);
            this.key2.Name = "key2";
            this.key2.Size = new System.Drawing.Size(64, 21);
            this.key2.TabIndex = 5;
            this.key3.Location = new System.Drawing.Point(199, 33);
            this.key3.Name = "key3";
            this.key3.Size = new System.Drawing.Size(64, 21);
            this.key3.TabIndex = 6;
            this.key4.Location = new System.Drawing.Point(269, 33);
            this.key4.Name = "key4";
            this.key4.Size = new System.Drawing.Size(64, 21);
            this.key4.TabIndex = 7;
            this.buttonClipboard.Anchor = (AnchorStyles.Top | AnchorStyles.Right);
            this.buttonClipboard.Location = new System.Drawing.Point(269, 4);
            this.buttonClipboard.Name = "buttonClipboard";
            this.buttonClipboard.Size = new System.Drawing.Size(64, 23);
            this.buttonClipboard.TabIndex = 8;
            this.buttonClipboard.Text = "复制";
            this.buttonClipboard.UseVisualStyleBackColor = true;
            this.buttonClipboard.Click += new System.EventHandler(this.buttonClipboard_Click);
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(345, 95);
            base.Controls.Add(this.buttonClipboard);
            base.Controls.Add(this.key4);
            base.Controls.Add(this.key3);
            base.Controls.Add(this.key2);
            base.Controls.Add(this.button1);
            base.Controls.Add(this.key1);
            base.Controls.Add(this.label2);
            base.Controls.Add(this.textBox1);
            base.Controls.Add(this.label1);
            base.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            base.Name = "LicenseKey";
            this.Text = "LicenseKey";
            base.Load += new System.EventHandler(this.LicenseKey_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// 注册码
        /// </summary>
        public string licenseKey1;
        /// <summary>
        /// 注册码
        /// </summary>
        public string licenseKey2;
        /// <summary>
        /// 注册码
        /// </summary>
        public string licenseKey3;
        /// <summary>
        /// 注册码
        /// </summary>
        public string licenseKey4;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        private Label label1;

        private TextBox textBox1;

        private Label label2;

        private TextBox key1;

        private System.Windows.Forms.Button button1;

        private TextBox key2;

        private TextBox key3;

        private TextBox key4;

        private System.Windows.Forms.Button buttonClipboard;
        #endregion
    }
}
