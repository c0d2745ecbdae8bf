/*
 * Drives mouse selection, moving and resizing of one shape's rectangle on a host control, in inch
 * coordinates. The rectangle is read from TrackerActionHandler.ShapeBounds whenever handle
 * geometry is computed; eight handles are numbered clockwise from the upper left corner and sit
 * just outside it. MouseDown picks Size (on a handle), Move (inside the focus ring) or None;
 * MouseMove turns each pointer step into AdjustedOffset and calls the handler's
 * TrackerFireActionEvent; MouseUp clears the mode. NormalizedRect lets the handler flip a
 * rectangle while keeping the grabbed handle consistent through handleMapper.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System;

namespace LandaRix
{
    /// <summary>
    /// RectTracker.
    /// </summary>
    public class RectTracker : ICloneable
    {
        #region Variables

        /// <summary>
        /// Supplies the HostControl used for cursors, mouse capture and pixel/inch conversion;
        /// drawing and hit tests go through it.
        /// </summary>
        protected IRectTrackerHost trackerHost;

        /// <summary>
        /// Last bounds copied from the action handler, refreshed on every GetHandlePoint call.
        /// </summary>
        protected RectangleF shapeRectf = RectangleF.Empty;
        protected bool allowSizing = true;

        // Misc variables
        protected PointF startPoint = PointF.Empty;
        /// <summary>
        /// Pointer position at the previous MouseMove; offsets are measured from here, not from
        /// startPoint.
        /// </summary>
        protected PointF lastPoint = PointF.Empty;

        protected eSelectMode selectMode = eSelectMode.None;
        /// <summary>
        /// Index 0 to 7 of the handle being dragged, or -1 when none is.
        /// </summary>
        protected int selectHandle = -1;
        /// <summary>
        /// Pointer travel since the previous move, in inches, rounded to three decimals.
        /// </summary>
        protected PointF moveSizeOffset = PointF.Empty;

        private IRectTrackerAction trackerActionHandler;
        /// <summary>
        /// Maps a handle number plus the axes that flipped ("x", "y" or both) to the handle that
        /// now sits where the grabbed one was; filled by InitHandleMapper.
        /// </summary>
        private Hashtable handleMapper = new Hashtable();
        /// <summary>
        /// Handle edge length in pixels; it is static, so a change applies to every tracker.
        /// </summary>
        public static int HANDLE_SIZE = 8;
        #endregion

        #region Constructor / Properties.

        public RectTracker(IRectTrackerAction tr, IRectTrackerHost thost)
        {
            this.TrackerActionHandler = tr;
            this.trackerHost = thost;
            InitHandleMapper();
        }

        public IRectTrackerHost TrackerUIHost
        {
            get { return trackerHost; }
            set { trackerHost = value; }
        }
        public IRectTrackerAction TrackerActionHandler
        {
            get { return trackerActionHandler; }
            set { trackerActionHandler = value; }
        }
        public RectangleF ShapeRectf
        {
            get { return shapeRectf; }
            set { shapeRectf = value; }
        }

        public bool AllowSizing
        {
            get { return allowSizing; }
            set { allowSizing = value; }
        }
        public int SelectHandle
        {
            get { return selectHandle; }
        }

        public eSelectMode SelectMode
        {
            get { return selectMode; }
        }

        public virtual PointF AdjustedOffset
        {
            get { return moveSizeOffset; }
        }
        /// <summary>
        /// Sets the point that the next MouseMove offset is measured from.
        /// </summary>
        public void ResetLastPoint(PointF ptf)
        {
            lastPoint = ptf;
            return;
        }
        #endregion

        /// <summary>
        /// While a drag is active this reports true; otherwise it tests only the currently selected
        /// handle's rectangle.
        /// </summary>
        public bool PointOnSizeHandle(PointF ptf)
        {
            if (selectMode != eSelectMode.None)
            {
                return true;
            }
            RectangleF r = GetHandleRectangle(selectHandle);
            return r.Contains(ptf);
        }
        /// <summary>
        /// Handles are tested before the interior because they lie inside the focus bound; testing
        /// the interior first would show SizeAll over every handle.
        /// </summary>
        public void SetCursor(PointF ptf)
        {
            // detect handle:
            for (int i = 0; i < HandleCount && AllowSizing; i++)
            {
                if (GetHandleRectangle(i).Contains(ptf))
                {
                    trackerHost.HostControl.Cursor = GetHandleCursor(i);
                    return;
                }
            }
            // next detect inside rect:
            if (PointOnTracker(ptf))
            {
                trackerHost.HostControl.Cursor = Cursors.SizeAll;
                return;
            }

            // Assigns only when the cursor actually differs.
            if (trackerHost.HostControl.Cursor != Cursors.Arrow)
            {
                trackerHost.HostControl.Cursor = Cursors.Arrow;
            }
        }
        public virtual void MouseDown(PointF ptf)
        {
            SetCursor(ptf);

            // detect handle:
            lastPoint = ptf;
            // Both points start at the press, so the first MouseMove offset is measured from here.
            startPoint = ptf;

            // As in SetCursor, handles count only while sizing is allowed; otherwise a press there
            // falls through to Move.
            for (int i = 0; i < HandleCount && AllowSizing; i++)
            {
                if (GetHandleRectangle(i).Contains(ptf))
                {
                    selectHandle = i;
                    selectMode = eSelectMode.Size;
                    // capture mouse
                    trackerHost.HostControl.Capture = true;
                    return;
                }
            }

            // A press on no handle clears any handle left from an earlier drag before the Move
            // test.
            selectHandle = -1;

            // next detect inside rect:
            if (PointOnTracker(ptf))
            {
                selectMode = eSelectMode.Move;
                trackerHost.HostControl.Capture = true;
                return;
            }

            selectMode = eSelectMode.None;
            return;
        }
        /// <summary>
        /// Returns false when no drag is active and true otherwise, even for a step that rounds to
        /// zero.
        /// </summary>
        public virtual bool MouseMove(PointF ptf)
        {
            if (selectMode == eSelectMode.None)
            {
                return false;
            }
            // E.g. last (1.0, 2.0) and now (1.25049, 2.0) give an offset of (0.25, 0); lastPoint
            // then moves to the new point, so successive calls report increments, not totals.
            moveSizeOffset.X = ptf.X - lastPoint.X;
            moveSizeOffset.Y = ptf.Y - lastPoint.Y;
            moveSizeOffset.X = (float)Math.Round(moveSizeOffset.X, 3);
            moveSizeOffset.Y = (float)Math.Round(moveSizeOffset.Y, 3);

            lastPoint = ptf;

            // Move and (or) Size.
            if (moveSizeOffset.X != 0 || moveSizeOffset.Y != 0)
            {
                // A step that rounds to zero on both axes fires nothing, though lastPoint has
                // still advanced.
                TrackerActionHandler.TrackerFireActionEvent(this);
            }
            return true;
        }
        /// <summary>
        /// Returns to the idle state, so the next MouseMove returns false until another press.
        /// </summary>
        public virtual void MouseUp(PointF ptf)
        {
            lastPoint = PointF.Empty;
            startPoint = PointF.Empty;
            selectMode = eSelectMode.None;
            selectHandle = -1;
        }
        /// <summary>
        /// Eight handles, numbered as in GetHandlePoint; subclasses may change the count.
        /// </summary>
        public virtual int HandleCount
        {
            get { return 8; }
        }
        /// <summary>
        /// Focus ring first, then handles, so the handles are drawn on top.
        /// </summary>
        public virtual void Paint(Graphics g)
        {
            DrawFocusRect(g);
            if (AllowSizing)
            {
                DrawHandles(g);
            }
        }
        /// <summary>
        /// While sizing, pulls the screen cursor back to the grabbed handle's center once the
        /// pointer leaves that handle, and sets lastPoint to that center so the next MouseMove
        /// measures from the handle rather than from where the pointer drifted.
        /// </summary>
        public void SetCursorOnHandle(Point clientPt)
        {
            if (selectMode != eSelectMode.Size)
            {
                return;
            }
            // clientPt is in host pixels; ToInch converts it to the inch space the handles use.
            PointF ptfMove = this.trackerHost.HostControl.ToInch(clientPt.X, clientPt.Y);

            RectangleF ptfHandle = this.GetHandleRectangle(selectHandle);
            if (ptfHandle.Contains(ptfMove))
            {
                return;
            }
            // Half a handle in from the handle's top left is the center of its square.
            PointF ptfCenter = new PointF(ptfHandle.Left + this.trackerHost.HostControl.PixelToInch(HANDLE_SIZE) / 2,
                ptfHandle.Top + this.trackerHost.HostControl.PixelToInch(HANDLE_SIZE) / 2);
            Point screenCenter = this.trackerHost.HostControl.PointToScreen(this.trackerHost.HostControl.ToPixel(ptfCenter.X, ptfCenter.Y));
            lastPoint = ptfCenter;
            // Moves the cursor only when it is not already on the center.
            if (Cursor.Position != screenCenter)
            {
                Cursor.Position = screenCenter;
            }
            return;
        }

        #region SubclassOverride

        public virtual void DrawHandles(Graphics g)
        {
            for (int i = 0; i < this.HandleCount && AllowSizing; i++)
            {
                g.FillRectangle(Brushes.Black, GetHandleRectangle(i));
            }
            return;
        }
        /// <summary>
        /// Paints the focus bound as four hatched bands one handle wide along its inner edges;
        /// since the bound is the shape grown by one handle on each side, the bands form a ring
        /// just outside the shape.
        /// </summary>
        public virtual void DrawFocusRect(Graphics g)
        {
            RectangleF ptfFocus = GetFocusBound();

            if (ptfFocus.IsEmpty)
            {
                return;
            }

            // The brush is disposed after the four fills.
            Brush brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent20, Color.Black, Color.Wheat);

            RectangleF r = new System.Drawing.RectangleF(ptfFocus.Left, ptfFocus.Top, ptfFocus.Width, trackerHost.HostControl.PixelToInch(HANDLE_SIZE));
            g.FillRectangle(brush, r);

            r = new System.Drawing.RectangleF(ptfFocus.Left, ptfFocus.Top, trackerHost.HostControl.PixelToInch(HANDLE_SIZE), ptfFocus.Height);
            g.FillRectangle(brush, r);

            r = new System.Drawing.RectangleF(ptfFocus.Left, ptfFocus.Bottom - trackerHost.HostControl.PixelToInch(HANDLE_SIZE), ptfFocus.Width, trackerHost.HostControl.PixelToInch(HANDLE_SIZE));
            g.FillRectangle(brush, r);

            r = new System.Drawing.RectangleF(ptfFocus.Right - trackerHost.HostControl.PixelToInch(HANDLE_SIZE), ptfFocus.Top, trackerHost.HostControl.PixelToInch(HANDLE_SIZE), ptfFocus.Height);
            g.FillRectangle(brush, r);
            brush.Dispose();

            return;
        }
        /// <summary>
        /// Also copies the handler's current bounds into ShapeRectf. Returns PointF.Empty without a
        /// host or with empty bounds, and numbers outside 0 to 7 keep the upper left corner set
        /// before the switch.
        /// </summary>
        public virtual PointF GetHandlePoint(int handleNumber)
        {
            float x, y;

            if (trackerHost == null || TrackerActionHandler.ShapeBounds.IsEmpty)
            {
                return PointF.Empty;
            }

            ShapeRectf = TrackerActionHandler.ShapeBounds;

            float midX = ShapeRectf.X + ShapeRectf.Width / 2;
            float midY = ShapeRectf.Y + ShapeRectf.Height / 2;

            x = ShapeRectf.X; y = ShapeRectf.Y;

            switch (handleNumber)
            {
                case 0: // Upper left
                    x = ShapeRectf.X;
                    y = ShapeRectf.Y;
                    break;
                case 1: // top middle
                    x = midX;
                    y = ShapeRectf.Y;
                    break;
                case 2: // upper right
                    x = ShapeRectf.Right;
                    y = ShapeRectf.Y;
                    break;
                case 3: // right middle
                    x = ShapeRectf.Right;
                    y = midY;
                    break;
                case 4: // bottom right
                    x = ShapeRectf.Right;
                    y = ShapeRectf.Bottom;
                    break;
                case 5: // Bottom middle
                    x = midX;
                    y = ShapeRectf.Bottom;
                    break;
                case 6: // Bottom left
                    x = ShapeRectf.X;
                    y = ShapeRectf.Bottom;
                    break;
                case 7: // left middle
                    x = ShapeRectf.X;
                    y = midY;
                    break;
            }
            return new PointF(x, y);
        }
        /// <summary>
        /// Each square extends outward from its anchor, e.g. handle 2 lies right of and above the
        /// upper right corner and handle 5 centers below the bottom edge; with hsize 0.08 and shape
        /// (1, 1, 2, 2), handle 4 is (3, 3, 0.08, 0.08). Any number past 6 takes the left-middle
        /// placement.
        /// </summary>
        public virtual RectangleF GetHandleRectangle(int handleNumber)
        {
            PointF pt = GetHandlePoint(handleNumber);
            if (pt.IsEmpty && handleNumber != 0)
            {
                return RectangleF.Empty;
            }
            // The handle size is fixed in pixels, so it is converted to inches at the host's
            // current scale.
            float hsize = trackerHost.HostControl.PixelToInch(HANDLE_SIZE);

            if (handleNumber == 0)
            {
                return new RectangleF(pt.X - hsize, pt.Y - hsize, hsize, hsize);
            }
            else if (handleNumber == 1)
            {
                return new RectangleF(pt.X - hsize / 2, pt.Y - hsize, hsize, hsize);
            }
            else if (handleNumber == 2)
            {
                return new RectangleF(pt.X, pt.Y - hsize, hsize, hsize);
            }
            else if (handleNumber == 3)
            {
                return new RectangleF(pt.X, pt.Y - hsize / 2, hsize, hsize);
            }
            else if (handleNumber == 4)
            {
                return new RectangleF(pt.X, pt.Y, hsize, hsize);
            }
            else if (handleNumber == 5)
            {
                return new RectangleF(pt.X - hsize / 2, pt.Y, hsize, hsize);
            }
            else if (handleNumber == 6)
            {
                return new RectangleF(pt.X - hsize, pt.Y, hsize, hsize);
            }
            else
            {
                return new RectangleF(pt.X - hsize, pt.Y - hsize / 2, hsize, hsize);
            }
        }
        /// <summary>
        /// Hit-tests the whole focus bound, handles included.
        /// </summary>
        public virtual bool PointOnTracker(PointF ptf)
        {
            return GetFocusBound().Contains(ptf);
        }
        #endregion

        /// <summary>
        /// Spans from handle 0's top left to handle 4's bottom right, which is the shape grown by
        /// one handle on each side; shape (1, 1, 2, 2) with hsize 0.08 gives (0.92, 0.92, 2.16,
        /// 2.16).
        /// </summary>
        public RectangleF GetFocusBound()
        {
            RectangleF rect = GetHandleRectangle(0);
            RectangleF rect2 = GetHandleRectangle(4);

            if (rect.IsEmpty && rect2.IsEmpty)
            {
                return RectangleF.Empty;
            }
            return new RectangleF(rect.Left, rect.Top, rect2.Right - rect.Left, rect2.Bottom - rect.Top);
        }

        /// <summary>
        /// Each cursor points along the axis its handle resizes: diagonal for corners, one axis for
        /// edge middles; any other number gets the default cursor.
        /// </summary>
        public virtual Cursor GetHandleCursor(int handleNumber)
        {
            switch (handleNumber)
            {
                case 0: // Upper left
                    return Cursors.SizeNWSE;
                case 1: // top middle
                    return Cursors.SizeNS;
                case 2: // upper right
                    return Cursors.SizeNESW;
                case 3: // right middle
                    return Cursors.SizeWE;
                case 4: // bottom right
                    return Cursors.SizeNWSE;
                case 5: // Bottom middle
                    return Cursors.SizeNS;
                case 6: // Bottom left
                    return Cursors.SizeNESW;
                case 7: // left middle
                    return Cursors.SizeWE;
            }
            return Cursors.Default;
        }

        /// <summary>
        /// Swaps coordinates so the result has non-negative width and height, recording which axes
        /// swapped. During a Size drag a swap renames the grabbed handle: dragging handle 4 (bottom
        /// right) left past the left edge gives x2 &lt; x1, key "4x" and handle 6, so later lookups
        /// follow the corner the pointer now holds.
        /// </summary>
        public RectangleF NormalizedRect(Single x1, Single y1,
            Single x2, Single y2)
        {
            string key1 = "";
            string key2 = "";

            if (x2 < x1)
            {
                Single tmp = x2;
                x2 = x1;
                x1 = tmp;
                key1 = "x";
            }
            if (y2 < y1)
            {
                Single tmp = y2;
                y2 = y1;
                y1 = tmp;
                key2 = "y";
            }
            if (selectHandle != -1 && selectMode == eSelectMode.Size)
            {
                if (key1.Length > 0 || key2.Length > 0)
                {
                    string key = selectHandle.ToString() + key1 + key2;
                    string newHandle = (string)handleMapper[key];
                    // Combinations with no entry, such as "1x" for the top-middle handle, keep the
                    // current handle.
                    if (newHandle != null)
                    {
                        selectHandle = Int32.Parse(newHandle);
                    }
                }
            }
            return new RectangleF(x1, y1, x2 - x1, y2 - y1);
        }

        public RectangleF NormalizedRect(PointF p1, PointF p2)
        {
            return NormalizedRect(p1.X, p1.Y, p2.X, p2.Y);
        }

        /// <summary>
        /// Converts the rectangle to corner points so a negative width or height counts as a flip.
        /// </summary>
        public RectangleF NormalizedRect(RectangleF r)
        {
            return NormalizedRect(r.X, r.Y, r.X + r.Width, r.Y + r.Height);
        }

        /// <summary>
        /// Draws the same kind of hatched ring as DrawFocusRect around any bound, with a band width
        /// given in pixels and converted through UnitConverter instead of a host.
        /// </summary>
        static public void PaintSelectRect(Graphics g, RectangleF boundRectf, int size)
        {
            if (boundRectf.IsEmpty)
            {
                return;
            }
            Brush brush = new System.Drawing.Drawing2D.HatchBrush(System.Drawing.Drawing2D.HatchStyle.Percent20, Color.Tan, Color.SteelBlue);

            RectangleF r = new System.Drawing.RectangleF(boundRectf.Left, boundRectf.Top, boundRectf.Width, UnitConverter.PixelToInch(size));
            g.FillRectangle(brush, r);

            r = new System.Drawing.RectangleF(boundRectf.Left, boundRectf.Top, UnitConverter.PixelToInch(size), boundRectf.Height);
            g.FillRectangle(brush, r);

            r = new System.Drawing.RectangleF(boundRectf.Left, boundRectf.Bottom - UnitConverter.PixelToInch(size), boundRectf.Width, UnitConverter.PixelToInch(size));
            g.FillRectangle(brush, r);

            r = new System.Drawing.RectangleF(boundRectf.Right - UnitConverter.PixelToInch(size), boundRectf.Top, UnitConverter.PixelToInch(size), boundRectf.Height);
            g.FillRectangle(brush, r);
            brush.Dispose();
        }
        /// <summary>
        /// Hashtable.Add throws on a repeated key, so this must run only once per tracker, as the
        /// constructor does.
        /// </summary>
        public void InitHandleMapper()
        {
            handleMapper.Add("0xy", "4");
            handleMapper.Add("0x", "2");
            handleMapper.Add("0y", "6");
            handleMapper.Add("1y", "5");
            handleMapper.Add("2xy", "6");
            handleMapper.Add("2x", "0");
            handleMapper.Add("2y", "4");
            handleMapper.Add("3x", "7");
            handleMapper.Add("4xy", "0");
            handleMapper.Add("4x", "6");
            handleMapper.Add("4y", "2");
            handleMapper.Add("5y", "1");
            handleMapper.Add("6xy", "2");
            handleMapper.Add("6x", "4");
            handleMapper.Add("6y", "0");
            handleMapper.Add("7x", "3");
        }

        #region ICloneable Members

        /// <summary>
        /// Returns a copy of this object
        /// </summary>
        /// <returns>A carbon copy of this object</returns>
        public object Clone()
        {
            // The copy shares the action handler and host, gets its own handle map from the
            // constructor, and takes over sizing, bounds and mode; its handle index and points
            // start at their defaults.
            RectTracker copy = new RectTracker(TrackerActionHandler, this.TrackerUIHost);
            copy.allowSizing = this.allowSizing;
            copy.shapeRectf = new RectangleF(shapeRectf.X, shapeRectf.Y, shapeRectf.Width, shapeRectf.Height);
            copy.selectMode = this.selectMode;
            return copy;
        }

        #endregion
    }
}
