/*
 * Fills the client area with a solid color or a two-color linear gradient, then draws an optional
 * 3D border on top. BackColor is the gradient's start color and mColor2 its end color, and
 * SetGradientColor sets both together. OnPaint paints the background before the border so the
 * border stays visible.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EvvaVia.CustomUI
{
	public class BaseControl : Control
	{
		protected Color mColor2 = Color.White;
		protected eGradientMode mGradientMode = eGradientMode.Horizontal;
		protected Border3DStyle mBorderStyle = Border3DStyle.Flat;

		public BaseControl ()
		{
		}

		public void SetGradientColor (Color c1, Color c2)
		{
			BackColor = c1;
			mColor2 = c2;
		}

		public Border3DStyle BorderStyle
		{
			get { return mBorderStyle; }
			set { mBorderStyle = value; }
		}

		public eGradientMode GradientMode
		{
			get { return mGradientMode; }
			set { mGradientMode = value; }
		}

		protected override void OnPaint (PaintEventArgs pe)
		{
			PaintBg (pe.Graphics);
			PaintBorder (pe.Graphics);
		}

		/// <summary>
		/// Left empty because PaintBg covers the whole client area, so the default erase would only
		/// be painted over.
		/// </summary>
		protected override void OnPaintBackground (PaintEventArgs pevent)
		{
		}

		protected void PaintBg (Graphics g)
		{
			if (mGradientMode != eGradientMode.None)
			{
				Brush b;

				if (GradientMode == eGradientMode.Horizontal)
				{
					b = new LinearGradientBrush (this.ClientRectangle, BackColor,
						mColor2, LinearGradientMode.Horizontal);
		
				}
				else if (GradientMode == eGradientMode.Vertical)
				{
					b = new LinearGradientBrush (ClientRectangle, BackColor,
						mColor2, LinearGradientMode.Vertical);
				}
				else
				{
					// The centered modes run the gradient from an edge to the middle, and
					// TileFlipXY mirrors it. With Height 40, the else branch shades from y 0 to 20
					// and back again to 40.
					Point pt1, pt2;
					if (GradientMode == eGradientMode.CenterVertical)
					{
						pt1 = new Point (0, ClientRectangle.Height/2);
						pt2 = new Point (ClientRectangle.Width/2, ClientRectangle.Height/2);
					}
					else
					{
						pt1 = new Point (ClientRectangle.Width/2, 0);
						pt2 = new Point (ClientRectangle.Width/2, ClientRectangle.Height/2);
					}
					LinearGradientBrush lb;
					lb = new LinearGradientBrush (pt1, pt2, BackColor, mColor2);
					lb.WrapMode = WrapMode.TileFlipXY;
					b = lb;
				}
				g.FillRectangle (b, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
				b.Dispose ();
			}
			else
			{
				using (SolidBrush b = new SolidBrush (this.BackColor))
					g.FillRectangle (b, 0, 0, ClientRectangle.Width, ClientRectangle.Height);
			}
		}

		protected void PaintBorder (Graphics g)
		{
			// Flat means no border is drawn.
			if (BorderStyle != Border3DStyle.Flat)
			{
				ControlPaint.DrawBorder3D (g, ClientRectangle,  mBorderStyle);
			}
		}
	}
}
