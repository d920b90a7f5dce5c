/*
 * Loading panel holding an auto-sizing label over a marquee progress bar. The bar animates without
 * a value being set. MessageText reads and writes the label's text. ChangeText sets both the
 * hosting form and this panel to the system control colour, then sets the text.
 */
using Common;
using System;
using System.Windows.Forms;
using System.ComponentModel;

namespace Common
{
    public class ucLoading : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;

        public ucLoading()
        {
            InitializeComponent();
        }
        public string MessageText
        {
            get
            {
                return this.label1.Text;
            }
            set
            {
                this.label1.Text = value;
            }
        }

        public void ChangeText(string text)
        {
            // FindForm returns null until the control is placed on a form, so only the panel's own
            // colour changes then.
            if (this.FindForm() != null)
            {
                this.FindForm().BackColor = System.Drawing.SystemColors.Control;
            }
                
            this.BackColor = System.Drawing.SystemColors.Control;
            this.MessageText = text;
        }

        private void ucLoading_Load(object sender, EventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only when it exists, and InitializeComponent
            // never creates one.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 12);
            this.label1.TabIndex = 0;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 36);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(260, 20);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 1;
            // 
            // ucLoading
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.Name = "ucLoading";
            this.Size = new System.Drawing.Size(284, 68);
            this.Load += new System.EventHandler(this.ucLoading_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
