/*
 * Provides a tab page that shows the logo stretched over its client area and fills the ILabelPage
 * contract with placeholders. It reports that it is not a label page, returns null for its
 * documents and its name, and returns false from Close and from both label-opening methods. It
 * ignores activation, deactivation, saving and new covers, and its display option setter discards
 * the value. LinearGradient fills a given rectangle with a two-colour gradient from bgColor to
 * white, in one of four directions.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LandaRix
{
    /// <summary>
    /// Summary description for StartPage.
    /// </summary>
    public sealed class StartPage : TabPage, ILabelPage
    {
        public enum eGradientStyle
        {
            Left,
            Right,
            Top,
            Bottom
        }

        private DisplayOption graphicsOption;
        private Color bgColor = Color.FromArgb(98, 129, 177);
        private Color gradientColor = Color.White;

        public StartPage()
        {
            // Paints only in OnPaint and into a back buffer, so resizing does not flicker.
            DoubleBuffered = true;
            SetStyle(ControlStyles.UserPaint |
                     ControlStyles.AllPaintingInWmPaint |
                     ControlStyles.DoubleBuffer, true);

            graphicsOption = new DisplayOption();
            Name = "StartPage";
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.HighQuality;
            // The generated resource property builds a new Image on each access, so it is disposed
            // after drawing.
            Image img = Properties.Resources.Logo;
            // The logo is stretched to the client rectangle, so its aspect ratio follows the
            // page's.
            g.DrawImage(img, ClientRectangle);
            img.Dispose();
        }

        /// <summary>
        /// The gradient runs across the control's full Width for Left and Right, or from y 0 to h
        /// for Top and Bottom, whatever x and w are; for example Left puts bgColor at x 0 and white
        /// at x Width.
        /// </summary>
        public void LinearGradient(Graphics g, float x, float y, float w, float h, eGradientStyle style)
        {
            LinearGradientBrush brush = null;
            if (style == eGradientStyle.Left)
            {
                brush = new LinearGradientBrush(new PointF(0, h / 2),
                        new PointF(Width, h / 2), bgColor, gradientColor);
            }
            else if (style == eGradientStyle.Right)
            {
                brush = new LinearGradientBrush(new PointF(Width, h / 2),
                        new PointF(0, h / 2), bgColor, gradientColor);
            }
            else if (style == eGradientStyle.Top)
            {
                brush = new LinearGradientBrush(new PointF(Width / 2, 0),
                        new PointF(Width / 2, h), bgColor, gradientColor);
            }
            else if (style == eGradientStyle.Bottom)
            {
                brush = new LinearGradientBrush(new PointF(Width / 2, h),
                        new PointF(Width / 2, 0), bgColor, gradientColor);
            }
            g.FillRectangle(brush, x, y, w, h);
            brush.Dispose();
        }

        #region ILabelPage Members

        public bool IsLabelPage()
        {
            return false;
        }

        public object GetLabelDoc()
        {
            return null;
        }

        public void OnActivate()
        {
        }

        public void OnDeactivate()
        {
        }

        public Boolean Close()
        {
            return false;
        }

        public DataDocument GetDataDocument()
        {
            return null;
        }

        public Boolean OpenLabel(String filename)
        {
            return false;
        }

        public Boolean OpenNewLabel()
        {
            return false;
        }

        public void OpenNewCover()
        {
        }

        public void SaveLabel(String filename)
        {
        }

        public DisplayOption GraphicsOption
        {
            get { return graphicsOption; }
            // The value is ignored, so GraphicsOption is always the one built in the constructor.
            set { }
        }

        public String DocumentName
        {
            get { return null; }
        }
        #endregion
    }
}
