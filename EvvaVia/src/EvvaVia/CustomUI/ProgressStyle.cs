/*
 * Names two progress styles: BarAndText and TextOnly.
 */
namespace EvvaVia.CustomUI
{
	public enum ProgressStyle
	{
		BarAndText,
		TextOnly
	}
}
