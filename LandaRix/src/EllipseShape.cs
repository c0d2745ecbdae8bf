/*
 * Draws a shape as an ellipse inside its rectangle, reusing RectangleShape for everything except
 * the shape type, painting and cloning. Paint layers everything on one rectangle shrunk by half
 * the border width: solid fill, then bevel, then an optional gradient in a further shrunk inner
 * rectangle, then the border stroke, and on screen the tracker on top.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml.Serialization;

namespace LandaRix
{
    public class EllipseShape : RectangleShape
    {
        public EllipseShape()
        {
            // Set after the base constructor runs, so it overrides whatever type the base
            // assigned.
            ShapeType = eShapeType.Ellipse;
        }
        public EllipseShape(BaseEditor display, PointF pt)
            : base(display, pt)
        {
            ShapeType = eShapeType.Ellipse;
        }

        public EllipseShape(BaseEditor displayControl)
            : base(displayControl)
        {
            ShapeType = eShapeType.Ellipse;
        }

        /// <summary>
        /// Draw order is fill, bevel, gradient inside the border's inner rectangle, then the border.
        /// </summary>
        public override void Paint(Graphics g, eDrawMode drawMode)
        {

            if (!ValidDrawRect(Rectf))
            {
                if (drawMode == eDrawMode.DrawOnScreen)
                {
                    DrawTracker(g);
                }
                return;
            }


            float width = UnitConverter.PixelToInch(LineWidth);

            System.Drawing.Pen borderPen = null;
            if (LineWidth > 0)
            {
                borderPen = new Pen(OpacityColor(LineColor), width * BaseEditor.PageToDeviceScale(g));
                borderPen.DashStyle = LineStyle;
            }

            RectangleF drawRect = Rectf;

            // LineWidth is in pixels, so at 100 DPI a LineWidth of 3 gives 0.03 inch. Shrinking by
            // half that on each side turns a 1 inch Rectf into a 0.97 inch drawRect, and the
            // centred pen reaches back out to the original edge.
            drawRect.Inflate(-width / 2, -width / 2);

            // Every fill below stays inside drawRect, so the caller's clip (the label's) is left
            // as it is: libgdiplus loses a clip that combines a path with another region.

            if (FillBackground)
            {
                SolidBrush fill = new SolidBrush(this.OpacityColor(BackgroundColor));
                g.FillEllipse(fill, drawRect);
                fill.Dispose();
            }

            if (BevelEnabled)
            {
                DrawBevel(g, drawRect);
            }

            RectangleF TempRect = drawRect;

            if (GradientEnabled)
            {
                if (BevelEnabled)
                {
                    if (BevelSize == 0)
                    {
                        // A bevel size of 0 leaves no inner area, so the gradient is skipped.
                        drawRect = RectangleF.Empty;
                    }
                    else
                    {
                        // Keeps BevelSize percent of each dimension, centred. With BevelSize 60
                        // and width 2, each side moves in by (40/2)*2/100 = 0.4, leaving 1.2.
                        SizeF sizef = new SizeF(-((100f - BevelSize) / 2f) * drawRect.Width / 100f, -((100f - BevelSize) / 2f) * drawRect.Height / 100f);
                        drawRect.Inflate(sizef);
                    }
                }

                PointF p1 = PointF.Empty, p2 = PointF.Empty;
                LinearGradientBrush br = null;

                if (!drawRect.IsEmpty && GradientStyle == eGradientStyle.Vertical)
                {
                    // GradientStyleValue places the start colour as a percentage across the width,
                    // so the blend runs left to right at mid height. At 100, p1 lands on p2 and
                    // nothing is filled.
                    p1 = new PointF(drawRect.Left + drawRect.Width *
                        (GradientStyleValue / 100f),
                        drawRect.Top + drawRect.Height / 2);
                    p2 = new PointF(drawRect.Right, drawRect.Top + drawRect.Height / 2);

                }
                else if (!drawRect.IsEmpty && GradientStyle == eGradientStyle.Horizontal)
                {
                    // Same idea down the height: the blend runs from GradientStyleValue percent of
                    // the way down to the bottom edge.
                    p1 = new PointF(drawRect.Left + drawRect.Width / 2,
                        drawRect.Top + drawRect.Height * GradientStyleValue / 100f);
                    p2 = new PointF(drawRect.Left + drawRect.Width / 2,
                        drawRect.Bottom);

                }
                // Skipped when p1 and p2 are both still (0,0), which covers styles other than the
                // two above.
                if (!drawRect.IsEmpty && p1 != p2)
                {

                    br = new LinearGradientBrush(
                       p1, p2,
                       OpacityColor(GradientColor), OpacityColor(BackgroundColor));

                    // TileFlipXY mirrors the blend before p1 instead of repeating it. The
                    // transform scales the brush by the same factor used for the pen width.
                    br.WrapMode = WrapMode.TileFlipXY;
                    br.ScaleTransform(BaseEditor.PageToDeviceScale(g), BaseEditor.PageToDeviceScale(g));
                    g.FillEllipse(br, drawRect);
                    br.Dispose();

                }
            }
            // Restores the rectangle from before the bevel shrink, so the border follows the outer
            // drawRect.
            drawRect = TempRect;

            if (LineWidth > 0)
            {
                g.DrawEllipse(borderPen, drawRect.Left, drawRect.Top, drawRect.Width, drawRect.Height);
            }

            if (drawMode == eDrawMode.DrawOnScreen)
            {
                DrawTracker(g);
            }
        }

        public override object Clone()
        {
            EllipseShape ellipse = new EllipseShape();
            CloneTo(ellipse);
            return ellipse;
        }
    }
}
