/*
 * A single shared dispatcher for shape events: observers subscribe through their OnShapeEvent
 * method, and FireEvent calls all of them synchronously. The lock on the instance makes firings
 * from different threads take turns, so one round of handlers finishes before the next begins. A
 * handler that fires again on the same thread re-enters the lock.
 */
namespace LandaRix
{
	/// <summary>
	/// Summary description for ShapeEventController.
	/// </summary>
	public class ShapeEventController
	{
		private static ShapeEventController theShapeEventController = new ShapeEventController();

		public static ShapeEventController Instance 
		{
			get{return theShapeEventController;}
		}

		private ShapeEventController()
		{
			
		}

		private event ShapeEventHandler shapeActionHandler;

		public void ObserveShapeEvent(IShapeEventObserver observer)
		{
			shapeActionHandler += new ShapeEventHandler(observer.OnShapeEvent);
		}


		public void RemoveShapeEvent(IShapeEventObserver observer)
		{
			shapeActionHandler -= new ShapeEventHandler(observer.OnShapeEvent);
		}


		public void FireEvent(object sender, ShapeEventArgs shapeEventArgs)
		{
			lock(this)
			{
				if (shapeActionHandler != null)
					shapeActionHandler(sender, shapeEventArgs);
			}
		}
	}
}
