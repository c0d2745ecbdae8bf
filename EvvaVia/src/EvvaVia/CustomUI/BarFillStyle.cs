/*
 * Names three bar fill styles; ExampleForm picks UpperGradient.
 */
namespace EvvaVia.CustomUI
{
	public enum BarFillStyle
	{
		MiddleGradient,
		UpperGradient,
		BottomGradient
	}
}
