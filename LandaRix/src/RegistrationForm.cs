/*
 * A fixed dialog shows the serial number and trial end date from a RegistrationManager and accepts
 * a registration key. OnLoad creates a manager when the caller gave none and fills the read-only
 * fields. The OK handler tries any non-blank key, stays open when the key is rejected, and
 * otherwise sets the result from the key and trial state. Cancel and Escape close with Cancel
 * through the designer's CancelButton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandaRix.ui
{
	/// <summary>
	/// Shows the serial number and the end of the trial and takes a registration key. It answers
	/// OK only when a key was accepted or the trial still runs, else Cancel.
	/// </summary>
	public class RegistrationForm : Form
	{
		// Set by the start-up check; the Help menu leaves it null and the form makes its own.
		public RegistrationManager RegManager;

		private System.Windows.Forms.Label serialLabel;
		private System.Windows.Forms.TextBox serialNumber;
		private System.Windows.Forms.Label expiredLabel;
		private System.Windows.Forms.Label expiredDate;
		private System.Windows.Forms.Label keyLabel;
		private System.Windows.Forms.TextBox keyText;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		public RegistrationForm()
		{
			InitializeComponent();
			Icon = Properties.Resources.AppIcon;
			Text = "Registration - " + Properties.Settings.Default.AppTitle;
			// OK has no DialogResult of its own, so a press on it or on Enter runs this handler,
			// which decides the result.
			okButton.Click += new EventHandler(okButton_Click);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (RegManager == null)
				RegManager = new RegistrationManager();
			// If either call throws, the fields stay blank and the form still opens.
			try
			{
				serialNumber.Text = RegManager.GetSerialNum();
				expiredDate.Text = RegManager.GetExpiredDate().ToLongDateString();
			}
			catch (Exception)
			{
				// No trial is recorded: the registry could not be opened.
			}
		}

		void okButton_Click(object sender, EventArgs e)
		{
			try
			{
				// A blank key skips activation and goes straight to the trial check.
				if (keyText.Text.Trim().Length > 0 && !RegManager.ActivateKey(keyText.Text))
				{
					MessageBox.Show("The registration key is not valid for this serial number.",
						Properties.Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return;
				}
				// Example: no key and a trial ending next week gives OK; a trial that ended
				// yesterday with no valid key gives Cancel.
				DialogResult = (RegManager.HasValidKey() || !RegManager.HasExpired()) ? DialogResult.OK : DialogResult.Cancel;
			}
			catch (Exception)
			{
				// Any failure from the manager counts as Cancel.
				DialogResult = DialogResult.Cancel;
			}
			Close();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.serialLabel = new System.Windows.Forms.Label();
			this.serialNumber = new System.Windows.Forms.TextBox();
			this.expiredLabel = new System.Windows.Forms.Label();
			this.expiredDate = new System.Windows.Forms.Label();
			this.keyLabel = new System.Windows.Forms.Label();
			this.keyText = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// serialLabel
			// 
			this.serialLabel.Location = new System.Drawing.Point(12, 18);
			this.serialLabel.Name = "serialLabel";
			this.serialLabel.Size = new System.Drawing.Size(110, 20);
			this.serialLabel.Text = "Serial Number:";
			// 
			// serialNumber
			// 
			this.serialNumber.Location = new System.Drawing.Point(128, 15);
			this.serialNumber.Name = "serialNumber";
			this.serialNumber.ReadOnly = true;
			this.serialNumber.Size = new System.Drawing.Size(330, 20);
			// 
			// expiredLabel
			// 
			this.expiredLabel.Location = new System.Drawing.Point(12, 50);
			this.expiredLabel.Name = "expiredLabel";
			this.expiredLabel.Size = new System.Drawing.Size(110, 20);
			this.expiredLabel.Text = "Trial ends:";
			// 
			// expiredDate
			// 
			this.expiredDate.Location = new System.Drawing.Point(128, 50);
			this.expiredDate.Name = "expiredDate";
			this.expiredDate.Size = new System.Drawing.Size(330, 20);
			// 
			// keyLabel
			// 
			this.keyLabel.Location = new System.Drawing.Point(12, 82);
			this.keyLabel.Name = "keyLabel";
			this.keyLabel.Size = new System.Drawing.Size(110, 20);
			this.keyLabel.Text = "Registration Key:";
			// 
			// keyText
			// 
			this.keyText.Location = new System.Drawing.Point(128, 79);
			this.keyText.Name = "keyText";
			this.keyText.Size = new System.Drawing.Size(330, 20);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(302, 118);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 25);
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(383, 118);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 25);
			this.cancelButton.Text = "Cancel";
			// 
			// RegistrationForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(470, 155);
			this.Controls.Add(this.serialLabel);
			this.Controls.Add(this.serialNumber);
			this.Controls.Add(this.expiredLabel);
			this.Controls.Add(this.expiredDate);
			this.Controls.Add(this.keyLabel);
			this.Controls.Add(this.keyText);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RegistrationForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
