using System;

namespace LandaRix
{
    /// <summary>
    /// Asynchronous task event type
    /// </summary>
    public enum eAsynchTaskAction
    {
        /// <summary>
        /// Lifecycle states reported to IAsynchTaskObserver.OnTaskUpdate.
        /// </summary>
        Start = 0,
        Complete,
        /// <summary>
        /// Progress may be reported between Start and Complete.
        /// </summary>
        Progress,
        Cancel
    };

    /// <summary>
    /// Asynchronous Task event handler interface
    /// </summary>
    public interface IAsynchTaskObserver
    {
        /// <summary>
        /// Interface class for Asynch task event handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"> Task event arg</param>
        void OnTaskUpdate(object sender, AsynchTaskEventArgs e);

        /// <summary>
        /// Set the observed asynchronous task
        /// </summary>
        /// <param name="task">asynchronous task to be </param>
        void SetAsynchTask(AsynchTask task);
    }
}
