/*
 * Names two text layouts, TextRight and TextBottom, for FlatButton.
 */
namespace EvvaVia.CustomUI
{
	public enum eLayoutStyle
	{
		TextRight,
		TextBottom
	}
}
