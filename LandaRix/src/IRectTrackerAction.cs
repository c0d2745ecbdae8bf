using System.Drawing;
using System.Collections;

namespace LandaRix
{
	// IRectTrackerAction interface - implemented by those classes which need
	// to call RectTracker handler to do various drawing operations
	public interface IRectTrackerAction
	{
		/// <summary>
		/// The bounds and area points are what RectTracker uses to draw and hit-test a shape.
		/// </summary>
		RectangleF ShapeBounds{get;}
		ArrayList GetAreaPoints();
		void TrackerFireActionEvent(object sender);
	}
}
