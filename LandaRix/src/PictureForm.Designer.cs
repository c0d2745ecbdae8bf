using System;
using System.Windows.Forms;

namespace LandaRix
{
    public class PictureForm : Form, Belvimex.Windows.Forms.IFolderTreeObserver
    {
        /// <summary>
        /// This class is a singleton
        /// </summary>
        public static PictureForm Instance = new PictureForm();

        /// <summary>
        /// This private constructor was created to prevent creating 
        /// new instance of the dialog.
        /// </summary>
        private PictureForm()
        {
            InitializeComponent();

            folderView.InitFolderTreeView();

            Icon = LandaRix.Properties.Resources.AppIcon;
            Text = Properties.Settings.Default.AppTitle + " - Picture Viewer";

            // Add observers

            folderView.AddFolderTreeObserver(this);
            folderView.AddFolderTreeObserver(fileView);

            fileView.AddFileListObserver(pictureView);
            fileView.AddFileListObserver(filenameEdit);

            filenameEdit.AddTextBoxObserver(fileView);

            fileFilterList.AddFileTypeFilterObserver(fileView);

            cancelButton.Click += new EventHandler(this.CancelButton_Click);
            openButton.Click += new EventHandler(this.OpenButton_Click);
        }

        protected void OpenButton_Click(object sender, EventArgs e)
        {
            if (pictureView.PictureImage == null) {
                MessageBox.Show(Properties.Settings.Default.MsgUnsupportedImage,
                                Properties.Settings.Default.AppTitle,
                                System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            if (!filenameEdit.ValidFilename()) {
                MessageBox.Show(Properties.Settings.Default.MsgInvalidFilename,
                                Properties.Settings.Default.AppTitle,
                                System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            this.Visible = false;
            DialogResult = DialogResult.OK;
        }

        protected void CancelButton_Click(object sender, EventArgs e)
        {
            this.Visible = false;
            DialogResult = DialogResult.Cancel;
        }

        private bool allowClosing = false;
        public bool AllowClosing
        {
            get { return allowClosing; }
            set { allowClosing = value; }
        }

        /// <summary>
        /// DestroyForm must always be used to destroy this form instance.
        /// </summary>
        public void DestroyForm()
        {
            // Avoid deadlock between MainForm Close() and this form Close()!
            if (hasShown) {
                Close();
            }
            else {
                Dispose();
            }
        }

        /// <summary>
        /// Get property: ImageFilePath
        /// Set property: ImageFilePath
        /// </summary>
        public String ImageFilePath
        {
            get {
                if (pictureView.PictureImage == null)
                    return null;
                return pictureView.FilePath;
            }
            set {
                if (value != null && System.IO.File.Exists(value)) {
                    folderView.DrillToFolder(System.IO.Path.GetDirectoryName(value));
                    fileView.SetFilename(System.IO.Path.GetFileName(value));
                    pictureView.FilePath = value;
                    filenameEdit.Text = value;
                }
            }
        }

        /// <summary>
        /// HasShown is needed to determine way to dispose this form.
        /// </summary>
        bool hasShown = false;
        protected override void OnShown(EventArgs e)
        {
            hasShown = true;
            base.OnShown(e);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (Properties.Settings.Default.WinPictureFormState != null &&
                    Properties.Settings.Default.WinPictureFormState == System.Enum.GetName(typeof(System.Windows.Forms.FormWindowState), FormWindowState.Maximized)) {
                WindowState = FormWindowState.Maximized;
            } else {
                if (AppLabelForm.ValidSettings(Properties.Settings.Default.WinPictureFormLocation))
                    Location = Properties.Settings.Default.WinPictureFormLocation;
                if (AppLabelForm.ValidSettings(Properties.Settings.Default.WinPictureFormSize))
                    Size = Properties.Settings.Default.WinPictureFormSize;
            }

            fileFilterList.FireEventObserver(null);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);

            Properties.Settings.Default.WinPictureFormLocation = Location;
            Properties.Settings.Default.WinPictureFormSize = Size;

            // Save the form state
            if (this.WindowState == FormWindowState.Maximized) {
                Properties.Settings.Default.WinPictureFormState = System.Enum.GetName(
                                                        typeof(System.Windows.Forms.FormWindowState),
                                                        System.Windows.Forms.FormWindowState.Maximized);
            }
            else {
                Properties.Settings.Default.WinPictureFormState = "";
            }

            Properties.Settings.Default.Save();
        }

        private String formTitle = "Picture Browser";
        public void OnFolderSelected(Object sender)
        {
            Belvimex.Windows.Forms.FolderTreeView folderTree = (Belvimex.Windows.Forms.FolderTreeView)sender;
            Text = formTitle + " - " + folderTree.GetSelectedNodePath();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) {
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
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.leftPanel = new System.Windows.Forms.Panel();
            this.mainSplitter = new System.Windows.Forms.Splitter();
            this.filterPanel = new System.Windows.Forms.Panel();
            this.picturePanel = new System.Windows.Forms.Panel();
            this.folderPanel = new System.Windows.Forms.Panel();
            this.treeSplitter = new System.Windows.Forms.Splitter();
            this.filePanel = new System.Windows.Forms.Panel();
            this.filenameEdit = new LandaRix.TextBoxEdit();
            this.filenameLabel = new System.Windows.Forms.Label();
            this.fileType = new System.Windows.Forms.Label();
            this.fileFilterList = new LandaRix.FileTypeFilter();
            this.openButton = new EvvaVia.CustomUI.FlatButton();
            this.cancelButton = new EvvaVia.CustomUI.FlatButton();
            this.tsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.folderView = new Belvimex.Windows.Forms.FolderTreeView();
            this.fileView = new LandaRix.FileListView();
            this.pictureView = new LandaRix.PictureControl();
            this.statusStrip.SuspendLayout();
            this.leftPanel.SuspendLayout();
            this.filterPanel.SuspendLayout();
            this.SuspendLayout();
            //
            // statusStrip
            //
            this.statusStrip.Items.AddRange(
                new ToolStripItem[] { this.tsStatusLabel });
            this.statusStrip.Location = new System.Drawing.Point(0, 676);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(752, 22);
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip";
            //
            // leftPanel
            //
            this.leftPanel.AutoScroll = true;
            this.leftPanel.Controls.Add(this.filePanel);
            this.leftPanel.Controls.Add(this.treeSplitter);
            this.leftPanel.Controls.Add(folderPanel);
            this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftPanel.Location = new System.Drawing.Point(0, 0);
            this.leftPanel.Name = "leftPanel";
            this.leftPanel.Size = new System.Drawing.Size(206, 676);
            this.leftPanel.TabIndex = 1;
            //
            // mainSplitter
            //
            this.mainSplitter.Location = new System.Drawing.Point(206, 0);
            this.mainSplitter.Name = "mainSplitter";
            this.mainSplitter.Size = new System.Drawing.Size(8, 676);
            this.mainSplitter.TabIndex = 2;
            this.mainSplitter.TabStop = false;
            //
            // filterPanel
            //
            this.filterPanel.Controls.Add(this.cancelButton);
            this.filterPanel.Controls.Add(this.openButton);
            this.filterPanel.Controls.Add(this.fileFilterList);
            this.filterPanel.Controls.Add(this.fileType);
            this.filterPanel.Controls.Add(this.filenameLabel);
            this.filterPanel.Controls.Add(this.filenameEdit);
            this.filterPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.filterPanel.Location = new System.Drawing.Point(214, 570);
            this.filterPanel.MinimumSize = new System.Drawing.Size(0, 106);
            this.filterPanel.Name = "filterPanel";
            this.filterPanel.Size = new System.Drawing.Size(538, 106);
            this.filterPanel.TabIndex = 3;
            //
            // picturePanel
            //
            this.picturePanel.Controls.Add(this.pictureView);
            this.picturePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picturePanel.Location = new System.Drawing.Point(214, 0);
            this.picturePanel.MinimumSize = new System.Drawing.Size(400, 431);
            this.picturePanel.Name = "picturePanel";
            this.picturePanel.Size = new System.Drawing.Size(538, 570);
            this.picturePanel.TabIndex = 4;
            //
            // pictureView
            //
            this.pictureView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureView.Location = new System.Drawing.Point(0, 0);
            this.pictureView.Name = "pictureView";
            this.pictureView.Size = new System.Drawing.Size(319, 20);
            // 
            // folderPanel
            // 
            this.folderPanel.Controls.Add(this.folderView);
            this.folderPanel.AutoScroll = true;
            this.folderPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.folderPanel.Location = new System.Drawing.Point(0, 0);
            this.folderPanel.Name = "folderPanel";
            this.folderPanel.Size = new System.Drawing.Size(206, 305);
            this.folderPanel.TabIndex = 0;
            //
            // folderView
            //
            this.folderView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.folderView.Location = new System.Drawing.Point(0, 0);
            this.folderView.Name = "folderView";
            //
            // treeSplitter
            //
            this.treeSplitter.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeSplitter.Location = new System.Drawing.Point(0, 305);
            this.treeSplitter.Name = "treeSplitter";
            this.treeSplitter.Size = new System.Drawing.Size(206, 9);
            this.treeSplitter.TabIndex = 1;
            this.treeSplitter.TabStop = false;
            //
            // filePanel
            //
            this.filePanel.Controls.Add(this.fileView);
            this.filePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filePanel.Location = new System.Drawing.Point(0, 314);
            this.filePanel.Name = "filePanel";
            this.filePanel.Size = new System.Drawing.Size(206, 362);
            this.filePanel.TabIndex = 2;
            //
            // fileView
            //
            this.fileView.Location = new System.Drawing.Point(0, 0);
            this.fileView.Name = "fileView";
            this.fileView.Dock = System.Windows.Forms.DockStyle.Fill;
            //
            // filenameLabel
            //
            this.filenameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.filenameLabel.AutoSize = true;
            this.filenameLabel.Location = new System.Drawing.Point(23, 28);
            this.filenameLabel.Name = "filenameEdit";
            this.filenameLabel.Size = new System.Drawing.Size(49, 14);
            this.filenameLabel.TabIndex = 0;
            this.filenameLabel.Text = "Filename";
            this.filenameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            //
            // filenameEdit
            //
            this.filenameEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.filenameEdit.Location = new System.Drawing.Point(83, 25);
            this.filenameEdit.Name = "filenameLabel";
            this.filenameEdit.Size = new System.Drawing.Size(319, 20);
            this.filenameEdit.TabIndex = 1;
            //
            // fileType
            //
            this.fileType.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Left));
            this.fileType.AutoSize = true;
            this.fileType.Location = new System.Drawing.Point(22, 62);
            this.fileType.Name = "fileType";
            this.fileType.Size = new System.Drawing.Size(50, 14);
            this.fileType.TabIndex = 2;
            this.fileType.Text = "File Type";
            this.fileType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // fileFilterList
            // 
            this.fileFilterList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.fileFilterList.FormattingEnabled = true;
            this.fileFilterList.Location = new System.Drawing.Point(86, 58);
            this.fileFilterList.Name = "fileFilterList";
            this.fileFilterList.Size = new System.Drawing.Size(315, 22);
            this.fileFilterList.TabIndex = 3;
            this.fileFilterList.DropDownStyle = ComboBoxStyle.DropDownList;
            // 
            // openButton
            // 
            this.openButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.openButton.SetImages("Open", Properties.Resources.OpenFile, null);
            this.openButton.Location = new System.Drawing.Point(421, 10);
            this.openButton.Size = new System.Drawing.Size(99, 38);
            this.openButton.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Right));
            this.cancelButton.SetImages("Cancel", Properties.Resources.Close, null);
            this.cancelButton.Location = new System.Drawing.Point(423, 58);
            this.cancelButton.Size = new System.Drawing.Size(99, 38);
            this.cancelButton.BorderStyle = System.Windows.Forms.Border3DStyle.Etched;
            // 
            // tsStatusLabel
            //
            this.tsStatusLabel.Name = "tsStatusLabel";
            this.tsStatusLabel.Size = new System.Drawing.Size(453, 17);
            this.tsStatusLabel.Text = "Click on the picture to switch between Stretch-View and Proportional-View";
            //
            // PictureForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(752, 698);
            this.Controls.Add(this.picturePanel);
            this.Controls.Add(this.filterPanel);
            this.Controls.Add(this.mainSplitter);
            this.Controls.Add(this.leftPanel);
            this.Controls.Add(this.statusStrip);
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 536);
            this.Name = "PictureForm";
            this.Text = formTitle;
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.leftPanel.ResumeLayout(false);
            this.filterPanel.ResumeLayout(false);
            this.filterPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.Panel leftPanel;
        private System.Windows.Forms.Splitter mainSplitter;
        private System.Windows.Forms.Panel filterPanel;
        private System.Windows.Forms.Panel filePanel;
        private System.Windows.Forms.Splitter treeSplitter;
        private System.Windows.Forms.Panel folderPanel;
        private Belvimex.Windows.Forms.FolderTreeView folderView;
        private System.Windows.Forms.Panel picturePanel;
        private System.Windows.Forms.Label fileType;
        private TextBoxEdit filenameEdit;
        private System.Windows.Forms.Label filenameLabel;
        private EvvaVia.CustomUI.FlatButton openButton;
        private FileListView fileView;
        private EvvaVia.CustomUI.FlatButton cancelButton;
        private FileTypeFilter fileFilterList;
        private PictureControl pictureView;
        private System.Windows.Forms.ToolStripStatusLabel tsStatusLabel;
    }
}
