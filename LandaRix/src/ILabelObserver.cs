namespace LandaRix
{
    /// <summary>
    /// observer interface for dispatching label change events
    /// </summary>
    public interface ILabelObserver
    {
        /// <summary>
        /// notify the observers for label change event
        /// </summary>
        /// <param name="sender">sender during dispatching observable
        /// object</param>
        /// <param name="e">label event arguments</param>
        void OnLabelChanged(object sender, LabelEventArgs e);
    }
}
