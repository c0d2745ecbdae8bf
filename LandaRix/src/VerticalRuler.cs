/*
 * Draws a vertical inch ruler on top of Ruler's members. It fills and outlines a strip RulerSize
 * wide and as tall as the paper plus RulerSize. It then walks sixteenths of an inch from the top,
 * drawing long numbered ticks at whole inches, medium ticks at quarters and short ticks at
 * eighths, and skipping odd sixteenths. Positions are shifted by CornerOffset less HardMarginY. On
 * the first draw, the inch and quarter positions are also recorded with AddTickMark, and
 * tickMarksAdded stops them being recorded again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LandaRix
{
    /// <summary>
    /// Summary description for VerticalRuler.
    /// </summary>
    public class VerticalRuler : Ruler
    {
        public VerticalRuler(SizeF paperSize)
        {
            Orientation = eRulerOrientation.Vertical;
            this.paperSize = paperSize;
        }

        public override void DrawRuler(Graphics g)
        {
            GraphicsState state = g.Save();

            // One pixel expressed in inches, so the outline and ticks stay a pixel wide.
            float PEN_WIDTH = UnitConverter.PixelToInch(1);

            Pen pen = new Pen(Color.Black, PEN_WIDTH);
            RectangleF rulerRect = new RectangleF(0, 0, RulerSize, paperSize.Height + RulerSize);
            g.FillRectangle(rulerBgBrush, rulerRect);
            // The pen width is subtracted so the outline stays inside the strip.
            g.DrawRectangle(pen, rulerRect.Left, rulerRect.Top, rulerRect.Width - PEN_WIDTH, rulerRect.Height - PEN_WIDTH);
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;

            int tickCount = 0;
            float tickWidth = 0;
            float yPos = 0;
            Font font = new Font("Arial", 8, FontStyle.Regular);
            SizeF size = MeasureDigit(g, font);
            // Numbers are drawn 0.02 inch in from the strip's right edge.
            float drawPosition = RulerSize - .02f;

            while (true)
            {
                // For example tickCount 16 with CornerOffset 0.5 and HardMarginY 0.25 gives yPos
                // 1.25.
                yPos = tickCount / 16.0f + CornerOffset - HardMarginY;
                // Ticks stop once they pass the bottom of the paper plus the corner offset.
                if (yPos > paperSize.Height + CornerOffset)
                {
                    // end of tick
                    break;
                }
                // Positions above the strip are skipped but still counted, so the numbers stay
                // measured from the paper's top.
                if (yPos < 0)
                {
                    tickCount++;
                    continue;
                }

                if ((tickCount % 16) == 0)
                {
                    tickWidth = RulerSize * inchTick;
                    // For example tickCount 32 gives the label "2".
                    String number = String.Format("{0}", tickCount / 16);
                    GraphicsState gr = g.Save();

                    // Rotating 90 degrees about the translated point turns the digits sideways;
                    // the measured digit width shifts them down onto the tick.
                    g.TranslateTransform(drawPosition, yPos + size.Width);
                    g.RotateTransform(90);
                    g.DrawString(number, font, Brushes.Black, 0, 0, strFormat);
                    g.Restore(gr);
                    if (tickMarksAdded == false)
                    {
                        AddTickMark(yPos);
                    }
                }
                else if ((tickCount % 4) == 0)
                {
                    tickWidth = RulerSize * quarterTick;
                    if (tickMarksAdded == false)
                    {
                        AddTickMark(yPos);
                    }
                }
                else if ((tickCount % 2) == 0)
                {
                    tickWidth = RulerSize * eighthTick;
                }
                else
                {
                    // Odd sixteenths draw nothing and skip the line below.
                    tickCount++;
                    continue;
                }
                tickCount++;

                // Each tick is drawn from the strip's left edge out to its length.
                g.DrawLine(pen, 0, yPos, tickWidth, yPos);
            }
            // Set after the first full pass so later redraws do not record the tick positions
            // again.
            tickMarksAdded = true;
            pen.Dispose();
            font.Dispose();
            strFormat.Dispose();
            g.Restore(state);
        }
    }
}
