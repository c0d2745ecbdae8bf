/*
 * Hosts the template designer: a tool strip on top, the TemplateEditor in an auto-scrolling panel,
 * and a TemplateProperty panel docked on the right. The constructor loads the given template
 * before any observer is attached, so nothing fired during the load reaches the form, tool strip
 * or panel. OnLoad applies the saved zoom and then fires one change so they pick up the loaded
 * state. Tool strip actions come in through OnMenuAction and become editor calls. Editor changes
 * come back through OnTemplateEditorChanged to refresh the tool strip, while the editor and the
 * property panel notify each other directly. Closing saves and then raises a document event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LandaRix.ui
{
	/// <summary>
	/// The template designer (File > Customize Templates): the tool strip drives the editor, and
	/// the editor and the property panel observe each other.
	/// </summary>
	public class TemplateForm : Form, ITemplateMenuObserver, ITemplateEditorObserver
	{
		private TemplateToolStrip templateToolStrip;
		private System.Windows.Forms.Panel editorPanel;
		private TemplateEditor templateEditor;
		private TemplateProperty templateProperty;

		public TemplateForm(string templateFile)
		{
			InitializeComponent();
			Icon = Properties.Resources.AppIcon;
			Text = "Customize Templates - " + Properties.Settings.Default.AppName;

			templateEditor.LoadTemplate(templateFile);

			// Add observers
			templateToolStrip.AddObserver(this);
			// The editor reports to both the form and the property panel, and the panel reports
			// back to the editor, so a change made on either side shows on the other.
			templateEditor.AddObserver(this);
			templateEditor.AddObserver(templateProperty);
			templateProperty.AddObserver(templateEditor);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// ZoomTo keeps the editor's zoom when the saved one is out of its range.
			templateEditor.ZoomTo(Properties.Settings.Default.TemplateViewZoom);
			// Fired by hand because the observers were attached only after LoadTemplate ran.
			templateEditor.FireTemplateEditorChanged(templateEditor);
		}

		// Open documents on this template follow its changes once the designer closes.
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			// Closing saves with ALERT_MSG, while the Save action uses NO_ALERT_MSG.
			templateEditor.SaveDocument(TemplateEditor.ALERT_MSG);
			AppEventDispatch.Instance.FireDocEvent(templateEditor, eDocAction.TemplateFileChanged);
		}

		public void OnMenuAction(object sender, TemplateMenuEventArgs e)
		{
			// An action without a case here is ignored.
			switch (e.action)
			{
				// Both round sizes go to one editor call, which gets the action to tell them
				// apart.
				case eTemplateMenuAction.NewRegularRoundLabel:
				case eTemplateMenuAction.NewSmallRoundLabel:
					templateEditor.AddRoundLabel(e.action);
					break;
				case eTemplateMenuAction.NewRectLabel:
					templateEditor.AddRectLabel();
					break;
				case eTemplateMenuAction.NewTemplate:
					templateEditor.OpenNewTemplate();
					break;
				case eTemplateMenuAction.OpenTemplate:
					templateEditor.OpenTemplate();
					break;
				case eTemplateMenuAction.Save:
					templateEditor.SaveDocument(TemplateEditor.NO_ALERT_MSG);
					break;
				case eTemplateMenuAction.SaveAs:
					// Save As starts from the current template name.
					templateEditor.FileSaveUserTemplate(templateEditor.TemplateName);
					break;
				case eTemplateMenuAction.PrintTemplate:
					templateEditor.PrintTemplate(this);
					break;
				case eTemplateMenuAction.Delete:
					templateEditor.DeleteSelLabels();
					break;
				case eTemplateMenuAction.ZoomIn:
					templateEditor.ZoomIn();
					break;
				case eTemplateMenuAction.ZoomOut:
					templateEditor.ZoomOut();
					break;
				case eTemplateMenuAction.SelectAll:
					templateEditor.SelectAll();
					break;
			}
		}

		public void OnTemplateEditorChanged(object sender, EventArgs e)
		{
			// The tool strip reads its state back from the editor after each change.
			templateToolStrip.OnLabelChanged(templateEditor);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.templateToolStrip = new TemplateToolStrip();
			this.editorPanel = new System.Windows.Forms.Panel();
			this.templateEditor = new TemplateEditor();
			this.templateProperty = new TemplateProperty();
			this.editorPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// templateToolStrip
			// 
			this.templateToolStrip.Location = new System.Drawing.Point(0, 0);
			this.templateToolStrip.Name = "templateToolStrip";
			// 
			// editorPanel
			// 
			this.editorPanel.AutoScroll = true;
			this.editorPanel.Dock = DockStyle.Fill;
			this.editorPanel.Name = "editorPanel";
			// 
			// templateEditor
			// 
			this.templateEditor.Location = new Point(0, 0);
			this.templateEditor.Name = "templateEditor";
			// 
			// templateProperty
			// 
			this.templateProperty.Dock = DockStyle.Right;
			this.templateProperty.Name = "templateProperty";
			this.templateProperty.Width = 260;
			// 
			// TemplateForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(1000, 720);
			this.editorPanel.Controls.Add(this.templateEditor);
			this.templateEditor.ParentSized(this.editorPanel);
			this.Controls.Add(this.editorPanel);
			this.Controls.Add(this.templateProperty);
			this.Controls.Add(this.templateToolStrip);
			this.MinimizeBox = false;
			this.MinimumSize = new Size(600, 500);
			this.Name = "TemplateForm";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.editorPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
