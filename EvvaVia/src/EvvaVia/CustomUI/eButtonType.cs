/*
 * Names the two FlatButton kinds, PushButton and Checkbox.
 */
namespace EvvaVia.CustomUI
{
	public enum eButtonType
	{
		PushButton,
		Checkbox
	}
}
