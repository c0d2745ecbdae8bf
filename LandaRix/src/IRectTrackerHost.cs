namespace LandaRix
{
	// IRectTrackerHost interface - implemented by those classes
    // which wish to work with RectTracker handler
	public interface IRectTrackerHost
	{
        /// <summary>
        /// The editor control the tracker draws on.
        /// </summary>
        BaseEditor HostControl{get;}
	}
}
