namespace LandaRix
{
    /// <summary>
    /// Asynchronous Task event handler interface
    /// </summary>
    public interface ISafeTaskObserver
    {
        /// <summary>
        /// Interface class for Asynch task event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> Task event arg</param>
        void OnTaskUpdate(object sender, SafeTaskEventArgs e);
    }
}
