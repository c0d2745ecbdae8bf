/*
 * Names two fill styles, Solid and Dashed; ExampleForm uses Dashed.
 */
namespace EvvaVia.CustomUI
{
	public enum FillStyles
	{
		Solid,
		Dashed
	}
}
