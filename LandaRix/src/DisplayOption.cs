namespace LandaRix
{
	/// <summary>
	/// How a page is shown: fitted to the window, or at ZoomValue percent. The zoom steps run
	/// from 50 to 200 percent.
	/// </summary>
	public class DisplayOption
	{
		private bool viewFitToWindow = false;
		private float zoomValue = 100f;

		public bool ViewFitToWindow
		{
			get { return viewFitToWindow; }
			set { viewFitToWindow = value; }
		}

		public float ZoomValue
		{
			get { return zoomValue; }
			set { zoomValue = value; }
		}

		public bool CanZoom100()
		{
			return zoomValue != 100f;
		}

		public bool CanZoomIn()
		{
			return zoomValue < 200f;
		}

		public bool CanZoomOut()
		{
			return zoomValue > 50f;
		}
	}
}
