namespace LandaRix
{
    // first define action events - this is done so that the handlers get
    // a consistent set of possible action codes with a strong type
    // by defining the enum eAppAction and used in AppActionEventArgs
    public enum eAppAction
    {
        /// <summary>
        /// Explicit zero start; the remaining values follow in declaration order.
        /// </summary>
        FileNew = 0,
        /// <summary>
        /// Inserting a value in the middle renumbers every later action.
        /// </summary>
        FileOpen,
        FileClose,
        FileSave,
        FileSaveAs,
        FileSaveAll,
        OpenExistingFile,
        FilePrintSetup,
        FilePrintPreview,
        FilePrint,
        FileExit,
        FileEditTemplate,
        ShapeCut,
        ShapeCopy,
        ShapePaste,
        ShapeDelete,
        ShapeSelectAll,
        ViewFitToWindow,
        ViewNextLabel,
        ViewPrevLabel,
        ViewZoomIn,
        ViewZoomOut,
        ViewZoom100,
        EditChangeDocTemplate,
        EditUndo,
        EditCloneToAll,
        ShapeToFront,
        ShapeToBack,
        AlignLeft,
        AlignTop,
        AlignRight,
        AlignBottom,
        LabelPicker,
        LabelPrintEnable,
        HelpAbout,
        /// <summary>
        /// New actions should be appended at the end so existing numeric values stay the same.
        /// </summary>
        HelpProduct,
        /// <summary>
        /// This is the last action in the enum.
        /// </summary>
        HelpRegistration
    };

    /// <summary>
    /// Application action observer interface
    /// </summary>
    public interface IAppActionObserver
    {
        /// <summary>
        /// Application action handler where all toolbar and menu item
        /// interaction is handled, such as selecting a text editing
        /// shape type so that subsequent mouse clicks will create
        /// text editing shapes
        /// </summary>
        /// <param name="sender">event sender</param>
        /// <param name="e">event args</param>
        void OnAppAction(object sender, AppActionEventArgs e);
    } // end of IAppActionObserver
}
