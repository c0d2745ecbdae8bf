/*
 * A label that switches the cursor to a hand on each mouse move over it; the base mouse-move
 * handling is not called.
 */
using System.Windows.Forms;

namespace LandaRix
{
	/// <summary>
	/// Summary description for HyperlinkLabel.
	/// </summary>
	public class HyperlinkLabel : Label
	{
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (Cursor.Current != System.Windows.Forms.Cursors.Hand )
				Cursor.Current = System.Windows.Forms.Cursors.Hand;
		}
	}
}
