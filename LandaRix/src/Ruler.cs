using System;
using System.Collections;
using System.Drawing;

namespace LandaRix
{
	/// <summary>
	/// Base of the sheet rulers, drawn on the caller's Graphics in inches. The positions recorded
	/// with AddTickMark (in inches, as double) are enumerated by the grid drawing.
	/// </summary>
	public class Ruler : IEnumerable
	{
		private eRulerOrientation orientation;
		private float rulerSize = 0.5f;
		private float cornerOffset;
		private float hardMarginX = 0;
		private float hardMarginY = 0;
		private ArrayList tickMarks = new ArrayList();

		protected SizeF paperSize;
		protected Brush rulerBgBrush = Brushes.White;

		// Tick lengths as fractions of the ruler size.
		protected float inchTick = 0.5f;
		protected float quarterTick = 0.3f;
		protected float eighthTick = 0.15f;

		// Set once the tick marks have been recorded.
		protected bool tickMarksAdded = false;

		protected Ruler()
		{
			// The ruler band sits in the corner beside the other ruler; printing sets 0.
			cornerOffset = rulerSize;
		}

		public eRulerOrientation Orientation
		{
			get { return orientation; }
			set { orientation = value; }
		}

		/// <summary>
		/// Width of the ruler band in inches.
		/// </summary>
		public float RulerSize
		{
			get { return rulerSize; }
		}

		public float CornerOffset
		{
			get { return cornerOffset; }
			set { cornerOffset = value; }
		}

		public float HardMarginX
		{
			get { return hardMarginX; }
			set { hardMarginX = value; }
		}

		public float HardMarginY
		{
			get { return hardMarginY; }
			set { hardMarginY = value; }
		}

		protected void AddTickMark(float position)
		{
			tickMarks.Add((double)position);
		}

		/// <summary>
		/// The size of a digit in the page unit; libgdiplus measures it in its device units.
		/// </summary>
		protected static SizeF MeasureDigit(Graphics g, Font font)
		{
			SizeF size = g.MeasureString("9", font);
			float deviceScale = BaseEditor.PageToDeviceScale(g);
			return new SizeF(size.Width / deviceScale, size.Height / deviceScale);
		}

		public virtual void DrawRuler(Graphics g)
		{
		}

		public IEnumerator GetEnumerator()
		{
			return tickMarks.GetEnumerator();
		}
	}
}
