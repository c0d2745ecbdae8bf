/*
 * Draws the current label of the loaded document centred in the control and passes mouse and key
 * input to that label. OnPaint scales the view and moves the origin to the centre. It then draws a
 * white round or rectangular blank, enlarged by DisplayMargin and used as the clip, and lets the
 * document paint inside it. Mouse positions are converted to inches with ToInch before they reach
 * LabelDocument.Current. The cursor changes only when the document does not handle the move
 * itself.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LandaRix
{
	public class LabelEditor : BaseEditor
	{
		public LabelEditor() : base()
		{

		}
		protected override void OnPaint(PaintEventArgs e)
		{
			if (LabelDocument == null)
			{
				return;
			}
			
			Graphics g = e.Graphics;
			// Save and Restore undo the scale, translation and clip region that the helpers below
			// set, so later painting starts clean.
			GraphicsState state = g.Save();

			g.SmoothingMode = SmoothingMode.AntiAlias;
			ScaleDisplay(g);
			// After this the origin is the label centre, which is why every helper builds its
			// rectangle as (-w/2, -h/2, w, h).
			TranslateToScreenCenter(g);

			if (LabelDocument.Current.LabelGeometry == eLabelGeometry.Round)
			{
				DrawRoundLabel(g);
			}
			else
			{
				DrawRectLabel(g);
			}

			// Captured after scaling and stored in base members, so values worked out outside
			// painting can use the last painted resolution and scale.
			DpiX = g.DpiX;
			DpiY = g.DpiY;
			GraphicsPageScale = g.PageScale;

			LabelDocument.Current.Paint(g, eDrawMode.DrawOnScreen);
			g.Restore(state);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (LabelDocument == null) return;

			PointF ptf = ToInch(e.X, e.Y);
			// The document gets the move first; the cursor is updated only when MouseMove returns
			// false.
			if (!LabelDocument.Current.MouseMove(this, e, ptf))
			{
				SetCursor(ptf);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (LabelDocument == null) return;

			PointF ptf = ToInch(e.X, e.Y);
			LabelDocument.Current.MouseDown(this, e, ptf);
		}
		
		protected override void OnMouseUp(MouseEventArgs e)
		{
		    if (LabelDocument == null) return;

			PointF ptf = ToInch(e.X, e.Y);
			LabelDocument.Current.MouseUp(this, e, ptf);
		}
		
		/// <summary>
		/// While a document is loaded the arrow keys are input keys, so that they reach OnKeyDown,
		/// and the other keys are not. WinForms may ask this twice for one key press.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			if (LabelDocument == null) return base.IsInputKey(keyData);

			return keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right;
		}

		/// <summary>
		/// Every key press goes to the document once.
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Base runs first, so KeyDown subscribers see the key before the document acts on it.
			base.OnKeyDown(e);
			if (LabelDocument != null)
				LabelDocument.Current.KeyAction(this, e.KeyData);
		}
				
		/// <summary>
		/// Needs a loaded document, since it reads LabelDocument without a check; OnMouseMove calls
		/// it only after its own null check.
		/// </summary>
		protected override void SetCursor(PointF ptf)
		{
			float h = LabelDocument.Current.Height;
			float w = LabelDocument.Current.Width;
			RectangleF r = new RectangleF(-w/2, -h/2, w, h);
			r.Inflate(DisplayMargin, DisplayMargin);

			if (!r.Contains(ptf))
			{
				if (Cursor != Cursors.Arrow) Cursor = Cursors.Arrow;
				return;
			}

			// Inside the label area, any drawing tool other than Pointer shows a cross; the
			// pointer tool keeps the arrow.
			if (SelectedToolShape != eShapeEnum.Pointer)
			{
				if (Cursor != Cursors.Cross)
					Cursor = Cursors.Cross;
				return;
			}

			if (Cursor != Cursors.Arrow) Cursor = Cursors.Arrow;
		}
		
		protected void DrawRectLabel(Graphics g)
		{
			float h = LabelDocument.Current.Height;
			float w = LabelDocument.Current.Width;
			RectangleF r = new RectangleF(-w/2, -h/2, w, h);
			r.Inflate(DisplayMargin, DisplayMargin);
			g.FillRectangle(Brushes.White, r);
			// The width is one dot at the higher DPI divided by PageScale; for example, 96 DPI
			// with PageScale 2 gives about 0.0052.
			using (Pen pen = new Pen(Color.DarkGray, 
				1/(Math.Max(g.DpiX,g.DpiY)) /g.PageScale))
				g.DrawRectangle(pen, r.Left,r.Top,r.Width,r.Height);

			GraphicsPath path = new GraphicsPath();
			path.AddRectangle(r);
			Region reg = new Region(path);
			Region oldReg = g.Clip;
			// Clipping to the enlarged shape keeps the document's own painting inside the white
			// blank.
			g.Clip = reg;
			reg.Dispose();
			oldReg.Dispose();
			path.Dispose();
			// The rectangle shrinks back to the exact label size, so the black outline marks the
			// label edge inside the margin.
			r.Inflate(-DisplayMargin, -DisplayMargin);
			using (Pen pen = new Pen(Color.Black, 1/g.DpiX))
				g.DrawRectangle(pen, r.Left,r.Top,r.Width,r.Height);
		}
		
		protected void DrawRoundLabel(Graphics g)
		{
			float h = LabelDocument.Current.Height;
			float w = LabelDocument.Current.Width;
			RectangleF r = new RectangleF(-w/2, -h/2, w, h);
			r.Inflate(DisplayMargin, DisplayMargin);
			g.FillEllipse(Brushes.White, r);
			using (Pen pen = new Pen(Color.Black, 
				1/(Math.Max(g.DpiX,g.DpiY)) /g.PageScale))
				g.DrawEllipse(pen, r);
				
			GraphicsPath path = new GraphicsPath();
			path.AddEllipse(r);
			Region reg = new Region(path);
			Region oldReg = g.Clip;
			g.Clip = reg;
			reg.Dispose();
			oldReg.Dispose();
			path.Dispose();
			r.Inflate(-DisplayMargin, -DisplayMargin);
			using (Pen pen = new Pen(Color.Black, 1/g.DpiX))
				g.DrawEllipse(pen, r);
			
			r = new RectangleF(
				-LabelDocument.Current.SpindleHoleDiameter / 2,
				-LabelDocument.Current.SpindleHoleDiameter / 2,
				LabelDocument.Current.SpindleHoleDiameter,
				LabelDocument.Current.SpindleHoleDiameter);
			// The spindle hole is filled with the control background colour so it looks punched
			// through; the centre hole is only outlined.
			using (SolidBrush brush = new SolidBrush(Properties.Settings.Default.LabelControlBgColor))
				g.FillEllipse(brush, r);

			r = new RectangleF(
				-LabelDocument.Current.CenterHoleDiameter / 2,
				-LabelDocument.Current.CenterHoleDiameter / 2,
				LabelDocument.Current.CenterHoleDiameter,
				LabelDocument.Current.CenterHoleDiameter);
			using (Pen pen = new Pen(Color.Black, 1/g.DpiX))
				g.DrawEllipse(pen, r);
		
		}
		
	}
}
