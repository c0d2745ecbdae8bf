/*
 * Lists the files of a template directory in a drop-down, previews the chosen file in the viewer,
 * and hands the previewed file's path back to the caller on Open. The constructor wires the
 * buttons and events and seeds the directory box from the template repository. Load restores the
 * saved window geometry, fills the list and reselects a file, and FormClosing writes the geometry
 * and the selected name back to settings. Callers should set OpenTemplateType, and
 * SelectedTemplateFile if they want a preselection, before the dialog is shown, because Load reads
 * both.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using EvvaVia.CustomUI;

namespace LandaRix
{
    public partial class TemplateOpenDialog : Form
    {
        /// <summary>
        /// Full path exchanged with the caller: set it before showing to preselect a file; Open
        /// overwrites it with the viewer's template path.
        /// </summary>
        private string selectedTemplateFile = null;
        private eTemplateOpenType openType;

        public TemplateOpenDialog()
        {
            InitializeComponent();
            this.Icon = Properties.Resources.AppIcon;

            labelViewer.ParentSized(rightPanel);
            rightPanel.PanelBorderStyle = Border3DStyle.Etched;
            leftPanel.PanelBorderStyle = Border3DStyle.Etched;

            openTemplate.AutoSize = false;
            openTemplate.SetImages("Open", Properties.Resources.CheckMark, null, 32);
            openTemplate.Click += new EventHandler(openTemplate_Click);

			this.close.AutoSize = false;
            this.close.SetImages("Close", Properties.Resources.stopUp, null, 32);
            this.close.Click += new EventHandler(close_Click);

            this.changeDirectory.AutoSize = true;
            this.changeDirectory.SetImages("Change Directory", Properties.Resources.XPFolder, null, 32);
            this.changeDirectory.Click += new EventHandler(changeDirectory_Click);
            // The directory is read from the repository only once, here; PopulateTemplateFiles
            // later lists whatever text this box holds.
            this.templateDirectory.Text = TemplateReposity.GetInstance.GetTemplateDirectory();

            this.Load += new EventHandler(TemplateOpenDialog_Load);
            this.FormClosing += new FormClosingEventHandler(TemplateOpenDialog_FormClosing);
            splitter.Move += new EventHandler(splitter_Move);
            // DropDownList allows picking only listed entries, so SelectedItem is a file name from
            // the current directory or null.
            modelName.DropDownStyle = ComboBoxStyle.DropDownList;
            // Every selection change loads that file into the viewer, including the SelectedIndex
            // = 0 set by PopulateTemplateFiles.
            modelName.SelectedIndexChanged += new EventHandler(modelName_SelectedIndexChanged);
            modelName.Font = SystemFonts.MessageBoxFont;
        }

        public eTemplateOpenType OpenTemplateType
        {
            get
            {
                return openType;
            }
            set
            {
                openType = value;
                // Only OpenToChangeTemplate gets the "Select" wording; any other value falls back
                // to the open wording.
                if (openType == eTemplateOpenType.OpenToChangeTemplate)
                {
                    this.Text = "Select New Template";
                    this.openTemplate.Text = "Select";
                }
                else
                {
                    this.Text = "Open Template File";
                    this.openTemplate.Text = "Open";

                }
            }
        }

        public string SelectedTemplateFile
        {
            get
            {
                return selectedTemplateFile;
            }
            set
            {
                selectedTemplateFile = value;
                // Also shows the path in the current-template box, which Load hides in
                // OpenTemplate mode.
                this.currentTemplate.Text = value;
            }
        }

        void TemplateOpenDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Save the form window size and position.
            Properties.Settings.Default.TemplateOpenDlgLocation = this.Location;
            Properties.Settings.Default.TemplateOpenDlgSize = this.Size;
            // Only the maximized state is recorded; any other state is stored as an empty string,
            // so Load then restores location and size instead.
            if( this.WindowState == FormWindowState.Maximized )
            {
                Properties.Settings.Default.TemplateOpenDlgState = Enum.GetName(typeof(FormWindowState), FormWindowState.Maximized);
            }
            else
            {
                Properties.Settings.Default.TemplateOpenDlgState = "";
            }
            // Stores just the list entry, a bare file name without its directory, or null when
            // nothing is selected.
            Properties.Settings.Default.TemplateOpenFilename = (string)this.modelName.SelectedItem;
            Properties.Settings.Default.Save();
        }

        void TemplateOpenDialog_Load(object sender, EventArgs e)
        {
            // Restore the form window size and position from the last time it was displayed.
            if (Properties.Settings.Default.TemplateOpenDlgState != null
                && Properties.Settings.Default.TemplateOpenDlgState == Enum.GetName(typeof(FormWindowState), FormWindowState.Maximized))
            {
                this.WindowState = FormWindowState.Maximized;
            }
            else
            {
                // Location and size are applied only when not maximized, and each is checked
                // separately by ValidSettings.
                if (AppLabelForm.ValidSettings(Properties.Settings.Default.TemplateOpenDlgLocation))
                {
                    this.Location = Properties.Settings.Default.TemplateOpenDlgLocation;
                }
                if (AppLabelForm.ValidSettings(Properties.Settings.Default.TemplateOpenDlgSize))
                {
                    this.Size = Properties.Settings.Default.TemplateOpenDlgSize;
                }
            }

            // Populating selects the first file; the block below then tries the caller's file,
            // else the last saved name, and swallows any exception so the first file stays
            // selected.
            this.PopulateTemplateFiles();
            try
            {
                if (this.SelectedTemplateFile != null)
                {
                    this.modelName.SelectedItem = Path.GetFileName(this.SelectedTemplateFile);
                }
                else if (Properties.Settings.Default.TemplateOpenFilename != null
                        && Properties.Settings.Default.TemplateOpenFilename.Length > 0)
                {
                    modelName.SelectedItem = Path.GetFileName(Properties.Settings.Default.TemplateOpenFilename);
                }
            }
            catch (Exception)
            {
            }

            this.labelViewer.Reposition();
            // The current-template row is hidden only in OpenTemplate mode.
            if (this.openType == eTemplateOpenType.OpenTemplate)
            {
                this.currentTemplate.Visible = false;
                this.curTemplateLabel.Visible = false;
            }
        }

        private void PopulateTemplateFiles()
        {
            // Lists every file regardless of extension, in whatever order Directory.GetFiles
            // returns.
            string[] labels = Directory.GetFiles(this.templateDirectory.Text);
            modelName.Items.Clear();
            if (labels != null && labels.Length > 0)
            {
                foreach (string s in labels)
                {
                    modelName.Items.Add(Path.GetFileName(s));
                }
                // Selecting index 0 raises SelectedIndexChanged, so the first file is previewed at
                // once; an empty directory leaves the list empty and the viewer untouched.
                modelName.SelectedIndex = 0;
            }
        }

        void modelName_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The path is the directory text, the repository separator and the list name joined;
            // for example, a directory "templates" and entry "a.lbl" give "templates", the
            // separator, then "a.lbl".
            labelViewer.LoadTemplate(this.templateDirectory.Text 
				+ TemplateReposity.DIR_SEPARATOR + (string)modelName.SelectedItem);
        }

        void changeDirectory_Click(object sender, EventArgs e)
        {
            // A null parser means no file was chosen; the directory and list are left as they
            // were.
            FilePathParser parser = FileDialogUtil.TemplateFileOpenDialog(null);
            if (parser == null)
            {
                return;
            }
            this.templateDirectory.Text = parser.Directory;
            PopulateTemplateFiles();
        }

        void close_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        void openTemplate_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            // Returns the path the viewer actually loaded rather than the list text.
            this.selectedTemplateFile = this.labelViewer.TemplateFile;
            Close();
        }

		void splitter_Move(object sender, EventArgs e)
		{
			// Both panels are repainted after the splitter moves.
			this.leftPanel.Invalidate();
			this.rightPanel.Invalidate();
		}
    }
}
