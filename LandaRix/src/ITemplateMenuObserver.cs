namespace LandaRix
{
	// first define action events - this is done so that the handlers get
	// a consistent set of possible action codes with a strong type
	// by definining the enum eTemplateMenuAction for used in
    // TemplateMenuEventArgs
	public enum eTemplateMenuAction
	{
		/// <summary>
		/// These values are listed in the order the template menu actions are declared.
		/// </summary>
		NewRegularRoundLabel = 0,
		NewSmallRoundLabel,
        NewTemplate,
        NewRectLabel,
		Save,
		SaveAs,
		PrintTemplate,
		Delete, 
		OpenTemplate,
		ZoomIn, 
		ZoomOut,
        SelectAll
	};

	// how a template is opened
	public enum eTemplateOpenType
	{
		/// <summary>
		/// OpenToChangeTemplate opens a template for replacing the current document's template.
		/// </summary>
		OpenTemplate = 0,
		OpenToChangeTemplate
	};

	// kind of template
	public enum eTemplateType
	{
		/// <summary>
		/// Marks whether a template is user-created or one supplied by the system.
		/// </summary>
		UserTemplate = 0,
		SystemTemplate
	};

	/// <summary>
	/// Application action observer interface
	/// </summary>
	public interface ITemplateMenuObserver
	{
		/// <summary>
		/// Application action handler where all toolbar and menu item
		/// interaction is handled, such as selecting a text editing
		/// shape type so that subsequent mouse clicks will create
		/// text editing shapes
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event args</param>
		void OnMenuAction(object sender, TemplateMenuEventArgs e);
	}
}
