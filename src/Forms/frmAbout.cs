/*
 * Shows an about dialog whose labels are filled on load, with a generated id upper-cased in a
 * read-only box. The registration warning label is shown only when the license check fails. Escape
 * closes the dialog and Ctrl+T asks the update flow singleton to show its update view. Clicking
 * the website label opens the update server address if its ping address answers 200, otherwise the
 * official site if that answers 200, otherwise nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using Common.Entity;

namespace Common.Forms
{
	public class frmAbout : Form
	{
		public frmAbout()
		{
			InitializeComponent();

			// KeyPreview lets the form receive key presses before the focused control, so the
			// shortcuts in FrmAbout_KeyDown work whichever control has focus.
			KeyPreview = true;
			KeyDown += new KeyEventHandler(FrmAbout_KeyDown);
		}

		private void frmAbout_Load(object sender, EventArgs e)
		{
			label11.Text = "技术支持：张三";
			labContactName.Text = "联系电话：";
			labContactValue.Text = "400-000-0000";
			labWebSite.Text = "访问官网";
			labVersion.Text = "客户端版本：V1.072.83";
			labName.Text = "Contoso";
			labManufacturer.Text = "©2021 Contoso, All Rights Reserved.";

			txtCode.Text = Common.Utils.NewId().ToUpper();
			// labReg starts hidden from the designer and becomes visible only when Check returns
			// false.
			labReg.Visible = !LicenseHelper.Check();
		}

        private void FrmAbout_KeyDown(object sender, KeyEventArgs e)
        {
			if (e.KeyCode == Keys.Escape)
            {
                Close();
            }

            if (e.Control && e.KeyCode == Keys.T)
            {
                // Suppressing the key press keeps the T from reaching the focused control.
                e.SuppressKeyPress = true;
                e.Handled = true;
                CheckUpdateFlow1.Instance.Update("ShowUpdate");
            }
        }

        //IP网站或官方网站
        private void labWebSite_Click(object sender, EventArgs e)
		{
			// GetWebStatusCode returns text, such as "200", "TimeOut" or "Unavailable", so success
			// is a string comparison; each probe can hold the UI for up to its 5000 ms default
			// timeout.
			var result = Utils.GetWebStatusCode(CheckUpdateFlow1.Instance.ServerUrl + CrockClientApplication.Default.PingUrl);
			 
			var url = CrockClientApplication.Default.OfficialWebsiteUrl;
			if (result == "200")
				url = CheckUpdateFlow1.Instance.ServerUrl;
			else
			{
				result = Utils.GetWebStatusCode(CrockClientApplication.Default.OfficialWebsiteUrl);
				if (result != "200")
				{
					// Neither address answered 200, so the click opens nothing and shows no
					// message.
					return;
				}
			}
			Process.Start(url);
		}

		private void BtnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		#region IDisposable 成员

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region 组件设计器生成的代码

		/// <summary>
		/// 设计器支持所需的方法 - 不要修改
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAbout));
            this.label11 = new System.Windows.Forms.Label();
            this.labContactName = new System.Windows.Forms.Label();
            this.labWebSite = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labContactValue = new System.Windows.Forms.Label();
            this.labVersion = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.labName = new System.Windows.Forms.Label();
            this.labManufacturer = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labReg = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label11.Location = new System.Drawing.Point(26, 196);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(83, 13);
            this.label11.TabIndex = 1000;
            this.label11.Text = "技术支持：张三";
            // 
            // labContactName
            // 
            this.labContactName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labContactName.AutoSize = true;
            this.labContactName.BackColor = System.Drawing.Color.Transparent;
            this.labContactName.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labContactName.Location = new System.Drawing.Point(26, 140);
            this.labContactName.Name = "labContactName";
            this.labContactName.Size = new System.Drawing.Size(71, 13);
            this.labContactName.TabIndex = 0;
            this.labContactName.Text = "联系电话：";
            // 
            // labWebSite
            // 
            this.labWebSite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labWebSite.AutoSize = true;
            this.labWebSite.BackColor = System.Drawing.Color.DimGray;
            this.labWebSite.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labWebSite.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.labWebSite.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labWebSite.Location = new System.Drawing.Point(26, 255);
            this.labWebSite.Name = "labWebSite";
            this.labWebSite.Size = new System.Drawing.Size(47, 15);
            this.labWebSite.TabIndex = 0;
            this.labWebSite.Text = "网站：";
            this.labWebSite.Click += new System.EventHandler(this.labWebSite_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label1.Location = new System.Drawing.Point(23, 111);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "客户端ID：";
            // 
            // labContactValue
            // 
            this.labContactValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labContactValue.AutoSize = true;
            this.labContactValue.BackColor = System.Drawing.Color.Transparent;
            this.labContactValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labContactValue.Location = new System.Drawing.Point(98, 140);
            this.labContactValue.Name = "labContactValue";
            this.labContactValue.Size = new System.Drawing.Size(149, 13);
            this.labContactValue.TabIndex = 0;
            this.labContactValue.Text = "地址：示例市示例区 ";
            // 
            // labVersion
            // 
            this.labVersion.AutoSize = true;
            this.labVersion.BackColor = System.Drawing.Color.Transparent;
            this.labVersion.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.labVersion.Location = new System.Drawing.Point(26, 223);
            this.labVersion.Name = "labVersion";
            this.labVersion.Size = new System.Drawing.Size(125, 13);
            this.labVersion.TabIndex = 1002;
            this.labVersion.Text = "客户端版本：V1.000.00";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label5.Location = new System.Drawing.Point(26, 168);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(95, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "产品授权：正式版";
            // 
            // txtCode
            // 
            this.txtCode.BackColor = System.Drawing.SystemColors.MenuText;
            this.txtCode.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtCode.ForeColor = System.Drawing.SystemColors.InactiveCaption;
            this.txtCode.Location = new System.Drawing.Point(101, 111);
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new System.Drawing.Size(265, 13);
            this.txtCode.TabIndex = 0;
            this.txtCode.Text = "xxxxxxxxxxxxxxxxxxxxxxxxxxxxxxxx";
            // 
            // labName
            // 
            this.labName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labName.AutoSize = true;
            this.labName.BackColor = System.Drawing.Color.Transparent;
            this.labName.ForeColor = System.Drawing.SystemColors.ActiveBorder;
            this.labName.Location = new System.Drawing.Point(27, 61);
            this.labName.Name = "labName";
            this.labName.Size = new System.Drawing.Size(179, 13);
            this.labName.TabIndex = 1003;
            this.labName.Text = "Contoso 客户端程序";
            // 
            // labManufacturer
            // 
            this.labManufacturer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labManufacturer.AutoSize = true;
            this.labManufacturer.BackColor = System.Drawing.Color.DarkGray;
            this.labManufacturer.ForeColor = System.Drawing.Color.Transparent;
            this.labManufacturer.Image = ((System.Drawing.Image)(resources.GetObject("labManufacturer.Image")));
            this.labManufacturer.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labManufacturer.Location = new System.Drawing.Point(28, 286);
            this.labManufacturer.Name = "labManufacturer";
            this.labManufacturer.Size = new System.Drawing.Size(258, 13);
            this.labManufacturer.TabIndex = 0;
            this.labManufacturer.Text = "©2021 Contoso, All Rights Reserved.";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("PMingLiU", 9F);
            this.label3.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.label3.Location = new System.Drawing.Point(27, 82);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(349, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "版权所有2021，保留一切权利  未经授权不得进行反向工程";
            // 
            // labReg
            // 
            this.labReg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.labReg.BackColor = System.Drawing.Color.Transparent;
            this.labReg.ForeColor = System.Drawing.Color.Gray;
            this.labReg.Location = new System.Drawing.Point(210, 255);
            this.labReg.Name = "labReg";
            this.labReg.Size = new System.Drawing.Size(156, 31);
            this.labReg.TabIndex = 0;
            this.labReg.Text = "未经授权/License校验失败/试用期已过";
            this.labReg.Visible = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.BackColor = System.Drawing.Color.Transparent;
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnClose.ForeColor = System.Drawing.Color.Black;
            this.btnClose.Location = new System.Drawing.Point(299, 310);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(67, 24);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "确定";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(this.BtnClose_Click);
            // 
            // frmAbout
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.ClientSize = new System.Drawing.Size(380, 340);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.labWebSite);
            this.Controls.Add(this.labContactValue);
            this.Controls.Add(this.labContactName);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.labName);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.labVersion);
            this.Controls.Add(this.labReg);
            this.Controls.Add(this.labManufacturer);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Location = new System.Drawing.Point(755, 449);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "关于";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmAbout_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
		}

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label labContactName;
        private System.Windows.Forms.Label labWebSite;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labContactValue;
        private System.Windows.Forms.Label labVersion;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox txtCode;
        private System.Windows.Forms.Label labName;
        private System.Windows.Forms.Label labManufacturer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labReg;
        private System.Windows.Forms.Button btnClose;
    }
}
