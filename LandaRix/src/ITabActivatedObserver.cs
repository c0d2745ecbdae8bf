using System;

namespace LandaRix
{
	/// <summary>
	/// ITabActivatedObserver interface
	/// </summary>
	public interface ITabActivatedObserver
	{
		/// <summary>
		/// notifies obverser that tab has been activated.
		/// </summary>
		/// <param name="sender">event sender</param>
		/// <param name="e">event argument is nothing</param>
		void OnTabActivatedEvent(object sender, EventArgs e);
	}
}
