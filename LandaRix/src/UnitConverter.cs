/*
 * Converts between pixels and inches at a fixed 100 DPI, and caches the default printer's paper
 * size in inches in shared static fields.
 */
using System;
using System.Drawing;

namespace LandaRix
{
    public class UnitConverter
    {
        public static float DPI = 100;
        public static int PRECISION_POINT = 3;
        public static float paperWidth = 0;
        public static float paperHeight = 0;

        public static System.Windows.Forms.PageSetupDialog printSetup =
            new System.Windows.Forms.PageSetupDialog();
        public static System.Drawing.Printing.PrintDocument printDoc =
            new System.Drawing.Printing.PrintDocument();
        //Convert pixel to inch
        public static float PixelToInch(int pixelSize)
        {
            // Rounds to three places: 3 pixels give 0.03 and 1234 give 12.34.
            return (float)Math.Round(pixelSize / DPI, PRECISION_POINT);
        }
        //Convert inch to pixel
        public static int InchToPixel(float inch)
        {
            // Truncates, so 0.039 inch gives 3, not 4.
            return (int)(inch * DPI);
        }
        public static SizeF GetPagerSize()
        {
            // Computed once and then reused. Bounds is in hundredths of an inch, so 850 by 1100
            // gives 8.5 by 11.
            if (paperWidth == 0 || paperHeight == 0)
            {
                printSetup.Document = printDoc;
                System.Drawing.Rectangle rect =
                    printSetup.PrinterSettings.DefaultPageSettings.Bounds;
                paperWidth = (rect.Width) / 100f;
                paperHeight = printSetup.PrinterSettings.DefaultPageSettings.Bounds.Height / 100f;
            }
            return new SizeF(paperWidth, paperHeight);
        }

    }
}
