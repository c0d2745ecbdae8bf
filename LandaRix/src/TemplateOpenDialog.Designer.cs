namespace LandaRix
{
    partial class TemplateOpenDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.StatusStrip statusStrip;
        private Border3dPanel leftPanel;
        private System.Windows.Forms.Label labelModel;
        private System.Windows.Forms.Label labelTemplateDirectory;
        private System.Windows.Forms.ComboBox modelName;
        private EvvaVia.CustomUI.FlatButton changeDirectory;
        private System.Windows.Forms.TextBox templateDirectory;
        private EvvaVia.CustomUI.FlatButton openTemplate;
        private EvvaVia.CustomUI.FlatButton close;
        private System.Windows.Forms.Splitter splitter;
        private Border3dPanel rightPanel;
        private TemplateViewer labelViewer;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            LandaRix.DisplayOption displayOption1 = new LandaRix.DisplayOption();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.leftPanel = new LandaRix.Border3dPanel();
            this.openTemplate = new EvvaVia.CustomUI.FlatButton();
            this.close = new EvvaVia.CustomUI.FlatButton();
            this.changeDirectory = new EvvaVia.CustomUI.FlatButton();
            this.templateDirectory = new System.Windows.Forms.TextBox();
            this.labelTemplateDirectory = new System.Windows.Forms.Label();
            this.modelName = new System.Windows.Forms.ComboBox();
            this.labelModel = new System.Windows.Forms.Label();
            this.splitter = new System.Windows.Forms.Splitter();
            this.rightPanel = new LandaRix.Border3dPanel();
            this.labelViewer = new LandaRix.TemplateViewer();
            this.curTemplateLabel = new System.Windows.Forms.Label();
            this.currentTemplate = new System.Windows.Forms.TextBox();
            this.leftPanel.SuspendLayout();
            this.rightPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Location = new System.Drawing.Point(0, 592);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(677, 22);
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip1";
            // 
            // leftPanel
            // 
            this.leftPanel.Controls.Add(this.currentTemplate);
            this.leftPanel.Controls.Add(this.curTemplateLabel);
            this.leftPanel.Controls.Add(this.openTemplate);
            this.leftPanel.Controls.Add(this.close);
            this.leftPanel.Controls.Add(this.changeDirectory);
            this.leftPanel.Controls.Add(this.templateDirectory);
            this.leftPanel.Controls.Add(this.labelTemplateDirectory);
            this.leftPanel.Controls.Add(this.modelName);
            this.leftPanel.Controls.Add(this.labelModel);
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.MinimumSize = new System.Drawing.Size(190, 500);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(294, 592);
            this.leftPanel.TabIndex = 1;
            // 
            // openTemplate
            // 
            this.openTemplate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.openTemplate.BitmapTransparentColor = System.Drawing.Color.Black;
            this.openTemplate.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.openTemplate.ButtonType = EvvaVia.CustomUI.eButtonType.PushButton;
            this.openTemplate.Checked = false;
            this.openTemplate.GradientMode = EvvaVia.CustomUI.eGradientMode.BottomHalfGlassy;
            this.openTemplate.LayoutStyle = EvvaVia.CustomUI.eLayoutStyle.TextRight;
            this.openTemplate.Location = new System.Drawing.Point(81, 540);
            this.openTemplate.Name = "openTemplate";
            this.openTemplate.Size = new System.Drawing.Size(95, 36);
            this.openTemplate.TabIndex = 6;
            this.openTemplate.Text = "Open";
            // 
            // close
            // 
            this.close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.close.BitmapTransparentColor = System.Drawing.Color.Black;
            this.close.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.close.ButtonType = EvvaVia.CustomUI.eButtonType.PushButton;
            this.close.Checked = false;
            this.close.GradientMode = EvvaVia.CustomUI.eGradientMode.BottomHalfGlassy;
            this.close.LayoutStyle = EvvaVia.CustomUI.eLayoutStyle.TextRight;
            this.close.Location = new System.Drawing.Point(184, 540);
            this.close.Name = "close";
            this.close.Size = new System.Drawing.Size(95, 36);
            this.close.TabIndex = 5;
            this.close.Text = "Close";
            // 
            // changeDirectory
            // 
            this.changeDirectory.BitmapTransparentColor = System.Drawing.Color.Black;
            this.changeDirectory.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            this.changeDirectory.ButtonType = EvvaVia.CustomUI.eButtonType.PushButton;
            this.changeDirectory.Checked = false;
            this.changeDirectory.GradientMode = EvvaVia.CustomUI.eGradientMode.BottomHalfGlassy;
            this.changeDirectory.LayoutStyle = EvvaVia.CustomUI.eLayoutStyle.TextRight;
            this.changeDirectory.Location = new System.Drawing.Point(15, 184);
            this.changeDirectory.Name = "changeDirectory";
            this.changeDirectory.Size = new System.Drawing.Size(114, 36);
            this.changeDirectory.TabIndex = 4;
            this.changeDirectory.Text = "Change Directory";
            // 
            // templateDirectory
            // 
            this.templateDirectory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.templateDirectory.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.templateDirectory.Location = new System.Drawing.Point(16, 146);
            this.templateDirectory.Name = "templateDirectory";
            this.templateDirectory.Size = new System.Drawing.Size(264, 24);
            this.templateDirectory.TabIndex = 3;
            this.templateDirectory.Text = "template/directory";
            this.templateDirectory.ReadOnly = true;
            this.templateDirectory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // labelTemplateDirectory
            // 
            this.labelTemplateDirectory.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTemplateDirectory.Location = new System.Drawing.Point(13, 113);
            this.labelTemplateDirectory.Name = "labelTemplateDirectory";
            this.labelTemplateDirectory.Size = new System.Drawing.Size(135, 23);
            this.labelTemplateDirectory.TabIndex = 2;
            this.labelTemplateDirectory.Text = "Template Directory:";
            this.labelTemplateDirectory.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // modelName
            // 
            this.modelName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.modelName.FormattingEnabled = true;
            this.modelName.Location = new System.Drawing.Point(16, 62);
            this.modelName.Name = "modelName";
            this.modelName.Size = new System.Drawing.Size(266, 21);
            this.modelName.TabIndex = 1;
            // 
            // labelModel
            // 
            this.labelModel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelModel.Location = new System.Drawing.Point(13, 36);
            this.labelModel.Name = "labelModel";
            this.labelModel.Size = new System.Drawing.Size(87, 23);
            this.labelModel.TabIndex = 0;
            this.labelModel.Text = "Label Name:";
            this.labelModel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(294, 0);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(8, 592);
            this.splitter.TabIndex = 2;
            this.splitter.TabStop = false;
            // 
            // rightPanel
            // 
            this.rightPanel.Controls.Add(this.labelViewer);
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightPanel.Location = new System.Drawing.Point(302, 0);
            this.rightPanel.MinimumSize = new System.Drawing.Size(400, 500);
            this.rightPanel.Name = "rightPanel";
            this.rightPanel.Size = new System.Drawing.Size(400, 592);
            this.rightPanel.TabIndex = 3;
            // 
            // labelViewer
            // 
            this.labelViewer.DisplayMargin = 0.25F;
            this.labelViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelViewer.DpiX = 0F;
            this.labelViewer.DpiY = 0F;
            this.labelViewer.Font = new System.Drawing.Font("Arial", 16F);
            displayOption1.ViewFitToWindow = true;
            displayOption1.ZoomValue = 100F;
            this.labelViewer.GraphicsOption = displayOption1;
            this.labelViewer.GraphicsPageScale = 0F;
            this.labelViewer.LabelDocument = null;
            this.labelViewer.Location = new System.Drawing.Point(0, 0);
            this.labelViewer.Name = "labelViewer";
            this.labelViewer.OuterLabelMargin = 0F;
            this.labelViewer.Size = new System.Drawing.Size(400, 592);
            this.labelViewer.TabIndex = 0;
            // 
            // curTemplateLabel
            // 
            this.curTemplateLabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.curTemplateLabel.Location = new System.Drawing.Point(13, 238);
            this.curTemplateLabel.Name = "curTemplateLabel";
            this.curTemplateLabel.Size = new System.Drawing.Size(135, 23);
            this.curTemplateLabel.TabIndex = 7;
            this.curTemplateLabel.Text = "Current Template Filename:";
            this.curTemplateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // currentTemplate
            // 
            this.currentTemplate.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.currentTemplate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.currentTemplate.Location = new System.Drawing.Point(15, 271);
            this.currentTemplate.Name = "currentTemplate";
            this.currentTemplate.Size = new System.Drawing.Size(264, 24);
            this.currentTemplate.TabIndex = 8;
            this.currentTemplate.ReadOnly = true;
            this.currentTemplate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.currentTemplate.ForeColor = System.Drawing.Color.DarkGoldenrod;
            // 
            // TemplateOpenDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(677, 614);
            this.Controls.Add(this.rightPanel);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.leftPanel);
            this.Controls.Add(this.statusStrip);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(600, 600);
            this.Name = "TemplateOpenDialog";
            this.Text = "Open Template File";
            this.leftPanel.ResumeLayout(false);
            this.leftPanel.PerformLayout();
            this.rightPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
		private System.Windows.Forms.Label curTemplateLabel;
		private System.Windows.Forms.TextBox currentTemplate;
	}
}
