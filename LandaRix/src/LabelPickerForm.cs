/*
 * A dialog that shows a LabelPickerContainer filling a scrolling panel. It closes with OK when the
 * container raises its select event, or with Cancel when the toolbar Close button is clicked. The
 * constructor builds the controls and hands the document to the container before wiring both
 * handlers. Window placement is restored from application settings on load and written back on
 * closing, so it carries over to the next opening.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;

namespace LandaRix
{
	public class LabelPickerForm : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.StatusStrip statusStrip;
		private System.Windows.Forms.ToolStripStatusLabel tsStatusLabel;
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton toolStripButtonClose;
		private System.Windows.Forms.Panel previewPanel;
		private LabelPickerContainer labelContainer;

		//* constructor
		public LabelPickerForm(Form owner, DataDocument doc)
		{
			InitializeComponent(doc);                                     //* initialize
			Owner = owner;                                                //* set owner (used for centering)
			Text = "Label Selection - " + Properties.Settings.Default.AppName;
			toolStripButtonClose.Click += new System.EventHandler(this.ToolStripButtonClose_Click);
			// Selecting a label in the container is what ends the dialog with a positive result.
			this.labelContainer.eventLabelSelect += new LabelPickerContainer.LabelSelectHandler(labelContainer_eventLabelSelect);
		}


		void labelContainer_eventLabelSelect(object sender)
		{
			// DialogResult is set before Close so the caller can tell a selection from a cancel.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		//* Closes the preview form
		void ToolStripButtonClose_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		//* Loads the form and its preferences
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

			// Only the stored name of Maximized restores the maximized state; any other stored
			// value falls through to restoring location and size.
			if (Properties.Settings.Default.LabelPickerState != null
				&& Properties.Settings.Default.LabelPickerState == Enum.GetName(typeof(FormWindowState),
				FormWindowState.Maximized))
			{
				this.WindowState = FormWindowState.Maximized;
			}
			else
			{
				// Each saved value is applied only if AppLabelForm.ValidSettings accepts it;
				// otherwise the designer values stay.
				if (AppLabelForm.ValidSettings(Properties.Settings.Default.LabelPickerLocation))
					Location = Properties.Settings.Default.LabelPickerLocation;
				if (AppLabelForm.ValidSettings(Properties.Settings.Default.LabelPickerSize))
					Size = Properties.Settings.Default.LabelPickerSize;
			}

		}

		//* Called on form closing
		// Save the label picker form size for next time
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);

			// Location and size are stored in every state, but when the state string says
			// maximized, OnLoad ignores them.
			Properties.Settings.Default.LabelPickerLocation = Location;
			Properties.Settings.Default.LabelPickerSize = Size;

			if (this.WindowState == FormWindowState.Maximized)
				Properties.Settings.Default.LabelPickerState = Enum.GetName(typeof(FormWindowState), FormWindowState.Maximized);
			else
				Properties.Settings.Default.LabelPickerState = "";   // normal
			// Save writes the updated settings so the next OnLoad reads them.
			Properties.Settings.Default.Save();
		}

		//* About to dispose of all components
		protected override void Dispose(bool disposing)
		{                                                           
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}


		#region Windows Form Designer generated code

		///<summary>
		///Required method for Designer support - do not modify
		///the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent(TemplateDocument doc)
		{
			this.statusStrip = new System.Windows.Forms.StatusStrip();
			tsStatusLabel = new ToolStripStatusLabel();
			toolStrip = new System.Windows.Forms.ToolStrip();
			previewPanel = new System.Windows.Forms.Panel();
			this.labelContainer = new LabelPickerContainer();
			this.labelContainer.SetData(doc);
			toolStripButtonClose = new System.Windows.Forms.ToolStripButton();
			this.previewPanel.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStrip
			//           
			this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatusLabel});
			this.statusStrip.Location = new System.Drawing.Point(0, 667);
			this.statusStrip.Name = "statusStrip";
			this.statusStrip.Size = new System.Drawing.Size(861, 22);
			this.statusStrip.TabIndex = 0;
			this.statusStrip.Text = "statusStrip1";
			// 
			// tsStatusLabel
			//           
			this.tsStatusLabel.Name = "tsStatusLabel";
			this.tsStatusLabel.Size = new System.Drawing.Size(343, 17);
			this.tsStatusLabel.Text = "Double click on a label to select or single click on a label then click on Close";
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonClose});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(861, 25);
			this.toolStrip.TabIndex = 1;
			this.toolStrip.Text = "toolStrip1";
			// 
			// previewPanel
			// 
			this.previewPanel.Dock = DockStyle.Fill;
			this.previewPanel.Location = new System.Drawing.Point(0, 25);
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Size = new System.Drawing.Size(600, 600);
			this.previewPanel.AutoScroll = true;
			// 
			// labelContainer
			//           
			this.labelContainer.Dock = DockStyle.Fill;
			this.labelContainer.Location = new Point(0, 0);
			this.labelContainer.Name = "labelContainer";
			this.labelContainer.Size = new System.Drawing.Size(600, 600);
			this.labelContainer.Text = "labelContainer";
			// 
			// toolStripButtonClose
			// 
			this.toolStripButtonClose.Image = global::LandaRix.Properties.Resources.Close;
			this.toolStripButtonClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonClose.ImageTransparentColor = System.Drawing.Color.Teal;
			this.toolStripButtonClose.Name = "toolStripButtonClose";
			this.toolStripButtonClose.Size = new System.Drawing.Size(59, 22);
			this.toolStripButtonClose.Text = "Close";             
			// 
			// PreviewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(861, 689);
			this.Controls.Add(this.previewPanel);
			this.previewPanel.Controls.Add(this.labelContainer);
			this.labelContainer.ParentSized(this.previewPanel);
			this.Controls.Add(this.toolStrip);
			this.Controls.Add(this.statusStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new Size(600, 600);
			this.Name = "PreviewForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "EvvaVia Label Selection";
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.previewPanel.ResumeLayout(false);
			this.previewPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
