using System;

namespace LandaRix
{
	/// <summary>
	/// ITemplateEditorObserver interface
	/// </summary>
	public interface ITemplateEditorObserver
	{
		/// <summary>
		/// notifies the view that editing has changed
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event argument, which is nothing</param>
		void OnTemplateEditorChanged(object sender, EventArgs e);
	}
}
