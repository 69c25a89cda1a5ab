/*
 * Edits the outgoing mail server settings held in a single EmailSetting object. Load copies the
 * stored settings into the fields. OK and Apply both go through saveSetting, which runs the input
 * checks first and only then writes every field back and calls Save; OK closes the form only when
 * that succeeds. Enter moves focus to the next control instead of pressing a button.
 */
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
		/// <summary>
		/// Created in the constructor so that initData can call Read on it; initData then replaces
		/// it with whatever Read returns.
		/// </summary>
		private EmailSetting emailSetting;
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmEmailSetting));
			this.label1 = new System.Windows.Forms.Label();
			this.txtHost = new SelveLia.Components.STextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtPort = new SelveLia.Components.STextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtFromAddress = new SelveLia.Components.STextBox();
			this.cbxUseSSL = new System.Windows.Forms.CheckBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtUserId = new SelveLia.Components.STextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtPassword = new SelveLia.Components.STextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			this.txtHost.BorderColor = System.Drawing.Color.DarkGray;
			this.txtHost.DataSourceTable = null;
			this.txtHost.DisplayIndex = 0;
			this.txtHost.FieldName = null;
			resources.ApplyResources(this.txtHost, "txtHost");
			this.txtHost.Name = "txtHost";
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			this.txtPort.BorderColor = System.Drawing.Color.DarkGray;
			this.txtPort.DataSourceTable = null;
			this.txtPort.DisplayIndex = 0;
			this.txtPort.FieldName = null;
			resources.ApplyResources(this.txtPort, "txtPort");
			this.txtPort.Name = "txtPort";
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			this.txtFromAddress.BorderColor = System.Drawing.Color.DarkGray;
			this.txtFromAddress.DataSourceTable = null;
			this.txtFromAddress.DisplayIndex = 0;
			this.txtFromAddress.FieldName = null;
			resources.ApplyResources(this.txtFromAddress, "txtFromAddress");
			this.txtFromAddress.Name = "txtFromAddress";
			resources.ApplyResources(this.cbxUseSSL, "cbxUseSSL");
			this.cbxUseSSL.Name = "cbxUseSSL";
			this.cbxUseSSL.UseVisualStyleBackColor = true;
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			this.txtUserId.BorderColor = System.Drawing.Color.DarkGray;
			this.txtUserId.DataSourceTable = null;
			this.txtUserId.DisplayIndex = 0;
			this.txtUserId.FieldName = null;
			resources.ApplyResources(this.txtUserId, "txtUserId");
			this.txtUserId.Name = "txtUserId";
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			this.txtPassword.BorderColor = System.Drawing.Color.DarkGray;
			this.txtPassword.DataSourceTable = null;
			this.txtPassword.DisplayIndex = 0;
			this.txtPassword.FieldName = null;
			resources.ApplyResources(this.txtPassword, "txtPassword");
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.UseSystemPasswordChar = true;
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnApply);
			this.panel1.Controls.Add(this.btnOK);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.Name = "btnApply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			resources.ApplyResources(this.btnOK, "btnOK");
			this.btnOK.Name = "btnOK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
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
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.Name = "frmEmailSetting";
			this.Load += new System.EventHandler(this.frmEmailSetting_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.ResumeLayout(false);
		}
		public frmEmailSetting()
		{
			this.InitializeComponent();
			this.emailSetting = new EmailSetting();
		}
		/// <summary>
		/// The button is also the form's CancelButton with DialogResult Cancel, so Escape reaches
		/// this handler too.
		/// </summary>
		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		private void btnOK_Click(object sender, EventArgs e)
		{
			if (this.saveSetting())
			{
				this.Close();
			}
		}
		private void btnApply_Click(object sender, EventArgs e)
		{
			this.saveSetting();
		}
		/// <summary>
		/// Checks run in a fixed order (host, port, from address) and stop at the first failure,
		/// which shows a message, focuses the offending field and returns false. The port must not
		/// be exactly "0" after trimming and must parse as an int, so "abc" fails while " 25 " and
		/// "-1" both pass.
		/// </summary>
		private bool vaildWrite()
		{
			bool result = true;
			if (this.txtHost.Text.Trim() == "")
			{
				MessageBox.Show(LanguageUtil.getString("EmptyHost"), LanguageUtil.getString("SaveMailBox"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				this.txtHost.Focus();
				result = false;
			}
			else
			{
				if (this.txtPort.Text.Trim() == "0")
				{
					MessageBox.Show(LanguageUtil.getString("EmptyPort"), LanguageUtil.getString("SaveMailBox"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					this.txtPort.Focus();
					result = false;
				}
				else
				{
					int num;
					if (!int.TryParse(this.txtPort.Text, out num))
					{
						MessageBox.Show(LanguageUtil.getString("InvaildPort"), LanguageUtil.getString("SaveMailBox"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						this.txtPort.Focus();
						result = false;
					}
					else
					{
						if (this.txtFromAddress.Text.Trim() == "")
						{
							MessageBox.Show(LanguageUtil.getString("EmptyFrom"), LanguageUtil.getString("SaveMailBox"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							this.txtFromAddress.Focus();
							result = false;
						}
						else
						{
							if (!Common.IsEmailList(this.txtFromAddress.Text))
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
		private bool saveSetting()
		{
			bool result = true;
			if (!this.vaildWrite())
			{
				result = false;
			}
			else
			{
				int port = 0;
				this.emailSetting.Host = this.txtHost.Text;
				// Text such as "00" passes the "0" check but parses to 0, so it is stored as the
				// SMTP port 25.
				int.TryParse(this.txtPort.Text, out port);
				if (port == 0)
				{
					port = 25;
				}
				this.emailSetting.Port = port;
				this.emailSetting.From = this.txtFromAddress.Text;
				this.emailSetting.UserId = this.txtUserId.Text;
				this.emailSetting.Password = this.txtPassword.Text;
				this.emailSetting.EnableSSL = this.cbxUseSSL.Checked;
				// User id and password are not checked, so empty values are saved as they are.
				this.emailSetting.Save();
			}
			return result;
		}
		private void frmEmailSetting_Load(object sender, EventArgs e)
		{
			this.initData();
		}
		private void initData()
		{
			this.emailSetting = this.emailSetting.Read();
			// When Read returns null, the fields keep their designer defaults.
			if (this.emailSetting != null)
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
		/// Return is reported as handled and moves focus forward as Tab would, so it never
		/// activates a button; every other key goes to the base handling.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			bool result;
			if (keyData != Keys.Return)
			{
				result = base.ProcessCmdKey(ref msg, keyData);
			}
			else
			{
				this.ProcessTabKey(true);
				result = true;
			}
			return result;
		}
	}
}
