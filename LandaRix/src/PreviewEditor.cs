/*
 * Renders a read-only preview of a label sheet. SetData stores the document and sets the page size
 * in inches from its sheet size. OnParentSizeChanged sizes the control to that page at the current
 * scale and centres it in its parent. OnPaint scales the Graphics to the page and draws each
 * printable label: first the blank label shape, then its shapes clipped to the label outline
 * around its centre, with the label id on top. SetData must run first, since OnPaint returns at
 * once while no document is set and the page size fields stay zero until then.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Printing;
using Rentelin.CommonLibrary;
using LandaRix.Properties;


namespace LandaRix
{
    public class PreviewEditor : BaseEditor
    {
        #region Member Variables
        protected bool NO_OUTER_BORDER = false;
        protected bool OUTER_BORDER = true;
        /// <summary>
        /// Read by DrawLabelLayout; when true, round labels get an extra ellipse drawn
        /// DisplayMargin outside their edge in the back colour.
        /// </summary>
        protected bool drawOuterBorder = true;
        /// <summary>
        /// In inches, set by SetData and read by both OnPaint and OnParentSizeChanged, so the
        /// painted page and the control size agree.
        /// </summary>
        protected float pageWidth;              //Width of the page
        protected float pageHeight;             //Height of the page
        /// <summary>
        /// When false, OnPaint skips labels whose PrintEnabled is false.
        /// </summary>
        protected bool showDisabledLabel = false;
        #endregion

        public PreviewEditor()
        {
            // This font draws the label id in DrawShapeObjects and is measured there to centre the
            // text.
            Font = new Font("Arial", 16);
        }

        public override void SetData(TemplateDocument  data)
        {
            LabelDocument = data;
            // Fit-to-window together with a zero outer margin lets ScaleToPageSize fit the whole
            // sheet into the control.
            graphicsOption.ViewFitToWindow = true;
            OuterLabelMargin = 0;
            PageSetupDialog pageSetup = new PageSetupDialog();
            PrintDocument printDoc = new PrintDocument();


            pageSetup.Document = printDoc;

            // These printer bounds are replaced straight away by the sheet size below, so the
            // sheet size alone sets the preview page; without a printer they are not read.
            if (pageSetup.PrinterSettings.IsValid)
            {
                pageWidth = pageSetup.PrinterSettings.DefaultPageSettings.Bounds.Width / 100.0f;
                pageHeight = pageSetup.PrinterSettings.DefaultPageSettings.Bounds.Height / 100.0f;
            }

            // SheetSize is divided by 100 like the printer bounds, which PageSettings gives in
            // hundredths of an inch, so 850 by 1100 becomes an 8.5 by 11 inch page.
            pageWidth = data.SheetSize.Width / 100.0f;
            pageHeight = data.SheetSize.Height / 100.0f;
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            if (LabelDocument == null) return;
            Graphics g = e.Graphics;
            // The state is saved before ScaleToPageSize changes the transform and restored at the
            // end, so the page scale and the clips set below do not remain on the Graphics after
            // painting.
            GraphicsState initialTransformState = g.Save();
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            ScaleToPageSize(g, pageWidth, pageHeight);
            RectangleF pageRect = new RectangleF(0, 0, pageWidth, pageHeight);
            // Region covering the whole page; it is put back as the clip after each label, so the
            // next label's outline and the tracker are not cut by the previous label's clip.
            Region markRegion = new Region(pageRect);

            // Labels are painted in document order, so a later label covers an earlier one where
            // they overlap.
            foreach (LabelNode label in LabelDocument)
            {
                // Let me to show disabled print feature
                if (!label.PrintEnabled && !showDisabledLabel) continue;
                DrawLabelLayout(g, label, Color.White, Color.Black, Settings.Default.LabelControlBgColor);

                //Set the clip area to include only the inside of the label
                RectangleF r = new RectangleF(label.Left, label.Top, label.Width, label.Height);
                // The clip is widened by DisplayMargin on every side, so shapes that reach a
                // little past the label edge are still shown.
                r.Inflate(DisplayMargin, DisplayMargin);
                GraphicsPath rpath = new GraphicsPath();
                if (label.LabelGeometry == eLabelGeometry.Round)
                {
                    rpath.AddEllipse(r);
                }
                else
                {
                    rpath.AddRectangle(r);
                }

                // The clip is taken from a path, an ellipse for round labels and a rectangle
                // otherwise, so shapes are cut to the label's own outline.
                g.Clip = new Region(rpath);
                DrawShapeObjects(g, label);
                g.Clip = markRegion;
            }
            // Drawn last with the page-wide clip, so a subclass's tracker appears over all labels.
            DrawRectTracker(g);
            g.Restore(initialTransformState);
        }

        protected void DrawLabelLayout(
            Graphics g,
            LabelNode label,
            Color backColor,
            Color borderColor,
            Color centerColor)
        {
            // The rectangle is in page units, the same units as the transform set by
            // ScaleToPageSize in OnPaint.
            RectangleF r = new RectangleF(label.Left, label.Top, label.Width, label.Height);
            //Check to draw the outer circle
            if (label.LabelGeometry == eLabelGeometry.Round)
            {
                g.FillEllipse(new SolidBrush(backColor), r);
                // The pen is one pixel wide converted to inches, so the border stays about one
                // pixel thick at the page scale.
                g.DrawEllipse(new Pen(borderColor, UnitConverter.PixelToInch(1)), r);

                //Draw the spindling hole
                r = new RectangleF(label.Left + label.Width / 2 - label.SpindleHoleDiameter / 2.0f,
                    label.Top + label.Height / 2 - label.SpindleHoleDiameter / 2.0f,
                    label.SpindleHoleDiameter,
                    label.SpindleHoleDiameter);
                // The spindle hole is centred in the label. With Left 0, Width 4.5 and a diameter
                // of 0.6, its left edge is 2.25 - 0.3 = 1.95. It is filled with the control
                // background colour, so it reads as a hole.
                g.FillEllipse(new SolidBrush(centerColor), r);

                r = new RectangleF(label.Left + label.Width / 2 - label.CenterHoleDiameter / 2.0f,
                    label.Top + label.Height / 2 - label.CenterHoleDiameter / 2.0f,
                    label.CenterHoleDiameter,
                    label.CenterHoleDiameter);
                // The centre hole uses the same centring but is only outlined, not filled.
                g.DrawEllipse(new Pen(borderColor, UnitConverter.PixelToInch(1)), r);

                if (this.drawOuterBorder)
                {
                    RectangleF rect = new RectangleF(label.Left, label.Top, label.Width, label.Height);
                    rect.Inflate(DisplayMargin, DisplayMargin);
                    // The ellipse is drawn in the label's fill colour, DisplayMargin outside the
                    // edge, matching the widened clip used in OnPaint.
                    g.DrawEllipse(new Pen(backColor, UnitConverter.PixelToInch(1)), rect);
                }
            }
            else
            {
                // Labels of every shape other than Round get a plain filled rectangle with a
                // one-pixel border and no holes.
                g.FillRectangle(new SolidBrush(backColor), r);
                g.DrawRectangle(new Pen(borderColor, UnitConverter.PixelToInch(1)),
                    r.Left, r.Top, r.Width, r.Height);
            }
        }

        protected void DrawShapeObjects(Graphics g, LabelNode label)
        {
            // The transform is kept so it can be restored after the move to the label centre;
            // otherwise the next label would be offset by this one.
            Matrix oldTransform = g.Transform;
            // Shape coordinates are relative to the label centre. The origin goes on with
            // TranslateTransform: libgdiplus moves the clip when a matrix is multiplied in after a scale.
            g.TranslateTransform(label.Left + label.Width / 2, label.Top + label.Height / 2);

            //Draw the components
            label.Paint(g, eDrawMode.DrawOnPrinter);

            // The id is measured in the current page units, so halving the size centres the text
            // on the label centre, the origin after the translation.
            SizeF size = g.MeasureString(label.Id.ToString(), Font);
            PointF ptDraw = new PointF(-size.Width / 2, -size.Height / 2);

            // The light grey copy is drawn first and acts as a shadow for the dark red copy drawn
            // after it.
            g.DrawString(label.Id.ToString(), Font, new SolidBrush(Color.LightGray),
                ptDraw);

            // Moves the dark red copy 0.01 page units up and left of the grey one.
            ptDraw.X -= 0.010f;
            ptDraw.Y -= 0.010f;
            g.DrawString(label.Id.ToString(), Font, new SolidBrush(Color.DarkRed),
                ptDraw);


            g.Transform = oldTransform;
        }

        protected override void OnParentSizeChanged(object sender, EventArgs e)
        {
            // A temporary Graphics is created only to learn the scale and the screen DPI, and it
            // is disposed before the control is resized.
            Graphics g = CreateGraphics();
            float scale = ScaleToPageSize(g, pageWidth, pageHeight);
            // Page inches times DPI times scale gives pixels. An 11 inch page at 96 DPI and scale
            // 0.5 gives 528 pixels.
            float destControlHeight = (pageHeight) * g.DpiY * scale;
            float destControlWidth = (pageWidth) * g.DpiX * scale;
            g.Dispose();

            // Docking and anchoring are turned off so that the size and location set here are not
            // overridden by the parent's layout.
            Dock = DockStyle.None;
            Anchor = AnchorStyles.None;
            Width = (int)destControlWidth;
            Height = (int)destControlHeight;
            Point pt = Point.Empty;

            // A control at least as wide as its parent is pinned to the left edge. A narrower one
            // is centred: parent 800 and control 408 give X = 196. The same rule applies to the
            // height below.
            if (Width >= Parent.Width)
            {
                pt.X = 0;
            }
            else
            {
                pt.X = (Parent.Width - Width) / 2;
            }

            if (Height >= Parent.Height)
            {
                pt.Y = 0;
            }
            else
            {
                pt.Y = (Parent.Height - Height) / 2;
            }
            Location = pt;
            // The parent is laid out again and the control repainted, so the new size and position
            // are shown at once.
            Parent.PerformLayout();
            Invalidate();
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The whole client area is filled with the same colour OnPaint passes as the spindle
            // hole colour, so the holes match the background.
            using (SolidBrush bgBrush = new SolidBrush(Settings.Default.LabelControlBgColor))
            {
                g.FillRectangle(bgBrush, ClientRectangle);
            }
        }

        #region RectangleTracker Functions

        /// <summary>
        /// Empty hook called last in OnPaint, inside the page transform, for subclasses that draw a
        /// selection tracker.
        /// </summary>
        protected virtual void DrawRectTracker(Graphics g)
        {
        }
        #endregion
    }
}
