/*
 * Fills the About dialog at run time. The title and name label come from the AppTitle setting, and
 * the version comes from Application.ProductVersion. The help link opens index.html under the help
 * path on an ExecThread. OK is both the accept and the cancel button, so Enter and Esc both close
 * the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandaRix.ui
{
	/// <summary>
	/// Help > About: the program's name, version and logo.
	/// </summary>
	public class AboutForm : Form
	{
		private System.Windows.Forms.PictureBox logoBox;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.Label versionLabel;
		private HyperlinkLabel helpLink;
		private System.Windows.Forms.Button okButton;

		public AboutForm()
		{
			InitializeComponent();
			Icon = Properties.Resources.AppIcon;
			Text = "About " + Properties.Settings.Default.AppTitle;
			nameLabel.Text = Properties.Settings.Default.AppTitle;
			versionLabel.Text = "Version " + Application.ProductVersion;
			helpLink.Click += new EventHandler(helpLink_Click);
		}

		// Opens the help pages the way Help > Index does.
		void helpLink_Click(object sender, EventArgs e)
		{
			ExecThread t = new ExecThread(TemplateReposity.GetInstance.GetHelpPath() + "\\index.html");
			t.StartTask();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.logoBox = new System.Windows.Forms.PictureBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.versionLabel = new System.Windows.Forms.Label();
			this.helpLink = new HyperlinkLabel();
			this.okButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// logoBox
			// 
			this.logoBox.Image = global::LandaRix.Properties.Resources.Logo;
			this.logoBox.Location = new System.Drawing.Point(12, 12);
			this.logoBox.Name = "logoBox";
			this.logoBox.Size = new System.Drawing.Size(96, 96);
			this.logoBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			// 
			// nameLabel
			// 
			this.nameLabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold);
			this.nameLabel.Location = new System.Drawing.Point(124, 18);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(240, 24);
			// 
			// versionLabel
			// 
			this.versionLabel.Location = new System.Drawing.Point(124, 50);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(240, 20);
			// 
			// helpLink
			// 
			this.helpLink.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Underline);
			this.helpLink.ForeColor = System.Drawing.Color.Blue;
			this.helpLink.Location = new System.Drawing.Point(124, 78);
			this.helpLink.Name = "helpLink";
			this.helpLink.Size = new System.Drawing.Size(240, 20);
			this.helpLink.Text = "Help Index";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(289, 120);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 25);
			this.okButton.Text = "OK";
			// 
			// AboutForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(380, 157);
			this.Controls.Add(this.logoBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.helpLink);
			this.Controls.Add(this.okButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
