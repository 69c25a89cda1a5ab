/*
 * Shows this machine's number and lets the user enter and register a license key, with all
 * user-facing text drawn from LanguageUtil. On load it checks whether a license already validates;
 * if so, it shows the stored key read-only, disables Register and relabels Cancel as Close.
 * Register trims the key, validates it with a fresh LicenseBase, saves it, and closes only when
 * both steps succeed. Otherwise the red message label reports an invalid key and the form stays
 * open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelveLia.Data;
namespace SalaryMessenger
{
	public class RegisterForm : Form
	{
		private IContainer components;
		private Panel panelControl1;
		private Button sbnRegister;
		private Button sbnCancel;
		private RichTextBox mmeKey;
		private TextBox txtMachineNum;
		private Label labelControl1;
		private Panel panelControl2;
		private Label label1;
		private Label lcMsg;
		/// <summary>
		/// Created in the Load handler, so it is null until the form has loaded; the Register
		/// handler uses its own instance instead.
		/// </summary>
		private LicenseBase license;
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
			ComponentResourceManager resources = new ComponentResourceManager(typeof(RegisterForm));
			this.panelControl1 = new System.Windows.Forms.Panel();
			this.sbnRegister = new System.Windows.Forms.Button();
			this.sbnCancel = new System.Windows.Forms.Button();
			this.lcMsg = new System.Windows.Forms.Label();
			this.mmeKey = new System.Windows.Forms.RichTextBox();
			this.txtMachineNum = new System.Windows.Forms.TextBox();
			this.labelControl1 = new System.Windows.Forms.Label();
			this.panelControl2 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.panelControl1.SuspendLayout();
			this.panelControl2.SuspendLayout();
			this.SuspendLayout();
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.Controls.Add(this.sbnRegister);
			this.panelControl1.Controls.Add(this.sbnCancel);
			this.panelControl1.Controls.Add(this.lcMsg);
			this.panelControl1.Name = "panelControl1";
			resources.ApplyResources(this.sbnRegister, "sbnRegister");
			this.sbnRegister.Name = "sbnRegister";
			this.sbnRegister.Click += new System.EventHandler(this.ssbnRegister_Click);
			resources.ApplyResources(this.sbnCancel, "sbnCancel");
			this.sbnCancel.Name = "sbnCancel";
			this.sbnCancel.Click += new System.EventHandler(this.sbnCancel_Click);
			resources.ApplyResources(this.lcMsg, "lcMsg");
			this.lcMsg.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
			this.lcMsg.Name = "lcMsg";
			resources.ApplyResources(this.mmeKey, "mmeKey");
			this.mmeKey.Name = "mmeKey";
			resources.ApplyResources(this.txtMachineNum, "txtMachineNum");
			this.txtMachineNum.Name = "txtMachineNum";
			this.txtMachineNum.ReadOnly = true;
			resources.ApplyResources(this.labelControl1, "labelControl1");
			this.labelControl1.Name = "labelControl1";
			resources.ApplyResources(this.panelControl2, "panelControl2");
			this.panelControl2.Controls.Add(this.txtMachineNum);
			this.panelControl2.Controls.Add(this.labelControl1);
			this.panelControl2.Name = "panelControl2";
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.panelControl2);
			this.Controls.Add(this.mmeKey);
			this.Controls.Add(this.panelControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.Name = "RegisterForm";
			this.Load += new System.EventHandler(this.RegisterForm_Load);
			this.panelControl1.ResumeLayout(false);
			this.panelControl1.PerformLayout();
			this.panelControl2.ResumeLayout(false);
			this.panelControl2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		public RegisterForm()
		{
			this.InitializeComponent();
		}
		private void RegisterForm_Load(object sender, global::System.EventArgs e)
		{
			this.license = new LicenseBase();
			this.txtMachineNum.Text = this.license.getMachineNum();
			// Validate with no argument checks the license that is already stored; a true result
			// disables Register, so an existing license is shown rather than replaced.
			bool flag = this.license.Validate();
			this.sbnRegister.Enabled = !flag;
			this.lcMsg.Text = "";
			bool flag2 = flag;
			if (flag2)
			{
				this.mmeKey.Text = this.license.getLicense();
				this.mmeKey.ReadOnly = true;
				this.sbnCancel.Text = LanguageUtil.getString("Close");
			}
		}
		private void sbnCancel_Click(object sender, global::System.EventArgs e)
		{
			base.Close();
		}
		private void ssbnRegister_Click(object sender, global::System.EventArgs e)
		{
			// Whitespace-only input counts as empty, and the same trimmed text is what gets
			// validated and saved.
			bool flag = string.IsNullOrEmpty(this.mmeKey.Text.Trim());
			if (flag)
			{
				MessageBox.Show(LanguageUtil.getString("NoKey"));
			}
			else
			{
				LicenseBase licenseBase = new LicenseBase();
				bool flag2 = licenseBase.Validate(this.mmeKey.Text.Trim());
				if (flag2)
				{
					base.Refresh();
					// A key that validates but fails to save shows the same message as one that
					// fails validation.
					bool flag3 = !licenseBase.saveLicense(this.mmeKey.Text.Trim());
					if (flag3)
					{
						this.lcMsg.Text = LanguageUtil.getString("InvaildKey");
						this.lcMsg.Visible = true;
					}
					else
					{
						base.Close();
					}
				}
				else
				{
					this.lcMsg.Text = LanguageUtil.getString("InvaildKey");
					this.lcMsg.Visible = true;
				}
			}
		}
	}
}
