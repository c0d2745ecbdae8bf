namespace LandaRix
{
    /// <summary>
    /// Toolbar observer interface
    /// </summary>
    public interface IAppToolbarObserver
    {
        /// <summary>
        /// handles toolbar button click events
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        void OnAppToolbarEvent(object sender, AppActionEventArgs e);
    }
}
