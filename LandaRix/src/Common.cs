/*
 * Reads a label data file, splits file paths, and prints a label template as a one-page outline
 * sheet on a worker thread. DataParser reads an XML file into a template filename and a list of
 * LabelDataNode items, which it can enumerate and search by id. AsynchTask runs the subclass's
 * AsynchRun on a new thread and reports progress to subscribed observers, passing the call to the
 * UI thread when an observer is a Control. TemplatePrint expects PreTask to run first on the
 * caller's thread: it shows the print dialog, and a cancel there makes AsynchRun fire only a
 * Cancel event. After a confirmed dialog, AsynchRun works out page and margin sizes in inches,
 * builds rulers and prints rulers, grid and label outlines, firing Start, Progress and Complete as
 * it goes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Printing;

namespace LandaRix
{
    /// <summary>
    /// Splits a path with System.IO.Path once, in the constructor; the properties can later be set
    /// independently, so they need not stay consistent with each other.
    /// </summary>
    public class FilePathParser
    {
        private string fullPath;
        private string directory;
        private string filename;
        private string fileExtension;

        public string FileExtension
        {
            get { return fileExtension; }
            set { fileExtension = value; }
        }

        public string FullPathName
        {
            get { return fullPath; }
            set { fullPath = value; }
        }

        public string Directory
        {
            get { return directory; }
            set { directory = value; }
        }

        public string Filename
        {
            get { return filename; }
            set { filename = value; }
        }

        /// <summary>
        /// For "C:\a\b.xml" this gives Filename "b.xml", Directory "C:\a" and FileExtension ".xml",
        /// since Path.GetExtension keeps the dot.
        /// </summary>
        public FilePathParser(string userPath)
        {
            Filename = Path.GetFileName(userPath);
            FullPathName = userPath;
            Directory = Path.GetDirectoryName(userPath);
            FileExtension = Path.GetExtension(userPath);
        }
    }

    

    class DataParser : IEnumerable
    {
        private string dataFilename;
        private string templateFilename;

        public string DataFilename
        {
            get { return dataFilename; }
            set { dataFilename = value; }
        }
        
        public string TemplateFilename
        {
            get { return templateFilename; }
            set { templateFilename = value; }
        }
        
        /// <summary>
        /// Holds LabelDataNode items in the order they were loaded or added; Find and the
        /// enumerator both walk this order.
        /// </summary>
        private ArrayList labelNodes = new ArrayList();

        public DataParser()
        {
        }

        /// <summary>
        /// Appends to the existing label list rather than replacing it, so call Clear first to
        /// reload.
        /// </summary>
        public void Load(string filename)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(filename);

            XmlElement xmlRoot = xmlDoc.DocumentElement;

            // Every direct child of the root element must be either TemplateFilename or Label; any
            // other child aborts the load with an exception, leaving any labels read before it in
            // the list.
            for (int i = 0; i < xmlRoot.ChildNodes.Count; i++)
            {
                if (xmlRoot.ChildNodes[i].Name == "TemplateFilename")
                    TemplateFilename = xmlRoot.ChildNodes[i].InnerText;
                else if (xmlRoot.ChildNodes[i].Name == "Label")
                    labelNodes.Add(new LabelDataNode(xmlRoot.ChildNodes[i]));
                else
                    throw new Exception("Invalid format found in the data file: " + filename);
            }
        }

        public void Add(LabelDataNode node)
        {
            labelNodes.Add(node);
        }

        public void Clear()
        {
            labelNodes.Clear();
        }

        public int Count()
        {
            return labelNodes.Count;
        }

        /// <summary>
        /// Linear search that returns the first node with a matching Id, so with duplicate ids the
        /// earliest one wins; returns null when none match.
        /// </summary>
        public LabelDataNode Find(int id)
        {
            foreach (LabelDataNode node in this)
            {
                if (node.Id == id)
                    return node;
            }

            // not found
            return null;
        }

        /// <summary>
        /// Index-based iterator that rereads Count on each step, so nodes added during enumeration
        /// are also visited.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < labelNodes.Count; i++)
                yield return labelNodes[i];
        }
    }

    /// <summary>
    /// Base for background jobs: PreTask runs synchronously, StartTask then starts AsynchRun on a
    /// new thread, and StopTask is the subclass's way to request a stop.
    /// </summary>
    public abstract class AsynchTask
    {
        public delegate void AsynchTaskHandler(object sender, AsynchTaskEventArgs e);

        public event AsynchTaskHandler AsynchTaskEvent;

        // standard resources
        private Thread asynchThread;

        /// <summary>
        /// Calls each subscriber separately so that a Control subscriber can be marshalled to its
        /// own thread, while the others run directly on the calling thread.
        /// </summary>
        protected void FireAsynchTask(AsynchTaskEventArgs e)
        {
            if (AsynchTaskEvent != null)
            {
                foreach (AsynchTaskHandler observer in AsynchTaskEvent.GetInvocationList())
                {
                    // Target is the object that owns the handler method, which is the observer
                    // registered through AddObserver.
                    ISynchronizeInvoke target = observer.Target as ISynchronizeInvoke;

                    try
                    {
                        // Only a Control is invoked when a thread switch is needed; if its handle
                        // is not yet created, that observer is skipped for this event.
                        if (target != null && target.InvokeRequired)
                        {
                            Control ctrl = observer.Target as Control;
                            if (ctrl != null)
                            {
                                if (ctrl.IsHandleCreated)
                                {
                                    // Invoke blocks the worker thread until the UI thread has run
                                    // the handler, so events reach the UI in the order they were
                                    // fired.
                                    target.Invoke(observer, new Object[2] { this, e });
                                }
                            }
                        }
                        else
                        {
                            observer(this, e);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Subscribes the observer's OnTaskUpdate, which makes the observer object the delegate
        /// target that FireAsynchTask inspects.
        /// </summary>
        public void AddObserver(IAsynchTaskObserver observer)
        {
            AsynchTaskEvent += new AsynchTaskHandler(observer.OnTaskUpdate);
        }

        /// <summary>
        /// Each call creates a new thread, so every event fired from AsynchRun comes from that
        /// thread, not from the caller.
        /// </summary>
        public virtual void StartTask()
        {
            asynchThread = new Thread(new ThreadStart(AsynchRun));
            asynchThread.Start();
        }

        public abstract void StopTask();
        public abstract void AsynchRun();
        public abstract bool PreTask(); // called sync before async ops
    }

    /*
     * 
     * TemplatePrint Class
     * 
     */

    public class TemplatePrint : AsynchTask
    {
        private PrintDocument printDoc = new PrintDocument();
        private PrintDialog printDlg = new PrintDialog();
        private EditTemplateDocument localDocument;
        private Form formOwner;

        /// <summary>
        /// Set by a cancelled dialog in PreTask or by StopTask from another thread;
        /// PrintDocPrintPage checks it after drawing each label.
        /// </summary>
        private bool userCancel;

        private float pageWidth;
        private float pageHeight;
        private float hardMarginX;
        private float hardMarginY;

        private HorizontalRuler horizRuler;
        private VerticalRuler vertRuler;

        private SizeF paperSize;

        public TemplatePrint(Form owner, EditTemplateDocument doc)
        {
            formOwner = owner;
            localDocument = doc;
        }

        /// <summary>
        /// Draws the single page: rulers, grid, then one outline per label. It always ends with
        /// HasMorePages false.
        /// </summary>
        private void PrintDocPrintPage(object sender, PrintPageEventArgs e
                )
        {
            Graphics g = e.Graphics;
            GraphicsState gs = g.Save();

            // change page unit to inch
            g.PageUnit = GraphicsUnit.Inch;
            // we need as much quality as possible
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            
            // Kept as float so the progress division below does not truncate; with zero labels the
            // loop body never runs, so nothing divides by zero.
            float labelCount = localDocument.Count;
            float itemPosition = 0;

            RectangleF labelShape = new RectangleF(0, 0, pageWidth, pageHeight);
            Region childRegion = new Region(labelShape);

            Pen myPen = new Pen(Color.Black, UnitConverter.PixelToInch(1));

            // render document area
            vertRuler.DrawRuler(g);
            horizRuler.DrawRuler(g);
            DrawGrid(g);

            // print graphics label overlay
            foreach (LabelNode data in localDocument)
            {
                itemPosition++;
                // Progress is a percentage of labels drawn: with 4 labels the second one reports 2
                // * 100 / 4 = 50.
                FireAsynchTask(new AsynchTaskEventArgs(eAsynchTaskAction.Progress, (itemPosition * 100) / labelCount));
                // Label coordinates are measured from the paper edge, so the offset below moves
                // them to the printer's origin at the hard margin.
                labelShape = new RectangleF(data.Left, data.Top, data.Width, data.Height);

                // we need to compensate for printer margins
                labelShape.Offset(-hardMarginX, -hardMarginY);

                // For a label at left 1 and width 2 inches with a 0.5 inch hole, the hole starts
                // at 1 + 1 - 0.25 = 1.75, centred inside the ellipse.
                if (data.LabelGeometry == eLabelGeometry.Round)
                {
                    g.DrawEllipse(myPen, labelShape);

                    // we draw small circle for sheet distinction
                    labelShape = new RectangleF(labelShape.Left + (labelShape.Width / 2) - (data.CenterHoleDiameter / 2), labelShape.Top + (labelShape.Height / 2) - (data.CenterHoleDiameter / 2), data.CenterHoleDiameter, data.CenterHoleDiameter);
                    g.DrawEllipse(myPen, labelShape);
                }
                else
                    g.DrawRectangle(myPen, labelShape.Left, labelShape.Top, labelShape.Width, labelShape.Height);

                // A stop request cancels the print job and leaves the loop, so the remaining
                // labels are neither drawn nor reported.
                if (userCancel)
                {
                    e.Cancel = true;
                    break;
                }
            }

            myPen.Dispose();
            childRegion.Dispose();
            g.Restore(gs);
            e.HasMorePages = false;
        }

        /// <summary>
        /// Draws light grey lines at each ruler position, starting just past the ruler strip and
        /// running one page length or width beyond it.
        /// </summary>
        private void DrawGrid(Graphics g)
        {
            Pen myGridPen = new Pen(Color.LightGray, UnitConverter.PixelToInch(1));
            PointF pointStart = new PointF();
            PointF pointEnd = new PointF();
            
            pointStart.Y = horizRuler.RulerSize + UnitConverter.PixelToInch(3); 
            pointEnd.Y = horizRuler.RulerSize + pageHeight;

            foreach (double value in horizRuler)
            {
                pointStart.X = (float)value; 
                pointEnd.X = pointStart.X;
                
                // Positions at or before the ruler's own strip are skipped so the grid does not
                // cover the ruler.
                if (pointStart.X > horizRuler.RulerSize)
                    g.DrawLine(myGridPen, pointStart, pointEnd);
            }

            pointStart.X = horizRuler.RulerSize + UnitConverter.PixelToInch(3);
            pointEnd.X = horizRuler.RulerSize + pageWidth;

            foreach (double value in vertRuler)
            {
                pointStart.Y = (float)value;
                pointEnd.Y = pointStart.Y;

                if (pointStart.Y > vertRuler.RulerSize)
                    g.DrawLine(myGridPen, pointStart, pointEnd);
            }
            myGridPen.Dispose();
        }

        /// <summary>
        /// Only raises the flag; the print loop checks it after each label.
        /// </summary>
        public override void StopTask()
        {
            userCancel = true;
        }

        /// <summary>
        /// Must run on the UI thread before StartTask, because it shows a modal dialog owned by
        /// formOwner and sets up the printer that AsynchRun uses.
        /// </summary>
        public override bool PreTask()
        {
            printDlg.Document = printDoc;
            // Restricts the dialog to a single page, since PrintDocPrintPage always produces
            // exactly one.
            printDlg.PrinterSettings.FromPage = 1;
            printDlg.PrinterSettings.ToPage = 1;
            printDlg.AllowSomePages = false;
            printDlg.AllowCurrentPage = false;
            printDlg.ShowNetwork = true;

            PageSettings pageSettings = new PageSettings(printDoc.PrinterSettings);
            // When Find returns a match for the template's sheet, it becomes the default paper;
            // otherwise the printer's own default paper stays.
            PaperSize paperNative = PaperSizeComboBox.Find(localDocument.SheetSize.PaperName, localDocument.SheetSize.Width, localDocument.SheetSize.Height);

            if (paperNative != null)
                pageSettings.PaperSize = paperNative;

            printDoc.DefaultPageSettings = pageSettings;
            printDlg.Document = printDoc;

            // if user had previously selected a printer restore it
            if (Properties.Settings.Default.DefaultPrinter != null)
            {
                // Restores the printer saved by the last AsynchRun so the dialog opens on it.
                printDlg.PrinterSettings.PrinterName = Properties.Settings.Default.DefaultPrinter;
            }

            // A dismissed dialog sets userCancel so that a later AsynchRun only fires Cancel.
            if (printDlg.ShowDialog(formOwner) != DialogResult.OK)
            {
                userCancel = true;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Page settings report hundredths of an inch, hence the division by 100: a paper width of
        /// 850 gives 8.5 inches, matching the inch page unit used when drawing.
        /// </summary>
        public override void AsynchRun()
        {
            // user cancel - fire cancel event
            if (userCancel)
            {
                FireAsynchTask(new AsynchTaskEventArgs(eAsynchTaskAction.Cancel, 0));
                return;
            }

            // The page handler is attached here, on the worker thread, right before printing, so
            // the values set below are ready when it runs.
            printDoc.DocumentName = localDocument.TemplateFilename;
            printDoc.PrintPage += new PrintPageEventHandler(PrintDocPrintPage);

            // save active printer settings for future use
            Properties.Settings.Default.DefaultPrinter = printDlg.PrinterSettings.PrinterName;
            Properties.Settings.Default.Save();

            // The whole paper, turned for landscape (Mono's Bounds leaves out the margins).
            PaperSize paper = printDoc.DefaultPageSettings.PaperSize;
            bool turned = printDoc.DefaultPageSettings.Landscape;
            // Landscape swaps the sides: a Letter sheet of 850 by 1100 gives a page 11 inches wide
            // and 8.5 inches high.
            pageWidth = (turned ? paper.Height : paper.Width) / 100.0f;
            pageHeight = (turned ? paper.Width : paper.Height) / 100.0f;
            hardMarginX = printDoc.DefaultPageSettings.HardMarginX / 100.0f;
            hardMarginY = printDoc.DefaultPageSettings.HardMarginY / 100.0f;
            paperSize = new SizeF(pageWidth, pageHeight);

            // create ruler structures
            horizRuler = new HorizontalRuler(paperSize);
            vertRuler = new VerticalRuler(paperSize);

            // A zero corner offset keeps the rulers in line with the paper edge rather than
            // shifted by an on-screen corner.
            horizRuler.CornerOffset = 0;
            vertRuler.CornerOffset = 0;

            horizRuler.HardMarginX = hardMarginX;
            vertRuler.HardMarginY = hardMarginY;

            // StandardPrintController prints without the status dialog, so progress reaches the UI
            // only through the task events.
            printDoc.PrintController = new StandardPrintController();

            // signal start of print task
            FireAsynchTask(new AsynchTaskEventArgs(eAsynchTaskAction.Start, 0));
            // Print blocks this worker thread until PrintDocPrintPage has run, so Complete fires
            // only after the page has been handled.
            printDoc.Print();
            // signal completion of print task
            FireAsynchTask(new AsynchTaskEventArgs(eAsynchTaskAction.Complete, 0));
        }
    }

    /*
     * 
     * event arguments sinks
     * 
     */

    public class AppActionEventArgs : EventArgs
    {
        public eAppAction action;
        public bool itemChecked;

        /// <summary>
        /// Carries the action and, for checkable menu items, the new checked state.
        /// </summary>
        public AppActionEventArgs(eAppAction action, bool checkFlag)
        {
            this.action = action;
            this.itemChecked = checkFlag;
        }

        /// <summary>
        /// Leaves itemChecked at its default of false.
        /// </summary>
        public AppActionEventArgs(eAppAction action)
        {
            this.action = action;
        }
    }
}
