using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace LandaRix
{
	public class LineFocusTracker : RectTracker
	{
		//* constructor
		public LineFocusTracker(IRectTrackerAction tr, BaseEditor display) : base(tr, display) { }

		//* build in handle number per tracker
		public override int HandleCount { get { return 2; } }

		//* override paint to draw build in handles
		public override void Paint(Graphics g)
		{
			DrawHandles(g);
		}

		//* get handle point for build in handle number
		public override PointF GetHandlePoint(int handleNumber)
		{
			// Only handles 0 and 1 exist, taken from the first two area points; any other number
			// throws.
			if (handleNumber == 0 || handleNumber == 1)
				return (PointF)TrackerActionHandler.GetAreaPoints()[handleNumber];

			throw new Exception("LineFocusTracker: Invalid GetHandlePoint");
		}

		//* get handle rectangle for build in handle number
		public override RectangleF GetHandleRectangle(int handleNumber)
		{
			// Points are in inches, so the pixel handle size is converted and the square is
			// centered on the point.
			float handleSizeInch = UnitConverter.PixelToInch(HANDLE_SIZE);
			PointF point = GetHandlePoint(handleNumber);
			return new RectangleF(point.X - handleSizeInch / 2,  point.Y - handleSizeInch / 2, handleSizeInch, handleSizeInch);
		}

		//* determine if area contains point, return true if so
		public override bool PointOnTracker(PointF ptf)
		{
			if (GetHandleRectangle(0).Contains(ptf) 
			 || GetHandleRectangle(1).Contains(ptf))
				return true;
			return (PointOnLine(ptf, GetHandlePoint(0), GetHandlePoint(1)));
		}

		//* move handle to new point (resizing the tracker)
		public override bool MouseMove(PointF ptf)
		{                                                                    
			//* nothing is happening
			if (this.selectMode == eSelectMode.None)
				return false;

			// The offset is the change since the previous move, e.g. last (1.0, 1.0) and ptf (1.2,
			// 0.9) give (0.2, -0.1).
			moveSizeOffset.X = ptf.X - lastPoint.X;         //* calculate moveOffset
			moveSizeOffset.Y = ptf.Y - lastPoint.Y;
			lastPoint = ptf;                                //* save for next time

			//* notify main window things updated
			AppEventDispatch.Instance.FireLabelEvent(this, eLabelAction.ShapeObjectChanged);
			return true;
		}

		//* show the approriate cursor
		public override Cursor GetHandleCursor(int handleNumber)
		{
			switch (handleNumber)
			{
				case 0 : return Cursors.SizeNWSE;
				case 1 : return Cursors.SizeNWSE;
				default : return Cursors.SizeAll;
			}
		}

		//* determines if a point is on a arbitrary line
		public static bool PointOnLine(PointF ptf, PointF p1, PointF p2)
		{
			// Associate a rectangle with the endpoints of the line.
			RectangleF rect1 = NormalizeRect(p1, p2);

			// horizontal distance between the endpoints
			float dx = (float)Math.Round((p2.X - p1.X), 2);

			float hitBuffer = UnitConverter.PixelToInch(5);
			// Lines within 5 px of vertical skip the slope test, which would divide by a near-zero
			// dx; only the box and the Y range are checked.
			if (Math.Abs(dx) <= UnitConverter.PixelToInch(5))
			{
				// Inflate before testing: a vertical line's box has zero width, and
				// RectangleF.Contains never matches a zero-width box.
				rect1.Inflate(hitBuffer, hitBuffer);
				if (!rect1.Contains(ptf))
					return false;
				if (p1.Y > p2.Y)
				{
					if ((ptf.Y >= p2.Y) && (ptf.Y <= p1.Y))
						return true;
				}
				else
				{
					if ((ptf.Y >= p1.Y) && (ptf.Y <= p2.Y))
						return true;
				}
				return false;
			}

			float M1 = (float)Math.Round((p2.Y - p1.Y), 2) / dx;
			float B1 = p1.Y - M1 * p1.X;
			
			rect1.Inflate(hitBuffer, hitBuffer);
			if (!rect1.Contains(ptf))
				return false;
			
			// Distance is measured vertically, not perpendicular to the line, so at slope 1 the 5
			// px tolerance is about 3.5 px across the line.
			float YPoint = M1 * ptf.X + B1;
			YPoint -= ptf.Y;
			if (Math.Abs(YPoint) > UnitConverter.PixelToInch(5))
				return false;

			return true;
		}

		//* normalize (rearrange) a rectangle in termss of left, top, right and bottom
		public static RectangleF NormalizeRect(PointF p1, PointF p2)
		{
			float top = Math.Min(p1.Y, p2.Y);
			float left = Math.Min(p1.X, p2.X);
			float right = Math.Max(p1.X, p2.X);
			float bottom = Math.Max(p1.Y, p2.Y);
			return new RectangleF(left, top, right - left, bottom - top);
		}
	}
}
