using System;

namespace LandaRix
{
	/// <summary>
	/// Range and step of the track bar that PropertyTrackBarEditor shows for an int property.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class TrackerBarParamAttribute : Attribute
	{
		private int minimum;
		private int maximum;
		private int step;

		public TrackerBarParamAttribute(int minimum, int maximum, int step)
		{
			this.minimum = minimum;
			this.maximum = maximum;
			this.step = step;
		}

		// Every use passes false for the last argument; nothing reads it.
		public TrackerBarParamAttribute(int minimum, int maximum, int step, bool unused)
			: this(minimum, maximum, step)
		{
		}

		public int Minimum
		{
			get { return minimum; }
		}

		public int Maximum
		{
			get { return maximum; }
		}

		public int Step
		{
			get { return step; }
		}
	}
}
