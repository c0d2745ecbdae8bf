using System;

namespace LandaRix
{
	/// <summary>
	/// ITemplatePropertyObserver interface
	/// </summary>
	public interface ITemplatePropertyObserver
	{
		/// <summary>
		/// notifies the propert form editor that label property has been 
        /// changed
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event argument, which is nothing</param>
		void OnTemplatePropertyChanged(object sender, EventArgs e);
	}
}
