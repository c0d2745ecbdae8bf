namespace LandaRix
{
    /// <summary>
    /// Menubar observer interface
    /// </summary>
    public interface IAppMenubarObserver
    {
        /// <summary>
        /// handles menubar click events
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        void OnAppMenubarEvent(object sender, AppActionEventArgs e);
    } // end of IAppMenubarObserver interface

}
