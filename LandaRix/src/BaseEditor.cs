using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LandaRix
{
	public class BaseEditor : System.Windows.Forms.UserControl, IRectTrackerHost
	{
        public BaseEditor()
        {
            // This class overrides paint method to draw a zoomable UI.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
        }

        public virtual void SetData(TemplateDocument data)
		{	
            InitializeComponent();

            this.labelDoc = data;
            this.DisplayMargin = global::LandaRix.Properties.Settings.Default.LabelPrintMargin;
		}
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            using (SolidBrush bgBrush = new SolidBrush(global::LandaRix.Properties.Settings.Default.LabelControlBgColor))
            {
                e.Graphics.FillRectangle(bgBrush, this.ClientRectangle);
            }
        }

        // libgdiplus (Mono) ignores Graphics.PageScale; where it does, the scale goes on as a world
        // transform too, so drawing follows the scale that the pixel/inch conversions use.
        private static readonly bool pageScaleIgnored = PageScaleIgnored();

        private static bool PageScaleIgnored()
        {
            using (Bitmap bitmap = new Bitmap(2, 1))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // A new bitmap's pixels are not cleared, so it is painted white first.
                g.Clear(Color.White);
                g.PageUnit = GraphicsUnit.Pixel;
                g.PageScale = 2;
                g.FillRectangle(Brushes.Black, 0, 0, 1, 1);
                return bitmap.GetPixel(1, 0).R == 255;
            }
        }

        public static void SetPageScale(Graphics g, float scale)
        {
            g.PageScale = scale;
            if (pageScaleIgnored)
            {
                g.ScaleTransform(scale, scale);
            }
        }

        // The same library leaves pen widths, brush geometry and measured text out of the page unit
        // (inches here) and takes them in its device units: a pixel on screen, a point on a printer
        // page (whose graphics has no visible area there). This is a page unit in those units there,
        // else 1.
        public static float PageToDeviceScale(Graphics g)
        {
            if (!pageScaleIgnored)
            {
                return 1;
            }
            return g.IsVisibleClipEmpty ? 72 : g.DpiX;
        }

        protected DisplayOption graphicsOption = new DisplayOption();
        public DisplayOption GraphicsOption
        {
            get { return this.graphicsOption; }
            set 
            {
                this.graphicsOption = value;

                // Outside fit to window, Dock is set by SizeLabelUI from the zoomed size.
                if (this.graphicsOption.ViewFitToWindow)
                {
                    this.Dock = DockStyle.Fill;
                }
                
                SizeLabelUI();
            }
        }

        // The whitespace around the label document.
        protected float outerLabelMargin = 2;
        public float OuterLabelMargin
        {
            get { return outerLabelMargin;  }
            set { outerLabelMargin = value; }
        }

        // This margin is used for positioning and sizing design objects within the printable area of the
        // underlying template document. This is not the same as physical label margin. 
        public static float DISPLAY_MARGIN = 0.25F;
        public float DisplayMargin
        {
            get { return BaseEditor.DISPLAY_MARGIN; }
            // The value is static, so setting it on one editor changes it for every editor.
            set { BaseEditor.DISPLAY_MARGIN = value; }
        }

        private float dpiX;
        public float DpiX
        {
            get { return dpiX; }
            set { dpiX = value; }
        }

        private float dpiY;
        public float DpiY
        {
            get { return dpiY; }
            set { dpiY = value; }
        }

        private float graphicsPageScale;
        public float GraphicsPageScale
        {
            get { return graphicsPageScale; }
            set { graphicsPageScale = value; }
        }

        private TemplateDocument labelDoc;
        public TemplateDocument LabelDocument
        {
            get { return labelDoc; }
            set { labelDoc = value; }
        }

        public eShapeEnum SelectedToolShape
        {
            get 
            {
                // Takes the first open AppLabelForm; with none open, the pointer tool is assumed.
                foreach (Form frm in Application.OpenForms)
                {
                    if (frm is AppLabelForm)
                    {
                        AppLabelForm myFrm = (AppLabelForm)frm;
                        return myFrm.SelectedToolShape;
                    }
                }

                return eShapeEnum.Pointer;
            }
        }


        public void ParentSized(Control parent)
        {
            // Each call adds another handler, so repeated calls resize once per subscription.
            parent.SizeChanged += new EventHandler(OnParentSizeChanged);
        }

        public void SizeLabelUI()
        {
            // Fit to window is sized by docking in the GraphicsOption setter, so nothing is
            // measured here; the page is still redrawn at its new scale.
            if (this.GraphicsOption.ViewFitToWindow)
            {
                this.Invalidate();
                return;
            }

            // Needs a parent and a document set by SetData before it runs.
            Graphics ge = this.CreateGraphics();
            float docHeight = (labelDoc.Current.Height * ge.DpiY);
            float docWidth = (labelDoc.Current.Width * ge.DpiX);
            docWidth += this.OuterLabelMargin * ge.DpiX;
            docHeight += this.OuterLabelMargin * ge.DpiY;

            // Example: a 4x3 in label with margin 2 at 96 dpi is 576x480 px, and zoom 150 makes it
            // 864x720.
            docWidth *= (this.GraphicsOption.ZoomValue / 100f);
            docHeight *= (this.GraphicsOption.ZoomValue / 100f);

            ge.Dispose();

            int displayWidth = (int)docWidth;
            int displayHeight = (int)docHeight;

            int parentWidth;
            int parentHeight;

            parentWidth = this.Parent.ClientRectangle.Width;   
            parentHeight = this.Parent.ClientRectangle.Height;  
            
            // Docks to fill only when the page fits on both sides; otherwise it uses a fixed size,
            // and each side is at least the parent's so the shorter side still fills.
            if (displayWidth < parentWidth
            &&  displayHeight < parentHeight)
            {
                this.Dock = DockStyle.Fill;
            }
            else
            {
                this.Anchor = AnchorStyles.Left | AnchorStyles.Top;
                this.Dock = DockStyle.None;      // set to appropriate stretch value
                // Mono gives back the size from before docking without resizing the window, so a
                // size set below that equals it would not reach the window: its own size is read
                // back first.
                this.UpdateBounds();

                if (displayWidth < parentWidth)
                {
                    displayWidth = parentWidth;
                }

                if (displayHeight < parentHeight)
                {
                    displayHeight = parentHeight;
                }

                this.Width = displayWidth;
                this.Height = displayHeight;
            }
                        
            this.Parent.PerformLayout();
            this.Invalidate();
        }

        public float oldPixelSizeToInch(float pixelSize)
        {
            // Relies on the stored DpiX, DpiY and GraphicsPageScale; if these are zero the result
            // is infinite or NaN.
            return pixelSize / System.Math.Max(this.DpiX, this.DpiY) / this.GraphicsPageScale;
        }

        // Save the graphics context; this will be changed when the document 
        // is scrolled.
        private Matrix saveGraphicsTransform;
        public void SaveTransformation(Graphics g)
        {
            saveGraphicsTransform = g.Transform;
        }

        public void RestoreTransformation(Graphics g)
        {
            // Does nothing until SaveTransformation has been called.
            if (this.saveGraphicsTransform != null)
            {
                g.Transform = this.saveGraphicsTransform;
            }
        }

        public void TranslateToScreenCenter(Graphics g)
        {
            float widthInches = this.Width / g.DpiX; 
            float heightInches = this.Height / g.DpiY; 
            Matrix origin = new Matrix();
            // The transform works in world units, which PageScale multiplies, so dividing by it
            // keeps the origin at the physical centre. Width 960 at 96 dpi is 10 in, half is 5,
            // and at scale 1.5 that is 3.33 units. It goes before the transform that SetPageScale may have set.
            origin.Translate((widthInches / 2.0f) / g.PageScale, (heightInches / 2.0f) / g.PageScale);
            g.MultiplyTransform(origin);
        }

        public virtual PointF ToInch(Point pt)
        {
            return this.ToInch(pt.X, pt.Y);
        }

        public virtual PointF ToInch(int x, int y)
        {
            Graphics g = this.CreateGraphics();
            PointF inch = this.ToInch(g, x, y);
            g.Dispose();

            return inch;
        }

        public virtual PointF ToInch(Graphics g, int x, int y)
        {
            float scale = this.ScaleDisplay(g); 
            // Inverse of ToPixel: the origin is the control's centre, matching
            // TranslateToScreenCenter. With Width 960, DpiX 96 and scale 1, x = 480 gives 0 in and
            // x = 576 gives 1 in.
            float inchX = (x / g.DpiX) / scale - this.Width / g.DpiX / scale / 2;
            float inchY = (y / g.DpiY) / scale - this.Height / g.DpiY / scale / 2;

            return new PointF(inchX, inchY);
        }

        public virtual Point ToPixel(PointF ptf)
        {
            return this.ToPixel(ptf.X, ptf.Y);
        }

        public virtual Point ToPixel(float inchX, float inchY)
        {
            Graphics g = this.CreateGraphics();
            Point pt = this.ToPixel(g, inchX, inchY);
            g.Dispose();

            return pt;
        }

        public virtual Point ToPixel(Graphics g, float inchX, float inchY)
        {
            float scale = this.ScaleDisplay(g);
            // Truncating to int can lose up to one pixel, so ToInch then ToPixel need not return
            // the starting point.
            float pixelX = g.DpiX * scale * (inchX + this.Width / g.DpiX / scale / 2);
            float pixelY = g.DpiY * scale * (inchY + this.Height / g.DpiY / scale / 2);
           
            return new Point((int)pixelX, (int)pixelY);
        }

        public virtual float PixelToInch(int pixelValue)
        {
            Graphics g = this.CreateGraphics();
            // Called only for its side effect of setting PageScale on g, which the next line
            // reads.
            this.ScaleDisplay(g);
            // Uses the larger DPI for both axes, so the result is exact only when DpiX equals
            // DpiY.
            float inch = pixelValue / System.Math.Max(g.DpiX, g.DpiY) / g.PageScale;
            g.Dispose();

            return inch;
        }

        public virtual int InchToPixel(float inchValue)
        {
            Graphics g = this.CreateGraphics();
            this.ScaleDisplay(g);
            float pixel = inchValue * g.PageScale * System.Math.Max(g.DpiX, g.DpiY);
            g.Dispose();

            return (int)pixel;
        }

        protected virtual void SetCursor(PointF ptf)
        {
            // Implemented by the derived class. 
        }

        protected virtual void OnParentSizeChanged(Object sender, EventArgs e)
        {
            this.SizeLabelUI();
        }

        // For now, we base the scale on inch only. The difference between Inch and Mm will not count for much, the
        // purpose is to fill the window for the current UI. 
        protected virtual float ScaleToPageSize(Graphics g, float docWidth, float docHeight)
        {
            // An empty document returns 1 without touching PageUnit or PageScale on g.
            if (docWidth == 0 || docHeight == 0)
            {
                return 1;
            }

            g.PageUnit = GraphicsUnit.Inch;

            float outerWidth = this.Parent.Width / g.DpiX;      // Inch based
            float outerHeight = this.Parent.Height / g.DpiY;    // Inch based
         
            float outerMin = System.Math.Min(outerWidth, outerHeight);    // Choose the smaller side...

            // Use the larger side in the comparison because outerMin is based on the smaller side.
            float newPageScale = (outerMin - this.OuterLabelMargin) / System.Math.Max(docWidth, docHeight);
            // A parent smaller than OuterLabelMargin yields zero or a negative scale, which is
            // replaced by 1.
            if (newPageScale <= 0)
            {
                newPageScale = 1;   // Try to stay away from zero graphics scale.
            }

            SetPageScale(g, newPageScale);

            return g.PageScale;
        }

        // Reset the graphic stack and apply a new page scale. The user can specify a zoom value which
        // we will translate to a relative page scale using the values below.
        protected virtual float ScaleDisplay(Graphics g)
        {
            if (this.GraphicsOption.ViewFitToWindow)
            {
                return ScaleToPageSize(g, labelDoc.Current.Width, labelDoc.Current.Height);
            }

            g.PageUnit = GraphicsUnit.Inch;
            SetPageScale(g, this.GraphicsOption.ZoomValue / 100.0F);
            return g.PageScale;
        }
        public BaseEditor HostControl
        {
            get { return this; }
        }

        private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
