using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace LandaRix
{
    /// <summary>
    /// Preview control that loads a picture from a chosen file; a click toggles between
    /// proportional and stretched display.
    /// </summary>
    public class PictureControl : Control, IFileListObserver
    {
        private Image pictureImage;
        private string filePath;
        private ePictureDisplayMode displayMode;
        private string textMsg = "No Picture";

        public PictureControl()
        {
            // Double buffering with all painting in WM_PAINT avoids flicker while the full
            // background is redrawn.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        public Image PictureImage
        {
            get { return pictureImage; }
        }

        public string FilePath
        {
            get { return filePath; }
            set
            {
                this.filePath = value;
                ReloadImage();
            }
        }

        private void ReloadImage()
        {
            // The previous image is disposed first, which closes its file.
            if (pictureImage != null)
                pictureImage.Dispose();
            // A missing path or file clears the image and shows the default message rather than
            // throwing.
            if (FilePath == null || !File.Exists(FilePath))
            {
                pictureImage = null;
                textMsg = "No Picture";
            }
            else
            {
                try
                {
                    // Image.FromFile keeps the file open while the image lives.
                    pictureImage = Image.FromFile(FilePath);
                }
                catch (Exception)
                {
                    pictureImage = null;
                    // Any load failure is shown as unsupported type instead of propagating.
                    textMsg = "Unsupported file type";
                }
            }

            // Schedule a repaint
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Switch view state for next paint
            if (displayMode == ePictureDisplayMode.ProportionalView)
                displayMode = ePictureDisplayMode.StretchView;
            else
                displayMode = ePictureDisplayMode.ProportionalView;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // clear the window by fill it with light-gray 
            Graphics g = e.Graphics;
            g.FillRectangle(Brushes.LightGray, ClientRectangle);

            // Draw the border as etched (window border, not image)
            ControlPaint.DrawBorder3D(g, ClientRectangle, Border3DStyle.Etched);

            // No image, then draw the message text and exit
            if (PictureImage == null)
            {
                StringFormat fmt = new StringFormat(StringFormatFlags.NoWrap);
                fmt.Alignment = StringAlignment.Center;  // Center the string horizontally
                fmt.LineAlignment = StringAlignment.Center;  // Center vertically
                using (Font font = new Font("Arial", 14))
                    g.DrawString(textMsg, font, Brushes.Black, ClientRectangle, fmt);
                fmt.Dispose();
                return;
            }

            // Otherwise, make the area inside the border
            Rectangle rect = ClientRectangle;
            rect.Inflate(-3, -3);

            // If the image is small enough to fit completely inside the window, then just
            // center it in the non-border
            if (rect.Width > PictureImage.Width && rect.Height > PictureImage.Height)
            {
                e.Graphics.DrawImage(PictureImage,
                    rect.X + (rect.Width - PictureImage.Width) / 2,
                    rect.Y + (rect.Height - PictureImage.Height) / 2,
                    PictureImage.Width, PictureImage.Height);
                return;
            }

            if (displayMode == ePictureDisplayMode.ProportionalView)
            {
                // Figure out how big the image is in inches. This way we can calculate the scale factor to make 
                // it fit in the window.
                SizeF bitmapInches = new SizeF(
                        PictureImage.Width / Math.Max(PictureImage.HorizontalResolution, 1f),
                        PictureImage.Height / Math.Max(PictureImage.VerticalResolution, 1f));

                // Calculate scale factors. The smallest one is what we'll use
                float scale = Math.Min(rect.Width / bitmapInches.Width,
                        rect.Height / bitmapInches.Height);

                // Create a new bitmap inches size that's correctly scaled
                bitmapInches.Width *= scale;
                // Scaling by physical inches uses the image's DPI: 800x600 at 96 DPI into 400x400
                // is 8.33x6.25 in, scale min(48,64)=48, drawn 400x300.
                bitmapInches.Height *= scale;

                // Draw the image centered in the window
                e.Graphics.DrawImage(PictureImage,
                    rect.X + (rect.Width - bitmapInches.Width) / 2,
                    rect.Y + (rect.Height - bitmapInches.Height) / 2,
                    bitmapInches.Width, bitmapInches.Height);
            }
            else
            {
                // Stretch mode maps the whole source image onto the inset rectangle, ignoring
                // aspect ratio.
                Rectangle r = new Rectangle(0, 0, pictureImage.Width, pictureImage.Height);
                g.DrawImage(this.PictureImage, rect, r, GraphicsUnit.Pixel);
            }
        }

  
        #region IFileListObserver Members

        public void OnFileListSelected(object sender, FileListEventArgs e)
        {
 	        FilePath = e.filePath;
        }

        #endregion
    }
}
