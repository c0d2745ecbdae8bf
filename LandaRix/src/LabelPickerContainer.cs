using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace LandaRix
{
	/// <summary>
	/// Shows every label of the sheet (PreviewEditor does the drawing). A click makes a label
	/// current; a double click also raises eventLabelSelect.
	/// </summary>
	public class LabelPickerContainer : PreviewEditor
	{
		public delegate void LabelSelectHandler(object sender);
		public event LabelSelectHandler eventLabelSelect;

		public LabelPickerContainer()
		{
			showDisabledLabel = true;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			LabelNode label = LabelAt(e.X, e.Y);
			if (label == null)
				return;
			LabelDocument.MoveTo(label.Id);
			Invalidate();
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			// The first click of the pair has already made the label current.
			if (LabelAt(e.X, e.Y) != null && eventLabelSelect != null)
				eventLabelSelect(this);
		}

		// Frames the current label.
		protected override void DrawRectTracker(Graphics g)
		{
			LabelNode label = LabelDocument.Current;
			if (label != null)
				g.DrawRectangle(new Pen(Color.Red, UnitConverter.PixelToInch(2)), label.Left, label.Top, label.Width, label.Height);
		}

		// The label under a client point; the page is drawn from the top left at the scale of
		// ScaleToPageSize, and the label drawn last is on top.
		private LabelNode LabelAt(int x, int y)
		{
			Graphics g = CreateGraphics();
			float scale = ScaleToPageSize(g, pageWidth, pageHeight);
			PointF pt = new PointF(x / g.DpiX / scale, y / g.DpiY / scale);
			g.Dispose();

			IEnumerator labels = LabelDocument.ReverseEnumerator();
			while (labels.MoveNext())
			{
				LabelNode label = (LabelNode)labels.Current;
				if (new RectangleF(label.Left, label.Top, label.Width, label.Height).Contains(pt))
					return label;
			}
			return null;
		}
	}
}
