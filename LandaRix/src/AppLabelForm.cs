/*
 * Acts as the main window of a label designer. It hosts the menus, the toolbars, a tabbed
 * workspace, a property panel and a status bar, and passes commands between them. The constructor
 * wires the observers. This form hears toolbar and menubar commands and tab changes. The shared
 * AppEventDispatch instance sends document and label changes to the strips, the workspace, the
 * property panel and this form. OnAppToolbarEvent and OnAppMenubarEvent turn each eAppAction into
 * a workspace call or a dialog. Creating and opening files both respect a settings cap on open
 * tabs. Window placement is restored on load and saved on closing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using LandaRix.Properties;
using LandaRix.ui;

namespace LandaRix
{
    public class AppLabelForm : Form, IAppToolbarObserver, ITabActivatedObserver, IAppMenubarObserver, ILabelObserver
	{
        /// <summary>
        /// Holds the first command-line argument, opened as a label file in OnShown. It stays null
        /// when the program starts without arguments.
        /// </summary>
        private string appArgs;
        /// <summary>
        /// Holds the display settings in effect for the active page. OnTabActivatedEvent replaces
        /// this object with the page's own, and fit-to-window changes are made on it and then
        /// pushed to the workspace and both strips.
        /// </summary>
        private DisplayOption graphicsOption = new DisplayOption();

        /// <summary>
        /// Raised by FireAppAction. Observers join through AddAppActionObserver, which subscribes
        /// their OnAppAction method.
        /// </summary>
        private event AppActionHandler appActionEvent;
        private delegate void AppActionHandler(Object sender, AppActionEventArgs e);

        private System.ComponentModel.IContainer components;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel tsStatusLabel;
        private AppMenubar appMenuStrip;
        private AppToolbar appToolbarStrip;
        /// <summary>
        /// Tab control holding the start page and every open label. Most edit, view and file
        /// commands are passed straight to it.
        /// </summary>
        private WorkspaceController workSpaceTabControl;
        private StartPage startPage;
        private ToolStripStatusLabel statusStripLabel;
        private AppProperty propertyContainer;
        private ShapeToolbar shapeToolbarStrip;
        private Panel splitterPanel;
        private Splitter splitter;

        public AppLabelForm(String[] args)
		{
			// Must run first, because every registration below uses controls that this call
			// creates.
			InitializeComponent();
			
            // Replaces the title set in InitializeComponent with the one from settings.
            Text = Settings.Default.AppTitle;

			// initialize all observers
            appToolbarStrip.AddToolbarObserver(this);
            workSpaceTabControl.AddTabActivatedObserver(this);
            workSpaceTabControl.AddTabActivatedObserver(appToolbarStrip);
            workSpaceTabControl.AddTabActivatedObserver(appMenuStrip);
            appMenuStrip.AddMenubarObserver(this);

            AppEventDispatch.Instance.AddDocObserver(appToolbarStrip);
            AppEventDispatch.Instance.AddDocObserver(appMenuStrip);
            AppEventDispatch.Instance.AddDocObserver(workSpaceTabControl);

            // The toolbar and menubar are not registered as label observers here. They get label
            // changes only through OnLabelChanged on this form, which first attaches the workspace
            // to the event.
            AppEventDispatch.Instance.AddLabelObserver(shapeToolbarStrip);
            AppEventDispatch.Instance.AddLabelObserver(workSpaceTabControl);
            AppEventDispatch.Instance.AddLabelObserver(propertyContainer);
            AppEventDispatch.Instance.AddLabelObserver(this);

            // Gives the tab control an image list whose only image is the application icon.
            workSpaceTabControl.ImageList = new ImageList();
            workSpaceTabControl.ImageList.Images.Add(Resources.AppIcon);

            // Load restores window placement from settings, and closing writes it back.
            FormClosing += new FormClosingEventHandler(OnFormClosing);
            Load += new EventHandler(OnFormLoad);

            this.AllowDrop = true;
            // Both handlers go through GetRentelinLabelFile, so only files with the configured
            // extension can be dropped.
            this.DragEnter += new DragEventHandler(AppLabelForm_DragEnter);
            this.DragDrop += new DragEventHandler(AppLabelForm_DragDrop);

            // Only the first argument is kept. Opening it waits until OnShown, so the registration
            // check runs first.
            if (args.Length > 0)
            {
                appArgs = args[0];
            }

		}

        /// <summary>
        /// Runs once the window is visible, so the registration dialog can be owned by it. When
        /// RegisterRentelinLabel returns false, the dialog is given the same manager. Cancelling it
        /// closes the form.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            RegistrationManager manager = new RegistrationManager();
            if (!manager.RegisterRentelinLabel())
            {
                RegistrationForm regForm = new RegistrationForm();
                regForm.RegManager = manager;
                if (regForm.ShowDialog(this) == DialogResult.Cancel)
                {
                    Close();
                }
            }
            if (appArgs != null)
            {
                OpenLabelFile(appArgs);
            }
        }

        protected void OnFormLoad(object sender, EventArgs e)
        {
            // The maximized state is stored as the enum name, as written by OnFormClosing. Any
            // other stored value, including the empty string, falls back to location and size.
            if (Settings.Default.AppState != null && Settings.Default.AppState == Enum.GetName(typeof(FormWindowState), FormWindowState.Maximized))
            {
                WindowState = FormWindowState.Maximized;
            }
            else
            {
                // Rejects negative coordinates. For example, a stored location of (-5, 10) fails
                // and the designer location stays.
                if (ValidSettings(Settings.Default.AppLocation))
                {
                    Location = Settings.Default.AppLocation;
                }
                if (ValidSettings(Settings.Default.AppSize))
                {
                    Size = Settings.Default.AppSize;
                }
            }

            GraphicsOption = graphicsOption;
            // Announces the start page as the active tab, so the registered tab observers set up
            // their state before any label is open.
            workSpaceTabControl.FireTabActivatedEvent(startPage);

            // The selected tool is kept by the shape toolbar. Setting it here makes the pointer
            // the starting tool.
            SelectedToolShape = eShapeEnum.Pointer;
            appToolbarStrip.LoadDisplayOption();

            // async populate paper size<->PrinterResolution dictionary
            PopulatePaperSize sizer = new PopulatePaperSize();
            sizer.StartTask();
        }

        protected void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Tabs are closed before the window settings are saved. Only after that is the shared
            // picture form allowed to close and destroyed.
            workSpaceTabControl.CloseAll();
            PictureForm.Instance.AllowClosing = true;
            PictureForm.Instance.DestroyForm();
            Settings.Default.AppLocation = Location;
            Settings.Default.AppSize = Size;
            // AppState gets the enum name only when the window is maximized and an empty string
            // otherwise. OnFormLoad compares against exactly that name.
            if (WindowState == FormWindowState.Maximized)
            {
                Settings.Default.AppState = Enum.GetName(typeof(FormWindowState), FormWindowState.Maximized);
            }
            else
            {
                Settings.Default.AppState = "";
            }
            // Writes all changed settings to storage in one call.
            Settings.Default.Save();
        }


        // handler for app drag and drop
        void AppLabelForm_DragDrop(object sender, DragEventArgs e)
        {
            // A null result means the drop was not a single matching file. Nothing is opened in
            // that case.
            string file = GetRentelinLabelFile(e);
            if (file == null)
            {
                return;
            }
            // Goes through OpenLabelFile, so a drop also respects the open-tab cap.
            OpenLabelFile(file);
        }

        // handler for app drag and drop
        void AppLabelForm_DragEnter(object sender, DragEventArgs e)
        {
            // Called only for its effect on e.Effect. The cursor shows a copy for a matching file
            // and refuses anything else.
            GetRentelinLabelFile(e);
        }


        // return something if Rentelin label file 
        private string GetRentelinLabelFile(DragEventArgs e)
        {
            // Drags that carry no file list fall through to DragDropEffects.None and a null
            // result.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Only the first dropped file is checked. Lowercasing its extension makes the test
                // ignore case, provided FileExtension is stored in lowercase; the path is returned
                // as dropped.
                if (System.IO.Path.GetExtension(filenames[0]).ToLower() == Settings.Default.FileExtension)
                {
                    e.Effect = DragDropEffects.Copy;
                    return filenames[0];
                }
            }
            e.Effect = DragDropEffects.None;
            return null;
        }


        public eShapeEnum SelectedToolShape
        {
            // Has no field of its own. The value lives in the shape toolbar.
            get { return shapeToolbarStrip.SelectedShape; }
            set { shapeToolbarStrip.SelectedShape = value; }
        }


        public void AddAppActionObserver(IAppActionObserver observer)
        {
            appActionEvent += observer.OnAppAction;
        }

        public void RemoveAppActionObserver(IAppActionObserver observer)
        {
            appActionEvent -= observer.OnAppAction;
        }

        public void FireAppAction(object sender, AppActionEventArgs e)
        {
            // The null check skips raising the event when no observer has subscribed.
            if (appActionEvent != null)
            {
                appActionEvent(sender, e);
            }
        }

        /// <summary>
        /// Checks the action against a chain of tests. The first match handles it and returns, and
        /// actions with no matching test are ignored. The menubar also routes FileNew, FileOpen and
        /// the zoom commands through here.
        /// </summary>
        public void OnAppToolbarEvent(Object sender, AppActionEventArgs e)
        {
            if (e.action == eAppAction.FileNew)
            {
                CreateFileNew();
                return;
            }
            if (e.action == eAppAction.FileSave)
            {
                workSpaceTabControl.FileSave();
                return;
            }
            if (e.action == eAppAction.FileOpen)
            {
                // Passes null instead of a path, and leaves the choice of file to
                // LabelManager.FileOpen.
                OpenLabelFile(null);
                return;
            }
            if (e.action == eAppAction.FilePrintPreview)
            {
                PrintPreview();
                return;
            }
            if (e.action == eAppAction.FilePrint)
            {
                PrintLabel();
                return;
            }
            if (e.action == eAppAction.ViewFitToWindow)
            {
                // Only the toolbar sends ViewFitToWindow here; the menubar forwards just FileNew,
                // FileOpen and the zoom commands, with a null sender, so this cast never sees null.
                AppToolbar tb = (AppToolbar)sender;
                // Reads the new state from the toolbar. The same option object is then handed to
                // the toolbar, the workspace and the menubar, so all three show the same setting.
                GraphicsOption.ViewFitToWindow = tb.ViewFitToWindow;
                tb.UpdateViewbarStatus(GraphicsOption);
                workSpaceTabControl.GraphicsOption = GraphicsOption;
				appMenuStrip.UpdateDisplayOption(GraphicsOption);
                return;
            }
            if (e.action == eAppAction.ViewNextLabel)
            {
                workSpaceTabControl.NextLabel();
                return;
            }
            if (e.action == eAppAction.ViewPrevLabel)
            {
                workSpaceTabControl.PrevLabel();
                return;
            }
            if (e.action == eAppAction.ViewZoomIn)
            {
                workSpaceTabControl.ZoomIn();
                return;
            }
            if (e.action == eAppAction.ViewZoomOut)
            {
                workSpaceTabControl.ZoomOut();
                return;
            }
            if (e.action == eAppAction.ViewZoom100)
            {
                workSpaceTabControl.Zoom100();
                return;
            }
            // app menu commands
            if (e.action == eAppAction.EditUndo)
            {
                workSpaceTabControl.Undo();
                return;
            }
            if (e.action == eAppAction.ShapeDelete)
            {
                workSpaceTabControl.Delete();
                return;
            }
            if (e.action == eAppAction.ShapeCopy)
            {
                workSpaceTabControl.Copy();
                return;
            }
            if (e.action == eAppAction.ShapePaste)
            {
                workSpaceTabControl.Paste();
                return;
            }
            if (e.action == eAppAction.ShapeToFront)
            {
                workSpaceTabControl.ShapeToFront();
                return;
            }
            if (e.action == eAppAction.ShapeToBack)
            {
                workSpaceTabControl.ShapeToBack();
                return;
            }
            // from appToolbar -- sender redundant
            if (e.action == eAppAction.LabelPicker)
            {
                LabelPicker();
                return;
            }
            if (e.action == eAppAction.LabelPrintEnable)
            {
                workSpaceTabControl.LabelPrintEnable();
                return;
            }
		}


        /// <summary>
        /// TabCount counts every tab, including the start page while it is open. For example, with
        /// a cap of 5, the start page and four labels, a fifth label is refused. A manager that
        /// fails to open a file is disposed and never reaches the workspace.
        /// </summary>
        public void OpenLabelFile(String filename)
        {
            if (workSpaceTabControl.TabCount >= Settings.Default.ValueMaxOpenFiles)
            {
                MessageBox.Show(Settings.Default.MsgMaxOpenFiles,
                            Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                LabelManager label = new LabelManager();
                if (label.FileOpen(filename))
                {
                    workSpaceTabControl.AddTab(label);
                    workSpaceTabControl.SelectedTab = label;
                }
                else
                {
                    label.Dispose();
                }
            }
        }

        /// <summary>
        /// The undo snapshot is taken on PreShapeChanged, before the shape changes, so Undo can
        /// return to the earlier state. The workspace is then attached to the shared event args,
        /// which are passed on to the toolbar and menubar.
        /// </summary>
        public void OnLabelChanged(Object sender, LabelEventArgs e)
        {
            if (e.action == eLabelAction.PreShapeChanged)
            {
                workSpaceTabControl.SaveUndo();
            }
            e.wsController = workSpaceTabControl;
            appToolbarStrip.LabelChanged(sender, e);
            appMenuStrip.LabelChanged(sender, e);
        }

        public void OnTabActivatedEvent(Object sender, EventArgs e)
        {
            // Set first, so every page that is not a data document shows this text.
            tsStatusLabel.Text = "No label document";
            if (sender is WorkspaceController)
            {
                WorkspaceController tabControl = (WorkspaceController)sender;
                ILabelPage labelPage = tabControl.GetSelectedTab();
                // Each page brings its own display option, so zoom and fit settings follow the
                // active tab.
                GraphicsOption = labelPage.GraphicsOption;
                if (labelPage.IsLabelPage())
                {
                    workSpaceTabControl.TabPageActivated();
                }
                else
                {
                    // Pages that are not labels, such as the start page, clear the property panel.
                    propertyContainer.PropertyObject = null;
                }
                if (labelPage.GetLabelDoc() is DataDocument)
                {
                    DataDocument dataDoc = (DataDocument)labelPage.GetLabelDoc();
                    tsStatusLabel.Text = "Template Filename: "+dataDoc.TemplateFilename;
                }
            }
        }

        /// <summary>
        /// Handles menubar commands the same way as OnAppToolbarEvent, with the first match
        /// winning. Commands the two share are forwarded or repeated here.
        /// </summary>
        public void OnAppMenubarEvent(Object sender, AppActionEventArgs e)
        {
            if (e.action == eAppAction.ViewFitToWindow)
            {
                // Takes the new state from the menu item's check mark rather than from the
                // toolbar. It then pushes it to the same three places as the toolbar path.
                GraphicsOption.ViewFitToWindow = e.itemChecked;
                workSpaceTabControl.GraphicsOption = GraphicsOption;
                appToolbarStrip.UpdateViewbarStatus(GraphicsOption);
                appMenuStrip.UpdateDisplayOption(GraphicsOption);
                return;
            }
            if (e.action == eAppAction.FileNew || e.action == eAppAction.FileOpen
                || e.action == eAppAction.ViewZoomIn || e.action == eAppAction.ViewZoomOut || e.action == eAppAction.ViewZoom100)
            {
                // The sender is null, which is fine because the FileNew, FileOpen and zoom branches
                // never read it.
                OnAppToolbarEvent(null, e);
                return;
            }
            if (e.action == eAppAction.FileClose)
            {
                workSpaceTabControl.FileClose();
                return;
            }
            if (e.action == eAppAction.FileSave)
            {
                workSpaceTabControl.FileSave();
                return;
            }
            if (e.action == eAppAction.FileSaveAll)
            {
                workSpaceTabControl.FileSaveAll();
                return;
            }
            if (e.action == eAppAction.FileSaveAs)
            {
                workSpaceTabControl.FileSaveAs();
                return;
            }
            if (e.action == eAppAction.FilePrintSetup)
            {
                PageSetup();
                return;
            }
            if (e.action == eAppAction.FilePrint)
            {
                PrintLabel();
                return;
            }
            if (e.action == eAppAction.FilePrintPreview)
            {
                PrintPreview();
                return;
            }
            if (e.action == eAppAction.FileExit)
            {
                Application.Exit();
                return;
            }
            if (e.action == eAppAction.EditChangeDocTemplate)
            {
                ChangeDocTemplate();
                return;
            }
            if (e.action == eAppAction.EditCloneToAll)
            {
                CloneToAllLabels();
                return;
            }
            if (e.action == eAppAction.FileEditTemplate)
            {
                EditTemplateLabel(e.action);
                return;
            }
            if (e.action == eAppAction.OpenExistingFile)
            {
                // The clicked menu item's Name is used as the path of the file to open. It is
                // subject to the same tab cap and dispose-on-failure rule as OpenLabelFile.
                ToolStripMenuItem item = (ToolStripMenuItem)sender;
                if (workSpaceTabControl.TabCount >= Settings.Default.ValueMaxOpenFiles)
                {
                    MessageBox.Show(Settings.Default.MsgMaxOpenFiles,
                                Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                LabelManager label = new LabelManager();
                if (label.FileOpen(item.Name))
                {
                    workSpaceTabControl.AddTab(label);
                    workSpaceTabControl.SelectedTab = label;
                }
                else
                {
                    label.Dispose();
                }
                return;
            }
            // app menu commands
            if (e.action == eAppAction.EditUndo)
            {
                workSpaceTabControl.Undo();
                return;
            }
            if (e.action == eAppAction.ShapeDelete)
            {
                workSpaceTabControl.Delete();
                return;
            }
            if (e.action == eAppAction.ShapeSelectAll)
            {
                workSpaceTabControl.SelectAll();
                return;
            }
            if (e.action == eAppAction.ShapeCopy)
            {
                workSpaceTabControl.Copy();
                return;
            }
            if (e.action == eAppAction.ShapePaste)
            {
                workSpaceTabControl.Paste();
                return;
            }
            if (e.action == eAppAction.ShapeToFront)
            {
                workSpaceTabControl.ShapeToFront();
                return;
            }
            if (e.action == eAppAction.ShapeToBack)
            {
                workSpaceTabControl.ShapeToBack();
                return;
            }
            // All four align actions share one workspace call, with the action telling it which
            // edge to use.
            if (e.action == eAppAction.AlignBottom || e.action == eAppAction.AlignLeft || e.action == eAppAction.AlignRight || e.action == eAppAction.AlignTop)
            {
                workSpaceTabControl.ShapeAlign(e.action);
                return;
            }
            if (e.action == eAppAction.HelpAbout)
            {
                AboutForm aboutForm = new AboutForm();
                aboutForm.ShowDialog(this);
                return;
            }
            if (e.action == eAppAction.HelpRegistration)
            {
                // Unlike the check in OnShown, this dialog gets no registration manager.
                // Cancelling it closes the main window.
                RegistrationForm regForm = new RegistrationForm();
                if (regForm.ShowDialog(this) == DialogResult.Cancel)
                {
                    Close();
                }
            }
		}


		/// <summary>
		/// Preselects the current template when the selected tab has a document. The dialog opens
		/// in change-template mode, and only OK applies the choice to the workspace.
		/// </summary>
		public void ChangeDocTemplate()
		{
            TemplateOpenDialog fileDlg = new TemplateOpenDialog();
            TemplateDocument templateDoc = workSpaceTabControl.SelectedTabDocument;
            if (templateDoc != null)
            {
                fileDlg.SelectedTemplateFile = templateDoc.TemplateFilename;
            }
            fileDlg.OpenTemplateType = eTemplateOpenType.OpenToChangeTemplate;
            if (fileDlg.ShowDialog(this) == DialogResult.OK)
            {
                workSpaceTabControl.UpdateTemplateFile(fileDlg.SelectedTemplateFile);
            }
        }

        /// <summary>
        /// For FileEditTemplate the template is chosen in a dialog, and cancelling it ends quietly.
        /// Any other action edits the current tab's template. Any exception prints its stack trace
        /// to the console and shows the template error message.
        /// </summary>
        public void EditTemplateLabel(eAppAction action)
        {
            try
            {
                string templateFile;
                if (action == eAppAction.FileEditTemplate)
                {
                    // The using block disposes the open dialog before the template editor is
                    // shown.
                    using (TemplateOpenDialog fileDlg = new TemplateOpenDialog())
                    {
                        if (fileDlg.ShowDialog(this) != DialogResult.OK)
                        {
                            return;
                        }
                        templateFile = fileDlg.SelectedTemplateFile;
                    }
                }
                else
                {
                    TemplateDocument templateDoc = workSpaceTabControl.SelectedTabDocument;
                    templateFile = templateDoc.TemplateFilename;
                }
                using (TemplateForm templateForm = new TemplateForm(templateFile))
                {
                    templateForm.ShowDialog(this);
                }

            }
            catch (Exception ee)
            {
                Console.WriteLine(ee.StackTrace);
                MessageBox.Show(Settings.Default.MsgOpenTemplateError,
                            Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Does nothing when no document is selected. Otherwise the workspace does the cloning.
        /// </summary>
        public void CloneToAllLabels()
        {
            if (workSpaceTabControl.SelectedTabDocument == null)
            {
                return;
            }
            workSpaceTabControl.CloneToAllLabels();
        }

		public void PageSetup()
		{
			PageSetupDialog pageSetupDialog = new PageSetupDialog();
			// The program's print document keeps the settings; printing starts from its page settings.
			PrintDocument printDocument = UnitConverter.printDoc;
			pageSetupDialog.Document = printDocument;
			// Shown without an owner, and its result is not checked. Confirmed changes are written
			// to the print document's page settings.
			pageSetupDialog.ShowDialog();
		}

		/// <summary>
		/// Returns early without a selected document. When PreTask returns false, no progress
		/// dialog appears. Otherwise the progress dialog observes the print task and is shown
		/// modally.
		/// </summary>
		public void PrintLabel()
		{
            if (workSpaceTabControl.SelectedTabDocument == null)
            {
                return;
            }
			// execute the print during background thread
            LabelPrint labelPrint = new LabelPrint(workSpaceTabControl.GetSelectedTab(), this);
            if (!labelPrint.PreTask())
            {
                return;
            }
            ProgressDialog progressDlg = new ProgressDialog(this);
            labelPrint.AddObserver(progressDlg);
            progressDlg.SetAsynchTask(labelPrint);
            progressDlg.ShowDialog(this);
		}

        public void PrintPreview()
        {
            if (workSpaceTabControl.SelectedTabDocument == null)
            {
                return;
            }
            PreviewForm previewForm = new PreviewForm(this, workSpaceTabControl.SelectedTabDocument);
            // Confirming the preview goes through PrintLabel, so the same checks and progress
            // dialog apply.
            if (previewForm.ShowDialog() == DialogResult.OK)
            {
                PrintLabel();
            }
        }

        /// <summary>
        /// Works only when the selected document is a data document. Any other selection returns
        /// without showing the picker.
        /// </summary>
        public void LabelPicker()
        {
            if (workSpaceTabControl.SelectedTabDocument == null)
            {
                return;
            }
            if (!(workSpaceTabControl.SelectedTabDocument is DataDocument))
            {
                return;
            }
            LabelPickerForm pickerForm = new LabelPickerForm(this, (DataDocument)workSpaceTabControl.SelectedTabDocument);
            pickerForm.ShowDialog();

            // The picker may have made another label current, so that label is shown afresh as
            // Next and Previous show one (properties, undo, toolbar).
            workSpaceTabControl.TabPageActivated();
        }


        /// <summary>
        /// Has the same tab cap and dispose-on-failure rule as OpenLabelFile, with
        /// LabelManager.FileNew taking the place of opening.
        /// </summary>
        public void CreateFileNew()
        {
            if (workSpaceTabControl.TabCount >= Settings.Default.ValueMaxOpenFiles)
            {
                MessageBox.Show(Settings.Default.MsgMaxOpenFiles,
                            Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                LabelManager label = new LabelManager();
                if (label.FileNew())
                {
                    workSpaceTabControl.AddTab(label);
                    workSpaceTabControl.SelectedTab = label;
                }
                else
                {
                    label.Dispose();
                }
            }
        }

        /// <summary>
        /// The setter only swaps the reference. Callers push the option to the workspace and strips
        /// themselves, as the fit-to-window branches do.
        /// </summary>
        public DisplayOption GraphicsOption
        {
            get { return graphicsOption; }
            set { graphicsOption = value; }
        }

		/// <summary>
		/// Accepts a point only when both coordinates are zero or more. So (0, 0) passes and (-1,
		/// 200) fails.
		/// </summary>
		public static bool ValidSettings(Point pt)
		{
			try
			{
				return pt.X >= 0 && pt.Y >= 0;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Accepts a size only when both sides are zero or more. A stored 0×0 passes here, and the
		/// form's MinimumSize of 700×450 then limits it.
		/// </summary>
		public static bool ValidSettings(Size size)
		{
			try
			{
				return size.Width >= 0 && size.Height >= 0;
			}
			catch (Exception)
			{
				return false;
			}
		}

		/// <summary>
		/// Returns false for null or an empty string and true for any other text.
		/// </summary>
		public static bool ValidSettings(String value)
		{
			try
			{
                if (value == null || value.Length == 0)
				{
					return false;
				}
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}


		#region Windows Form Designer generated code

        /**
             * Clean up any resources being used.
             */
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only when disposing is true and the
            // container exists, then lets the base form finish.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and docks the controls. Inside the panel, the workspace fills whatever space the
        /// right-docked splitter and the property panel leave. The panel is the form's first
        /// control, so it fills the space left by the strips. The start page becomes the first tab.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.statusStripLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.appMenuStrip = new LandaRix.AppMenubar();
            this.appToolbarStrip = new LandaRix.AppToolbar();
            this.shapeToolbarStrip = new LandaRix.ShapeToolbar();
            this.splitterPanel = new System.Windows.Forms.Panel();
            this.workSpaceTabControl = new LandaRix.WorkspaceController();
            this.startPage = new LandaRix.StartPage();
            this.propertyContainer = new LandaRix.AppProperty();
            this.splitter = new System.Windows.Forms.Splitter();
            this.propertyContainer.SuspendLayout();
            this.appMenuStrip.SuspendLayout();
            this.appToolbarStrip.SuspendLayout();
            this.shapeToolbarStrip.SuspendLayout();
            this.splitterPanel.SuspendLayout();
            this.workSpaceTabControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsStatusLabel});
            this.statusStrip.Location = new System.Drawing.Point(0, 403);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(707, 22);
            this.statusStrip.TabIndex = 0;
            this.statusStrip.Text = "statusStrip";
            // 
            // statusStripLabel
            // 
            this.statusStripLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.statusStripLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.statusStripLabel.Name = "statusStripLabel";
            this.statusStripLabel.Size = new System.Drawing.Size(43, 17);
            this.statusStripLabel.Text = "Ready";
            // 
            // tsStatusLabel
            // 
            this.tsStatusLabel.Name = "tsStatusLabel";
            this.tsStatusLabel.Size = new System.Drawing.Size(40, 17);
            this.tsStatusLabel.Text = "ready";
            // 
            // splitter
            // 
            this.splitter.Location = new System.Drawing.Point(130, 25);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(8, 320);
            this.splitter.TabIndex = 3;
            this.splitter.TabStop = false;
            this.splitter.BorderStyle = BorderStyle.None;
            this.splitter.Dock = DockStyle.Right;
            // 
            // splitterPanel
            // 
            this.splitterPanel.Controls.Add(this.workSpaceTabControl);
            this.splitterPanel.Controls.Add(this.splitter);
            this.splitterPanel.Controls.Add(this.propertyContainer);
            this.splitterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitterPanel.Location = new System.Drawing.Point(138, 25);
            this.splitterPanel.Name = "layoutPanel";
            this.splitterPanel.Size = new System.Drawing.Size(454, 320);
            this.splitterPanel.TabIndex = 0;
            // 
            // workSpaceTabControl
            // 
            this.workSpaceTabControl.AddTab(this.startPage);
            this.workSpaceTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.workSpaceTabControl.Location = new System.Drawing.Point(0, 0);
            this.workSpaceTabControl.Name = "workSpaceTabControl";
            this.workSpaceTabControl.SelectedIndex = 0;
            this.workSpaceTabControl.Size = new System.Drawing.Size(499, 320);
            this.workSpaceTabControl.TabIndex = 0;
            this.workSpaceTabControl.TabStop = false;
            // 
            // startPage
            // 
            this.startPage.AutoScroll = true;
            this.startPage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.startPage.Location = new System.Drawing.Point(4, 22);
            this.startPage.Name = "StartPage";
            this.startPage.Padding = new System.Windows.Forms.Padding(3);
            this.startPage.Size = new System.Drawing.Size(491, 294);
            this.startPage.TabIndex = 0;
            this.startPage.Text = "Rentelin vLabel Designer";
            this.startPage.UseVisualStyleBackColor = true;

            // 
            // AppLabelForm
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(707, 425);
            this.Controls.Add(this.splitterPanel);
            this.Controls.Add(this.shapeToolbarStrip);
            this.Controls.Add(this.appToolbarStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.appMenuStrip);
            this.Icon = global::LandaRix.Properties.Resources.AppIcon;
            this.MainMenuStrip = appMenuStrip;
            this.MinimumSize = new System.Drawing.Size(700, 450);
            this.Name = "LandaRix";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "EvvaVia vLabel Designer";
            this.propertyContainer.ResumeLayout(false);
            this.propertyContainer.PerformLayout();
            this.appMenuStrip.ResumeLayout(false);
            this.appMenuStrip.PerformLayout();
            this.appToolbarStrip.ResumeLayout(false);
            this.appToolbarStrip.PerformLayout();
            this.shapeToolbarStrip.ResumeLayout(false);
            this.shapeToolbarStrip.PerformLayout();
            this.splitterPanel.ResumeLayout(false);
            this.workSpaceTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
    }
}
