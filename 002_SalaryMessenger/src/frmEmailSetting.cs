using System;
using System.ComponentModel;
using System.Windows.Forms;
using SelveLia.Data;
using System.Drawing;
using SelveLia.Components;
namespace SalaryMessenger
{
	public class frmEmailSetting : FormBase
	{
		private IContainer components;
		private Label label1;
		private STextBox txtHost;
		private Label label2;
		private STextBox txtPort;
		private Label label3;
		private STextBox txtFromAddress;
		private CheckBox cbxUseSSL;
		private Label label4;
		private STextBox txtUserId;
		private Label label5;
		private STextBox txtPassword;
		private Panel panel1;
		private Button btnCancel;
		private Button btnOK;
		private Button btnApply;
		private Panel panel2;
		private EmailSetting emailSetting;
		protected override void Dispose(bool disposing)
		{
			bool flag = disposing && this.components != null;
			if (flag)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			global::System.ComponentModel.ComponentResourceManager componentResourceManager = new global::System.ComponentModel.ComponentResourceManager(typeof(SalaryMessenger.frmEmailSetting));
			this.label1 = new global::System.Windows.Forms.Label();
			this.txtHost = new global::SelveLia.Components.STextBox();
			this.label2 = new global::System.Windows.Forms.Label();
			this.txtPort = new global::SelveLia.Components.STextBox();
			this.label3 = new global::System.Windows.Forms.Label();
			this.txtFromAddress = new global::SelveLia.Components.STextBox();
			this.cbxUseSSL = new global::System.Windows.Forms.CheckBox();
			this.label4 = new global::System.Windows.Forms.Label();
			this.txtUserId = new global::SelveLia.Components.STextBox();
			this.label5 = new global::System.Windows.Forms.Label();
			this.txtPassword = new global::SelveLia.Components.STextBox();
			this.panel1 = new global::System.Windows.Forms.Panel();
			this.btnCancel = new global::System.Windows.Forms.Button();
			this.btnApply = new global::System.Windows.Forms.Button();
			this.btnOK = new global::System.Windows.Forms.Button();
			this.panel2 = new global::System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.txtHost.BorderColor = global::System.Drawing.Color.DarkGray;
			this.txtHost.DataSourceTable = null;
			this.txtHost.DisplayIndex = 0;
			this.txtHost.FieldName = null;
			componentResourceManager.ApplyResources(this.txtHost, "txtHost");
			this.txtHost.Name = "txtHost";
			componentResourceManager.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.txtPort.BorderColor = global::System.Drawing.Color.DarkGray;
			this.txtPort.DataSourceTable = null;
			this.txtPort.DisplayIndex = 0;
			this.txtPort.FieldName = null;
			componentResourceManager.ApplyResources(this.txtPort, "txtPort");
			this.txtPort.Name = "txtPort";
			componentResourceManager.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.txtFromAddress.BorderColor = global::System.Drawing.Color.DarkGray;
			this.txtFromAddress.DataSourceTable = null;
			this.txtFromAddress.DisplayIndex = 0;
			this.txtFromAddress.FieldName = null;
			componentResourceManager.ApplyResources(this.txtFromAddress, "txtFromAddress");
			this.txtFromAddress.Name = "txtFromAddress";
			componentResourceManager.ApplyResources(this.cbxUseSSL, "cbxUseSSL");
			this.cbxUseSSL.Name = "cbxUseSSL";
			this.cbxUseSSL.UseVisualStyleBackColor = true;
			componentResourceManager.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.txtUserId.BorderColor = global::System.Drawing.Color.DarkGray;
			this.txtUserId.DataSourceTable = null;
			this.txtUserId.DisplayIndex = 0;
			this.txtUserId.FieldName = null;
			componentResourceManager.ApplyResources(this.txtUserId, "txtUserId");
			this.txtUserId.Name = "txtUserId";
			componentResourceManager.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			this.txtPassword.BorderColor = global::System.Drawing.Color.DarkGray;
			this.txtPassword.DataSourceTable = null;
			this.txtPassword.DisplayIndex = 0;
			this.txtPassword.FieldName = null;
			componentResourceManager.ApplyResources(this.txtPassword, "txtPassword");
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.UseSystemPasswordChar = true;
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnApply);
			this.panel1.Controls.Add(this.btnOK);
			componentResourceManager.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.btnCancel.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
			componentResourceManager.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new global::System.EventHandler(this.btnCancel_Click);
			componentResourceManager.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new global::System.EventHandler(this.btnApply_Click);
			componentResourceManager.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new global::System.EventHandler(this.btnOK_Click);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.txtHost);
			this.panel2.Controls.Add(this.cbxUseSSL);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.txtPassword);
			this.panel2.Controls.Add(this.txtPort);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.txtUserId);
			this.panel2.Controls.Add(this.txtFromAddress);
			this.panel2.Controls.Add(this.label4);
			componentResourceManager.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
			base.CancelButton = this.btnCancel;
			base.Controls.Add(this.panel2);
			base.Controls.Add(this.panel1);
			base.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedSingle;
			base.KeyPreview = true;
			base.MaximizeBox = false;
			base.Name = "frmEmailSetting";
			base.Load += new global::System.EventHandler(this.frmEmailSetting_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			base.ResumeLayout(false);
		}
		public frmEmailSetting()
		{
			this.InitializeComponent();
			// initData later replaces this instance with the result of Read(); when that is null
			// the fields keep their designer values.
			this.emailSetting = new EmailSetting();
		}
		private void btnCancel_Click(object sender, global::System.EventArgs e)
		{
			base.Close();
		}
		private void btnOK_Click(object sender, global::System.EventArgs e)
		{
			bool flag = this.saveSetting();
			if (flag)
			{
				base.Close();
			}
		}
		private void btnApply_Click(object sender, global::System.EventArgs e)
		{
			this.saveSetting();
		}
		/// <summary>
		/// Checks run in field order and stop at the first failure, showing one message and
		/// focusing that field, so the user fixes one problem at a time.
		/// </summary>
		private bool vaildWrite()
		{
			bool result = true;
			bool flag = this.txtHost.Text.Trim() == "";
			if (flag)
			{
				MessageBox.Show(LanguageUtil.getString("EmptyHost"), LanguageUtil.getString("SaveMailBox"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.txtHost.Focus();
				result = false;
			}
			else
			{
				// Only the exact text "0" gets the empty-port message; a blank or non-numeric port
				// falls through to the invalid-port message below.
				bool flag2 = this.txtPort.Text.Trim() == "0";
				if (flag2)
				{
					MessageBox.Show(LanguageUtil.getString("EmptyPort"), LanguageUtil.getString("SaveMailBox"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					this.txtPort.Focus();
					result = false;
				}
				else
				{
					int num;
					bool flag3 = !int.TryParse(this.txtPort.Text, out num);
					if (flag3)
					{
						MessageBox.Show(LanguageUtil.getString("InvaildPort"), LanguageUtil.getString("SaveMailBox"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						this.txtPort.Focus();
						result = false;
					}
					else
					{
						bool flag4 = this.txtFromAddress.Text.Trim() == "";
						if (flag4)
						{
							MessageBox.Show(LanguageUtil.getString("EmptyFrom"), LanguageUtil.getString("SaveMailBox"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							this.txtFromAddress.Focus();
							result = false;
						}
						else
						{
							bool flag5 = !Common.IsEmail1(this.txtFromAddress.Text);
							if (flag5)
							{
								MessageBox.Show(LanguageUtil.getString("InvaildEmail"), LanguageUtil.getString("SaveMailBox"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								this.txtFromAddress.Focus();
								result = false;
							}
						}
					}
				}
			}
			return result;
		}
		/// <summary>
		/// Returns false only when validation fails; once Save() has been called the result is
		/// always true.
		/// </summary>
		private bool saveSetting()
		{
			bool result = true;
			bool flag = !this.vaildWrite();
			bool result2;
			if (flag)
			{
				result2 = false;
			}
			else
			{
				int port = 0;
				this.emailSetting.Host = this.txtHost.Text;
				// Text such as "00" passes the "0" check but parses to 0, so it is stored as the
				// SMTP port 25.
				int.TryParse(this.txtPort.Text, out port);
				bool flag2 = port == 0;
				if (flag2)
				{
					port = 25;
				}
				this.emailSetting.Port = port;
				// Sender, login and host are stored as typed; trimming is applied only in the
				// checks.
				this.emailSetting.From = this.txtFromAddress.Text;
				this.emailSetting.UserId = this.txtUserId.Text;
				this.emailSetting.Password = this.txtPassword.Text;
				this.emailSetting.EnableSSL = this.cbxUseSSL.Checked;
				this.emailSetting.Save();
				result2 = result;
			}
			return result2;
		}
		private void frmEmailSetting_Load(object sender, global::System.EventArgs e)
		{
			this.initData();
		}
		private void initData()
		{
			this.emailSetting = this.emailSetting.Read();
			bool flag = this.emailSetting == null;
			if (!flag)
			{
				this.txtHost.Text = this.emailSetting.Host;
				this.txtPort.Text = this.emailSetting.Port.ToString();
				this.txtFromAddress.Text = this.emailSetting.From;
				this.txtUserId.Text = this.emailSetting.UserId;
				this.txtPassword.Text = this.emailSetting.Password;
				this.cbxUseSSL.Checked = this.emailSetting.EnableSSL;
			}
		}
		/// <summary>
		/// Enter moves focus to the next control instead of pressing a button, so typing in a field
		/// never submits; Escape still reaches CancelButton through the base path.
		/// </summary>
		protected override bool ProcessCmdKey(ref global::System.Windows.Forms.Message msg, global::System.Windows.Forms.Keys keyData)
		{
			global::System.Windows.Forms.Keys keys = keyData;
			bool result;
			if (keys != global::System.Windows.Forms.Keys.Return)
			{
				result = base.ProcessCmdKey(ref msg, keyData);
			}
			else
			{
				base.ProcessTabKey(true);
				result = true;
			}
			return result;
		}
	}
}
