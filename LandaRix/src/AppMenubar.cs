/*
 * Builds the application's main menu strip and turns each menu click into an AppActionEventArgs
 * with an eAppAction value, passed to every observer registered through AddMenubarObserver. Other
 * parts of the program also call back into the menu. Tab activation, document changes and label
 * changes run methods here that enable or disable items based on the selected document, its
 * DisplayOption zoom state and the number of active shapes. A Recent Files submenu of at most ten
 * entries is read from a text file in the user's application-data folder when the menu is built.
 * It is written back when the menu is disposed. Clicks made while no observer is registered are
 * dropped.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace LandaRix
{	
	/// <summary>
	/// Hooks menu events
	/// Dispatches menu events to the event subscriber 
	/// </summary>
	public class AppMenubar : System.Windows.Forms.MenuStrip, ITabActivatedObserver, IDocObserver
	{
		#region Class Member Declarations

        /// <summary>
        /// Appended directly to GetAppDataDir(), so the leading backslash supplies the path
        /// separator between the folder and the file name.
        /// </summary>
        private const string menuFilename = "\\recentMenu.mnu";
		/// <summary>
		/// The appMenubarEvent event is fired to notify any interested subscribers
		/// that a menu item has been selected.
		/// </summary>
		private delegate void AppMenubarEventHandler(object sender, AppActionEventArgs e);
		/// <summary>
		/// Multicast event behind AddMenubarObserver and RemoveMenubarObserver; it stays null until
		/// the first observer is added, which is why FireMenubarEvent checks it.
		/// </summary>
		private event AppMenubarEventHandler appMenubarEvent = null;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fileNew;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem fileOpenLabel;
		private System.Windows.Forms.ToolStripMenuItem fileCloseLabel;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem fileSave;
		private System.Windows.Forms.ToolStripMenuItem fileSaveAll;
		private System.Windows.Forms.ToolStripMenuItem fileSaveAs;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem filePrintSetup;
		private System.Windows.Forms.ToolStripMenuItem filePrintPreview;
		private System.Windows.Forms.ToolStripMenuItem filePrint;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
		private System.Windows.Forms.ToolStripMenuItem fileEditTemplate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		/// <summary>
		/// Its DropDownItems collection is the recent-file list itself. Each item's Name holds a
		/// full path and its Text holds the short file name, and SaveRecentMenu and AddToRecentMenu
		/// both rely on that split.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem recentFilesMenuItem;
		private System.Windows.Forms.ToolStripMenuItem lastFileToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem fileExit;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editUndo;
		private System.Windows.Forms.ToolStripMenuItem editCut;
		private System.Windows.Forms.ToolStripMenuItem editCopy;
		private System.Windows.Forms.ToolStripMenuItem editPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem editSelectAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem editDelete;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem editChangeDocTemplate;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
		private System.Windows.Forms.ToolStripMenuItem editCloneAll;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem shapeToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewFitToWindow;
		private System.Windows.Forms.ToolStripMenuItem viewNormal100;
		private System.Windows.Forms.ToolStripMenuItem viewZoomIn;
		private System.Windows.Forms.ToolStripMenuItem viewZoomOut;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem viewStatusBar;
		private System.Windows.Forms.ToolStripMenuItem viewToolBar;
		private System.Windows.Forms.ToolStripMenuItem viewShapeBar;
		private System.Windows.Forms.ToolStripMenuItem propertyWindowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem dockRightToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dockLeftToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem dockBottomToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem floatToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem shapeBringToFront;
		private System.Windows.Forms.ToolStripMenuItem shapeSendToBack;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem shapeAlignLeft;
		private System.Windows.Forms.ToolStripMenuItem shapeAlignRight;
		private System.Windows.Forms.ToolStripMenuItem shapeAlignTop;
		private System.Windows.Forms.ToolStripMenuItem shapeAlignBottom;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem shapeDelete;
		private System.Windows.Forms.ToolStripMenuItem helpHelp;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripMenuItem helpRegistration;
		private System.Windows.Forms.ToolStripMenuItem helpAbout;

		#endregion 

		#region Constructors and Destructors
		public AppMenubar()
		{
			// Must run first, because every statement below reads menu item fields that
			// InitializeComponent creates.
			InitializeComponent();
			// viewFitToWindow_Click flips Checked itself, so automatic toggling is switched off
			// here; leaving it on would make one click toggle twice and return to the old state.
			viewFitToWindow.CheckOnClick = false;		// set to false for auto toggle
			// Undo starts disabled and is only turned on by LabelChanged once UndoHandler reports
			// an undo is available.
			editUndo.Enabled = false;
			// Handlers are attached before the recent list loads; recent items get their own click
			// handler inside AddToRecentMenu.
			ViewMenuEvents();
            // Runs before any document opens, so saved entries whose files no longer exist are
            // dropped as they are read.
            PopulateRecentMenu();

			// Each icon resource is shown with teal treated as transparent, so the teal background
			// pixels of the bitmaps do not appear in the menu.
			fileNew.ImageTransparentColor = Color.Teal;
			fileNew.Image = LandaRix.Properties.Resources.fileNew16;
			fileOpenLabel.ImageTransparentColor = Color.Teal;
			fileOpenLabel.Image = LandaRix.Properties.Resources.fileOpen16;
			fileSave.ImageTransparentColor = Color.Teal;
			fileSave.Image = LandaRix.Properties.Resources.fileSave16;
			filePrint.ImageTransparentColor = Color.Teal;
			filePrint.Image = LandaRix.Properties.Resources.filePrint16;
			editCopy.ImageTransparentColor = Color.Teal;
			editCopy.Image = LandaRix.Properties.Resources.editCopy16;
			editPaste.ImageTransparentColor = Color.Teal;
			editPaste.Image = LandaRix.Properties.Resources.editPaste16;
			editUndo.ImageTransparentColor = Color.Teal;
			editUndo.Image = LandaRix.Properties.Resources.editUndo16;
			helpHelp.ImageTransparentColor = Color.Teal;
			helpHelp.Image = LandaRix.Properties.Resources.helpHelp16;
			helpRegistration.ImageTransparentColor = Color.Teal;
			helpRegistration.Image = LandaRix.Properties.Resources.helpReg16;
			helpAbout.ImageTransparentColor = Color.Teal;
			helpAbout.Image = LandaRix.Properties.Resources.helpAbout16;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Called before the disposing check, so the recent list is written on both the
			// explicit and the finalizer path of Dispose.
			SaveRecentMenu();
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion 

		#region Component Designer generated code
		/// <summary>
		/// Designer-built layout: creates every item, then fills the File, Edit, View, Shape and
		/// Help drop-downs in display order and sets texts, sizes and shortcut keys.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.fileNew = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.fileOpenLabel = new System.Windows.Forms.ToolStripMenuItem();
			this.fileCloseLabel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.fileSave = new System.Windows.Forms.ToolStripMenuItem();
			this.fileSaveAll = new System.Windows.Forms.ToolStripMenuItem();
			this.fileSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.filePrintSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.filePrintPreview = new System.Windows.Forms.ToolStripMenuItem();
			this.filePrint = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
			this.fileEditTemplate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.recentFilesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.lastFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.fileExit = new System.Windows.Forms.ToolStripMenuItem();
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editUndo = new System.Windows.Forms.ToolStripMenuItem();
			this.editCut = new System.Windows.Forms.ToolStripMenuItem();
			this.editCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.editPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.editSelectAll = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.editDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
			this.editChangeDocTemplate = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
			this.editCloneAll = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewFitToWindow = new System.Windows.Forms.ToolStripMenuItem();
			this.viewNormal100 = new System.Windows.Forms.ToolStripMenuItem();
			this.viewZoomIn = new System.Windows.Forms.ToolStripMenuItem();
			this.viewZoomOut = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
			this.viewStatusBar = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolBar = new System.Windows.Forms.ToolStripMenuItem();
			this.viewShapeBar = new System.Windows.Forms.ToolStripMenuItem();
			this.propertyWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.floatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
			this.dockRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dockLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dockBottomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.shapeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.shapeBringToFront = new System.Windows.Forms.ToolStripMenuItem();
			this.shapeSendToBack = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
			this.shapeAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
			this.shapeAlignRight = new System.Windows.Forms.ToolStripMenuItem();
			this.shapeAlignTop = new System.Windows.Forms.ToolStripMenuItem();
			this.shapeAlignBottom = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
			this.shapeDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
			this.helpAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.helpRegistration = new System.Windows.Forms.ToolStripMenuItem();
			// 
			// menuStrip
			// 
			this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileToolStripMenuItem,
				this.editToolStripMenuItem,
				this.viewToolStripMenuItem,
				this.shapeToolStripMenuItem,
				this.helpToolStripMenuItem});
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "menuStrip";
			this.Size = new System.Drawing.Size(707, 24);
			this.TabIndex = 1;
			this.Text = "menuStrip";
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.fileNew,
				this.toolStripSeparator1,
				this.fileOpenLabel,
				this.fileCloseLabel,
				this.toolStripSeparator2,
				this.fileSave,
				this.fileSaveAll,
				this.fileSaveAs,
				this.toolStripSeparator3,
				this.filePrintSetup,
				this.filePrintPreview,
				this.filePrint,
				this.toolStripSeparator15,
				this.fileEditTemplate,
				this.toolStripSeparator4,
				this.recentFilesMenuItem,
				this.toolStripSeparator5,
				this.fileExit});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
			this.fileToolStripMenuItem.Text = "File";
			// 
			// fileNew
			// 
			this.fileNew.Name = "fileNew";
			this.fileNew.ShortcutKeyDisplayString = "Ctrl+N";
			this.fileNew.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
			this.fileNew.Size = new System.Drawing.Size(228, 22);
			this.fileNew.Text = "New Label";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(225, 6);
			// 
			// fileOpenLabel
			// 
			this.fileOpenLabel.Name = "fileOpenLabel";
			this.fileOpenLabel.ShortcutKeyDisplayString = "Ctrl+O";
			this.fileOpenLabel.ShortcutKeys = System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control;
			this.fileOpenLabel.Size = new System.Drawing.Size(228, 22);
			this.fileOpenLabel.Text = "Open";
			// 
			// fileCloseLabel
			// 
			this.fileCloseLabel.Name = "fileCloseLabel";
			this.fileCloseLabel.Size = new System.Drawing.Size(228, 22);
			this.fileCloseLabel.Text = "Close";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(225, 6);
			// 
			// fileSave
			// 
			this.fileSave.Name = "fileSave";
			this.fileSave.ShortcutKeyDisplayString = "Ctrl+S";
			this.fileSave.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
			this.fileSave.Size = new System.Drawing.Size(228, 22);
			this.fileSave.Text = "Save";
			// 
			// fileSaveAll
			// 
			this.fileSaveAll.Name = "fileSaveAll";
			this.fileSaveAll.Size = new System.Drawing.Size(228, 22);
			this.fileSaveAll.Text = "Save All";
			// 
			// fileSaveAs
			// 
			this.fileSaveAs.Name = "fileSaveAs";
			this.fileSaveAs.Size = new System.Drawing.Size(228, 22);
			this.fileSaveAs.Text = "Save As";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(225, 6);
			// 
			// filePrintSetup
			// 
			this.filePrintSetup.Name = "filePrintSetup";
			this.filePrintSetup.Size = new System.Drawing.Size(228, 22);
			this.filePrintSetup.Text = "Print Setup";
			// 
			// filePrintPreview
			// 
			this.filePrintPreview.Name = "filePrintPreview";
			this.filePrintPreview.Size = new System.Drawing.Size(228, 22);
			this.filePrintPreview.Text = "Print Preview";
			// 
			// filePrint
			// 
			this.filePrint.Name = "filePrint";
			this.filePrint.ShortcutKeyDisplayString = "Ctrl+P";
			this.filePrint.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
			this.filePrint.Size = new System.Drawing.Size(228, 22);
			this.filePrint.Text = "Print";
			// 
			// toolStripSeparator15
			// 
			this.toolStripSeparator15.Name = "toolStripSeparator15";
			this.toolStripSeparator15.Size = new System.Drawing.Size(225, 6);
			// 
			// fileEditTemplate
			// 
			this.fileEditTemplate.Name = "fileEditTemplate";
			this.fileEditTemplate.Size = new System.Drawing.Size(228, 22);
			this.fileEditTemplate.Text = "Customize Templates";
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(225, 6);
			// 
			// recentFilesMenuItem
			// 
			this.recentFilesMenuItem.Name = "fileRecentFiles";
			this.recentFilesMenuItem.Size = new System.Drawing.Size(228, 22);
			this.recentFilesMenuItem.Text = "Recent Files";
			// 
			// lastFileToolStripMenuItem
			// 
			this.lastFileToolStripMenuItem.Name = "lastFileToolStripMenuItem";
			this.lastFileToolStripMenuItem.Size = new System.Drawing.Size(136, 22);
			this.lastFileToolStripMenuItem.Text = "Last File";
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(225, 6);
			// 
			// fileExit
			// 
			this.fileExit.Name = "fileExit";
			this.fileExit.Size = new System.Drawing.Size(228, 22);
			this.fileExit.Text = "Exit";
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.editUndo,
				this.editCut,
				this.editCopy,
				this.editPaste,
				this.toolStripSeparator6,
				this.editSelectAll,
				this.toolStripSeparator7,
				this.editDelete,
				this.toolStripSeparator8,
				this.editChangeDocTemplate,
				this.toolStripSeparator20,
				this.editCloneAll});
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
			this.editToolStripMenuItem.Text = "Edit";
			// 
			// editUndo
			// 
			this.editUndo.Name = "editUndo";
			this.editUndo.ShortcutKeyDisplayString = "Ctrl+Z";
			this.editUndo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
			this.editUndo.Size = new System.Drawing.Size(208, 22);
			this.editUndo.Text = "Undo";
			// 
			// editCut
			// 
			this.editCut.Name = "editCut";
			this.editCut.ShortcutKeyDisplayString = "Ctrl+X";
			this.editCut.ShortcutKeys = System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control;
			this.editCut.Size = new System.Drawing.Size(208, 22);
			this.editCut.Text = "Cut";
			// 
			// editCopy
			// 
			this.editCopy.Name = "editCopy";
			this.editCopy.ShortcutKeyDisplayString = "Ctrl+C";
			this.editCopy.ShortcutKeys = System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control;
			this.editCopy.Size = new System.Drawing.Size(208, 22);
			this.editCopy.Text = "Copy";
			// 
			// editPaste
			// 
			this.editPaste.Name = "editPaste";
			this.editPaste.ShortcutKeyDisplayString = "Ctrl+V";
			this.editPaste.ShortcutKeys = System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control;
			this.editPaste.Size = new System.Drawing.Size(208, 22);
			this.editPaste.Text = "Paste";
			// 
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			this.toolStripSeparator6.Size = new System.Drawing.Size(205, 6);
			// 
			// editSelectAll
			// 
			this.editSelectAll.Name = "editSelectAll";
			this.editSelectAll.ShortcutKeyDisplayString = "Ctrl+A";
			this.editSelectAll.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
			this.editSelectAll.Size = new System.Drawing.Size(208, 22);
			this.editSelectAll.Text = "Select All";
			// 
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(205, 6);
			// 
			// editDelete
			// 
			this.editDelete.Name = "editDelete";
			this.editDelete.ShortcutKeyDisplayString = "Del";
			this.editDelete.ShortcutKeys = System.Windows.Forms.Keys.Delete;
			this.editDelete.Size = new System.Drawing.Size(208, 22);
			this.editDelete.Text = "Delete Shape";
			// 
			// toolStripSeparator8
			// 
			this.toolStripSeparator8.Name = "toolStripSeparator8";
			this.toolStripSeparator8.Size = new System.Drawing.Size(205, 6);
			// 
			// editChangeDocTemplate
			// 
			this.editChangeDocTemplate.Name = "editCurrentTemplate";
			this.editChangeDocTemplate.Size = new System.Drawing.Size(208, 22);
			this.editChangeDocTemplate.Text = "Change Document Template";
			// 
			// toolStripSeparator20
			// 
			this.toolStripSeparator20.Name = "toolStripSeparator20";
			this.toolStripSeparator20.Size = new System.Drawing.Size(205, 6);
			// 
			// editCloneAll
			// 
			this.editCloneAll.Name = "editCloneAll";
			this.editCloneAll.Size = new System.Drawing.Size(208, 22);
			this.editCloneAll.Text = "Clone To All Labels";
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.viewFitToWindow,
				this.viewNormal100,
				this.viewZoomIn,
				this.viewZoomOut});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
			this.viewToolStripMenuItem.Text = "View";
			// 
			// viewFitToWindow
			// 
			this.viewFitToWindow.CheckOnClick = true;
			this.viewFitToWindow.Name = "viewFitToWindow";
			this.viewFitToWindow.Size = new System.Drawing.Size(266, 22);
			this.viewFitToWindow.Text = "Fit To Window";
			// 
			// viewNormal100
			// 
			this.viewNormal100.CheckOnClick = true;
			this.viewNormal100.Name = "viewNormal100";
			this.viewNormal100.ShortcutKeyDisplayString = "Ctrl+NumPad0";
			this.viewNormal100.ShortcutKeys = System.Windows.Forms.Keys.NumPad0 | System.Windows.Forms.Keys.Control;
			this.viewNormal100.Size = new System.Drawing.Size(266, 22);
			this.viewNormal100.Text = "Normal - 100%";
			// 
			// viewZoomIn
			// 
			this.viewZoomIn.Name = "viewZoomIn";
			this.viewZoomIn.ShortcutKeyDisplayString = "Ctrl++";
			this.viewZoomIn.ShortcutKeys = System.Windows.Forms.Keys.Oemplus | System.Windows.Forms.Keys.Control;
			this.viewZoomIn.Size = new System.Drawing.Size(266, 22);
			this.viewZoomIn.Text = "Zoom In";
			// 
			// viewZoomOut
			// 
			this.viewZoomOut.Name = "viewZoomOut";
			this.viewZoomOut.ShortcutKeyDisplayString = "Ctrl+-";
			this.viewZoomOut.ShortcutKeys = System.Windows.Forms.Keys.OemMinus | System.Windows.Forms.Keys.Control;
			this.viewZoomOut.Size = new System.Drawing.Size(266, 22);
			this.viewZoomOut.Text = "Zoom Out";
			// 
			// toolStripSeparator9
			// 
			this.toolStripSeparator9.Name = "toolStripSeparator9";
			this.toolStripSeparator9.Size = new System.Drawing.Size(263, 6);
			// 
			// viewStatusBar
			// 
			this.viewStatusBar.CheckOnClick = true;
			this.viewStatusBar.Name = "viewStatusBar";
			this.viewStatusBar.Size = new System.Drawing.Size(266, 22);
			this.viewStatusBar.Text = "Status Bar";
			// 
			// viewToolBar
			// 
			this.viewToolBar.CheckOnClick = true;
			this.viewToolBar.Name = "viewToolBar";
			this.viewToolBar.Size = new System.Drawing.Size(266, 22);
			this.viewToolBar.Text = "Tool Bar";
			// 
			// viewShapeBar
			// 
			this.viewShapeBar.CheckOnClick = true;
			this.viewShapeBar.Name = "viewShapeBar";
			this.viewShapeBar.Size = new System.Drawing.Size(266, 22);
			this.viewShapeBar.Text = "Shape Bar";
			// 
			// propertyWindowToolStripMenuItem
			// 
			this.propertyWindowToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.showToolStripMenuItem,
				this.floatToolStripMenuItem,
				this.toolStripSeparator10,
				this.dockRightToolStripMenuItem,
				this.dockLeftToolStripMenuItem,
				this.dockBottomToolStripMenuItem});
			this.propertyWindowToolStripMenuItem.Name = "propertyWindowToolStripMenuItem";
			this.propertyWindowToolStripMenuItem.Size = new System.Drawing.Size(266, 22);
			this.propertyWindowToolStripMenuItem.Text = "Property Window";
			// 
			// showToolStripMenuItem
			// 
			this.showToolStripMenuItem.CheckOnClick = true;
			this.showToolStripMenuItem.Name = "showToolStripMenuItem";
			this.showToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.showToolStripMenuItem.Text = "Show";
			// 
			// floatToolStripMenuItem
			// 
			this.floatToolStripMenuItem.CheckOnClick = true;
			this.floatToolStripMenuItem.Name = "floatToolStripMenuItem";
			this.floatToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.floatToolStripMenuItem.Text = "Float";
			// 
			// toolStripSeparator10
			// 
			this.toolStripSeparator10.Name = "toolStripSeparator10";
			this.toolStripSeparator10.Size = new System.Drawing.Size(157, 6);
			// 
			// dockRightToolStripMenuItem
			// 
			this.dockRightToolStripMenuItem.CheckOnClick = true;
			this.dockRightToolStripMenuItem.Name = "dockRightToolStripMenuItem";
			this.dockRightToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.dockRightToolStripMenuItem.Text = "Dock Right";
			// 
			// dockLeftToolStripMenuItem
			// 
			this.dockLeftToolStripMenuItem.CheckOnClick = true;
			this.dockLeftToolStripMenuItem.Name = "dockLeftToolStripMenuItem";
			this.dockLeftToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.dockLeftToolStripMenuItem.Text = "Dock Left";
			// 
			// dockBottomToolStripMenuItem
			// 
			this.dockBottomToolStripMenuItem.CheckOnClick = true;
			this.dockBottomToolStripMenuItem.Name = "dockBottomToolStripMenuItem";
			this.dockBottomToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.dockBottomToolStripMenuItem.Text = "Dock Bottom";
			// 
			// shapeToolStripMenuItem
			// 
			this.shapeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.shapeBringToFront,
				this.shapeSendToBack,
				this.toolStripSeparator11,
				this.shapeAlignLeft,
				this.shapeAlignRight,
				this.shapeAlignTop,
				this.shapeAlignBottom,
				this.toolStripSeparator12,
				this.shapeDelete});
			this.shapeToolStripMenuItem.Name = "shapeToolStripMenuItem";
			this.shapeToolStripMenuItem.Size = new System.Drawing.Size(56, 20);
			this.shapeToolStripMenuItem.Text = "Shape";
			// 
			// shapeBringToFront
			// 
			this.shapeBringToFront.Name = "shapeBringToFront";
			this.shapeBringToFront.Size = new System.Drawing.Size(171, 22);
			this.shapeBringToFront.Text = "Bring To Front";
			// 
			// shapeSendToBack
			// 
			this.shapeSendToBack.Name = "shapeSendToBack";
			this.shapeSendToBack.Size = new System.Drawing.Size(171, 22);
			this.shapeSendToBack.Text = "Send To Back";
			// 
			// toolStripSeparator11
			// 
			this.toolStripSeparator11.Name = "toolStripSeparator11";
			this.toolStripSeparator11.Size = new System.Drawing.Size(168, 6);
			// 
			// shapeAlignLeft
			// 
			this.shapeAlignLeft.Name = "shapeAlignLeft";
			this.shapeAlignLeft.Size = new System.Drawing.Size(171, 22);
			this.shapeAlignLeft.Text = "Align Left";
			// 
			// shapeAlignRight
			// 
			this.shapeAlignRight.Name = "shapeAlignRight";
			this.shapeAlignRight.Size = new System.Drawing.Size(171, 22);
			this.shapeAlignRight.Text = "Align Right";
			// 
			// shapeAlignTop
			// 
			this.shapeAlignTop.Name = "shapeAlignTop";
			this.shapeAlignTop.Size = new System.Drawing.Size(171, 22);
			this.shapeAlignTop.Text = "Align Top";
			// 
			// shapeAlignBottom
			// 
			this.shapeAlignBottom.Name = "shapeAlignBottom";
			this.shapeAlignBottom.Size = new System.Drawing.Size(171, 22);
			this.shapeAlignBottom.Text = "Align Bottom";
			// 
			// toolStripSeparator12
			// 
			this.toolStripSeparator12.Name = "toolStripSeparator12";
			this.toolStripSeparator12.Size = new System.Drawing.Size(168, 6);
			// 
			// shapeDelete
			// 
			this.shapeDelete.Name = "shapeDelete";
			this.shapeDelete.ShortcutKeyDisplayString = "Del";
			this.shapeDelete.Size = new System.Drawing.Size(171, 22);
			this.shapeDelete.Text = "Delete";
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.helpHelp,
				this.helpRegistration,
				this.toolStripSeparator13,
				this.helpAbout});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(45, 20);
			this.helpToolStripMenuItem.Text = "Help";
			// 
			// helpHelp
			// 
			this.helpHelp.Name = "helpHelp";
			this.helpHelp.ShortcutKeyDisplayString = "F1";
			this.helpHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.helpHelp.Size = new System.Drawing.Size(218, 22);
			this.helpHelp.Text = "Help";
			// 
			// toolStripSeparator13
			// 
			this.toolStripSeparator13.Name = "toolStripSeparator13";
			this.toolStripSeparator13.Size = new System.Drawing.Size(215, 6);
			// 
			// helpRegistration
			// 
			this.helpRegistration.Name = "helpRegistration";
			this.helpRegistration.Size = new System.Drawing.Size(218, 22);
			this.helpRegistration.Text = "Registration";
			// 
			// helpAbout
			// 
			this.helpAbout.Name = "helpAbout";
			this.helpAbout.Size = new System.Drawing.Size(218, 22);
			this.helpAbout.Text = "About Rentelin vLabel Designer";
		}
		#endregion

		#region Methods

		#region member functions
		/// <summary>
		/// Attaches one handler per menu item. Apart from Help, each handler only wraps a fixed
		/// eAppAction in AppActionEventArgs and passes it to FireMenubarEvent.
		/// </summary>
		private void ViewMenuEvents()
		{
			fileNew.Click += new EventHandler(fileNewLabel_Click);
			fileOpenLabel.Click += new EventHandler(fileOpenLabel_Click);
			fileCloseLabel.Click += new EventHandler(fileCloseLabel_Click);
			fileSave.Click += new EventHandler(fileSave_Click);
			fileSaveAll.Click += new EventHandler(fileSaveAll_Click);
			fileSaveAs.Click += new EventHandler(fileSaveAs_Click);
			filePrintSetup.Click += new EventHandler(filePrintSetup_Click);
			filePrintPreview.Click += new EventHandler(filePrintPreview_Click);
			filePrint.Click += new EventHandler(filePrint_Click);
			fileEditTemplate.Click += new EventHandler(fileEditTemplate_Click);
			fileExit.Click += new EventHandler(fileExit_Click);

			editChangeDocTemplate.Click += new EventHandler(editChangeDocTemplate_Click);
			editUndo.Click += new EventHandler(editUndo_Click);
			editSelectAll.Click += new EventHandler(editSelectAll_Click);
			editCopy.Click += new EventHandler(editCopy_Click);
			editPaste.Click += new EventHandler(editPaste_Click);
			editCut.Click += new EventHandler(editCut_Click);
			editDelete.Click += new EventHandler(editDelete_Click);
			editCloneAll.Click += new EventHandler(editCloneAll_Click);
			viewFitToWindow.Click += new EventHandler(viewFitToWindow_Click);

			viewNormal100.Click += new EventHandler(viewNormal100_Click);
			viewZoomIn.Click += new EventHandler(viewZoomIn_Click);
			viewZoomOut.Click += new EventHandler(viewZoomOut_Click);
			shapeDelete.Click += new EventHandler(shapeDelete_Click);
			shapeBringToFront.Click += new EventHandler(shapeBringToFront_Click);
			shapeSendToBack.Click += new EventHandler(shapeSendToBack_Click);
			shapeAlignTop.Click += new EventHandler(shapeAlignTop_Click);
			shapeAlignLeft.Click += new EventHandler(shapeAlignLeft_Click);
            shapeAlignBottom.Click += new EventHandler(shapeAlignBottom_Click); 
            shapeAlignRight.Click += new EventHandler(shapeAlignRight_Click);

			helpAbout.Click += new System.EventHandler(this.HelpAbout_Click);
			
			helpRegistration.Click += new EventHandler(this.HelpRegistration_Click);
			helpHelp.Click += new System.EventHandler(this.helpHelp_Click);
		}

		private void helpHelp_Click(object sender, System.EventArgs e)
		{
            // Help is handled locally instead of being sent to observers: it starts an ExecThread
            // on index.html inside the template repository's help folder.
            ExecThread t = new ExecThread(TemplateReposity.GetInstance.GetHelpPath() + "\\index.html");
            t.StartTask();
		}

		private void HelpRegistration_Click(object sender, System.EventArgs e)
		{
			// Registration and About are only announced; the dialogs belong to whichever observer
			// handles these actions.
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.HelpRegistration));
		}
		private void HelpAbout_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.HelpAbout));
		}

		
		/// <summary>
		/// Notify subscribers (a protocol notification) of an edit delete
		/// command to delete the selected shape.
		/// </summary>
		private void editDelete_Click(object sender, System.EventArgs e)
		{
			// Edit > Delete sends the same ShapeDelete action as Shape > Delete, so observers
			// cannot tell the two menu paths apart.
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ShapeDelete));
		}
		private void shapeAlignRight_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.AlignRight));
		}
		private void shapeAlignBottom_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.AlignBottom));
		}
		private void shapeAlignLeft_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.AlignLeft));
		}
		private void shapeAlignTop_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.AlignTop));
		}
		private void fileEditTemplate_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FileEditTemplate));
		}

		private void shapeSendToBack_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ShapeToBack));
		}

		private void shapeBringToFront_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ShapeToFront));
		}
		private void shapeDelete_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ShapeDelete));
 		 }

		private void viewZoomOut_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ViewZoomOut));	
		}
		private void viewZoomIn_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ViewZoomIn));	
		}
		private void viewNormal100_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ViewZoom100));	
		}

		
		/// <summary>
		/// Notify subscribers (a protocol notification) of an edit cut command 
		/// </summary>
		private void editCut_Click(object sender, System.EventArgs e)
		{
			// Cut is sent as two separate actions. Copy goes first so observers copy the current
			// selection before the delete action removes it; swapping the two lines would copy an
			// empty or different selection.
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ShapeCopy));
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ShapeDelete));
		}


		/// <summary>
		/// Notify subscribers (a protocol notification) of an edit paste command 
		/// </summary>
		private void editPaste_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ShapePaste));
		}
		/// <summary>
		/// Notify subscribers (a protocol notification) of an edit copy command 
		/// </summary>
		private void editCopy_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ShapeCopy));
		}

		private void editSelectAll_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.ShapeSelectAll));
		}
		private void editUndo_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.EditUndo));
		}
		private void editChangeDocTemplate_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.EditChangeDocTemplate));
		}

		private void editCloneAll_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.EditCloneToAll));
		}
		private void fileExit_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FileExit));
		}
		private void filePrint_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FilePrint));
		}
		private void filePrintPreview_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FilePrintPreview));
		}
		private void filePrintSetup_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FilePrintSetup));
		}

		/// <summary>
		/// Notify subscribers (a protocol notification) of a file save as command 
		/// </summary>
		private void fileSaveAs_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FileSaveAs));
		}


		/// <summary>
		/// Notify subscribers (a protocol notification) of a file save all command 
		/// </summary>
		private void fileSaveAll_Click(object sender, System.EventArgs e)
		{

			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FileSaveAll));
		}

		/// <summary>
		/// Notify subscribers (a protocol notification) to save the file  command 
		/// </summary>
		private void fileSave_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FileSave));
		}

		/// <summary>
		/// Notify subscribers (a protocol notification) of an file close  command 
		/// </summary>
		private void fileCloseLabel_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FileClose));
		}

		/// <summary>
		/// Notify subscribers (a protocol notification) of an file open existing command 
		/// </summary>
		private void fileOpenLabel_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FileOpen));
		}

		private void fileNewLabel_Click(object sender, System.EventArgs e)
		{
			FireMenubarEvent(sender, new AppActionEventArgs(eAppAction.FileNew));
		}

		private void viewFitToWindow_Click(object sender, System.EventArgs e)
		{
			// The check mark is toggled by hand because CheckOnClick was turned off in the
			// constructor. The new state goes out with the event, so an unchecked item clicked
			// once sends ViewFitToWindow with true.
			viewFitToWindow.Checked = !viewFitToWindow.Checked;
			FireMenubarEvent(sender,
				new AppActionEventArgs(eAppAction.ViewFitToWindow,
					viewFitToWindow.Checked));
		}
		private void RecentMenuClick(object sender, System.EventArgs e)
		{	
			// The sender is the clicked recent item, whose Name carries the full path that
			// AddToRecentMenu stored for this entry.
			FireMenubarEvent(sender ,  new AppActionEventArgs(eAppAction.OpenExistingFile));
		}

		#region Module Methods to allow other objects/subscribers to subscribe
		/// <summary>
		/// Provide a module level subscriber, who wants a menubar changed event
		/// </summary>
		public void AddMenubarObserver(IAppMenubarObserver menubarObserver)
		{
			// Observers are called in the order they were added, once per registration, so adding
			// the same observer twice makes it receive each action twice.
			appMenubarEvent += new AppMenubarEventHandler(menubarObserver.OnAppMenubarEvent);
		}
		/// <summary>
		/// Remove a module level subscriber
		/// </summary>
		public void RemoveMenubarObserver(IAppMenubarObserver menubarObserver)
		{
			// A new delegate built from the same observer and method equals the one added earlier,
			// so this removes one matching registration.
			appMenubarEvent -= new AppMenubarEventHandler(menubarObserver.OnAppMenubarEvent);
		}

		/// <summary>
		/// Public so other code can push actions through the same channel as menu clicks. The event
		/// runs each observer synchronously on the caller's thread before returning.
		/// </summary>
		public void FireMenubarEvent(object sender, AppActionEventArgs e)
		{
			// An event with no subscribers is null, so without this check a click made before any
			// observer registers would throw.
			if(appMenubarEvent != null)
				// Fire the event to notify subscribers of new module event
				appMenubarEvent(sender, e);
		}
		#endregion

		/// <summary>
		/// With no document, every zoom item is disabled and Fit To Window is unchecked first. The
		/// DisplayOption overload then applies, and it changes nothing further when display is also
		/// null.
		/// </summary>
		public void UpdateDisplayOption(TemplateDocument doc, DisplayOption display)
		{
			if(doc == null)
			{
				viewFitToWindow.Enabled = false;
				viewFitToWindow.Checked = false;
				viewNormal100.Enabled = false;
				viewZoomIn.Enabled = false;
				viewZoomOut.Enabled = false;
			}
			UpdateDisplayOption(display);
		}
		
		/// <summary>
		/// Fit To Window wins: when it is on, the fixed zoom commands are disabled, and the method
		/// returns before consulting CanZoom100, CanZoomIn or CanZoomOut.
		/// </summary>
		public void UpdateDisplayOption(DisplayOption display)
		{
			if(display != null && display.ViewFitToWindow)
			{
				viewFitToWindow.Enabled = true;
				viewFitToWindow.Checked = true;
				viewNormal100.Enabled = false;
				viewZoomIn.Enabled = false;
				viewZoomOut.Enabled = false;
				return;
			}
			else if(display != null)
			{
				// Outside fit mode, each zoom item follows its own DisplayOption check, so at a
				// limit only the direction still possible stays enabled. Fit To Window's Enabled
				// state is left unchanged here.
				viewFitToWindow.Checked = false;
				if(display.CanZoom100())
					viewNormal100.Enabled = true;
				else
					viewNormal100.Enabled = false;
				if(display.CanZoomIn())
					viewZoomIn.Enabled = true;
				else
					viewZoomIn.Enabled = false;
				if(display.CanZoomOut())
					viewZoomOut.Enabled = true;
				else
					viewZoomOut.Enabled = false;
			}

		}

		/// <summary>
		/// Only DataDocument senders are handled. Zoom state is refreshed whenever the event
		/// carries a DisplayOption, whatever the action. Open and save events also feed the recent
		/// list.
		/// </summary>
		public void OnDocChanged(object sender, DocEventArgs e)
		{
			if(sender is DataDocument)
			{
				DataDocument doc = (DataDocument)sender;
				if(e.actionData is DisplayOption)
					UpdateDisplayOption((DisplayOption)e.actionData);
				if(e.action == eDocAction.FileOpened || e.action == eDocAction.FileSaved)
				{
					// A document without a name, or a name containing the temporary working-file
					// marker anywhere, is kept out of the recent list.
					if(doc.DocumentFilename != null && doc.DocumentFilename.IndexOf(DataDocument.TMP_WORKING_FILE) <0)
					{
                        AddToRecentMenu(doc.DocumentFilename);
					}
				}
			}
		}

		/// <summary>
		/// When a WorkspaceController activates a tab, the menu is refreshed for that tab's page; a
		/// tab with no label document gets the same disabled state as no tab at all.
		/// </summary>
		public void OnTabActivatedEvent(object sender, EventArgs e)
		{
			if(sender is WorkspaceController)
			{

				WorkspaceController wsController = (WorkspaceController)sender;
				ILabelPage page = wsController.GetSelectedTab();

				// The zoom state is refreshed before the item status. UpdateMenubarStatus then
				// re-enables Fit To Window whenever a document is present.
				if(page.GetLabelDoc() == null)
					UpdateDisplayOption(null, null);
				else
					UpdateDisplayOption((TemplateDocument)page.GetLabelDoc(), page.GraphicsOption);
				UpdateMenubarStatus((TemplateDocument)page.GetLabelDoc(), 
										wsController.DocTabCount());
			}
			else
			{
				// Any other sender is treated as "no document, zero tabs", which disables every
				// document-dependent item.
				UpdateMenubarStatus(null, 0);
				UpdateDisplayOption(null, null);
			}
		}

		/// <summary>
		/// Updates menu items status
		/// </summary>
		public void UpdateMenubarStatus(TemplateDocument doc, int labelTabCount)
		{
			// menus with questionable status - Edit menu is common for selecting label items so where is
			// the ownership of it so to speak - in document or selected items...
			if(labelTabCount > 0)
				fileSaveAll.Enabled = true;
			else
				fileSaveAll.Enabled = false;

			// Without a document, every file, edit and shape command that needs one is disabled
			// and the method stops, so shape items are not evaluated. Save All still follows the
			// tab count set above.
			if(doc == null || doc == null)
			{
				fileCloseLabel.Enabled = false;
				fileSave.Enabled = false;
				fileSaveAs.Enabled = false;
				filePrint.Enabled = false;
				filePrintPreview.Enabled = false;
				editCut.Enabled = false;
				editCopy.Enabled = false;
				editDelete.Enabled = false;
				editCopy.Enabled = false;
				editCut.Enabled = false;
				editPaste.Enabled = false;
				shapeBringToFront.Enabled = false;
				shapeSendToBack.Enabled = false;
				editChangeDocTemplate.Enabled = false;
				shapeAlignLeft.Enabled = false;
				shapeAlignRight.Enabled = false;
				shapeAlignTop.Enabled = false;
				shapeAlignBottom.Enabled = false;
				shapeDelete.Enabled = false;
				editSelectAll.Enabled = false;
				editCloneAll.Enabled = false;
				return;
			}
			// With a document, these items depend only on a document being present. Save depends
			// on the Modified flag, and the selection-dependent items are left to
			// UpdateShapeMenuItems.
			editCloneAll.Enabled = true;
			viewFitToWindow.Enabled = true;
			editSelectAll.Enabled = true;
			editChangeDocTemplate.Enabled = true;
			fileCloseLabel.Enabled = true;
			filePrintPreview.Enabled = true;
			
			if(doc.Modified)
				fileSave.Enabled = true;
			else
				fileSave.Enabled = false;

			fileSaveAs.Enabled = true;
			filePrint.Enabled = true;

			UpdateShapeMenuItems(doc);
		}

		/// <summary>
		/// Handles label-level changes that do not pass through document events: undo availability,
		/// a full change that makes the document savable, and selection changes that alter which
		/// shape commands apply.
		/// </summary>
		public void LabelChanged(object sender, LabelEventArgs e)
		{
			if((e.action == eLabelAction.EnableUndo) || (e.action == eLabelAction.ClearUndo))
			{
				// Both enabling and clearing read the same UndoHandler flag, so Undo always
				// matches that shared handler's state after either action.
				editUndo.Enabled = UndoHandler.GetInstance.UndoAvailable;
			}
			if(e.action == eLabelAction.All)
				fileSave.Enabled = true;
			if(e.action == eLabelAction.ShapeCreated
				|| e.action == eLabelAction.ShapeActivated
				|| e.action == eLabelAction.ShapeDeactivated)
			{
				// The document is taken from the selected tab of the controller carried in the
				// event, on the assumption that the change concerns the visible label.
				UpdateShapeMenuItems((TemplateDocument)e.wsController.GetSelectedTab().GetLabelDoc());
			}
		}

        /// <summary>
        /// Per-user application-data folder plus the AppName setting, for example the roaming data
        /// folder followed by a folder named after the application.
        /// </summary>
        private string GetAppDataDir()
        {
            return System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) +
                        "\\" + LandaRix.Properties.Settings.Default.AppName;
        }

        /// <summary>
        /// Reads one full path per line until ReadLine returns null at end of file. Paths whose
        /// files are missing are skipped. Any I/O error, including a missing list file on first
        /// run, is swallowed and leaves the menu with whatever was loaded so far.
        /// </summary>
        private void PopulateRecentMenu()
        {
            try
            {
                TextReader reader = new StreamReader(GetAppDataDir() + menuFilename);
                while (true)
                { // Do this until EOF
                    string line = reader.ReadLine();
                    if (line == null)
                        break;

                    if (File.Exists(line))
                    {
                        // Goes through AddToRecentMenu so the duplicate check and the ten-entry
                        // cap also apply to the saved list.
                        AddToRecentMenu(line);
                    }
                }
                reader.Close();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Creates the data folder if needed, then writes each item's Name, which is its full path,
        /// one per line in menu order, oldest first. With an empty list it returns before opening a
        /// writer, so any earlier file is left untouched. Errors are swallowed.
        /// </summary>
        private void SaveRecentMenu()
        {
            try
            {
                if (!Directory.Exists(GetAppDataDir()))
                {
                    Directory.CreateDirectory(GetAppDataDir());
                }
                if(this.recentFilesMenuItem.DropDownItems.Count == 0 )
                    return;

                TextWriter writer =
                    new StreamWriter(GetAppDataDir() + menuFilename);
                // The foreach casts every drop-down entry to ToolStripMenuItem, which holds
                // because AddToRecentMenu is the only code shown adding entries here.
                foreach (ToolStripMenuItem i in this.recentFilesMenuItem.DropDownItems)
                {
                    writer.WriteLine(i.Name);
                }
                writer.Flush();
                writer.Close();
            }
            catch (Exception)
            {
            }
        }   
        /// <summary>
        /// An entry is skipped when an item's Name already equals the given filename or when the
        /// file does not exist. Otherwise the new item is appended at the bottom.
        /// </summary>
        private void AddToRecentMenu(string filename)
        {
            foreach (ToolStripMenuItem i in this.recentFilesMenuItem.DropDownItems)
            {
                if (i.Name == filename)
                    return;
            }
            if(!File.Exists(filename))
                return;

            // Caps the list at ten: with ten entries present, the oldest one at index 0 is removed
            // before the eleventh is appended, so the count stays at ten.
            if(this.recentFilesMenuItem.DropDownItems.Count >= 10)
                recentFilesMenuItem.DropDownItems.RemoveAt(0);

            FilePathParser fp = new FilePathParser(filename);

            ToolStripMenuItem item = new ToolStripMenuItem();
            item.Size = new System.Drawing.Size(136, 22);
            // Name keeps the full path for saving and reopening, while Text shows only the file
            // name, so two files with the same name in different folders look alike in the menu.
            item.Name = fp.FullPathName;
            item.Text = fp.Filename;
            this.recentFilesMenuItem.DropDownItems.Add(item);

            item.Click += new EventHandler(this.RecentMenuClick);
        }
        /// <summary>
        /// Sets the selection-dependent items from ActiveShapeCount. With three shapes selected,
        /// cut, copy and delete are on, Bring To Front and Send To Back are off because they need
        /// exactly one shape, and the four align commands are on because they need more than one.
        /// </summary>
        private void UpdateShapeMenuItems(TemplateDocument doc)
		{
            // A null document leaves every shape item as it was; UpdateMenubarStatus handles the
            // no-document case before calling here.
            if (doc == null)
                return;

			int count =  doc.ActiveShapeCount();
			if(count >0)
			{
				editCut.Enabled = true;
				editCopy.Enabled = true;
				editDelete.Enabled = true;
				editCopy.Enabled = true;
				editCut.Enabled = true;
				shapeDelete.Enabled = true;

			}else
			{
				editCut.Enabled = false;
				editCopy.Enabled = false;
				editDelete.Enabled = false;
				editCopy.Enabled = false;
				editCut.Enabled = false;
				shapeDelete.Enabled = false;
			}
			// Paste depends only on the shared CopyHandler holding data, not on the current
			// selection, so it can be enabled with nothing selected.
			if(CopyHandler.Instance.HasCopiedData)
				editPaste.Enabled = true;
			else
				editPaste.Enabled = false;

			if(count == 1)
			{
				/*"Reorder the layering of the selected shape"*/
				shapeBringToFront.Enabled = true;
				shapeSendToBack.Enabled = true;

			}else
			{
				shapeBringToFront.Enabled = false;
				shapeSendToBack.Enabled = false;
			}

			if(count > 1)
			{
				/*"Aligns all selected shapes within the label"*/
				shapeAlignLeft.Enabled = true;
				shapeAlignRight.Enabled = true;
				shapeAlignTop.Enabled = true;
				shapeAlignBottom.Enabled = true;

			}else
			{
				shapeAlignLeft.Enabled = false;
				shapeAlignRight.Enabled = false;
				shapeAlignTop.Enabled = false;
				shapeAlignBottom.Enabled = false;
			}
		}
		#endregion Member Methods

		#endregion
	}
}
