using System;
using System.IO;
using System.Drawing;
using LandaRix.Properties;
using System.Windows.Forms;


namespace LandaRix
{
    /// <summary>
    /// Owns the loaded bitmap and disposes it whenever a new image is loaded.
    /// </summary>
    public class ImageManager
    {
        /// <summary>
        /// this filePath is either
        /// 1. User selected full file path
        /// 2. Invalid file path which is supposed to start with
        ///    InvalidFile key phrase
        /// </summary>
        private string imageFilePath;

        /// <summary>
        /// If imageFilePath is valid, this image will hold the 
        /// file image. Otherwise it is null
        /// </summary>
        private Bitmap memBitmap;

        /// <summary>
        /// Longest side, in pixels, above which the display copy is downsampled.
        /// </summary>
        public int maxImageSize = 600;
        private bool imageToDisplay = true;

        public ImageManager()
        {
        }

        public void CleanUp()
        {
            if (memBitmap != null)
            {
                memBitmap.Dispose();
            }
            memBitmap = null;
        }


        public int MaxImageSize
        {
            get { return maxImageSize; }
            set { maxImageSize = value; }
        }

        public bool ImageToDisplay
        {
            get { return imageToDisplay; }
            set 
            {
                // Reloading only on a real change avoids rereading the file from disk.
                if (value == imageToDisplay)
                    return;
                imageToDisplay = value;
                LoadImage(imageFilePath);
            }
        }

        /// <summary>
        /// Set the image file path without loading the image
        /// </summary>
        /// <param name="filename"></param>
        public void SetImageFilePath(string filename)
        {
            imageFilePath = filename;
        }

        /// <summary>
        /// retrieve the current image file full path
        /// </summary>
        public string ImageFilePath
        {
            get { return imageFilePath; }
            // Setting the path loads the file at once; SetImageFilePath stores it without loading.
            set { LoadImage(value); }
        }

        public Bitmap Image
        {
            get { return memBitmap; }
        }

        /// <summary>
        /// Calculate the image rectangle absolute value in unit output
        /// </summary>
        public RectangleF ImageRect
        {
            get 
            {
                if (Image == null)
                    return RectangleF.Empty;

                return new RectangleF(0, 0, Image.Width, Image.Height);
            }
        }

        /// <summary>
        /// Load Image into memBitmap instance using current imageFilePath
        /// </summary>
        public void LoadImage()
        {
            LoadImage(imageFilePath);
        }

        /// <summary>
        /// Load Image into memBitmap instance using the passed file name
        /// </summary>
        public void LoadImage(String filename)
        {
            CleanUp();

            // A null name is stored as an empty path and leaves no image.
            if (filename == null)
            {
                imageFilePath = "";
                return;
            }

            if (!File.Exists(filename))
            {
                // If pathFilename does not begin with (invalid)...
                if(filename != null && filename.Length > 0 && 
                    (filename.IndexOf("(invalid)") != 0)) 
                {
                    imageFilePath = "(invalid)" + filename;
                    return;
                }
                imageFilePath = filename;
                return;
            }

            try
            {
                imageFilePath = filename;
                // Bitmap.FromFile keeps the file locked until the bitmap is disposed;
                // MakeDisplayImage replaces it with a copy.
                memBitmap = (Bitmap)Bitmap.FromFile(imageFilePath);
                if (ImageToDisplay && memBitmap != null)
                {
                    MakeDisplayImage();
                }
            }
            catch (Exception e)
            {
                // Load failures are shown to the user. The path stays set and Image stays null.
                MessageBox.Show(e.Message, Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// resize displayed image if image's width and height
        /// excceed maximium display size
        /// </summary>
        private void MakeDisplayImage()
        {
            if (memBitmap == null)
                return;

            int imageWidth = memBitmap.Width;
            int imageHeight = memBitmap.Height;
            float fResizeRatio, imageHeightRatio;

            // the resized image is resampled based on the display size
            // image will be resampled into size that fits into display size 
            // for the sake of reading performance

            if (imageWidth > MaxImageSize && imageHeight > MaxImageSize)
            {
                // The amount the width is over, turned into a fraction and then applied to the
                // height so the aspect ratio is kept.
                fResizeRatio = imageWidth - MaxImageSize;

                // calculate ratio using pointf for precision
                imageHeightRatio = fResizeRatio / imageWidth;

                fResizeRatio = imageHeightRatio * imageHeight;

                imageWidth = MaxImageSize;
                imageHeight = (int)(imageHeight - fResizeRatio);
            }

            Bitmap resizedImage = new Bitmap(imageWidth, imageHeight);
            Graphics g = Graphics.FromImage(resizedImage);
            Rectangle destRect = new Rectangle(0, 0, imageWidth, imageHeight);
            g.DrawImage(memBitmap, destRect);
            g.Dispose();

            // Delete display bitmap instance
            if (memBitmap != null)
                memBitmap.Dispose();

            // The display bitmap is copied from an in-memory image, so it no longer depends on the
            // source file.
            memBitmap = new Bitmap(resizedImage);
            resizedImage.Dispose();
        }

    }

}
