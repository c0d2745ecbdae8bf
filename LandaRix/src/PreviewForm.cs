/*
 * Hosts a PreviewEditor inside a scrolling panel below a toolbar. The document reaches the editor
 * inside InitializeComponent, before any layout, and ParentSized links the editor to the panel
 * once it has been added there. Print and Close set DialogResult to OK or Cancel before closing,
 * so the caller decides whether to print from ShowDialog's result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandaRix
{
	/// <summary>
	/// Print preview of a document's sheet; ShowDialog answers OK when the user chose Print.
	/// </summary>
	public class PreviewForm : Form
	{
		private System.Windows.Forms.ToolStrip toolStrip;
		private System.Windows.Forms.ToolStripButton toolStripButtonPrint;
		private System.Windows.Forms.ToolStripButton toolStripButtonClose;
		private System.Windows.Forms.Panel previewPanel;
		private PreviewEditor previewEditor;

		//* constructor
		public PreviewForm(Form owner, TemplateDocument doc)
		{
			InitializeComponent(doc);                                     //* initialize
			Owner = owner;                                                //* set owner (used for centering)
			Icon = Properties.Resources.AppIcon;
			Text = "Print Preview - " + Properties.Settings.Default.AppName;
			toolStripButtonPrint.Click += new System.EventHandler(this.ToolStripButtonPrint_Click);
			toolStripButtonClose.Click += new System.EventHandler(this.ToolStripButtonClose_Click);
		}

		//* OK tells the caller to print
		void ToolStripButtonPrint_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			Close();
		}

		//* Closes the preview form
		void ToolStripButtonClose_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			Close();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent(TemplateDocument doc)
		{
			toolStrip = new System.Windows.Forms.ToolStrip();
			toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
			toolStripButtonClose = new System.Windows.Forms.ToolStripButton();
			previewPanel = new System.Windows.Forms.Panel();
			this.previewEditor = new PreviewEditor();
			this.previewEditor.SetData(doc);
			this.previewPanel.SuspendLayout();
			this.toolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStrip
			// 
			this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonPrint,
            this.toolStripButtonClose});
			this.toolStrip.Location = new System.Drawing.Point(0, 0);
			this.toolStrip.Name = "toolStrip";
			this.toolStrip.Size = new System.Drawing.Size(861, 25);
			this.toolStrip.TabIndex = 1;
			// 
			// toolStripButtonPrint
			// 
			this.toolStripButtonPrint.Image = global::LandaRix.Properties.Resources.Print;
			this.toolStripButtonPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Teal;
			this.toolStripButtonPrint.Name = "toolStripButtonPrint";
			this.toolStripButtonPrint.Text = "Print";
			// 
			// toolStripButtonClose
			// 
			this.toolStripButtonClose.Image = global::LandaRix.Properties.Resources.Close;
			this.toolStripButtonClose.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.toolStripButtonClose.ImageTransparentColor = System.Drawing.Color.Teal;
			this.toolStripButtonClose.Name = "toolStripButtonClose";
			this.toolStripButtonClose.Text = "Close";
			// 
			// previewPanel
			// 
			this.previewPanel.Dock = DockStyle.Fill;
			this.previewPanel.Location = new System.Drawing.Point(0, 25);
			this.previewPanel.Name = "previewPanel";
			this.previewPanel.Size = new System.Drawing.Size(600, 600);
			this.previewPanel.AutoScroll = true;
			// 
			// previewEditor
			// 
			this.previewEditor.Dock = DockStyle.Fill;
			this.previewEditor.Location = new Point(0, 0);
			this.previewEditor.Name = "previewEditor";
			this.previewEditor.Size = new System.Drawing.Size(600, 600);
			// 
			// PreviewForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(861, 689);
			this.Controls.Add(this.previewPanel);
			this.previewPanel.Controls.Add(this.previewEditor);
			this.previewEditor.ParentSized(this.previewPanel);
			this.Controls.Add(this.toolStrip);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MinimumSize = new Size(600, 600);
			this.Name = "PreviewForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.toolStrip.ResumeLayout(false);
			this.toolStrip.PerformLayout();
			this.previewPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
