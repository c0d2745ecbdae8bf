namespace Belvimex.Windows.Forms
{
    /// <summary>
    /// Folder Tree Observer Interface
    /// </summary>
    public interface IFolderTreeObserver
    {
        /// <summary>
        ///  notify observers for folder change event
        /// </summary>
        /// <param name="sender">event sender</param>
        void OnFolderSelected(object sender);
    }
}
