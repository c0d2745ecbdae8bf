using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Schema;

namespace LandaRix
{
    /// <summary>
    /// The editor that will design the template.
    /// </summary>
    public class TemplateEditor : PreviewEditor, IRectTrackerAction, ITemplatePropertyObserver, 
        IGroupPropertyObserver, IPaperSizeObserver
    {
        public static bool ALERT_MSG = true;
        public static bool NO_ALERT_MSG = false;

        delegate void TemplateEditorEventHandler(object sender, EventArgs e);
        private PaperSize sheetSize;

        // The paper size of the label sheet in inch.
        private SizeF paperSizeInch;
        private float zoomPercent = 70.0f;
        private HorizontalRuler horizRuler;
        private VerticalRuler vertRuler;
        private RectTracker focusTracker;

        // we need different object for each selected id. If we just refresh
        // the property object for the group selected, the dialog just do not refresh
        // itself.
        // We have to do the same thing for the paper size, although this may not be
        // necessary.
        private GroupLabelProperty groupProperty = new GroupLabelProperty();
        private PaperSizeProperty paperSizeProperty = new PaperSizeProperty();

        /// <summary>
        /// Constructor.
        /// </summary>
        public TemplateEditor()
        {
            // Data member initialization.
            focusTracker = new RectTracker( this, this );
            // The focus tracker only moves labels; resizing is done per label through SizeLabel.
            focusTracker.AllowSizing = false;       // Disable the sizing function.

            groupProperty.AddObserver(this);
            paperSizeProperty.AddObserver(this);
            drawOuterBorder = false;

            // The rulers are created here. SetPaperSize must run before the first paint or mouse
            // event, because those read the rulers.
            SetPaperSize(UnitConverter.GetPagerSize());
        }

        /// <summary>
        /// Set the paper size in inch.
        /// The PaperSize inherent from TrackerObjectProperty has the
        /// size in the measure unit of point - 1/750 of an inch.
        /// </summary>
        /// <param name="psize">The new paper size in inch.</param>
        void SetPaperSize(System.Drawing.SizeF psize)
        {
            paperSizeInch = psize;
            horizRuler = new HorizontalRuler(psize);
            vertRuler = new VerticalRuler(psize);
            groupProperty.PaperSize = psize;
        }


        /// <summary>
        /// Let the user access the TemplateDocument from outside.
        /// </summary>
        public EditTemplateDocument EditDocument
        {
            get
            {
                return (EditTemplateDocument)LabelDocument;
            }
        }

        /// <summary>
        /// Declare the event of TemplateChanged.
        /// </summary>
        private event TemplateEditorEventHandler
         TemplateChanged;

        /// <summary>
        /// Add an observer to the observer list.
        /// </summary>
        /// <param name="listener"></param>
        public void AddObserver(ITemplateEditorObserver listener)
        {
            TemplateChanged +=
                new TemplateEditorEventHandler(listener.OnTemplateEditorChanged);
        }

        /// <summary>
        /// Remove the observer from the list.
        /// </summary>
        /// <param name="listener"></param>
        public void RemoveObserver(ITemplateEditorObserver listener)
        {
            TemplateChanged -=
                new TemplateEditorEventHandler(listener.OnTemplateEditorChanged);
        }

        /// <summary>
        /// Notify observers. The event may be fired when Template is 
        /// selected, moved, resized, or a new template loaded.
        /// </summary>
        /// <param name="sender"></param>
        public void FireTemplateEditorChanged(object sender)
        {
            if (TemplateChanged != null)
                TemplateChanged(sender, EventArgs.Empty);
        }

        public override void SetData(TemplateDocument data)
        {
            if (data == null)
                return;
            LabelDocument = data;

            // Update the graphics option.
            graphicsOption.ViewFitToWindow = true;
            OuterLabelMargin = 0.0f;
        }

        #region Editor drawing

        protected override void OnPaint( PaintEventArgs e )
        {
            if (LabelDocument == null)
                return;

            Graphics g = e.Graphics;
            System.Drawing.Drawing2D.GraphicsState gState = g.Save();
            g.SmoothingMode = SmoothingMode.HighQuality;

            float zoom = ScaleDisplay(g);

            horizRuler.DrawRuler(g);
            vertRuler.DrawRuler(g);
            DrawGrid(g);

            // For offsetting the client area when drawing.
            g.TranslateTransform(horizRuler.RulerSize, horizRuler.RulerSize);

            GraphicsPath path = new GraphicsPath();
            RectangleF sheetBounds = new RectangleF(0.0f, 0.0f, 
                paperSizeInch.Width, paperSizeInch.Height);
            path.AddRectangle(sheetBounds);
            g.Clip = new Region(path);

            // Selection frames are drawn only when more than one label is selected; a single label
            // shows the focus tracker instead.
            bool paintSelect = SelectedLabelCount() > 1;
            
            foreach (LabelNode labelNode in LabelDocument)
            {
                DrawLabelLayout(g, labelNode, Color.White, Color.Black,
                    Properties.Settings.Default.LabelControlBgColor);

                if (paintSelect && labelNode.Selected)
                    RectTracker.PaintSelectRect(g, 
                        labelNode.GetLabelBounds(), 4);
            }

            if (LabelDocument.HasCurrent)
                focusTracker.Paint(g);

            g.Restore(gState);
        }

        /// <summary>
        /// Overrided from the Control.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnParentSizeChanged(object sender, EventArgs e)
        {
            ResizeEditor();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.FillRectangle(Brushes.White, this.ClientRectangle);
            ControlPaint.DrawBorder3D(g, ClientRectangle);
        }

        #endregion


        // Scale the page to be displayed according to the Zoom Percent.
        protected override float ScaleDisplay(Graphics g)
        {
            g.PageUnit = GraphicsUnit.Inch;
            SetPageScale(g, zoomPercent / 100);
            return g.PageScale; 
        }


        #region Mouse and keyboard interactions

        /// <summary>
        /// Processing the mouse events.  Select the label if mouse is on it;
        /// deselect all labels if mouse is not on any label.
        /// </summary>
        /// <param name="e">Mouse event parameters.</param>
        protected override void OnMouseDown( MouseEventArgs e )
        {
            this.Focus();
            PointF ptf = ToInch( e.X, e.Y );
            bool pointOnTracker = focusTracker.PointOnTracker( ptf );
            LabelNode ln = MouseOnLabel(ptf);
            if (ln == null)
            {
                // A click on empty space clears the selection. The tracker still gets the point so
                // it can start a rubber-band group selection.
                this.Capture = false;
                SetLabelSelection(false);
                focusTracker.MouseDown(ptf); // group selection if any
                
                Invalidate();
                FireTemplateEditorChanged(this);
                return;
            }

            this.Capture = true;

            // Ctrl+click adds to the selection. A plain click clears the other labels unless it
            // lands on the tracker, so a group can still be dragged.
            if ((ModifierKeys & Keys.Control) != 0)
                ln.Selected = true;
            else
            {
                if (pointOnTracker == false)
                    SetLabelSelection(false);
                ln.Selected = true;
            }

            // multi-selection of labels. reset group property 
            if (SelectedLabelCount() > 1)
                groupProperty.ResetProperties();

            Invalidate();
            FireTemplateEditorChanged(this);
            // The tracker gets MouseDown last, after the selection is final, so a move or size
            // acts on the labels just selected.
            focusTracker.MouseDown(ptf);
        }

        /// <summary>
        /// Mouse move operation.
        /// The focus tracker has to be notified even if there is no 
        /// current active label so it can display itself correctly
        /// as well as being able to group multi labels.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseMove( MouseEventArgs e )
        {
            PointF ptf = ToInch( e.X, e.Y );

            // The return value is ignored here. It appears to be called only for a side effect, if
            // it has one.
            MouseOnLabel(ptf);
            // The tracker moves only while a left-button drag is captured; otherwise only the
            // cursor shape is updated.
            if (this.Capture && e.Button == MouseButtons.Left)
                focusTracker.MouseMove(ptf);
            else
                focusTracker.SetCursor(ptf);
        }

        protected override void OnMouseUp( MouseEventArgs e )
        {
            this.Capture = false;
            PointF ptf = ToInch( e.X, e.Y );
            focusTracker.MouseUp(ptf);
            focusTracker.SetCursor(ptf);
        }


        /// <summary>
        /// The arrow keys are input keys, so that they reach OnKeyDown. WinForms may ask this
        /// twice for one key press.
        /// </summary>
        protected override bool IsInputKey( Keys keyData )
        {
            if (keyData == Keys.Down || keyData == Keys.Up || keyData == Keys.Left || keyData == Keys.Right)
                return true;
            return base.IsInputKey( keyData );
        }

        protected override void OnKeyDown( KeyEventArgs e )
        {
            base.OnKeyDown( e );
            Keys keyData = e.KeyData;
            // The arrow keys nudge the selection 0.01 inch, once a key press.
            if (( keyData & Keys.Control ) == Keys.Control &&
                (( keyData & Keys.KeyCode ) == Keys.A ))
                SelectAll();
            else if (keyData == Keys.Down)      // Move Down
                MoveLabels(0, 0.01f, 0, 0);
            else if (keyData == Keys.Up)        // Move Up
                MoveLabels(0, -0.01f, 0, 0);
            else if (keyData == Keys.Left)      // Move Left
                MoveLabels(-0.01f, 0, 0, 0);
            else if (keyData == Keys.Right)     // Move Right
                MoveLabels(0.01f, 0, 0, 0);
            else if (keyData == Keys.Delete)
                DeleteSelLabels();
            else
                return;

            FireTemplateEditorChanged(this);
            this.Invalidate();
        }

        /// <summary>
        /// Change a point from ClientRectangle to the zoom percent that
        /// the user choosed.  That means compare to the page size and
        /// and determine the new point.
        /// </summary>
        /// <param name="pt"></param>
        /// <returns></returns>
        public override PointF ToInch( Point pt )
        {
            return ToInch( pt.X, pt.Y );
        }

        /// <summary>
        /// Change a point of current zoom to one of percent 100. For
        /// example, this will be used when we want to change the point
        /// of the label coordinate system deduced from the mouse location.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public override PointF ToInch( int x, int y )
        {
            Graphics g = this.CreateGraphics();
            // ScaleDisplay must run first because it sets the zoom that the pixel-to-inch maths
            // depends on.
            float zoom = ScaleDisplay(g);      // required step!

            // The client pixel is divided by DPI and then by the zoom to get inches, and the ruler
            // band is subtracted. At 96 DPI and 100% zoom with a 0.5 inch ruler, x = 144 gives 1.0
            // inch.
            float mouseX = ( x / g.DpiX ) / zoom - horizRuler.RulerSize;
            float mouseY = ( y / g.DpiY ) / zoom - horizRuler.RulerSize;
            g.Dispose();
            return new PointF( mouseX, mouseY );
        }

        /// <summary>
        /// Compute the client coordinates from the label coordinates.
        /// </summary>
        /// <param name="labelPt"></param>
        /// <returns></returns>
        public Point ToClient(PointF labelPt)
        {
            Graphics g = this.CreateGraphics();
            float zoom = ScaleDisplay(g);      // required step!

            // This is the reverse of ToInch. The result is cut to a whole pixel, so a round trip
            // can lose up to one pixel.
            float clientX = (labelPt.X + horizRuler.RulerSize) *(g.DpiX * zoom);
            float clientY = (labelPt.Y + horizRuler.RulerSize) *(g.DpiY * zoom);
            g.Dispose();
            return new Point((int)clientX, (int)clientY);
        }

        #endregion


        #region Public properties

        /// <summary>
        /// Return the name of the current active template file.
        /// This is sometimes useful when we need to get the path name of the
        /// template directory.
        /// </summary>
        public string TemplateName
        {
            get
            {
                return LabelDocument.TemplateFilename;
            }
        }

        /// <summary>
        /// Return the horizontal ruler object of this Editor.  The ruler object
        /// will be used for drawing the paper ruler of the template.
        /// </summary>
        public HorizontalRuler HRuler
        {
            get
            {
                return horizRuler;
            }
        }

        /// <summary>
        /// Rerturn the vertical ruler object of this Editor.
        /// </summary>
        public VerticalRuler VRuler
        {
            get
            {
                return vertRuler;
            }
        }

        /// <summary>
        /// The current active template paper size. Notice that the paper measurement
        /// is different from the ruler measurement which is in inch.
        /// </summary>
        public PaperSize SheetSize
        {
            get
            {
                return sheetSize;
            }
            set
            {
                sheetSize = value;

                // We need to set the Editor's paper size, which is in inch, when
                // the ReadDocument.SheetSize is changed.
                SetPaperSize(new SizeF( sheetSize.Width / 100.0f, sheetSize.Height / 100.0f ));
            }
        }

        #endregion


        #region Editor actions, including file and edit menu actions

        /// <summary>
        /// Set the label back to the default value. Do not need to save the document;
        /// however, we need to fire a LabelChanged event.
        /// </summary>
        public void SetLabelDefault()
        {
            // We use the ReadDocument.Reset() to undo the user's change to the label.
            if (LabelDocument != null)
            {
                LabelDocument.Reset();        // Reset to the loaded document
                FireTemplateEditorChanged(this);
            }
        }

        public void SaveDocument(bool alertSaveChanges)
        {
            // Nothing happens for an unmodified document, so no prompt is shown.
            if (!LabelDocument.Modified)
                return;

            if (alertSaveChanges)
            {
                DialogResult result = MessageBox.Show(Properties.Settings.Default.SaveChanges, Properties.Settings.Default.AppTitle,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result != DialogResult.Yes)
                    return;
            }

            // A system template is never saved in place; it is always saved through the save-as
            // dialog as a user template.
            if (LabelDocument.TemplateType == eTemplateType.SystemTemplate)
            {
                // FileSaveUserTemplate clears Modified itself, and only when it saved.
                FileSaveUserTemplate(null);
                return;
            }
            else if (LabelDocument.IsNewDocument)
            {
                // should pop up a dialog and let user choose where to store the 
                // new created document.
                FilePathParser fp = FileDialogUtil.TemplateFileSaveDialog(LabelDocument.TemplateFilename);
                if (fp == null)
                    return;

                LabelDocument.TemplateType = eTemplateType.UserTemplate;
                // The path is saved first, and the filename is recorded only after the save
                // returns. If FileSave throws, the old name is kept.
                LabelDocument.FileSave(fp.FullPathName);
                LabelDocument.TemplateFilename = fp.FullPathName;
            }
            else
                LabelDocument.FileSave(LabelDocument.TemplateFilename);

            LabelDocument.Modified = false;
            FireTemplateEditorChanged(this);
        }

        public void FileSaveUserTemplate(string defaultName)
        {
            FilePathParser fp;
            // The save dialog repeats until the user cancels or picks a path that is not an
            // installed read-only template.
            while (true)
            {
                fp = FileDialogUtil.TemplateFileSaveDialog(defaultName);
                if (fp == null)
                    return;

                // We do not allow user's to save to a read-only directory
                // such as the install template directory.
                if (IsTemplateFile(fp.FullPathName) == false)
                    break;

                MessageBox.Show(Properties.Settings.Default.CannotSaveOverTemplate, Properties.Settings.Default.AppTitle,
        MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            LabelDocument.TemplateType = eTemplateType.UserTemplate;
            LabelDocument.FileSave(fp.FullPathName);
            LabelDocument.TemplateFilename = fp.FullPathName;
            LabelDocument.Modified = false;
            FireTemplateEditorChanged(this);
        }

        /// <summary>
        /// Indicate if the pathname is a user template directory path.
        /// </summary>
        /// <param name="pathname"></param>
        /// <returns></returns>
        public bool IsTemplateFile(string pathname)
        {
            if (File.Exists(pathname) == false)
                return false;

            // Check if the file is read only; if it is not, that means 
            // it is a user defined template.
            if ((File.GetAttributes(pathname) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                string dirName = TemplateReposity.GetInstance.GetTemplateDirectory().ToLower();
                if (pathname.ToLower().IndexOf(dirName) >= 0)
                    return true;
                else
                    return false;
            }
            return false;
        }

        public void LoadTemplate(string filename)
        {
            LabelDocument = new EditTemplateDocument();
            LabelDocument.FileOpen(filename);
            LabelDocument.IsNewDocument = false;
            SheetSize = LabelDocument.SheetSize;
        }

        #endregion


        #region Label move, zoom in out, selection methods

        public void MoveLabel( LabelNode label, float cx, float cy )
        {
            label.Top += cy;
            label.Left += cx;
            LabelDocument.Modified = true;
        }

        /// <summary>
        /// Shrink the template to show in the editor.
        /// </summary>
        public void ZoomOut()
        {
            if (ZoomOutAvailable == false)
                return;

            zoomPercent -= 10.0f;
            FireTemplateEditorChanged(this);
            ResizeEditor();

            Properties.Settings.Default.TemplateViewZoom = zoomPercent;
        }

        /// <summary>
        /// Enlarge the template to show in the editor.
        /// </summary>
        public void ZoomIn()
        {
            if (ZoomInAvailable == false)
                return;

            zoomPercent += 10.0f;
            FireTemplateEditorChanged(this);
            ResizeEditor();

            Properties.Settings.Default.TemplateViewZoom = zoomPercent;
        }

        public void ZoomTo(float percent)
        {
            float oldPercent = zoomPercent;
            zoomPercent = percent;
            // Values outside 70..150 are ignored and the old zoom stays. The step buttons allow
            // down to 50, so ZoomTo accepts a narrower range than ZoomOut does.
            if (zoomPercent >= 70.0f && zoomPercent <= 150.0f)
            {
                FireTemplateEditorChanged(this);
                ResizeEditor();
            }
            else
                zoomPercent = oldPercent;
        }

        public bool ZoomInAvailable
        {
            get
            {
                return (zoomPercent < 150.0f);
            }
        }

        public bool ZoomOutAvailable
        {
            get
            {
                // ZoomOut steps by 10 from the 70 start, so it stops at 60 or 50 depending on the
                // current value.
                return (zoomPercent > 50.0f);
            }
        }

        /// <summary>
        /// Select all labels in the editor.
        /// </summary>
        public void SelectAll()
        {
            SetLabelSelection(true);
            if (SelectedLabelCount() > 1)
                groupProperty.ResetProperties();
            FireTemplateEditorChanged(this);
            Invalidate();
        }

        public void DeleteSelLabels()
        {
            LabelDocument.RemoveSelectedLabels();
            FireTemplateEditorChanged(this);
            this.Invalidate();
        }

        #endregion


        #region Template creation and preview methods

        /// <summary>
        /// Open an existing template if there is one available; create a new template
        /// if there are not any templates in the system.
        /// </summary>
        public bool OpenTemplate()
        {
            SaveDocument(ALERT_MSG);        // Save the current document if it has change

            string templateFile = null;
            try
            {
                using (TemplateOpenDialog dlg = new TemplateOpenDialog())
                {
                    // The dialog is owned by the first open form, so at least one form must be open.
                    if (dlg.ShowDialog(Application.OpenForms[0]) != DialogResult.OK)
                        return false;
                    templateFile = dlg.SelectedTemplateFile;
                }

                // The file is loaded into a new document. If it fails to load, the current
                // document stays in place.
                EditTemplateDocument doc = new EditTemplateDocument();
                doc.FileOpen(templateFile);

                LabelDocument = doc;

                LabelDocument.IsNewDocument = false;
                SheetSize = LabelDocument.SheetSize;

                FireTemplateEditorChanged(this);
                ResizeEditor();

                return true;
            }
            catch (Exception)
            {
                MessageBox.Show(Properties.Settings.Default.MsgOpenTemplateError + " template file '" + templateFile + "'",
                      Properties.Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public void OpenNewTemplate()
        {
            SaveDocument(ALERT_MSG);        // Save the current document if it has change

            EditTemplateDocument doc = new EditTemplateDocument();
            doc.FileNew(null);
            LabelDocument = doc;

            LabelDocument.IsNewDocument = true;
            SheetSize = PaperSizeComboBox.DefaultPaperSize();

            FireTemplateEditorChanged(this);
            ResizeEditor();
        }


        // Add a new round label to the document and initiliaze its
        // property values.
        public void AddRoundLabel(eTemplateMenuAction labelAction)
        {
            // the diameter in inch
            float diameter;
            if (labelAction == eTemplateMenuAction.NewSmallRoundLabel)
                diameter = 3.0f; // 3 inch
            else
                diameter = 4.6f;

            // The label is centred on the sheet. On 8.5 x 11 inch paper, the 3 inch disc is placed
            // at (2.75, 4.0).
            float x = (paperSizeInch.Width - diameter) / 2;
            float y = (paperSizeInch.Height - diameter) / 2;
            EditDocument.AddRoundLabel(x, y, diameter);

            LabelDocument.Modified = true;
            FireTemplateEditorChanged(this);
            this.Invalidate();
        }

        /// <summary>
        /// Add a new rectangle label to the current document.
        /// </summary>
        public void AddRectLabel()
        {
            // The center is used as the default placement.
            float x = (paperSizeInch.Width - 1.2f) / 2;
            float y = (paperSizeInch.Height - 1.2f) / 2;
            EditDocument.AddRectLabel(x, y);

            LabelDocument.Modified = true;
            FireTemplateEditorChanged(this);
            this.Invalidate();
        }

        #endregion

        /// <summary>
        /// Print the template.
        /// </summary>
        public void PrintTemplate(Form owner)
        {
            TemplatePrint printer = new TemplatePrint(owner, EditDocument);

            if (!printer.PreTask())
                return;

            ProgressDialog dlg = new ProgressDialog(owner);
            printer.AddObserver(dlg);
            dlg.SetAsynchTask(printer);

            dlg.ShowDialog(owner);
        }

        
        /// <summary>
        /// Count the selected labels.
        /// </summary>
        /// <returns></returns>
        public int SelectedLabelCount()
        {
            int count = 0;
            foreach (LabelNode node in EditDocument)
            {
                if (node.Selected)
                    count += 1;
            }
            return count;
        }

        /// <summary>
        /// Set the selection of each label node; usually is set to
        /// false when we deselect all nodes, or set to true when we
        /// select all nodes.
        /// </summary>
        public void SetLabelSelection(bool select)
        {
            foreach (LabelNode node in EditDocument)
                node.Selected = select;
        }


        /// <summary>
        /// Return the property for configuration at the current user selected
        /// state. This should be called by the editor to get the property object
        /// and initialize the property sheet.
        /// </summary>
        /// <returns></returns>
        public object GetActiveProperty()
        {
            int count = 0;
            LabelNode selected = null;
            foreach (LabelNode node in EditDocument)
            {
                if (node.Selected)
                {
                    selected = node;
                    count++;
                }
            }

            // With nothing selected, the paper-size property is returned. Events are suspended
            // while it is filled so that refreshing it does not trigger OnPaperSizeChanged.
            if (count == 0)
            {
                paperSizeProperty.SuspendEvent = true;
                paperSizeProperty.LabelSheetSize = SheetSize;
                paperSizeProperty.LabelCount = LabelDocument.Count;
                paperSizeProperty.SuspendEvent = false;
                return paperSizeProperty;
            }
            else if (count == 1)
                return selected;
            else
            {
                RectangleF bounds = ShapeBounds;
                // Events are suspended while the group box is filled so it does not move the
                // labels back through OnGroupPropertyChanged.
                groupProperty.SuspendEvent = true;
                groupProperty.LeftOffset = bounds.Left;
                groupProperty.TopOffset = bounds.Top;
                groupProperty.GroupWidth = bounds.Width;
                groupProperty.GroupHeight = bounds.Height;
                groupProperty.SuspendEvent = false;
                return groupProperty;
            }
        }

        /// <summary>
        /// Move a group of labels with offset.
        /// </summary>
        public void MoveLabels(float offsetX, float offsetY, float width, float height)
        {
            // Do nothing if no selection.
            if (SelectedLabelCount() == 0)
                return ;

            // Single label movement.
            if (SelectedLabelCount() == 1)
            {
                foreach (LabelNode label in LabelDocument)
                {
                    if (label.Selected)
                    {
                        label.Top += offsetY;
                        label.Left += offsetX;
                        if ( width > 0 )
                            label.Width = width;
                        if ( height > 0 )
                            label.Height = height;
                    }
                }
                LabelDocument.Modified = true;
                return;
            }

            // Multi label movement.
            foreach (LabelNode label in LabelDocument)
            {
                if (label.Selected)
                {
                    label.Top += offsetY;
                    label.Left += offsetX;
                    if ( width > 0 )
                        label.Width = width;
                    if ( height > 0 )
                        label.Height = height;
                }
            }

            LabelDocument.Modified = true;
        }

        public RectangleF GetSelectedLabelBounds()
        {
            RectangleF bounds = RectangleF.Empty;

            foreach (LabelNode label in EditDocument)
            {
                if (label.Selected)
                {
                    // An empty result means no selection. A first label with zero width or height
                    // also counts as empty, and the next selected label then replaces it.
                    if (bounds.IsEmpty)
                    {
                        bounds = new RectangleF(label.Left, label.Top,
                            label.Width, label.Height);
                        continue;
                    }

                    float left = bounds.Left, top = bounds.Top, right = bounds.Right,
                        bottom = bounds.Bottom;
                    if (left > label.Left)
                        left = label.Left;
                    if (top > label.Top)
                        top = label.Top;
                    if (right < (label.Left + label.Width) )
                        right = label.Left + label.Width;
                    if (bottom < (label.Top + label.Height))
                        bottom = label.Top + label.Height;

                    bounds = new RectangleF(left, top, right - left, bottom - top);
                }
            }
            return bounds;
        }

        // Resize the editor when this editor window is maximized or restored,
        // such as Form.SizeChanged event is fired.
        //
        // Resize the editor and then center the editor horizontally and
        // vertically within the parent window.
        private void ResizeEditor()
        {
            // The control's size is the sheet plus the ruler band. The ruler band's size is used
            // for both axes.
            this.Width = InchToPixel(paperSizeInch.Width + horizRuler.RulerSize);
            this.Height = InchToPixel(paperSizeInch.Height + horizRuler.RulerSize);

            // Centering the editor.
            if ( this.Parent.ClientRectangle.Width > this.Width )
                this.Left = ( this.Parent.ClientRectangle.Width - this.Width ) / 2;
            else
                this.Left = 0;

            if ( this.Parent.ClientRectangle.Height > this.Height )
                this.Top = ( this.Parent.ClientRectangle.Height - this.Height ) / 2;
            else
                this.Top = 0;

            // The parent is refreshed so the area left behind after moving the control is
            // repainted.
            this.Parent.Refresh();
        }

        /// <summary>
        /// Resize the tracked label in the direction of the current handle.
        /// </summary>
        /// <param name="labelNode"></param>
        private void SizeLabel(LabelNode labelNode, RectTracker tracker)
        {
            int iHandle = tracker.SelectHandle;
            PointF offset = tracker.AdjustedOffset;
            float left = labelNode.Left;
            float right = left + labelNode.Width;
            float top = labelNode.Top;
            float bottom = top + labelNode.Height;
            switch (iHandle)
            {
                case (int)eSelectHandle.TopLeft:
                    left += offset.X;
                    top += offset.Y; break;
                case (int)eSelectHandle.MidTop:
                    top += offset.Y; break;
                case (int)eSelectHandle.TopRight:
                    right += offset.X;
                    top += offset.Y; break;
                case (int)eSelectHandle.MidRight:
                    right += offset.X; break;
                case (int)eSelectHandle.BottomRight:
                    right += offset.X;
                    bottom += offset.Y; break;
                case (int)eSelectHandle.MidBottom:
                    bottom += offset.Y; break;
                case (int)eSelectHandle.BottomLeft:
                    left += offset.X;
                    bottom += offset.Y; break;
                case (int)eSelectHandle.MidLeft:
                    left += offset.X; break;
            }
            // When a handle is dragged past the opposite edge, the edges are swapped so width and
            // height never go negative.
            if (right < left)
            {
                float temp = right;
                right = left;
                left = temp;
            }
            if (bottom < top)
            {
                float temp = bottom;
                bottom = top;
                top = temp;
            }
            labelNode.Left = left;
            labelNode.Top = top;
            // The size is rounded to the converter's precision so repeated drags do not pile up
            // tiny float errors.
            labelNode.Width = (float)Math.Round(right - left, UnitConverter.PRECISION_POINT);
            labelNode.Height = (float)Math.Round(bottom - top, UnitConverter.PRECISION_POINT);

            LabelDocument.Modified = true;
            
            // When the cursor has left the dragged handle, it is moved back to the handle's centre
            // and the tracker's last point is reset. Without this the next mouse offset would be
            // measured from the old position.
            RectangleF hrect = focusTracker.GetHandleRectangle(focusTracker.SelectHandle);
            Point pt = PointToClient(Cursor.Position);
            PointF trackerLoc = ToInch(pt);
            if (hrect.Contains(trackerLoc))
                return;

            trackerLoc = hrect.Location;

            trackerLoc.X += hrect.Width / 2;
            trackerLoc.Y += hrect.Height / 2;
            focusTracker.ResetLastPoint(trackerLoc);
            Cursor.Position = PointToScreen(ToClient(trackerLoc));
        } // SizeLabel

        /// <summary>
        /// Determine whether mouse is on a label in the Editor.
        /// </summary>
        /// <param name="ptf"></param>
        /// <returns></returns>
        protected LabelNode MouseOnLabel( PointF ptf )
        {
            Pen whitePen = new Pen(Color.White, UnitConverter.PixelToInch(1) );
            // Labels are hit-tested from last to first, so the label drawn on top is the one
            // picked. A point on a label's edge counts as a hit.
            System.Collections.IEnumerator enumerator = LabelDocument.ReverseEnumerator();
            while ( enumerator.MoveNext() )
            {
                LabelNode labelNode = (LabelNode)enumerator.Current; 
                RectangleF rect = new RectangleF(labelNode.Left, labelNode.Top, labelNode.Width, labelNode.Height);

                if ( ptf.X >= rect.Left && ptf.X <= ( rect.Left + rect.Width ) &&
                    ptf.Y >= rect.Top && ptf.Y <= ( rect.Top + rect.Height) )
                {
                    return labelNode;
                }
            }
            return null;
        }


        /// <summary>
        /// Draw the grid on the Editor.  The grid serves for helping user
        /// to layout the label.
        /// </summary>
        /// <param name="g"></param>
        private void DrawGrid(Graphics g)
        {
            Pen gridPen = new Pen(Color.LightGray, UnitConverter.PixelToInch(1));
            PointF ptStart = new PointF(0, 0), ptEnd = new PointF(0, 0);

            // Grid lines start 3 pixels past the ruler band and end at the sheet edge. The
            // positions come from the ruler's own tick positions.
            ptStart.Y = horizRuler.RulerSize + UnitConverter.PixelToInch(3);
            ptEnd.Y = horizRuler.RulerSize + paperSizeInch.Height;

            // Draw the horizontal grid
            foreach (double pointPosition in horizRuler)
            {
                ptStart.X = (float)pointPosition;
                ptEnd.X = ptStart.X;
                g.DrawLine(gridPen, ptStart, ptEnd);
            }

            ptStart.X = horizRuler.RulerSize + UnitConverter.PixelToInch(3);
            ptEnd.X = paperSizeInch.Width + horizRuler.RulerSize;

            // Draw the vertical grid
            foreach (double pointPosition in vertRuler)
            {
                ptStart.Y = (float)pointPosition;
                ptEnd.Y = ptStart.Y;
                g.DrawLine(gridPen, ptStart, ptEnd);
            }
        }


        #region Observer handlers from label property, group property, and paper property

        // Observer function when the label's property changes. An event will be fired
        // to notify all observers.
        public void OnTemplatePropertyChanged(object sender, EventArgs e)
        {
            TemplateProperty property = (TemplateProperty)sender;
            if (!(property.PropertyObject is LabelNode))
                return;
            LabelDocument.Modified = true;

            LabelNode label = (LabelNode)property.PropertyObject;
            // A label number that is unchanged or outside 1..Count is not swapped. The property
            // change still marks the document modified and repaints.
            if (label.NewLabelNumber == label.Id || label.NewLabelNumber < 1 ||
                label.NewLabelNumber > LabelDocument.Count )
            {
                FireTemplateEditorChanged( this );
                this.Invalidate();
                return;
            }

            // Swapping exchanges the two labels' numbers, so numbers stay unique and keep running
            // from 1 to Count.
            LabelDocument.SwapLabel(label.Id, label.NewLabelNumber);
            FireTemplateEditorChanged( this );
            this.Invalidate();
        }

        /// <summary>
        /// The observer function from tracker to editor.
        /// </summary>
        /// <param name="sender"></param>
        public virtual void TrackerFireActionEvent(Object sender)
        {
            // Only a RectTracker may call this; any other sender throws.
            if (sender as RectTracker == null)
                throw new Exception("Invalid sender parameter of the TemplateEditor.TrackerFireEvent");

            RectTracker tracker = (RectTracker)sender;
            foreach (LabelNode label in LabelDocument)
            {
                if (label.Selected)
                {
                    // Every selected label gets the same tracker offset, so a group moves or
                    // resizes together.
                    if (tracker.SelectMode == eSelectMode.Size)
                        SizeLabel(label, tracker);
                    else if (tracker.SelectMode == eSelectMode.Move)
                        MoveLabel(label, tracker.AdjustedOffset.X, tracker.AdjustedOffset.Y);
                }
            }
            FireTemplateEditorChanged(this);
            this.Invalidate();
        }


        public virtual ArrayList GetAreaPoints()
        {
            return null;
        }


        [Browsable(false)]
        public virtual RectangleF ShapeBounds
        {
            get
            {
                return GetSelectedLabelBounds();
            }
        }

        /// <summary>
        /// Change the group label's position, dimension, number of columns,
        /// and etc. All label objects within or part of the bounds will be
        /// affected by this change.
        /// </summary>
        /// <param name="sender"></param>
        public void OnGroupPropertyChanged(object sender)
        {
            GroupLabelProperty prop = (GroupLabelProperty)sender;

            // The offsets are computed against the bounds before the move. For example, a
            // LeftOffset of 2.0 with a current left of 1.5 moves every selected label 0.5 inch
            // right.
            float offsetX = prop.LeftOffset - ShapeBounds.Left;
            float offsetY = prop.TopOffset - ShapeBounds.Top;

            float newWidth = NumberUtility.StringToFloat(prop.LabelWidth);
            float newHeight = NumberUtility.StringToFloat(prop.LabelHeight);
            // An invalid width or height becomes 0, and MoveLabels leaves the size unchanged when
            // it gets 0.
            if (newWidth == NumberUtility.INVALID_NUMBER_FLOAT)
                newWidth = 0;
            if (newHeight == NumberUtility.INVALID_NUMBER_FLOAT)
                newHeight = 0;

            MoveLabels(offsetX, offsetY, newWidth, newHeight);

            #region Column and row spacing
            // The start is read again after MoveLabels, so the grid begins at the group's new
            // top-left corner.
            float startX = ShapeBounds.Left, startY = ShapeBounds.Top;
            int nrColumns = NumberUtility.StringToInt(prop.NumberOfColumns);
            float spaceAcross = NumberUtility.StringToFloat(prop.SpaceAcross);
            float spaceDown = NumberUtility.StringToFloat(prop.SpaceDown);
            // Stops after the move and resize only when both spacings are invalid or the column
            // count is invalid or not positive. A zero or negative count would make the modulo
            // below fail or never wrap, so it must be refused here.
            if ( spaceAcross == NumberUtility.INVALID_NUMBER_FLOAT &&
                spaceDown == NumberUtility.INVALID_NUMBER_FLOAT ||
                nrColumns == NumberUtility.INVALID_NUMBER_INT ||
                nrColumns <= 0)
            {
                FireTemplateEditorChanged(this);
                Invalidate();
                return;
            }
            if (spaceAcross == NumberUtility.INVALID_NUMBER_FLOAT)
                spaceAcross = 0;
            if (spaceDown == NumberUtility.INVALID_NUMBER_FLOAT)
                spaceDown = 0;
            
            float left = startX;
            float top = startY;

            int i = 0;      // selected label index
            int j = 0;      // label pseudo index
            bool sizeOverflow = false;
            ArrayList labelPosition = new ArrayList();
            bool isFirstRow = true;
            // Lays the selected labels out in rows of nrColumns, in document order; unselected
            // labels are skipped and keep their place. i walks every label, j counts only the
            // selected ones, and labelPosition maps j to i so a later row can find the label above
            // it.
            while (i < LabelDocument.LabelNodes.Count)
            {
                if (!LabelDocument.GetLabelNode(i).Selected)
                {
                    i++;
                    continue;
                }

                labelPosition.Add(i.ToString());

                if (!isFirstRow)
                {
                    // The label directly above is nrColumns selected labels back. With 3 columns,
                    // the 5th selected label (j = 4) sits under entry 1 of labelPosition, and its
                    // top is that label's bottom plus spaceDown.
                    int previousRow = j - nrColumns;
                    previousRow = int.Parse((string)labelPosition[previousRow]);
                    top = LabelDocument.GetLabelNode(previousRow).Top +
                        LabelDocument.GetLabelNode(previousRow).Height + spaceDown;
                }

                // A label is placed only if it ends before the paper's right and bottom edges.
                // Otherwise it stays where it is, and the overflow message is shown once all
                // labels have been handled.
                if ((left + LabelDocument.GetLabelNode(i).Width < paperSizeInch.Width) &&
                    (top + LabelDocument.GetLabelNode(i).Height < paperSizeInch.Height))
                {
                    LabelDocument.GetLabelNode(i).Left = left;
                    LabelDocument.GetLabelNode(i).Top = top;
                } 
                else
                    sizeOverflow = true;

                // left moves on even when the label was not placed, so the rest of the row keeps
                // its column positions.
                left += LabelDocument.GetLabelNode(i).Width + spaceAcross;

                j++;
                // After every nrColumns selected labels, go back to the start column and fetch
                // tops from the row above from now on.
                if( j % nrColumns == 0)
                {
                    left = startX;
                    isFirstRow = false;
                }
                i++;
            }

            FireTemplateEditorChanged(this);
            Invalidate();

            if (sizeOverflow)
                MessageBox.Show(Properties.Settings.Default.MsgSpacingError,
                    Properties.Settings.Default.AppTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            #endregion
        }

        /// <summary>
        /// Change sheet property of the template.
        /// </summary>
        /// <param name="sender"></param>
        public void OnPaperSizeChanged(object sender)
        {
            PaperSizeProperty prop = (PaperSizeProperty)sender;
            // Setting SheetSize updates paperSizeInch first. SetPaperSize then rebuilds the rulers
            // from that value, so these two steps must stay in this order.
            SheetSize = prop.LabelSheetSize;
            LabelDocument.SheetSize = sheetSize;

            SetPaperSize(paperSizeInch);
            LabelDocument.Modified = true;

            // We need to make sure the old labels are still inside the paper.
            foreach(LabelNode label in LabelDocument)
            {
                // After the paper shrinks, a label that starts past the new edge is pulled in so
                // at least 0.25 inch of it stays on the sheet. Only Left and Top are clamped; the
                // size is left alone.
                if (label.Left > (paperSizeInch.Width - 0.25f) )
                    label.Left = paperSizeInch.Width - 0.25f;
                if (label.Top > (paperSizeInch.Height - 0.25f) )
                    label.Top = paperSizeInch.Height - 0.25f;
            }

            ResizeEditor();
        }

        #endregion
    }
    /// <summary>
    /// A singlton pattern to contain the copy data for copy and paste.
    /// Any class who wants to access the copied data gets the single
    /// instance from the static Instance field.
    /// </summary>
    public class CopyHandler : IEnumerable
    {
        /// <summary>
        /// This is a single shared instance. The constructor is private, so no other instance can
        /// be made.
        /// </summary>
        public static CopyHandler Instance = new CopyHandler();
        private ArrayList copyData = new ArrayList();

        private CopyHandler()
        {
        }
        /// <summary>
        /// Indicate if there are copied objects.  The "has copied" operation is independant
        /// of the active shape, so active shape can be fine tune after paste without
        /// dependancy of copied data.
        /// </summary>
        public bool HasCopiedData
        {
            get
            {
                return (copyData.Count > 0);
            }
        }

        // Copy the active shape objects and store them in the copy array list.
        public void CopyShapes(LabelNode label)
        {
            // Each copy replaces the earlier one. Only the active shapes are cloned, so later
            // edits to the label do not change the copied data.
            Clear();            // Clean the previous data
            foreach(ShapeObject shape in label)
            {
                if (shape.Active)
                    copyData.Add(shape.Clone());
            }

            // All UI should update their availability according to the copy state.
            AppEventDispatch.Instance.FireLabelEvent(this, eLabelAction.ShapeActivated);
        }

        public void Clear()
        {
            copyData.Clear();
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < copyData.Count; i++)
                yield return copyData[i];
        }
    }


    /// <summary>
    /// TemplateMenuEventArgs stores the argument data for these events:
    /// OnCreatingTemplate, OnDeletingTemplate, OnShapeLibraryMenu, OnPrinting,
    /// OnExitingApp. 
    /// </summary>
    public class TemplateMenuEventArgs : EventArgs
    {
        public eTemplateMenuAction action;

        public TemplateMenuEventArgs(eTemplateMenuAction menuAction)
        {
            action = menuAction;
        }
    }
}
