/*
 * Names five gradient modes, from None through BottomHalfGlassy.
 */
namespace EvvaVia.CustomUI
{
	public enum eGradientMode
	{
		None,
		Horizontal,
		Vertical,
		CenterVertical,
		BottomHalfGlassy
	}
}
