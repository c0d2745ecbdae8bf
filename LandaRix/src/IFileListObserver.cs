namespace LandaRix
{
	/// <summary>
	/// File List Box Observer Interface - defines observer event.
	/// </summary>
	public interface IFileListObserver
	{
		/// <summary>
		/// handles file selection event
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">file list event arg</param>
		void OnFileListSelected(object sender, FileListEventArgs e);
	}
}
