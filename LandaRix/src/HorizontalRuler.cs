using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LandaRix
{
	/// <summary>
	/// Ruler along the top of the sheet, the mirror of VerticalRuler along x.
	/// </summary>
	public class HorizontalRuler : Ruler
	{
		public HorizontalRuler(SizeF paperSize)
		{
			Orientation = eRulerOrientation.Horizontal;
			this.paperSize = paperSize;
		}

		/// <summary>
		/// Steps in sixteenths of an inch. Whole inches get a number. Inch and quarter positions
		/// are recorded as tick marks on the first draw only.
		/// </summary>
		public override void DrawRuler(Graphics g)
		{
			GraphicsState state = g.Save();

			float PEN_WIDTH = UnitConverter.PixelToInch(1);

			Pen pen = new Pen(Color.Black, PEN_WIDTH);
			RectangleF rulerRect = new RectangleF(0, 0, paperSize.Width + RulerSize, RulerSize);
			g.FillRectangle(rulerBgBrush, rulerRect);
			g.DrawRectangle(pen, rulerRect.Left, rulerRect.Top, rulerRect.Width - PEN_WIDTH, rulerRect.Height - PEN_WIDTH);
			StringFormat strFormat = new StringFormat();
			strFormat.Alignment = StringAlignment.Center;

			int tickCount = 0;
			float tickWidth = 0;
			float xPos = 0;
			Font font = new Font("Arial", 8, FontStyle.Regular);
			SizeF size = MeasureDigit(g, font);
			float drawPosition = RulerSize - .02f;

			while (true)
			{
				xPos = tickCount / 16.0f + CornerOffset - HardMarginX;
				if (xPos > paperSize.Width + CornerOffset)
				{
					// end of tick
					break;
				}
				// Ticks left of the edge are skipped, but the count still advances.
				if (xPos < 0)
				{
					tickCount++;
					continue;
				}

				if ((tickCount % 16) == 0)
				{
					tickWidth = RulerSize * inchTick;
					String number = String.Format("{0}", tickCount / 16);
					// The digit sits beside its tick, its bottom at the ruler's inner edge.
					GraphicsState gr = g.Save();
					g.TranslateTransform(xPos + size.Width, drawPosition - size.Height);
					g.DrawString(number, font, Brushes.Black, 0, 0, strFormat);
					g.Restore(gr);
					if (tickMarksAdded == false)
					{
						AddTickMark(xPos);
					}
				}
				else if ((tickCount % 4) == 0)
				{
					tickWidth = RulerSize * quarterTick;
					if (tickMarksAdded == false)
					{
						AddTickMark(xPos);
					}
				}
				else if ((tickCount % 2) == 0)
				{
					tickWidth = RulerSize * eighthTick;
				}
				else
				{
					// Odd sixteenths are not drawn.
					tickCount++;
					continue;
				}
				tickCount++;

				g.DrawLine(pen, xPos, 0, xPos, tickWidth);
			}
			// Tick marks are recorded once, not on every repaint.
			tickMarksAdded = true;
			pen.Dispose();
			font.Dispose();
			strFormat.Dispose();
			g.Restore(state);
		}
	}
}
