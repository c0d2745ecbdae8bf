/*
 * Provides the application's main toolbar of file, edit, view and label-navigation buttons, and
 * works in two directions. Outward, each button click becomes an AppActionEventArgs carrying one
 * eAppAction, which is broadcast through a private event to observers registered with
 * AddToolbarObserver. Inward, it listens to document changes, tab activation and label changes,
 * and enables or disables buttons from the TemplateDocument state, the DisplayOption zoom state,
 * the shared copy buffer and undo availability. A right-click popup menu switches between small
 * and large icons and toggles button text; the choice is applied to the buttons and stored in
 * application settings. The constructor must build the components before the popup menu and the
 * click wiring, because both use the button fields.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
#endregion

namespace LandaRix
{
    // A ToolBar class that can send out event to its observer
    // Has subject/observer mechanism
    // FileNew- open a new template file with new template page
    // FileOpen- Open an existing file
    // FilePrintPreview- Give template info for print preview
    // FilePrint- Give template info for printing
    // FileSave - Save current file
    // ViewActualSize- 100% actual size
    // ViewZoomIn- magnify template view
    // ViewZoomOut- shrink template view
    // FitToWindow- fit template view to window
    // EditUndo
    // EditCopy
    // EditPaste
    // EditDelete
    // PreviousSlot
    // NextSlot

    // class with delgate to an event handler						

    public class AppToolbar : ToolStrip, IDocObserver, ITabActivatedObserver
    {
        #region Fields
        /// <summary>
        /// Its signature matches IAppToolbarObserver.OnAppToolbarEvent, so AddToolbarObserver can
        /// wrap an observer's method in this delegate type.
        /// </summary>
        private delegate void AppToolbarEventHandler(Object sender, AppActionEventArgs e);
        /// <summary>
        /// Dispose only releases this container when it has been set.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripButton toolStripButtonNew;
        private System.Windows.Forms.ToolStripButton toolStripButtonOpen;
        private System.Windows.Forms.ToolStripButton toolStripButtonSave;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        private System.Windows.Forms.ToolStripButton toolStripButtonPreview;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripButton tsUndo;
        private System.Windows.Forms.ToolStripButton toolStripButtonCopy;
        private System.Windows.Forms.ToolStripButton toolStripButtonPaste;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelete;
        private System.Windows.Forms.ToolStripButton tsToFront;
        private System.Windows.Forms.ToolStripButton tsToBack;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripButton viewFitToWindow;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoom100;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomIn;
        private System.Windows.Forms.ToolStripButton toolStripButtonZoomOut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
        private System.Windows.Forms.ToolStripButton toolStripButtonPrev;
        /// <summary>
        /// Shows "Label N of M" as text only; UpdateToolbarStatus replaces its initial text once it
        /// receives a document.
        /// </summary>
        private System.Windows.Forms.ToolStripLabel toolStripLabelID;
        /// <summary>
        /// UpdateToolbarStatus swaps this button's image and text between the on and off forms,
        /// following the current label's PrintEnabled flag.
        /// </summary>
        private System.Windows.Forms.ToolStripButton tsLabelPrintEnable;
        private System.Windows.Forms.ToolStripButton toolStripButtonNext;
        private System.Windows.Forms.ToolStripButton tsLabelPicker;
        /// <summary>
        /// This menu and the three items below are built by CreatePopupMenu, not by
        /// InitializeComponent.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip toolbarPopupMenu;
        private System.Windows.Forms.ToolStripMenuItem smallIconItem;
        private System.Windows.Forms.ToolStripMenuItem largeIconItem;
        private System.Windows.Forms.ToolStripMenuItem showMenuText;
        #endregion
        #region Constructors
        // Constructor for the toolbar, sets up the toolbar's icon, run
        // parent initialization to create the docked toolbar and setup 
        // toolbar handlers
        public AppToolbar()
            : base()
        {
            // This must run first because it creates every button that the Click subscriptions
            // below use; subscribing earlier would throw a NullReferenceException.
            InitializeComponent();
            // Creates the popup menu that OnMouseDown shows and that LoadDisplayOption and
            // UpdateDisplayOption read their check states from.
            this.CreatePopupMenu();
            // Every handler wired here only raises the toolbar event with a fixed action.
            // toolStripLabelID is a plain label and gets no handler.
            this.toolStripButtonNew.Click += new EventHandler(this.toolStripButtonNew_Click);
            this.viewFitToWindow.Click += new EventHandler(this.viewFitToWindowClick);
            this.toolStripButtonNext.Click += new EventHandler(toolStripButtonNext_Click);
            this.toolStripButtonPrev.Click += new EventHandler(toolStripButtonPrev_Click);
            this.toolStripButtonZoomIn.Click += new EventHandler(toolStripButtonZoomIn_Click);
            this.toolStripButtonZoomOut.Click += new EventHandler(toolStripButtonZoomOut_Click);
            this.toolStripButtonZoom100.Click += new EventHandler(toolStripButtonZoom100_Click);
            this.toolStripButtonSave.Click += new EventHandler(toolStripButtonSave_Click);
            this.toolStripButtonPreview.Click += new EventHandler(toolStripButtonPreview_Click);
            this.toolStripButtonPrint.Click += new EventHandler(toolStripButtonPrint_Click);
            this.toolStripButtonCopy.Click += new EventHandler(toolStripButtonCopy_Click);
            this.tsUndo.Click += new EventHandler(Undo_Click);
            this.toolStripButtonPaste.Click += new EventHandler(toolStripButtonPaste_Click);
            this.toolStripButtonDelete.Click += new EventHandler(toolStripButtonDelete_Click);
            this.toolStripButtonOpen.Click += new EventHandler(toolStripButtonOpen_Click);
            this.tsToFront.Click += new EventHandler(tsToFront_Click);
            this.tsToBack.Click += new EventHandler(tsToBack_Click);
            this.tsLabelPicker.Click += new EventHandler(tsLabelPicker_Click);
            this.tsLabelPrintEnable.Click += new EventHandler(tsLabelPrintEnable_Click);
        }
        #endregion
        #region Component Designer generated code
        /// <summary>
        /// Releases the components container when disposing, then lets the ToolStrip base dispose
        /// itself and its items.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates each item and adds them in display order. The AddRange order, not the creation
        /// order, sets the left-to-right layout; for example, tsUndo is created after the Copy
        /// button but shown before it. Every button starts with an unscaled image above its text,
        /// with Teal as the transparent color.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStripButtonNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPreview = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.tsUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelete = new System.Windows.Forms.ToolStripButton();
            this.tsToFront = new System.Windows.Forms.ToolStripButton();
            this.tsToBack = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.viewFitToWindow = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoom100 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPrev = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelID = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonNext = new System.Windows.Forms.ToolStripButton();
            this.tsLabelPicker = new System.Windows.Forms.ToolStripButton();
            this.tsLabelPrintEnable = new System.Windows.Forms.ToolStripButton();
            // 
            // appToolbar
            // 
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Location = new System.Drawing.Point(0, 24);
            this.Name = "appToolbar";
            this.Size = new System.Drawing.Size(707, 55);
            this.TabIndex = 2;
            this.Text = "appToolbar";
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonNew,
            this.toolStripButtonOpen,
            this.toolStripButtonSave,
            this.toolStripSeparator14,
            this.toolStripButtonPreview,
            this.toolStripButtonPrint,
            this.toolStripSeparator15,
            this.tsUndo,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripButtonDelete,
            this.tsToFront,
            this.tsToBack,
            this.toolStripSeparator16,
            this.viewFitToWindow,
            this.toolStripButtonZoom100,
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripSeparator17,
            this.toolStripButtonPrev,
            this.toolStripLabelID,
            this.tsLabelPrintEnable,
            this.toolStripButtonNext,
            this.tsLabelPicker});
            // 
            // toolStripButtonNew
            // 
            this.toolStripButtonNew.Image = global::LandaRix.Properties.Resources.OpenNew;
            this.toolStripButtonNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNew.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonNew.Name = "toolStripButtonNew";
            this.toolStripButtonNew.Size = new System.Drawing.Size(37, 52);
            this.toolStripButtonNew.Text = "New";
            this.toolStripButtonNew.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonNew.ToolTipText = "Open new label/cover";
            // 
            // toolStripButtonOpen
            // 
            this.toolStripButtonOpen.Image = global::LandaRix.Properties.Resources.OpenFile;
            this.toolStripButtonOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonOpen.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonOpen.Name = "toolStripButtonOpen";
            this.toolStripButtonOpen.Size = new System.Drawing.Size(42, 52);
            this.toolStripButtonOpen.Text = "Open";
            this.toolStripButtonOpen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonOpen.ToolTipText = "Open Label/Cover";
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.Image = global::LandaRix.Properties.Resources.Save;
            this.toolStripButtonSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonSave.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Size = new System.Drawing.Size(40, 52);
            this.toolStripButtonSave.Text = "Save";
            this.toolStripButtonSave.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonSave.ToolTipText = "Save current document";
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 55);
            // 
            // toolStripButtonPreview
            // 
            this.toolStripButtonPreview.Image = global::LandaRix.Properties.Resources.Preview;
            this.toolStripButtonPreview.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPreview.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonPreview.Name = "toolStripButtonPreview";
            this.toolStripButtonPreview.Size = new System.Drawing.Size(57, 52);
            this.toolStripButtonPreview.Text = "Preview";
            this.toolStripButtonPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonPreview.ToolTipText = "Preview document";
            // 
            // toolStripButtonPrint
            // 
            this.toolStripButtonPrint.Image = global::LandaRix.Properties.Resources.Print;
            this.toolStripButtonPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPrint.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonPrint.Name = "toolStripButtonPrint";
            this.toolStripButtonPrint.Size = new System.Drawing.Size(38, 52);
            this.toolStripButtonPrint.Text = "Print";
            this.toolStripButtonPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonPrint.ToolTipText = "Print current document";
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 55);
            // 
            // tsUndo
            // 
            this.tsUndo.Image = global::LandaRix.Properties.Resources.Undo;
            this.tsUndo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsUndo.ImageTransparentColor = System.Drawing.Color.Teal;
            this.tsUndo.Name = "tsUndo";
            this.tsUndo.Size = new System.Drawing.Size(40, 52);
            this.tsUndo.Text = "Undo";
            this.tsUndo.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsUndo.ToolTipText = "Undo";
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.Image = global::LandaRix.Properties.Resources.Copy;
            this.toolStripButtonCopy.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonCopy.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Size = new System.Drawing.Size(40, 52);
            this.toolStripButtonCopy.Text = "Copy";
            this.toolStripButtonCopy.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonCopy.ToolTipText = "Copy selected shapes";
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.Image = global::LandaRix.Properties.Resources.Paste;
            this.toolStripButtonPaste.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPaste.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Size = new System.Drawing.Size(43, 52);
            this.toolStripButtonPaste.Text = "Paste";
            this.toolStripButtonPaste.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // toolStripButtonDelete
            // 
            this.toolStripButtonDelete.Image = global::LandaRix.Properties.Resources.Delete;
            this.toolStripButtonDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonDelete.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonDelete.Name = "toolStripButtonDelete";
            this.toolStripButtonDelete.Size = new System.Drawing.Size(48, 52);
            this.toolStripButtonDelete.Text = "Delete";
            this.toolStripButtonDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonDelete.ToolTipText = "Delete selected shapes";
            // 
            // tsToFront
            // 
            this.tsToFront.Image = global::LandaRix.Properties.Resources.ToFront;
            this.tsToFront.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsToFront.ImageTransparentColor = System.Drawing.Color.Teal;
            this.tsToFront.Name = "tsToFront";
            this.tsToFront.Size = new System.Drawing.Size(48, 52);
            this.tsToFront.Text = "ToFront";
            this.tsToFront.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsToFront.ToolTipText = "Bring shape to front";
            // 
            // tsToBack
            // 
            this.tsToBack.Image = global::LandaRix.Properties.Resources.ToBack;
            this.tsToBack.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsToBack.ImageTransparentColor = System.Drawing.Color.Teal;
            this.tsToBack.Name = "tsToBack";
            this.tsToBack.Size = new System.Drawing.Size(48, 52);
            this.tsToBack.Text = "ToBack";
            this.tsToBack.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsToBack.ToolTipText = "Bring shape to back";
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(6, 55);
            // 
            // viewFitToWindow
            // 
            this.viewFitToWindow.Image = global::LandaRix.Properties.Resources.ViewFitToWindow;
            this.viewFitToWindow.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.viewFitToWindow.ImageTransparentColor = System.Drawing.Color.Teal;
            this.viewFitToWindow.Name = "viewFitToWindow";
            this.viewFitToWindow.Size = new System.Drawing.Size(45, 52);
            this.viewFitToWindow.Text = "Fit Window";
            this.viewFitToWindow.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.viewFitToWindow.ToolTipText = "View fit to window";
            // 
            // toolStripButtonZoom100
            // 
            this.toolStripButtonZoom100.Image = global::LandaRix.Properties.Resources.Zoom100;
            this.toolStripButtonZoom100.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoom100.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonZoom100.Name = "toolStripButtonZoom100";
            this.toolStripButtonZoom100.Size = new System.Drawing.Size(45, 52);
            this.toolStripButtonZoom100.Text = "100%";
            this.toolStripButtonZoom100.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonZoom100.ToolTipText = "View normal size";
            // 
            // toolStripButtonZoomIn
            // 
            this.toolStripButtonZoomIn.Image = global::LandaRix.Properties.Resources.ZoomIn;
            this.toolStripButtonZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoomIn.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
            this.toolStripButtonZoomIn.Size = new System.Drawing.Size(36, 52);
            this.toolStripButtonZoomIn.Text = "In";
            this.toolStripButtonZoomIn.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonZoomIn.ToolTipText = "Zoom in";
            // 
            // toolStripButtonZoomOut
            // 
            this.toolStripButtonZoomOut.Image = global::LandaRix.Properties.Resources.ZoomOut;
            this.toolStripButtonZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonZoomOut.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
            this.toolStripButtonZoomOut.Size = new System.Drawing.Size(36, 52);
            this.toolStripButtonZoomOut.Text = "Out";
            this.toolStripButtonZoomOut.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonZoomOut.ToolTipText = "Zoom out";
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(6, 55);
            // 
            // toolStripButtonPrev
            // 
            this.toolStripButtonPrev.Image = global::LandaRix.Properties.Resources.Previous;
            this.toolStripButtonPrev.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonPrev.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonPrev.Name = "toolStripButtonPrev";
            this.toolStripButtonPrev.Size = new System.Drawing.Size(60, 52);
            this.toolStripButtonPrev.Text = "Previous";
            this.toolStripButtonPrev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonPrev.ToolTipText = "Previous label";
            // 
            // toolStripLabelID
            // 
            this.toolStripLabelID.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabelID.Name = "toolStripLabelID";
            this.toolStripLabelID.Size = new System.Drawing.Size(75, 52);
            this.toolStripLabelID.Text = "Label 1 of 2";
            // 
            // toolStripButtonNext
            // 
            this.toolStripButtonNext.Image = global::LandaRix.Properties.Resources.Next;
            this.toolStripButtonNext.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButtonNext.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolStripButtonNext.Name = "toolStripButtonNext";
            this.toolStripButtonNext.Size = new System.Drawing.Size(37, 52);
            this.toolStripButtonNext.Text = "Next";
            this.toolStripButtonNext.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.toolStripButtonNext.ToolTipText = "Next label";
            // 
            // tsLabelPicker
            // 
            this.tsLabelPicker.Image = global::LandaRix.Properties.Resources.LabelPicker;
            this.tsLabelPicker.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsLabelPicker.ImageTransparentColor = System.Drawing.Color.Teal;
            this.tsLabelPicker.Name = "toolStripButtonNext";
            this.tsLabelPicker.Size = new System.Drawing.Size(37, 52);
            this.tsLabelPicker.Text = "Selector";
            this.tsLabelPicker.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsLabelPicker.ToolTipText = "Label chooser";
            // 
            // tsLabelPrintEnable
            // 
            this.tsLabelPrintEnable.Image = global::LandaRix.Properties.Resources.PrintEnableOn;
            this.tsLabelPrintEnable.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsLabelPrintEnable.ImageTransparentColor = System.Drawing.Color.Teal;
            this.tsLabelPrintEnable.Name = "tsLabelPrintEnable";
            this.tsLabelPrintEnable.Size = new System.Drawing.Size(37, 52);
            this.tsLabelPrintEnable.Text = "Print Enabled";
            this.tsLabelPrintEnable.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsLabelPrintEnable.ToolTipText = "Enable/Disable for printing";
        }
        #endregion
        #region Event trigger/handler
        /// <summary>
        /// Because the event is private, outside code can only subscribe through AddToolbarObserver
        /// and RemoveToolbarObserver, and raise it through FireAppToolbarEvent. It stays null while
        /// no observer is attached.
        /// </summary>
        private event AppToolbarEventHandler appToolbarEvent;
        /// <summary>
        /// A left press goes on to normal ToolStrip handling so the buttons still click. Any other
        /// mouse button opens the display-option popup instead and skips the base handling.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mea)
        {
            if (mea.Button == MouseButtons.Left)
            {
                base.OnMouseDown(mea);
                return;
            }

            // The event coordinates are relative to this control, which is what Show(Control,
            // Point) expects.
            toolbarPopupMenu.Show(this, new Point(mea.X, mea.Y));
        }
        /// <summary>
        /// All three items share ToolbarPopupHandler. The defaults here are large icons with text,
        /// matching the initial button layout, and LoadDisplayOption may later overwrite them from
        /// settings.
        /// </summary>
        protected void CreatePopupMenu()
        {
            this.toolbarPopupMenu = new System.Windows.Forms.ContextMenuStrip();
            this.smallIconItem = new ToolStripMenuItem();
            this.smallIconItem.Text = "Show Small Icon";
            this.smallIconItem.Name = "smallIcon";
            this.smallIconItem.Click += new EventHandler(this.ToolbarPopupHandler);
            this.largeIconItem = new ToolStripMenuItem();
            this.largeIconItem.Text = "Show Large Icon";
            this.largeIconItem.Checked = true;
            this.largeIconItem.Name = "largeIcon";
            this.largeIconItem.Click += new EventHandler(this.ToolbarPopupHandler);
            this.showMenuText = new ToolStripMenuItem();
            this.showMenuText.Text = "Show Menu Text";
            this.showMenuText.Name = "showMenuText";
            this.showMenuText.Checked = true;
            this.showMenuText.Click += new EventHandler(this.ToolbarPopupHandler);
            toolbarPopupMenu.Items.Add(smallIconItem);
            toolbarPopupMenu.Items.Add(largeIconItem);
            toolbarPopupMenu.Items.Add(showMenuText);
        }
        /// <summary>
        /// Only ToolStripButtons are changed; the `is` test skips the separators and the ID label.
        /// The large-icon mode wins whenever largeIconItem is checked, even if settings also have
        /// small checked. Otherwise the small mode applies, and it also covers the case where both
        /// are unchecked.
        /// </summary>
        protected void UpdateDisplayOption()
        {
            if (this.largeIconItem.Checked == true)
            {
                foreach (Object a in this.Items)
                {
                    if (a is ToolStripButton)
                    {
                        ToolStripButton button = (ToolStripButton) a;
                        // In large mode, text is shown only when showMenuText is checked. In small
                        // mode the text setting is ignored and buttons show the image only.
                        if (this.showMenuText.Checked == true)
                        {
                            button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                        }
                        else
                        {
                            button.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        }
                        button.ImageScaling = ToolStripItemImageScaling.None;
                    }
                }
            }
            else
            {
                foreach (Object a in this.Items)
                {
                    if (a is ToolStripButton)
                    {
                        ToolStripButton button = (ToolStripButton) a;
                        button.DisplayStyle = ToolStripItemDisplayStyle.Image;
                        button.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                    }
                }
                // With SizeToFit scaling, this 22x22 size sets how big the small icons are drawn.
                this.ImageScalingSize = new Size(22, 22);
            }
        }

        /// <summary>
        /// This handler and the ones after it do nothing locally. Each builds an AppActionEventArgs
        /// with one eAppAction and hands it to FireAppToolbarEvent, so the observers decide what
        /// the action means.
        /// </summary>
        void tsLabelPrintEnable_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.LabelPrintEnable));
        }

        void tsLabelPicker_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.LabelPicker));
        }

        void tsToBack_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ShapeToBack));
        }

        void tsToFront_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ShapeToFront));
        }
        void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.FileNew));
        }

        void toolStripButtonOpen_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.FileOpen));
        }

        void toolStripButtonDelete_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ShapeDelete));
        }

        void toolStripButtonPaste_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ShapePaste));
        }

        /// <summary>
        /// Undo maps to EditUndo, while Copy, Paste, Delete and the ordering buttons map to shape
        /// actions.
        /// </summary>
        void Undo_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.EditUndo));
        }

        void toolStripButtonCopy_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ShapeCopy));
        }

        void toolStripButtonPrint_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.FilePrint));
        }

        void toolStripButtonPreview_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.FilePrintPreview));
        }

        void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.FileSave));
        }

        void toolStripButtonZoom100_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ViewZoom100));
        }

        void toolStripButtonZoomOut_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ViewZoomOut));
        }

        void toolStripButtonZoomIn_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ViewZoomIn));
        }

        /// <summary>
        /// UpdateToolbarStatus keeps the Previous and Next buttons enabled from the document's
        /// HasPrevLabel and HasNextLabel.
        /// </summary>
        void toolStripButtonPrev_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ViewPrevLabel));
        }

        void toolStripButtonNext_Click(object sender, EventArgs e)
        {
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ViewNextLabel));
        }
        /// <summary>
        /// Fit-to-window is a toggle. Checked is flipped before the event fires, so observers
        /// receive the new state as the second argument: true means fit mode has just been turned
        /// on. UpdateViewbarStatus may later reset Checked from a DisplayOption.
        /// </summary>
        void viewFitToWindowClick(object sender, EventArgs e)
        {
            viewFitToWindow.Checked = !viewFitToWindow.Checked;
            FireAppToolbarEvent(this, new AppActionEventArgs(eAppAction.ViewFitToWindow, viewFitToWindow.Checked));
        }
        // Method by other objects for sending a AppToolbar event
        public void FireAppToolbarEvent(Object sender, AppActionEventArgs e)
        {
            // Raising the event with no subscribers would throw, so a click made while no observer
            // is registered is simply dropped. The method is public, so other objects can inject
            // an action as if a button had been pressed.
            if (appToolbarEvent != null)
            {
                // Observers are called synchronously, in the order they subscribed.
                appToolbarEvent(sender, e);
            }
        }
        #endregion
        #region Observer methods
        public void AddToolbarObserver(IAppToolbarObserver toolbarObserver)
        {
            // Adding the same observer twice subscribes it twice, and it then receives every event
            // twice.
            appToolbarEvent += new AppToolbarEventHandler(toolbarObserver.OnAppToolbarEvent);
        }
        public void RemoveToolbarObserver(IAppToolbarObserver toolbarObserver)
        {
            // Removal works because delegates compare equal by target and method, so this new
            // wrapper matches the one that was added. Each call removes one subscription, and
            // removing an observer that was never added does nothing.
            appToolbarEvent -= new AppToolbarEventHandler(toolbarObserver.OnAppToolbarEvent);
        }
        #endregion
        #region Internal Methods
        /// <summary>
        /// The sender is cast to a menu item because only the three popup items are wired to this
        /// handler. Choosing Small forces both Large and text off. Choosing Large turns Small off
        /// but keeps the text setting. Choosing text toggles it. For example, picking Small and
        /// then Large leaves text off until the text item is clicked again.
        /// </summary>
        protected void ToolbarPopupHandler(Object sender, EventArgs e)
        {
            ToolStripMenuItem item;
            item = (ToolStripMenuItem)sender;
            if (item == this.smallIconItem)
            {
                this.smallIconItem.Checked = true;
                this.largeIconItem.Checked = false;
                this.showMenuText.Checked = false;
            }
            else if (item == this.largeIconItem)
            {
                this.largeIconItem.Checked = true;
                this.smallIconItem.Checked = false;
            }
            else if (item == this.showMenuText)
            {
                this.showMenuText.Checked = !this.showMenuText.Checked;
            }
            // Each choice is applied immediately and then written to settings, so a later
            // LoadDisplayOption restores it.
            this.UpdateDisplayOption();
            this.SaveDisplayOption();
        }
        /// <summary>
        /// Read-only view of the fit-to-window toggle state.
        /// </summary>
        public bool ViewFitToWindow
        {
            get
            {
                return this.viewFitToWindow.Checked;
            }
        }
        /// <summary>
        /// This property and the Enable properties below expose a single button's Enabled flag.
        /// UpdateToolbarStatus, OnDocChanged or LabelChanged can overwrite values set here the next
        /// time they run.
        /// </summary>
        public bool EnableSave
        {
            get
            {
                return this.toolStripButtonSave.Enabled;
            }
            set
            {
                this.toolStripButtonSave.Enabled = value;
            }
        }
        public bool EnablePreview
        {
            get
            {
                return this.toolStripButtonPreview.Enabled;
            }
            set
            {
                this.toolStripButtonPreview.Enabled = value;
            }
        }
        public bool EnablePrint
        {
            get
            {
                return this.toolStripButtonPrint.Enabled;
            }
            set
            {
                this.toolStripButtonPrint.Enabled = value;
            }
        }
        public bool EnableCopy
        {
            get
            {
                return this.toolStripButtonCopy.Enabled;
            }
            set
            {
                this.toolStripButtonCopy.Enabled = value;
            }
        }
        public bool EnablePaste
        {
            get
            {
                return this.toolStripButtonPaste.Enabled;
            }
            set
            {
                this.toolStripButtonPaste.Enabled = value;
            }
        }
        public bool EnableDelete
        {
            get
            {
                return this.toolStripButtonDelete.Enabled;
            }
            set
            {
                this.toolStripButtonDelete.Enabled = value;
            }
        }
        public bool EnablePrevLabel
        {
            get
            {
                return this.toolStripButtonPrev.Enabled;
            }
            set
            {
                this.toolStripButtonPrev.Enabled = value;
            }
        }
        public bool EnableNextLabel
        {
            get
            {
                return this.toolStripButtonNext.Enabled;
            }
            set
            {
                this.toolStripButtonNext.Enabled = value;
            }
        }
        #endregion
        #region Implements IDocObserver members
        /// <summary>
        /// After a file is opened or a new file is created, the save and shape-editing buttons are
        /// turned off whatever the sender is, and the method returns before the full update. For
        /// other actions, only a TemplateDocument sender refreshes the toolbar, and the view
        /// buttons are refreshed only when actionData is a DisplayOption.
        /// </summary>
        public void OnDocChanged(Object sender, DocEventArgs e)
        {
            if (e.action == eDocAction.FileOpened || e.action == eDocAction.FileNewOpened)
            {
                this.toolStripButtonSave.Enabled = false; // there is no need to save a page that is just open
                this.toolStripButtonDelete.Enabled = false;
                this.toolStripButtonCopy.Enabled = false;
                this.toolStripButtonPaste.Enabled = false;
                return;
            }
            // The casts below need a TemplateDocument, so any other sender is ignored.
            if (!(sender is TemplateDocument))
            {
                return;
            }

            this.UpdateToolbarStatus((TemplateDocument)sender);

            if (e.actionData != null && e.actionData is DisplayOption)
            {
                this.UpdateViewbarStatus((TemplateDocument)sender, (DisplayOption)e.actionData);
            }
        }
        #endregion
        #region ITabActivatedObserver members
        /// <summary>
        /// Only a WorkspaceController sender gives access to the selected tab. Any other sender is
        /// treated as having no document, which disables the buttons.
        /// </summary>
        public void OnTabActivatedEvent(Object sender, EventArgs e)
        {
            if (sender is WorkspaceController)  // make sure we are here because of it
            {
                WorkspaceController wsController = (WorkspaceController)sender;
                ILabelPage page = wsController.GetSelectedTab();
                // A null document from the tab takes UpdateToolbarStatus's disable-all branch, and
                // the view buttons are then cleared by the null call below.
                this.UpdateToolbarStatus((TemplateDocument)page.GetLabelDoc());
                if (page.GetLabelDoc() == null)
                {
                    this.UpdateViewbarStatus(null, null);
                }
                else
                {
                    // Passes the tab's own GraphicsOption so the zoom buttons reflect that tab's
                    // zoom state.
                    this.UpdateViewbarStatus((TemplateDocument)page.GetLabelDoc(), page.GraphicsOption);
                }
            }
            else
            {
                this.UpdateToolbarStatus(null);
                this.UpdateViewbarStatus(null, null);
            }
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// A null value leaves every button unchanged. In fit mode, the fit button is enabled and
        /// checked and the three zoom buttons are disabled. Otherwise fit is unchecked and each
        /// zoom button follows its CanZoom check. This overload does not set the fit button's
        /// Enabled flag outside fit mode; UpdateToolbarStatus handles that.
        /// </summary>
        public void UpdateViewbarStatus(DisplayOption value)
        {
            if (value != null)
            {
                if (value.ViewFitToWindow)
                {
                    this.viewFitToWindow.Enabled = true;
                    this.viewFitToWindow.Checked = true;
                    this.toolStripButtonZoom100.Enabled = false;
                    this.toolStripButtonZoomIn.Enabled = false;
                    this.toolStripButtonZoomOut.Enabled = false;
                    return;
                }
                this.viewFitToWindow.Checked = false;

                if (value.CanZoom100())
                {
                    this.toolStripButtonZoom100.Enabled = true;
                }
                else
                {
                    this.toolStripButtonZoom100.Enabled = false;
                }
                if (value.CanZoomIn())
                {
                    this.toolStripButtonZoomIn.Enabled = true;
                }
                else
                {
                    this.toolStripButtonZoomIn.Enabled = false;
                }
                if (value.CanZoomOut())
                {
                    this.toolStripButtonZoomOut.Enabled = true;
                }
                else
                {
                    this.toolStripButtonZoomOut.Enabled = false;
                }
            }
        }

        /// <summary>
        /// A null document disables the view buttons, the label picker and the print toggle. In
        /// every case the method then passes value to the one-argument overload, which does nothing
        /// when value is null.
        /// </summary>
        public void UpdateViewbarStatus(TemplateDocument doc, DisplayOption value)
        {
            if (doc == null)
            {
                this.viewFitToWindow.Checked = false;
                this.viewFitToWindow.Enabled = false;
                this.toolStripButtonZoom100.Enabled = false;
                this.toolStripButtonZoomIn.Enabled = false;
                this.toolStripButtonZoomOut.Enabled = false;
                this.tsLabelPicker.Enabled = false;
                this.tsLabelPrintEnable.Enabled = false;
            }
            this.UpdateViewbarStatus(value);
        }

        /// <summary>
        /// A null document disables every button, but the ID label text is left as it was.
        /// Otherwise Save follows Modified; Copy, Delete, ToFront and ToBack follow HasActiveShape;
        /// Paste follows the shared copy buffer; Previous and Next follow the document; and Undo
        /// follows the UndoHandler. The zoom buttons are not touched here and are left to
        /// UpdateViewbarStatus.
        /// </summary>
        public void UpdateToolbarStatus(TemplateDocument doc)
        {
            if (doc == null || doc == null)
            {
                this.toolStripButtonSave.Enabled = false;
                this.toolStripButtonPreview.Enabled = false;
                this.toolStripButtonPrint.Enabled = false;
                this.tsUndo.Enabled = false;
                this.toolStripButtonCopy.Enabled = false;
                this.toolStripButtonPaste.Enabled = false;
                this.toolStripButtonDelete.Enabled = false;
                this.tsToFront.Enabled = false;
                this.tsToBack.Enabled = false;
                this.viewFitToWindow.Enabled = false;
                this.toolStripButtonZoom100.Enabled = false;
                this.toolStripButtonZoomIn.Enabled = false;
                this.toolStripButtonZoomOut.Enabled = false;
                this.toolStripButtonPrev.Enabled = false;
                this.toolStripButtonNext.Enabled = false;
                this.tsLabelPicker.Enabled = false;
                this.tsLabelPrintEnable.Enabled = false;
                return;
            }
            this.tsLabelPicker.Enabled = true;
            this.tsLabelPrintEnable.Enabled = true;
            this.viewFitToWindow.Enabled = true;
            // doc.Current is the label being shown. Its PrintEnabled flag picks the icon and text,
            // so the button displays the current state rather than a fixed caption.
            if (doc.Current.PrintEnabled)
            {
                this.tsLabelPrintEnable.Image = global::LandaRix.Properties.Resources.PrintEnableOn;
                this.tsLabelPrintEnable.Text = "Print Enabled";
            }
            else
            {
                this.tsLabelPrintEnable.Image = global::LandaRix.Properties.Resources.PrintEnableOff;
                this.tsLabelPrintEnable.Text = "Print Disabled";
            }
            if (doc.Modified == true)
            {
                this.toolStripButtonSave.Enabled = true;
            }
            else
            {
                this.toolStripButtonSave.Enabled = false;
            }
            this.toolStripButtonPreview.Enabled = true;
            this.toolStripButtonPrint.Enabled = true;
            if (doc.HasActiveShape())
            {
                this.toolStripButtonCopy.Enabled = true;
                this.toolStripButtonDelete.Enabled = true;
                this.tsToFront.Enabled = true;
                this.tsToBack.Enabled = true;
            }
            else
            {
                this.toolStripButtonCopy.Enabled = false;
                this.toolStripButtonDelete.Enabled = false;
                this.tsToFront.Enabled = false;
                this.tsToBack.Enabled = false;
            }

            if (CopyHandler.Instance.HasCopiedData)
            {
                this.toolStripButtonPaste.Enabled = true;
            }
            else
            {
                this.toolStripButtonPaste.Enabled = false;
            }

            if (doc.HasNextLabel())
            {
                this.toolStripButtonNext.Enabled = true;
            }
            else
            {
                this.toolStripButtonNext.Enabled = false;
            }

            if (doc.HasPrevLabel())
            {
                this.toolStripButtonPrev.Enabled = true;
            }
            else
            {
                this.toolStripButtonPrev.Enabled = false;
            }

            this.tsUndo.Enabled = UndoHandler.GetInstance.UndoAvailable;
            // F0 formats the numbers without decimals. For example, LabelNumber 3 and Count 5 give
            // "Label 3 of 5".
            this.toolStripLabelID.Text = String.Format("Label {0:F0} of {1:F0}", doc.LabelNumber, doc.Count);
        }
        #endregion
        #region LabelEvents

        /// <summary>
        /// An UpdateDisplay action from an AppProperty, or an All or ShapeObjectChanged action,
        /// enables Save. EnableUndo and ClearUndo refresh Undo. The second if is independent, so an
        /// All action both enables Save and refreshes the shape buttons.
        /// </summary>
        public void LabelChanged(Object sender, LabelEventArgs e)
        {
            if (sender is AppProperty && e.action == eLabelAction.UpdateDisplay)
            {
                this.toolStripButtonSave.Enabled = true;
            }
            else if (e.action == eLabelAction.All || e.action == eLabelAction.ShapeObjectChanged)
            {
                this.toolStripButtonSave.Enabled = true;
            }
            else if (e.action == eLabelAction.EnableUndo || e.action == eLabelAction.ClearUndo)
            {
                this.tsUndo.Enabled = UndoHandler.GetInstance.UndoAvailable;
            }
            if (e.action == eLabelAction.All || e.action == eLabelAction.ShapeActivated || e.action == eLabelAction.ShapeDeactivated) 
            {
                // The document is taken from the selected tab of the workspace controller carried
                // in the event args, not from the sender.
                this.UpdateShapeButtons((TemplateDocument)e.wsController.GetSelectedTab().GetLabelDoc());
            }
        }
        #endregion
        /// <summary>
        /// The constructor does not call this. Until it runs, the popup's default checks are in
        /// effect but have not yet been applied to the buttons.
        /// </summary>
        public void LoadDisplayOption()
        {
            this.smallIconItem.Checked = global::LandaRix.Properties.Settings.Default.TBSmallIcon;
            this.largeIconItem.Checked = global::LandaRix.Properties.Settings.Default.TBLargeIcon;
            this.showMenuText.Checked = global::LandaRix.Properties.Settings.Default.TBShowText;
            UpdateDisplayOption();
        }

        /// <summary>
        /// Copies the three check states into user settings and persists them with Save.
        /// </summary>
        public void SaveDisplayOption()
        {
            global::LandaRix.Properties.Settings.Default.TBSmallIcon = this.smallIconItem.Checked;
            global::LandaRix.Properties.Settings.Default.TBLargeIcon = this.largeIconItem.Checked;
            global::LandaRix.Properties.Settings.Default.TBShowText = this.showMenuText.Checked;
            global::LandaRix.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Uses finer rules than HasActiveShape in UpdateToolbarStatus: Copy and Delete need at
        /// least one active shape, while ToFront and ToBack need exactly one. For example, with 2
        /// active shapes Copy and Delete are enabled and the ordering buttons are disabled. A null
        /// document returns without changing anything.
        /// </summary>
        private void UpdateShapeButtons(TemplateDocument doc)
        {
            if (doc == null)
            {
                return;
            }
            int count = doc.ActiveShapeCount();
            bool tf = (count > 0);
            this.toolStripButtonDelete.Enabled = tf;
            this.toolStripButtonCopy.Enabled = tf;
            if (CopyHandler.Instance.HasCopiedData)
            {
                this.toolStripButtonPaste.Enabled = true;
            }
            else
            {
                this.toolStripButtonPaste.Enabled = false;
            }

            tf = (count == 1);
            this.tsToBack.Enabled = tf;
            this.tsToFront.Enabled = tf;
        }
    }
}
