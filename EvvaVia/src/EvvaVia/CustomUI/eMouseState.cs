/*
 * Names three mouse states: Normal, Hoover and Pressed.
 */
namespace EvvaVia.CustomUI
{
	public enum eMouseState
	{
		Normal,
		Hoover,
		Pressed
	}
}
