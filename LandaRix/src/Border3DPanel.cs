using System.Windows.Forms;
using System.Drawing;

namespace LandaRix
{
    /**
    * Border 3d Panel
    */
    public class Border3dPanel : Panel
    {
        private Border3DStyle theBorderStyle;
        public Border3DStyle PanelBorderStyle
        {
            get
            {
                return theBorderStyle;
            }
            set
            {
                theBorderStyle = value;
            }
        }
        // override OnPaintBackground to draw the border over the 
        // standard panel display. Calling base..OnPaintBackground
        // will cause all child controls of the panel to repaint.
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The built-in border is turned off on every background paint, so only the 3D border
            // below is shown.
            this.BorderStyle = BorderStyle.None;
            base.OnPaintBackground(e);
            // draw the 3D border outside the client rectangle
            ControlPaint.DrawBorder3D(e.Graphics, this.ClientRectangle,
            PanelBorderStyle);
        }
    }
}
