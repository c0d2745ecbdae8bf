using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml;
using LandaRix.Properties;

namespace LandaRix
{
    /// <summary>
    /// Label is a partition of the output sheet (media).
    /// </summary>
    [TypeConverter(typeof(PropertySorter))]
    public class LabelNode : ICloneable, IEnumerable, IObjectProperty
    {
        protected const string COORDINATE_CAT = "Label Information";
        protected const string MEASUREMENT_CAT = "Measurement System";
        protected const string TEMPLATE_CAT = "Template Information";
        
        /// <summary>
        /// Shared by every LabelNode, so setting MeasureSystem on one label changes the unit
        /// reported by all of them.
        /// </summary>
        public static eMeasureSystem measureUnit;

        private int id;
        private int newLabelNumber;
        private float x;
        private float y;
        private float width;
        private float height;
        private float centerHoleDiameter;
        /// <summary>
        /// Kept no larger than centerHoleDiameter only through the SpindleHoleDiameter setter; the
        /// field default and CloneAttributes bypass that clamp.
        /// </summary>
        private float spindleHoleDiameter = 0.6f; // default

        private eLabelGeometry labelGeometry = eLabelGeometry.Rectangle;

        // active shape has resizing tool, we use it to track MouseEvent
        // Only one shape can be in captured mode
        private ShapeObject captureShape;

        // Label Shape Objects
        private ShapeObject bgShape; // BackgroundShape instance
        private bool selected; // tell if this LabelNode instance is selected
        /// <summary>
        /// Order is z-order: index 0 is painted first (backmost) and the last entry is painted on
        /// top and hit-tested first.
        /// </summary>
        private ArrayList shapeList = new ArrayList(); // empty list
        
        private string templateName;
        private bool printEnabled = true;

        /// <summary>
        /// Default Constructor
        /// </summary>
        public LabelNode()
        {
            // Every LabelNode must own a background shape, because Paint, MouseDown and CloneTo
            // use bgShape without a null check.
            bgShape = new BackgroundShape(this);
        }

        /// <summary>
        /// Constructor to initilize from a XmlNode. The XmlNode contains predefined template configurations
        /// in xml format.
        /// </summary>
        /// <param name="node"></param> -- XmlNode
        public LabelNode(XmlNode node)
        {
            ParseTemplateNode(node);
            // ParseTemplateNode never assigns bgShape, so this always creates it; the check keeps
            // the invariant if parsing ever does.
            if (bgShape == null)
            {
                bgShape = new BackgroundShape(this);
            }
        }

        /// <summary>
        /// Paint Event Handler invoked from BaseEditor. This method Paints this class
        /// instance with available children objects
        /// </summary>
        /// <param name="g"></param> -- Graphic instance from BaseEditor
        public void Paint(Graphics g, eDrawMode drawMode)
        {
            // Background is painted before the shapes so every shape draws over it.
            bgShape.Paint(g, drawMode);
            foreach (ShapeObject shapeObj in shapeList)
            {
                shapeObj.Paint(g, drawMode);
            }
        }

        /// <summary>
        /// MouseDown Event Handler invoked from BaseEditor. This method will create a shape or identify
        /// a shape created already.
        /// </summary>
        /// <param name="display">instance of BaseEditor</param>
        /// <param name="e">MouseEventArgs</param>
        /// <param name="ptf">PointF instance</param>
        public void MouseDown(BaseEditor display, MouseEventArgs e, PointF ptf)
        {
            // the idea tool shape is currently in focus
            if (display.SelectedToolShape != eShapeEnum.Pointer)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // do not create new shape when no shape is selected.
                    CreateShape(display, e, ptf);
                }
            }
            else
            {

                // check to select any previous children
                for (int i = (shapeList.Count - 1); i >= 0; i--)
                {
                    ShapeObject shapeObj = (ShapeObject)shapeList[i];
                    // let's find whether clicked point in a shape or not
                    if (shapeObj.PointOnShape(ptf))
                    {
                        // if otherChildren exist, activate only the top most children on point
                        if (!shapeObj.Active)
                        {
                            // Without Ctrl, clicking an inactive shape replaces the selection;
                            // with Ctrl it adds to it. Clicking an already active shape keeps the
                            // selection so a group can be dragged.
                            if ((Control.ModifierKeys & Keys.Control) == 0)
                            {
                                SelectAll(false);
                            }
                        }

                        shapeObj.MouseDown(display, e, ptf);
                        // Remembered so MouseMove can keep routing the drag to this shape while
                        // the editor holds mouse capture, and MouseUp can release it.
                        captureShape = shapeObj;
                        // Only the first hit is handled; shapes underneath are not touched.
                        return;
                    }
                }

                // if no control is clicked, deactivate all
                if (SelectAll(false))
                {
                    // update BaseEditor display
                    display.Invalidate();
                }

                // Clicking empty space hands the property view to the background shape.
                AppEventDispatch.Instance.FireLabelEvent(
                        bgShape, eLabelAction.BgActivated);
            }
        }

        /// <summary>
        /// MouseMove Event Handler called from BaseEditor._MouseMove method.
        /// </summary>
        /// <param name="display"></param>
        /// <param name="e"></param>
        /// <param name="ptf"></param>
        public bool MouseMove(BaseEditor display, MouseEventArgs e, PointF ptf)
        {
            // in drag mode, we don't update cursor type accroding to the hover point
            if (captureShape != null && display.Capture)
            {
                captureShape.MouseMove(display, e, ptf);
                captureShape.SetCursorOnHandle(e.Location);
                return true;
            }
            else
            {
                // We still want to show cursor in hand place when active shape changes cursor
                for (int i = (shapeList.Count - 1); i >= 0; i--)
                {
                    ShapeObject shapeObj = (ShapeObject)shapeList[i];
                    // let's find whether clicked point in a shape or not
                    if (shapeObj.PointOnShape(ptf) && shapeObj.Active)
                    {
                        shapeObj.MouseMove(display, e, ptf);
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Arrow keys nudge every active shape by a fixed 0.01 in label units; keys other than the
        /// four arrows do nothing.
        /// </summary>
        public void KeyAction(BaseEditor display, Keys key)
        {
            bool repaint = false;
            float offset = 0.01f;
            for (int i = 0; i < shapeList.Count; i++)
            {
                ShapeObject shapeObj = (ShapeObject)shapeList[i];
                if (shapeObj.Active)
                {
                    if (key == Keys.Down)
                    {
                        shapeObj.MoveObject(0, offset);
                        repaint = true;
                    }
                    else if (key == Keys.Up)
                    {
                        shapeObj.MoveObject(0, -offset);
                        repaint = true;
                    }
                    else if (key == Keys.Left)
                    {
                        shapeObj.MoveObject(-offset, 0);
                        repaint = true;
                    }
                    else if (key == Keys.Right)
                    {
                        shapeObj.MoveObject(offset, 0);
                        repaint = true;
                    }
                }
            }
            // The event is fired once after the loop rather than per shape.
            if (repaint)
            {
                // update selected handles
                AppEventDispatch.Instance.FireLabelEvent(
                this, eLabelAction.UpdateDisplay);
            }
        }

        /// <summary>
        /// MouseUp Event Handler called from BaseEditor._MouseUp
        /// </summary>
        /// <param name="display"></param>
        /// <param name="e"></param>
        /// <param name="ptf"></param>
        public void MouseUp(BaseEditor display, MouseEventArgs e, PointF ptf)
        {
            if (captureShape != null)
            {
                captureShape.MouseUp(display, e, ptf);
            }
            // Cleared even when nothing was captured, so a stray MouseUp always ends any drag
            // state.
            captureShape = null;
            display.Capture = false;
        }

        /// <summary>
        /// Clean up memory of the BackgroundShape and all contained shapes
        /// </summary>
        public void CleanUp()
        {
            // Uses the typed BgShape accessor; bgShape is assumed never null here.
            this.BgShape.CleanUp();
            
            int i = 0;

            for (; i < shapeList.Count; i++)
            {
                ShapeObject shape = (ShapeObject)shapeList[i];
                shape.CleanUp(); 
            }

            // The list is emptied after each shape has released its resources, so the node can be
            // reused with no shapes.
            shapeList.Clear();
        }

        /// <summary>
        /// Create a shape on this BaseContainer using the active shape tool 
        /// </summary>
        /// <param name="display">BaseEditor instance</param>
        /// <param name="e">MouseEventArgs instance</param>
        /// <param name="ptf">PointF instance</param>
        public void CreateShape(BaseEditor display, MouseEventArgs e, PointF ptf)
        {
            // Drawing a new shape is refused once the list holds the configured maximum; the user
            // is told with an error box.
            if (shapeList.Count >= Settings.Default.ValueMaxNumberOfShapes)
            {
                MessageBox.Show(Settings.Default.MsgExceedMaxShapes, Settings.Default.AppTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ShapeObject newShape = null;
            if (display.SelectedToolShape == eShapeEnum.Rectangle)
            {
                newShape = new RectangleShape(display, ptf);
            }
            else if (display.SelectedToolShape == eShapeEnum.Ellipse)
            {
                newShape = new EllipseShape(display, ptf);
            }
            else if (display.SelectedToolShape == eShapeEnum.Line)
            {
                newShape = new LineShape(display, ptf);
            }
            else if (display.SelectedToolShape == eShapeEnum.Image)
            {
                newShape = new ImageObject(display, ptf);
            }
            else if (display.SelectedToolShape == eShapeEnum.Text)
            {
                newShape = new TextObject(display, ptf);
            }
            else return; // Invalid shape type

            // In the current shape, all other shapes should be deactivated
            SelectAll(false);

            shapeList.Add(newShape);
            // The new shape gets the same MouseDown as a click, so the drag that created it
            // continues as a resize.
            newShape.MouseDown(display, e, ptf);
            captureShape = newShape;

            AppEventDispatch.Instance.FireLabelEvent(
                newShape, eLabelAction.ShapeCreated);

            display.Invalidate();
        }

        /// <summary>
        /// Shapes are inserted at their previous index
        /// </summary>
        /// <param name="index">index to insert to</param>
        /// <param name="obj">ShapeObject instance</param>
        public void InsertShape(BaseEditor UIEditor, int index, ShapeObject obj)
        {
            // index may equal Count, which appends at the end.
            if (index < 0 || index > shapeList.Count)
            {
                throw new Exception(Settings.Default.CodeInvalidIndex);
            }

            // A fresh instance is built and filled from obj, so the list never holds the undo
            // snapshot itself.
            ShapeObject newShape = CreateShape(UIEditor, obj.ShapeType);

            newShape.CopyFrom(obj);
            newShape.Rectf = obj.Rectf;
            shapeList.Insert(index, newShape);
        }

        /// <summary>
        /// New ShapeObject instance (which has a different address) is created based on the passed
        /// parameter. Parameter 2 is likely to be used by handlers of CopyEvent and PasteEvent
        /// to perfom those sort of immediate functions.
        /// </summary>
        /// <param name="UIEditor">BaseEditor instance</param>
        /// <param name="obj">ShapeObject instance</param>
        /// <returns>true if valid</returns>
        public bool AddShape(BaseEditor UIEditor, ShapeObject obj)
        {
            // Same limit as interactive creation; a false return lets Paste stop at the first
            // refusal.
            if (shapeList.Count >= Settings.Default.ValueMaxNumberOfShapes)
            {
                MessageBox.Show(Settings.Default.MsgExceedMaxShapes, Settings.Default.AppTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            ShapeObject newShape = CreateShape(UIEditor, obj.ShapeType);

            newShape.CopyFrom(obj);
            // Pasted shapes start selected so the user can move them straight away.
            newShape.Active = true;
            shapeList.Add(newShape);
            return true;
        }

        /// <summary>
        /// This method is invoked when shapes are lainched with some gesture actiivties such as Move, Resizing
        /// </summary>
        /// <param name="focusHandler">RectTracker instance</param>
        public void UpdateShapes(RectTracker focusHandler)
        {
            foreach (ShapeObject obj in shapeList)
            {
                if (obj.Active)
                {
                    // Only Size and Move modes change shapes; any other mode leaves them as they
                    // are.
                    if (focusHandler.SelectMode == eSelectMode.Size)
                    {
                        // LabelNode shape is supposed to deal with abundant extra pixel  
                        obj.ResizeObject(focusHandler.AdjustedOffset, focusHandler.SelectHandle);
                    }
                    else if (focusHandler.SelectMode == eSelectMode.Move)
                    {
                        obj.MoveObject(focusHandler.AdjustedOffset);
                    }
                }
            }

        }

        /// <summary>
        /// This method will iterate through collection.
        /// If any shape is activated it'll return true.
        /// Otherwise, it'll return false
        /// </summary>
        /// <returns>true if any shape is acativated</returns>
        public bool HasActiveShape()
        {
            foreach (ShapeObject obj in shapeList)
            {
                if (obj.Active)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// This method will count how many active shapes there are in the LabelNode objects
        /// </summary>
        /// <returns>a total number of active shapes</returns>
        public int ActiveShapeCount()
        {
            int count = 0;
            foreach (ShapeObject obj in shapeList)
            {
                if (obj.Active)
                {
                    count++;
                }
            }
            return count;
        }

        
        /// <summary>
        /// This method will iterate through collection.
        /// For the first activated shape, it will fire a single event
        /// </summary>
        public void SetDefaultProperty()
        {
            foreach (ShapeObject obj in shapeList)
            {
                if (obj.Active)
                {
                    AppEventDispatch.Instance.FireLabelEvent(
            obj, eLabelAction.ShapeActivated);
                    return;
                }
            }
            // Iterated throung the loop and didn't find any shap activated.
            // If not shape is found the background shap will be activated.
            AppEventDispatch.Instance.FireLabelEvent(
            bgShape, eLabelAction.BgActivated);
        }


        /// <summary>
        /// If bool flag is true, it will activate all its children, otherwise
        /// it will deactive all its children.
        /// </summary>
        /// <param name="select">select is true if all children to be true, false otherwise</param>
        /// <returns>True if any of the children has changed its status, false otherwise</returns>
        public bool SelectAll(bool select)
        {
            bool changed = false;
            ShapeObject firstShape = null;
            // Every shape is set even if already in the wanted state; changed only reports whether
            // any really flipped.
            foreach (ShapeObject obj in shapeList)
            {
                if (obj.Active != select)
                {
                    changed = true;
                }
                obj.Active = select;
                if (firstShape == null)
                    firstShape = obj;
            }
            // With an empty list firstShape stays null and the ShapeActivated event is fired with
            // a null sender.
            if (select)
            {
                AppEventDispatch.Instance.FireLabelEvent(
                    firstShape, eLabelAction.ShapeActivated);
            }
            else
            {
                AppEventDispatch.Instance.FireLabelEvent(
                    this, eLabelAction.ShapeDeactivated);
            }
            return changed;
        }

        /// <summary>
        /// 1. iterate through Undo objects
        /// 2. the shape can be a new shape or already exists in the container
        /// 3. the one that is already in the container must be the one created
        ///    by delete operation.
        /// 4. use UndoObject.index field if UndoObject.shape is the one being deleted.
        /// 5. otherwise, use the index of shape in the container
        /// </summary>
        /// <param name="UIEditor">BaseEditor for coordinate data to be passed on</param>
        public void Undo(BaseEditor UIEditor)
        {
            if (!UndoHandler.GetInstance.UndoAvailable)
                return;
            // A deleted shape is reinserted at its recorded index. Entries must be replayed in
            // ascending index order for each shape to land where it was, which is why Delete
            // removes them front to back.
            if (UndoHandler.GetInstance.UndoCommand == eUndoCommand.Delete)
            {
                foreach (UndoObject obj in UndoHandler.GetInstance)
                {
                    InsertShape(UIEditor, obj.index, 
                        (ShapeObject)obj.clonedObject);
                }
            }
            else
            {
                foreach (UndoObject obj in UndoHandler.GetInstance)
                {
                    foreach (ShapeObject shapeObj in this)
                    {
                        // Matched by reference, so undo only restores shapes still present in this
                        // list; entries for removed shapes are skipped.
                        if (obj.originalAddress == shapeObj)
                        {
                            // don't overwrite shape object itself
                            // in order for objects inside of shape object to properly update itself 
                            shapeObj.CopyFrom((ShapeObject)obj.clonedObject);
                            shapeObj.Rectf = ((ShapeObject)obj.clonedObject).Rectf;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// All shapes will be deleted based on its shape's activation status
        /// </summary>
        public void Delete()
        {
            // When a shape is deleted, the rest of shape move back.
            // So the sequence of objects to be deleted is not required
            // to invoke CloneObject in reversed order.
            int i = 0;
            while (i < shapeList.Count)
            {
                ShapeObject obj = (ShapeObject)shapeList[i];
                if (obj.Active)
                {
                    obj.CleanUp();
                    // The slot is cleared before removal, although RemoveAt alone already drops
                    // the reference.
                    shapeList[i] = null;
                    shapeList.RemoveAt(i);
                }
                else
                {
                    i++;
                }
            }

            // Fired even when no shape was active.
            AppEventDispatch.Instance.FireLabelEvent(
                    this, eLabelAction.ShapeDeactivated);
        }

        /// <summary>
        /// Worker methor that implements Paste action
        /// </summary>
        /// <param name="UIEditor">BaseEditor</param>
        public void Paste(BaseEditor UIEditor)
        {
            if (!CopyHandler.Instance.HasCopiedData)
                return;

            // deactivate all shapes
            SelectAll(false);
            // Stops at the first shape refused by the maximum count; shapes already pasted stay.
            foreach (ShapeObject obj in CopyHandler.Instance)
            {
                // we don't need to involve UIEditor as it is a whole new instance
                if (!AddShape(UIEditor, obj))
                    break;
            }
        }

        /// <summary>
        /// A shapeObject in control will be moved to the front
        /// (bottom of shape array)
        /// </summary>
        public void ShapeToFront()
        {
            // Only the first active shape is moved even when several are selected.
            int currentIndex = GetActiveShape();
            // Nothing to do when no shape is active or it is already last, which is the top of the
            // paint order.
            if (currentIndex < 0 || currentIndex >= shapeList.Count - 1)
                return;
            object temp = shapeList[currentIndex];
            shapeList.RemoveAt(currentIndex);
            shapeList.Add(temp);
        }

        /// <summary>
        /// A shapeObject in control will be moved to the back
        /// (top of the shape array)
        /// </summary>
        public void ShapeToBack()
        {
            int currentIndex = GetActiveShape();
            // Covers both no active shape (-1) and a shape already at index 0, the back.
            if (currentIndex <= 0)
                return;
            object temp = shapeList[currentIndex];
            shapeList.RemoveAt(currentIndex);
            shapeList.Insert(0, temp);
        }

        /// <summary>
        /// Set Editor instance to the current shape. This method is invoked
        /// when clients enter from another page.
        /// </summary>
        /// <param name="host">LabelEditor</param>
        public void SetShapeUIHost(IRectTrackerHost host)
        {
            foreach (ShapeObject shapeObj in this)
            {
                shapeObj.RectUIHost = host;
            }
            bgShape.RectUIHost = host;
        }

        /// <summary>
        /// Align all active shapes (but not BgShape). It'll skip
        /// the shape that should not be aligned (e.g Line object)
        /// This does not check shape type. We assume, from application logic,
        /// Align action will not get into here unnecessarily
        /// </summary>
        /// <param name="alignAction"></param>
        public void ShapeAlign(eAppAction alignAction)
        {
            // -1 marks "not found yet". A real edge at -1 is also possible, because Left and Top
            // clamp at -1, and would be treated as not found.
            float currPos = -1;
            foreach (ShapeObject shapeObj in this)
            {
                if (shapeObj.Active)
                {
                    if (alignAction == eAppAction.AlignLeft)
                    {
                        // Left/Top keep the smallest edge and Right/Bottom the largest, so the
                        // whole selection aligns to its outermost shape. Example: lefts 2.0, 1.5
                        // and 3.0 align at 1.5.
                        if (currPos != -1 && currPos < shapeObj.Rectf.Left)
                            continue;
                        currPos = shapeObj.Rectf.Left;
                    }
                    else if (alignAction == eAppAction.AlignRight)
                    {
                        if (currPos != -1 && currPos > shapeObj.Rectf.Right)
                            continue;
                        currPos = shapeObj.Rectf.Right;
                    }
                    else if (alignAction == eAppAction.AlignTop)
                    {
                        if (currPos != -1 && currPos < shapeObj.Rectf.Top)
                            continue;
                        currPos = shapeObj.Rectf.Top;
                    }
                    else if (alignAction == eAppAction.AlignBottom)
                    {
                        if (currPos != -1 && currPos > shapeObj.Rectf.Bottom)
                            continue;
                        currPos = shapeObj.Rectf.Bottom;
                    }
                }
            }

            // no active object found
            if (currPos == -1)
                return;

            foreach (ShapeObject shapeObj in this)
            {
                if (shapeObj.Active)
                {
                    if (alignAction == eAppAction.AlignLeft)
                    {
                        shapeObj.Rectf = new RectangleF(currPos,
                            shapeObj.Rectf.Top, shapeObj.Rectf.Width, 
                            shapeObj.Rectf.Height);
                    }
                    else if (alignAction == eAppAction.AlignRight)
                    {
                        // The shape is shifted so its right edge lands on currPos and its width
                        // stays the same. Example: right 4.0, currPos 5.0, left 2.0 moves to 3.0.
                        shapeObj.Rectf = new RectangleF(shapeObj.Rectf.Left + 
                            (currPos - shapeObj.Rectf.Right),
                            shapeObj.Rectf.Top, shapeObj.Rectf.Width,
                            shapeObj.Rectf.Height);
                    }
                    else if (alignAction == eAppAction.AlignTop)
                    {
                        shapeObj.Rectf = new RectangleF(shapeObj.Rectf.Left,
                            currPos, shapeObj.Rectf.Width,
                            shapeObj.Rectf.Height);

                    }
                    else if (alignAction == eAppAction.AlignBottom)
                    {
                        shapeObj.Rectf = new RectangleF(shapeObj.Rectf.Left,
                            shapeObj.Rectf.Top + (currPos - shapeObj.Rectf.Bottom),
                            shapeObj.Rectf.Width, 
                            shapeObj.Rectf.Height);

                    }
                }
            }
        }

        /// <summary>
        /// Return RectangleF instance made with current property values
        /// </summary>
        /// <returns>RectangleF instance</returns>
        [Browsable(false)]
        public RectangleF GetLabelBounds()
        {
            return new RectangleF(Left, Top, Width, Height);
        }

        /* properties */
        [Browsable(false)]
        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        [Browsable(false)]
        public int Id
        {
            get { return id; }
            set
            {
                id = value;
                // Setting Id also resets the pending label number to the same value.
                newLabelNumber = value;
            }
        }

        /// <summary>
        /// Value retrieved from the creation of the template. 
        /// </summary>
        [Browsable(false)]
        public int NewLabelNumber
        {
            get { return newLabelNumber; }
        }
        
        [PropertyOrder(10), ReadOnly(true), Category(MEASUREMENT_CAT)]
        public eMeasureSystem MeasureSystem
        {
            get { return measureUnit; }
            set 
            {
                measureUnit = value;

                Settings.Default.MeasureSystem = Enum.GetName(
                    typeof(eMeasureSystem), measureUnit);

            }
        }
        
        /// <summary>
        /// The getter reports id while the setter only stores newLabelNumber, so an edit is not
        /// seen here until something copies it into Id.
        /// </summary>
        [PropertyOrder(12), Description("Value must be between 1 to the number of labels"), Category(COORDINATE_CAT)]
        public int LabelNumber
        {
            get { return id; }
            set { newLabelNumber = value; }
        }

        /// <summary>
        /// Jump points
        /// </summary>
        [PropertyOrder(14), TypeConverter(typeof(PropertyFloatParser)), 
        Description("Upper left corner. Input format: 1, 1.5 (or 1 1/2)"), Category(COORDINATE_CAT)]
        public float Left
        {
            get { return x; }
            set
            {
                // Positions may go as low as -1, letting a label start slightly off the sheet;
                // there is no upper limit.
                if (value < -1.0f)
                    value = -1.0f;

                x = value;

                x = (float)Math.Round(x, UnitConverter.PRECISION_POINT);
            }
        }

        [PropertyOrder(16), TypeConverter(typeof(PropertyFloatParser)), 
        Description("Upper top corner. Input format: 1, 1.5 (or 1 1/2)"), Category(COORDINATE_CAT)]
        public float Top
        {
            get { return y; }
            set
            {
                if (value < -1.0f)
                    value = -1.0f;

                y = value;

                y = (float)Math.Round(y, UnitConverter.PRECISION_POINT);
            }
        }

        [PropertyOrder(18), TypeConverter(typeof(PropertyFloatParser)),
        Description("Value range: 0.25 inch to 11 inch"), Category(COORDINATE_CAT)]
        public float Width
        {
            get{ return width; }
            set
            {
                // The hole rule is checked first. When it adjusts the value, the 11 cap is never
                // applied, so a size can exceed 11. Example: hole 0.5 with value 0.3 gives 1.0.
                if (value < (centerHoleDiameter + 0.5f))
                    value = centerHoleDiameter + 0.5f;
                else if (value < 0.25f)
                    value = 0.25f;
                else if (value > 11.0f)
                    value = 11.0f;

                width = value;

                width = (float)Math.Round(width, UnitConverter.PRECISION_POINT);
            }
        }

        [PropertyOrder(20), TypeConverter(typeof(PropertyFloatParser)),
        Description("Value range: 0.25 inch to 11 inch"), Category(COORDINATE_CAT)]
        public float Height
        {
            get { return height; }
            set
            {
                if (value < (centerHoleDiameter + 0.5f))
                    value = centerHoleDiameter + 0.5f;
                else if (value < 0.25f)
                    value = 0.25f;
                else if (value > 11.0f)
                    value = 11.0f;

                height = value;

                height = (float)Math.Round(height, UnitConverter.PRECISION_POINT);
            }
        }

        [PropertyOrder(21), ReadOnly(true), Category(COORDINATE_CAT)]
        public float Right
        {
            get
            {
                float d = (float)Math.Round(Left + Width, UnitConverter.PRECISION_POINT);
                // Non-positive sums fall back to Left, so Right is never reported below 0 unless
                // Left is.
                if (d > 0.0f)
                    return d;
                return Left;
            }
        }

        [PropertyOrder(22), ReadOnly(true), Category(COORDINATE_CAT)]
        public float Bottom
        {
            get
            {
                float d = (float)Math.Round(Top + Height, UnitConverter.PRECISION_POINT);
                if (d > 0.0f)
                    return d;
                return Top;
            }
        }

        [PropertyOrder(23), ReadOnly(true), Category(COORDINATE_CAT)]
        public float RightOffset
        {
            get
            {
                // Distance from the label's right edge to the page edge. When the label reaches or
                // passes the edge, the right edge itself is returned instead of a non-positive
                // gap.
                float d = (float)Math.Round(UnitConverter.GetPagerSize().Width -
                    (Left + Width), UnitConverter.PRECISION_POINT);

                if (d > 0.0f)
                    return d;
                return Left + Width;
            }
        }

        /// <summary>
        /// Page height - (Top + Height)
        /// </summary>
        [ReadOnly(true), Category(COORDINATE_CAT), PropertyOrder(24)]
        public float BottomOffset
        {
            get
            {
                float d = (float)Math.Round(UnitConverter.GetPagerSize().Height -
                    (Top + Height), UnitConverter.PRECISION_POINT);

                if (d > 0)
                    return d;
                return Top + Height;
            }
        }


        [PropertyOrder(25), Description("Value range: 0 inch to 2 inch"),
        Category(COORDINATE_CAT), TypeConverter(typeof(PropertyFloatParser))]
        public float CenterHoleDiameter
        {
            get { return centerHoleDiameter; }
            set {
                // Changing the hole does not re-clamp Width, Height or SpindleHoleDiameter; they
                // are only checked when next set.
                if (value < 0.0f)
                    value = 0.0f;
                else if (value > 2.0f)
                    value = 2.0f;

                centerHoleDiameter = value;
            }
        }

        [PropertyOrder(26), Description("Value range: Must less than CenterHoleDiameter"),
        Category(COORDINATE_CAT), TypeConverter(typeof(PropertyFloatParser)), ReadOnly(true)]
        public float SpindleHoleDiameter
        {
            get { return spindleHoleDiameter; }
            set {
                if (value < 0.0f)
                    value = 0.0f;
                else if (value > centerHoleDiameter)
                    value = centerHoleDiameter;
                spindleHoleDiameter = value;
            }
        }

        [PropertyOrder(27), Category(COORDINATE_CAT)]
        public eLabelGeometry LabelGeometry
        {
            get { return labelGeometry; }
            set
            {
                labelGeometry = value;
            }
        }

        [PropertyOrder(10), Category(TEMPLATE_CAT), ReadOnly(true)]
        public string TemplateName
        {
            get { return templateName; }
            set { this.templateName = value; }
        }

        [Browsable(false)]
        public bool PrintEnabled
        {
            get { return printEnabled; }
            set { printEnabled = value; }
        }

        [Browsable(false)]
        public string PropertyName
        {
            get
            {
                return ("Label Object");
            }
        }

        /// <summary>
        /// Retrive BackgroundShape
        /// </summary>
        [Browsable(false)]
        public BackgroundShape BgShape
        {
            get { return (BackgroundShape)bgShape; }
            set { bgShape = value; }
        }


        /// <summary>
        /// Create a copy instance of LabelNode
        /// </summary>
        public Object Clone() 
        {
            // The default constructor builds the fresh background shape that CloneTo fills.
            LabelNode newNode = new LabelNode();
            // Copies content only; position, size and hole settings are copied separately by
            // CloneAttributes.
            CloneTo(newNode);
            return newNode;
        }

        /// <summary>
        /// Copy the background shape as well as shape objects contained in LabelNode
        /// </summary>
        /// <param name="clonedNode">A target LabelNode to be copied</param>
        public void CloneTo(LabelNode clonedNode)
        {
            bgShape.CloneTo(clonedNode.BgShape);
            foreach (ShapeObject obj in this)
            {
                clonedNode.shapeList.Add(obj.Clone());
            }
        }

        /// <summary>
        /// Clone the geometry variables of the current LabelNode instance to clonedNode
        /// </summary>
        /// <param name="clonedNode"></param>
        public void CloneAttributes(LabelNode clonedNode)
        {
            // Left and Top go through their setters (clamp and round). The other fields are copied
            // raw, so already stored values are not clamped again.
            clonedNode.Left = this.x;
            clonedNode.Top = this.y;
            clonedNode.width = this.width;
            clonedNode.height = this.height;
            clonedNode.centerHoleDiameter = this.centerHoleDiameter;
            clonedNode.spindleHoleDiameter = this.spindleHoleDiameter;
            clonedNode.labelGeometry = this.labelGeometry;
        }




        /// <summary>
        /// Returns a list of ShapeObjects contained in this instance.
        /// This will return ShapeObject instance one by one until t
        /// he last instance is returned. This method is implemented
        /// for iterating through main shape containers shapeList instance variable
        /// </summary>
        /// <returns>an IEnumerator object used to iterate ShapeObject instances in this container</returns>
        public IEnumerator GetEnumerator()
        {
            // Indexed loop with yield; the list must not be changed while a foreach over this node
            // is running.
            for (int i = 0; i < shapeList.Count; i++)
            {
                yield return shapeList[i];
            }
        }


        /// <summary>
        /// Parse XML node instance to initialize instance variables.
        /// </summary>
        /// <param name="node">XmlNode instance</param>
        public void ParseTemplateNode(XmlNode node)
        {
            // Throws when the Id attribute is missing or not an integer.
            id = int.Parse(node.Attributes.GetNamedItem("Id").Value);
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                XmlNode child = node.ChildNodes[i];
                if (child.Name == "X")
                {
                    // Double.Parse uses the current culture. Values are written with F3, which
                    // also follows the current culture, so both must run under matching settings.
                    x = (float)Double.Parse(child.InnerText);
                }
                else if (child.Name == "Y")
                {
                    y = (float)Double.Parse(child.InnerText);
                }
                else if (child.Name == "Width")
                {
                    width = (float)Double.Parse(child.InnerText);
                }
                else if (child.Name == "Height")
                {
                    height = (float)Double.Parse(child.InnerText);
                }
                else if (child.Name == "CenterHole")
                {
                    centerHoleDiameter = (float)Double.Parse(child.InnerText);
                }
                else if (child.Name == "Type")
                {
                    // Goes through the property, unlike the direct field writes above; Enum.Parse
                    // throws on an unknown name.
                    LabelGeometry = (eLabelGeometry)Enum.Parse(
                        typeof(eLabelGeometry), child.InnerText);
                }
            }
            
            // Negative positions or a zero size reject the template; an unlisted Width or Height
            // leaves 0 and fails here.
            if (x < 0 || y < 0 || width == 0 || height == 0)
                throw new Exception("Invalid template label data");
        }

        /// <summary>
        /// Create a template XML node holding the label geometry.
        /// </summary>
        /// <param name="doc">XmlDocument instance</param>
        public XmlNode CreateTemplateNode(XmlDocument doc)
        {
            XmlNode label = doc.CreateElement("Label");
            XmlAttribute idAttribute = doc.CreateAttribute("Id");
            idAttribute.Value = string.Format("{0}", id);
            label.Attributes.Append(idAttribute);

            XmlNode node = doc.CreateElement("Type");
            node.AppendChild(doc.CreateTextNode(
                Enum.GetName(typeof(eLabelGeometry), LabelGeometry)));
            label.AppendChild(node);

            node = doc.CreateElement("X");
            // Three decimals per value, matching the precision the parser reads back.
            node.AppendChild(doc.CreateTextNode(string.Format("{0:F3}", x)));
            label.AppendChild(node);

            node = doc.CreateElement("Y");
            node.AppendChild(doc.CreateTextNode(string.Format("{0:F3}", y)));
            label.AppendChild(node);

            node = doc.CreateElement("Width");
            node.AppendChild(doc.CreateTextNode(string.Format("{0:F3}", width)));
            label.AppendChild(node);

            node = doc.CreateElement("Height");
            node.AppendChild(doc.CreateTextNode(string.Format("{0:F3}", height)));
            label.AppendChild(node);

            node = doc.CreateElement("CenterHole");
            node.AppendChild(doc.CreateTextNode(string.Format("{0:F3}", centerHoleDiameter)));
            label.AppendChild(node);


            return label;
        }

        /// <summary>
        /// Create a new XML node for the passed doc instance.
        /// The new XML node contains the label data and all its shapes.
        /// </summary>
        /// <param name="doc">XmlDocument instance</param>
        /// <returns>XmlNode that encapsulates the data of this class instance.</returns>
        public XmlNode WriteData(XmlDocument doc)
        {
            XmlNode userData = doc.CreateElement("Label");

            // Ouput name property attributes
            XmlAttribute idAttribute = doc.CreateAttribute("Id");
            // F0 on an int writes the plain number with no decimals.
            idAttribute.Value = string.Format("{0:F0}", id);
            userData.Attributes.Append(idAttribute);

            XmlAttribute printableAttribute = doc.CreateAttribute("PrintEnabled");
            printableAttribute.Value = printEnabled.ToString();
            userData.Attributes.Append(printableAttribute);

            userData.AppendChild(bgShape.WriteData(doc));

            int i = 0;
            for (; i < shapeList.Count; i++)
            {
                ShapeObject obj = (ShapeObject)shapeList[i];
                userData.AppendChild(obj.WriteData(doc));
            }
            return userData;
        }

        /// <summary>
        /// Read a LabelDataNode instance to initialize instance variables and shapes.
        /// </summary>
        /// <param name="dataNode">LabelDataNode instance</param>
        public void ReadData(LabelDataNode dataNode)
        {
            this.Id = dataNode.Id;
            // Assigned to the field directly since ReadData only restores saved state.
            this.printEnabled = dataNode.PrintEnabled;

            // Shapes are appended in file order, which restores their z-order because WriteData
            // writes them in list order.
            foreach (XmlNode shapeNode in dataNode)
            {
                switch (shapeNode.Name)
                {
                    case "Text":
                        {
                            ShapeObject obj = new TextObject();
                            obj.ReadData(shapeNode);
                            this.shapeList.Add(obj);
                        }
                        break;
                    case "Image":
                        {
                            ShapeObject obj = new ImageObject();
                            obj.ReadData(shapeNode);
                            this.shapeList.Add(obj);
                        }
                        break;
                    case "Rectangle":
                        {
                            ShapeObject obj = new RectangleShape();
                            obj.ReadData(shapeNode);
                            this.shapeList.Add(obj);
                        }
                        break;
                    case "Line":
                        {
                            ShapeObject obj = new LineShape();
                            obj.ReadData(shapeNode);
                            this.shapeList.Add(obj);
                        }
                        break;
                    case "Ellipse":
                        {
                            ShapeObject obj = new EllipseShape();
                            obj.ReadData(shapeNode);
                            this.shapeList.Add(obj);
                        }
                        break;
                    case "Background":
                        {
                            // A saved background replaces the one built by the constructor.
                            this.bgShape = new BackgroundShape(this);
                            this.bgShape.ReadData(shapeNode);
                        }
                        break;
                    // Unknown elements are skipped, so files with extra element types still load.
                    default:
                        break;
                }
            }

        }

        /// <summary>
        /// Retrieve the position of the first active shape in the container
        /// </summary>
        /// <returns>index of the active shape, -1 if none</returns>
        private int GetActiveShape()
        {
            // Returns the lowest index, so z-order moves act on the backmost selected shape.
            for (int i = 0; i < shapeList.Count; i++)
            {
                ShapeObject shapeObj = (ShapeObject)shapeList[i];
                if (!shapeObj.Active)
                    continue;
                return i;
            }
            return -1;
        }

        /// <summary>
        /// Create a shape based on its enum type
        /// </summary>
        /// <param name="shapeType">eShapeType</param>
        /// <returns>instance of ShapeObject base class</returns>
        private ShapeObject CreateShape(BaseEditor UIEditor, eShapeType shapeType)
        {
            ShapeObject newShape;
            if (shapeType == eShapeType.Rectangle)
            {
                // Placed at the origin; the caller's CopyFrom supplies the real geometry.
                newShape = new RectangleShape(UIEditor, PointF.Empty);
            }
            else if (shapeType == eShapeType.Ellipse)
            {
                newShape = new EllipseShape(UIEditor, PointF.Empty);
            }
            else if (shapeType == eShapeType.Line)
            {
                newShape = new LineShape(UIEditor, PointF.Empty);
            }
            else if (shapeType == eShapeType.Image)
            {
                newShape = new ImageObject(UIEditor, PointF.Empty);
            }
            else if (shapeType == eShapeType.Text)
            {
                newShape = new TextObject(UIEditor, PointF.Empty);
            }
            else
            {
                throw new Exception("Invalid ShapeEnum passed to CreateShape");
            }
            return newShape;
        }
    }
}
