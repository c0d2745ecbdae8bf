namespace LandaRix
{
    /// <summary>
    /// Application document event type
    /// </summary>
    public enum eDocAction
    {
        /// <summary>
        /// Document events sent to IDocObserver.
        /// </summary>
        FileSaved = 0,
        LabelUpdated,
        ViewZoomUpdated,
        FileOpened,
        FileNewOpened,
        TemplateFileChanged,
        None
    };

}
