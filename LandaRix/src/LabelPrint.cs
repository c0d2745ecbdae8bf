/*
 * Prints a data document's labels as an asynchronous task. PreTask shows the print dialog with the
 * last printer and the document's paper size preselected, and returns false if the user cancels.
 * AsynchRun stores the chosen printer, moves the copy count into a counter, reads the page size
 * and hard margins in inches, and calls Print. PrintDocPrintPage then draws every print-enabled
 * label, each clipped to its own outline, and asks for another page until the counter runs out.
 * StopTask sets a flag that the page handler checks after each label.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace LandaRix
{
    public class LabelPrint : AsynchTask
    {
        private Form ownerForm = null;
        private ILabelPage labelTab = null;
        private PrintDocument printDoc = new PrintDocument();
        private PrintDialog printDlg = new PrintDialog();
        private int numberOfCopies;
        /// <summary>
        /// Set by StopTask or by a cancelled dialog; the page handler reads it to end the job
        /// early.
        /// </summary>
        private bool userCancel = false;
        private float pageWidth;
        private float pageHeight;
        private float hardMarginX;
        private float hardMarginY;

        public LabelPrint(ILabelPage lt, Form owner)
        {
            ownerForm = owner;
            labelTab = lt;
            printDlg.Document = printDoc;
        }

        void PrintDocPrintPage(Object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            // Inch units let label positions and sizes be used as they are, which is why AsynchRun
            // converts hundredths of an inch to inches.
            g.PageUnit = GraphicsUnit.Inch;
            GraphicsState state = g.Save();
            g.SmoothingMode = SmoothingMode.HighQuality;

            // Print every enabled label of the document
            DataDocument document = (DataDocument)labelTab.GetLabelDoc();
            // A float, so the progress division keeps its fraction; for example label 3 of 12
            // reports 25.
            float totalCount = document.Count;
            float current = 0;
            RectangleF rect = new RectangleF(0, 0, pageWidth, pageHeight);
            // Covers the whole page and is restored after each label so the next clip starts
            // fresh.
            Region clipRegion = new Region(rect);

            foreach (LabelNode label in document)
            {
                current++;
                // fire progress info
                FireAsynchTask(new AsynchTaskEventArgs(eAsynchTaskAction.Progress, current * 100 / totalCount));
                if (label.PrintEnabled == false)
                {
                    continue;
                }
                // Less the hard margin, as DrawShapeObjects moves the drawing.
                rect = new RectangleF(label.Left - hardMarginX, label.Top - hardMarginY, label.Width, label.Height);
                // Grows the clip by LabelPrintMargin on each side; for example 0.05 turns a 2 by 1
                // inch label into 2.1 by 1.1.
                rect.Inflate(Properties.Settings.Default.LabelPrintMargin, Properties.Settings.Default.LabelPrintMargin);
                GraphicsPath path = new GraphicsPath();
                // Round labels clip to the ellipse inside the rectangle, so ink outside the circle
                // is cut off.
                if (label.LabelGeometry == eLabelGeometry.Round)
                {
                    path.AddEllipse(rect);
                }
                else
                {
                    path.AddRectangle(rect);
                }

                Region labelClip = new Region(path);
                g.Clip = labelClip;
                DrawShapeObjects(g, label);
                g.Clip = clipRegion;
                labelClip.Dispose();
                path.Dispose();

                // Checked after a label is drawn, so a cancel stops the job at the next label and
                // marks the page cancelled.
                if (userCancel)
                {
                    e.Cancel = true;
                    break;
                }
            }
            g.Restore(state);
            // One pass through this handler prints one full copy; with 3 copies the counter goes
            // 2, 1, 0 and the third page ends the job.
            numberOfCopies--;

            if ((userCancel == false) && (numberOfCopies > 0))
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        protected void DrawShapeObjects(Graphics g, LabelNode label)
        {
            Matrix orgMatrix = g.Transform;
            Matrix matrix = new Matrix();
            // Moves the origin to the label's centre, less the hard margin, so Paint draws around
            // the centre of the label; the new matrix replaces the current transform.
            matrix.Translate(label.Left + label.Width / 2 - hardMarginX,
                              label.Top + label.Height / 2 - hardMarginY);
            g.Transform = matrix;
            label.Paint(g, eDrawMode.DrawOnPrinter);
            g.Transform = orgMatrix;
        }

        public override void StopTask()
        {
            userCancel = true;
        }

        public override bool PreTask()
        {
            printDlg.Document = printDoc;
            printDlg.AllowSomePages = false;
            printDlg.ShowNetwork = true;

            // Preselect the printer used last time
            if (Properties.Settings.Default.DefaultPrinter != null)
            {
                printDlg.PrinterSettings.PrinterName = Properties.Settings.Default.DefaultPrinter;
            }
            DataDocument doc = (DataDocument)labelTab.GetLabelDoc();
            // The page settings of File > Print Setup, on this job's printer.
            PageSettings ps = (PageSettings)UnitConverter.printDoc.DefaultPageSettings.Clone();
            ps.PrinterSettings = printDoc.PrinterSettings;
            // If no paper matches the document's sheet name and size, the printer's own paper size
            // is kept.
            PaperSize size = PaperSizeComboBox.Find(doc.SheetSize.PaperName, doc.SheetSize.Width, doc.SheetSize.Height);
            if (size != null)
            {
                ps.PaperSize = size;
            }
            printDoc.DefaultPageSettings = ps;
            printDlg.Document = printDoc;
            if (printDlg.ShowDialog(ownerForm) != DialogResult.OK)
            {
                // Also flags the task cancelled, so a later page handler would stop at once.
                userCancel = true;
                return false;
            }
            return true;
        }

        public override void AsynchRun()
        {
            printDoc.DocumentName = labelTab.DocumentName;
            printDoc.PrintPage +=
                new PrintPageEventHandler(this.PrintDocPrintPage);
            // Saved so the next PreTask can preselect this printer.
            Properties.Settings.Default.DefaultPrinter = printDlg.PrinterSettings.PrinterName;
            Properties.Settings.Default.Save();
            numberOfCopies = printDoc.PrinterSettings.Copies;
            // Each copy is a page printed here, so the printer itself prints the job once.
            printDoc.PrinterSettings.Copies = 1;
            // Page bounds and hard margins come in hundredths of an inch; for example 850 becomes
            // 8.5 inches.
            pageWidth = printDoc.PrinterSettings.DefaultPageSettings.Bounds.Width / 100.0f;
            pageHeight = printDoc.PrinterSettings.DefaultPageSettings.Bounds.Height / 100.0f;
            hardMarginX = printDoc.DefaultPageSettings.HardMarginX / 100.0f;
            hardMarginY = printDoc.DefaultPageSettings.HardMarginY / 100.0f;
            // The standard controller prints without the status dialog a PrintDocument shows by
            // default.
            printDoc.PrintController = new StandardPrintController();
            FireAsynchTask(new AsynchTaskEventArgs(eAsynchTaskAction.Start, 0));
            // Print returns only after all pages are done, so Complete follows the last page.
            printDoc.Print();
            FireAsynchTask(new AsynchTaskEventArgs(eAsynchTaskAction.Complete, 0));
        }
    }
}
