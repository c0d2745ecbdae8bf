using System.Windows.Forms;
namespace LandaRix
{
	#region Filter Enum
	/// <summary>
	/// Sets whether a filter is edited in a textbox or chosen from a combo list.
	/// </summary>
	public enum eFilterFormat
	{
		TextboxItem = 0, 
		ComboItem
	};
	#endregion

	/// <summary>
	/// Filter change observer interface
	/// </summary>
	public interface IFileTypeFilterObserver
	{
		/// <param name="sender">event sender</param>
		/// <param name="e">filter event arg</param>
		void OnFilterChanged(object sender, FileFilterEventArgs e);
	}
}
