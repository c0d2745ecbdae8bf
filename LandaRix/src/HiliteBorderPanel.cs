/*
 * A panel that draws an etched 3D border after its normal painting; the rectangle is two pixels
 * wider than the client area, so its right edge falls outside the visible area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LandaRix
{
	internal class HiliteBorderPanel : Panel
	{
		#region Overrides
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle r = new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width + 2, ClientRectangle.Height);
			ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.Etched);
		}
		#endregion
	}
}
