/*
 * Paints a label's background (a solid fill or a stretched image, then an optional bevel, gradient
 * and border outline), clipped to the round or rectangular label outline with the spindle hole cut
 * out. Paint rebuilds Rectf from the host label's size, centred on the origin, and widens it by
 * the display margin. It then installs the clip and hands off to DrawBg, which layers fill or
 * image, bevel, gradient and border in that order before Paint restores the caller's clip. The
 * image lives in an ImageManager, and the XML, clone and copy paths pass it on by file path
 * together with the display flag and four stretch percentages. A host LabelNode must be set before
 * Paint, because every geometry choice reads it.
 */
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace LandaRix
{
    [TypeConverter(typeof(PropertySorter))]
    public class BackgroundShape : EllipseShape
    {
        // memory image size for the image to be opened. 800 pixels
        public static int MEM_IMAGE_SIZE = 800;
        public const string STRETCH_CAT = "Image Stretching";
        public const string IMAGEINFO_CAT = "Image Information";
        
        /// <summary>
        /// Label whose size, geometry and hole diameters drive every paint; the parameterless
        /// constructor leaves it null, so LabelHost must be assigned before Paint is called.
        /// </summary>
        private LabelNode hostLabel;
        /// <summary>
        /// Stretch amounts are percentages of the background rectangle's width or height, kept to 0
        /// to 50 by the property setters; each pushes the image past the label edge on its side
        /// (see GetStretchRect).
        /// </summary>
        private int stretchLeft;
        private int stretchRight;
        private int stretchTop;
        private int stretchBottom;      
        /// <summary>
        /// Identity colour matrix; DrawOpacityImage overwrites its alpha-scale cell [3][3] on each
        /// call, so the last opacity written stays in this field between draws.
        /// </summary>
        private float [][] bitmapMatrix= new float[5][] {
                     new float[] {1,0,0,0,0},
                     new float[] {0,1,0,0,0},
                     new float[] {0,0,1,0,0},
                     new float[] {0,0,0,1,0},
                     new float[] {0,0,0,0,1} };
        private bool enableImage = true;
        private ImageManager imageManager = new ImageManager();

        // constructor
        public BackgroundShape()
            : base()
        {
            this.ShapeType = eShapeType.Background;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one attaches the host label and zeroes
        /// LineWidth, so no styled border is drawn until a width is chosen.
        /// </summary>
        public BackgroundShape(LabelNode label)
        {
            this.hostLabel = label;
            this.ShapeType = eShapeType.Background;
            LineWidth = 0;
        }

        public override void Paint(Graphics g, eDrawMode drawMode)
        {
            // Recomputed on every paint from the host's current size and centred on the origin: a
            // 400 by 300 label gives a rectangle at (-200,-150) sized 400 by 300, before the
            // margin inflation below.
            Rectf = new RectangleF(-this.hostLabel.Width / 2, -this.hostLabel.Height / 2,
                this.hostLabel.Width, this.hostLabel.Height);

            // expand the background to cover all the margin drawn so that
            // no residual rect would be drawn at the grid border
            RectangleF r = Rectf;
            r.Inflate(BaseEditor.DISPLAY_MARGIN, BaseEditor.DISPLAY_MARGIN);
            Rectf = r;

            // Saved so the label clip can replace it for DrawBg and the caller's clip can be put
            // back once drawing is done.
            Region regOrg = g.Clip;

            GraphicsPath pathHole = new GraphicsPath();
            // The spindle hole is centred on the origin like the label and follows its geometry: a
            // circle for round labels, a square otherwise.
            RectangleF spindleHole = new RectangleF(-this.hostLabel.SpindleHoleDiameter / 2,
                -this.hostLabel.SpindleHoleDiameter / 2,
                this.hostLabel.SpindleHoleDiameter,
                this.hostLabel.SpindleHoleDiameter
                );
            if (this.hostLabel.LabelGeometry == eLabelGeometry.Round)
            {
                pathHole.AddEllipse(spindleHole);
            }
            else
            {
                pathHole.AddRectangle(spindleHole);
            }

            // create a region for the label boundary
            GraphicsPath pathBg = new GraphicsPath();
            if (this.hostLabel.LabelGeometry == eLabelGeometry.Round)
            {
                pathBg.AddEllipse(this.Rectf);
            }
            else
            {
                pathBg.AddRectangle(this.Rectf);
            }
            // The spindle hole is cut out of the label clip so the background never paints inside
            // it: the hole, reversed, is outside the path under either fill rule. (libgdiplus loses
            // a clip that excludes one region from another.)
            pathHole.Reverse();
            pathBg.AddPath(pathHole, false);
            Region regionBg = new Region (pathBg);
            g.Clip = regionBg;

            DrawBg(g, drawMode);

            g.Clip = regOrg; // restore the clip region
            regOrg.Dispose();
            regionBg.Dispose();
            pathBg.Dispose();
            pathHole.Dispose();
        }

        #region Read and Write XML Data
        public override void ReadData(XmlNode node)   
        {
 	        base.ReadData(node);
            
            // Base shape fields load first; child elements are then matched by name and unknown
            // ones are ignored. bool.Parse and int.Parse throw on malformed text, and stretch
            // values are assigned straight to the fields, so numbers outside 0 to 50 are kept as
            // stored.
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].Name == "BgImageFile")
                {
                    // The path goes straight to the manager rather than through ImageFilename, so
                    // loading a document fires no BgActivated event.
                    imageManager.ImageFilePath = node.ChildNodes[i].InnerText;
                }
                else if (node.ChildNodes[i].Name == "DisplayImage")
                {
                    DisplayImage = bool.Parse(node.ChildNodes[i].InnerText);
                }
                else if (node.ChildNodes[i].Name == "StretchLeft")
                {
                    stretchLeft = int.Parse(node.ChildNodes[i].InnerText);
                }
                else if (node.ChildNodes[i].Name == "StretchRight")
                {
                    stretchRight = int.Parse(node.ChildNodes[i].InnerText);
                }
                else if (node.ChildNodes[i].Name == "StretchTop")
                {
                    stretchTop = int.Parse(node.ChildNodes[i].InnerText);
                }
                else if (node.ChildNodes[i].Name == "StretchBottom")
                {
                    stretchBottom = int.Parse(node.ChildNodes[i].InnerText);
                }
            }
        }

        public override XmlNode WriteData (XmlDocument doc)
        {
            // Extends the base shape's element with six children, whose names match the ones
            // ReadData looks for so a saved background reloads.
            XmlNode bgNode = base.WriteData(doc);

            XmlNode node = doc.CreateElement("BgImageFile");
            node.InnerText = this.imageManager.ImageFilePath;
            bgNode.AppendChild(node);

            node = doc.CreateElement("DisplayImage");
            // bool.ToString writes True or False, which bool.Parse in ReadData accepts back.
            node.InnerText = string.Format("{0}", this.DisplayImage.ToString ());
            bgNode.AppendChild(node);

            node = doc.CreateElement("StretchLeft");
            node.InnerText = string.Format ("{0}", this.stretchLeft);
            bgNode.AppendChild (node);

            node = doc.CreateElement("StretchRight");
            node.InnerText = string.Format ("{0}", this.stretchRight);
            bgNode.AppendChild (node);

            node = doc.CreateElement("StretchTop");
            node.InnerText = string.Format ("{0}", this.stretchTop);
            bgNode.AppendChild (node);

            node = doc.CreateElement("StretchBottom");
            node.InnerText = string.Format ("{0}", this.stretchBottom);
            bgNode.AppendChild (node);

            return bgNode;
        }
        #endregion

        #region Clone and Copy from/to methods
        /// <summary>
        /// Copies settings into an existing shape; the cast throws InvalidCastException for a shape
        /// that isn't a BackgroundShape, and the host label is not copied.
        /// </summary>
        public override void CloneTo(ShapeObject shape)
        {
            base.CloneTo(shape);
            BackgroundShape bg = (BackgroundShape)shape;
            bg.DisplayImage = this.DisplayImage;
            bg.StretchLeft = this.StretchLeft;
            bg.StretchTop = this.StretchTop;
            bg.StretchRight = this.StretchRight;
            bg.StretchBottom = this.StretchBottom;

            // Only the image file path is passed on; the target keeps its own ImageManager.
            bg.ImageHandler.SetImageFilePath(this.ImageHandler.ImageFilePath);
        }

        public override object Clone()
        {
            // Built with the parameterless constructor, so the clone's LabelHost stays null until
            // the caller sets it.
            BackgroundShape bg = new BackgroundShape();
            this.CloneTo(bg);
            return bg;
        }

        public override void CopyFrom(ShapeObject obj)
        {
            // Any other shape type is ignored before the base fields are touched, so a mismatched
            // copy changes nothing.
            if (!(obj is BackgroundShape))
                return;
            base.CopyFrom(obj);

            BackgroundShape bg = (BackgroundShape)obj;
            this.DisplayImage = bg.DisplayImage;
            this.StretchLeft = bg.StretchLeft;
            this.StretchTop = bg.StretchTop;
            this.StretchRight = bg.StretchRight;
            this.StretchBottom = bg.StretchBottom;

            this.imageManager.ImageFilePath = bg.ImageHandler.ImageFilePath;
        }
        #endregion

        #region clean up method to be called before delete
        public override void CleanUp()
        {
            // Delegates to the image manager, the only long-lived resource this shape holds; the
            // drawing objects are created and released within each paint.
            this.ImageHandler.CleanUp();
        }
        #endregion

        #region properties
        [PropertyOrder(10)]
        [Category(BACKGROUND_CAT)]
        [Editor(typeof(ImageFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string ImageFilename
        {
            get { return imageManager.ImageFilePath; }
            set
            {
                // The path is stored first and BgActivated is fired afterwards, so listeners
                // already see the new file when the event arrives.
                imageManager.ImageFilePath = value;
                AppEventDispatch.Instance.FireLabelEvent(
                this, eLabelAction.BgActivated);
            }
        }

        [PropertyOrder(12)]
        [Category(BACKGROUND_CAT)]
        [Description("Whether or not to display the background image")]
        public bool DisplayImage
        {
            get { return enableImage; }
            set { enableImage = value; }
        }

        [PropertyOrder(14)]
        [Category(BACKGROUND_CAT)]
        [Description("Whether or not to fill the background")]
        public override bool FillBackground
        {
            // Overridden only to show the inherited fill and colour settings under the background
            // category, in the given order.
            get { return base.FillBackground; }
            set { base.FillBackground = value; }
        }

        [PropertyOrder(16)]
        [Category(BACKGROUND_CAT)]
        public override Color BackgroundColor
        {
            get { return base.BackgroundColor; }
            set { base.BackgroundColor = value; }
        }

        [PropertyOrder(10)]
        [Category(BackgroundShape.STRETCH_CAT)]
        [TrackerBarParam(0, 50, 5, false)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int StretchLeft
        {
            get { return this.stretchLeft; }
            set
            {
                // Values outside 0 to 50 are ignored without error and the previous value stays;
                // the other three sides follow the same rule.
                if (value >= 0 && value <= 50)
                    this.stretchLeft = value;
            }
        }

        [PropertyOrder(11)]
        [Category(BackgroundShape.STRETCH_CAT)]
        [TrackerBarParam(0, 50, 5, false)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int StretchRight
        {
            get { return this.stretchRight; }
            set
            {
                if (value >= 0 && value <= 50)
                    this.stretchRight = value;
            }
        }

        [PropertyOrder(12)]
        [Category(BackgroundShape.STRETCH_CAT)]
        [TrackerBarParam(0, 50, 5, false)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int StretchTop
        {
            get { return this.stretchTop; }
            set
            {
                if (value >= 0 && value <= 50)
                    this.stretchTop = value;
            }
        }

        [PropertyOrder(13)]
        [Category(BackgroundShape.STRETCH_CAT)]
        [TrackerBarParam(0, 50, 5, false)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public int StretchBottom
        {
            get { return this.stretchBottom; }
            set
            {
                if (value >= 0 && value <= 50)
                    this.stretchBottom = value;
            }
        }

        [PropertyOrder(10)]
        [Category(OPACITY_CAT)]
        [Description("Transparency level - Value range from 0 to 255")]
        [TrackerBarParam(0, 255, 5, false)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public override int Opacity
        {
            get { return this.opacity; }

            set
            {
                // Out-of-range values are dropped silently; DrawOpacityImage turns the kept value
                // into an alpha scale of Opacity/255.
                if (value >= 0 && value <= 255)
                    this.opacity = value;
            }
        }
        #endregion

        #region image information properties

        [PropertyOrder(10)]
        [Category(BackgroundShape.IMAGEINFO_CAT)]
        [ReadOnly(true)]
        public SizeF ResolutionPerInch
        {
            get
            {
                // Each image-information property returns a neutral value (a zero size or "(N/A)")
                // when no image is loaded, instead of touching a null image.
                if (imageManager.Image == null)
                    return new SizeF(0, 0);
                else
                    return new SizeF(imageManager.Image.HorizontalResolution,
                        imageManager.Image.VerticalResolution);
            }
        }

        [PropertyOrder(12)]
        [Category(BackgroundShape.IMAGEINFO_CAT)]
        [ReadOnly(true)]
        public Size ImageSize 
        {
            get
            {
                if (imageManager.Image == null)
                    return new Size(0, 0);
                else
                    return new Size(imageManager.Image.Width,
                        imageManager.Image.Height);
            }
        }

        [PropertyOrder(14)]
        [Category(BackgroundShape.IMAGEINFO_CAT)]
        [ReadOnly(true)]
        public string ColorFormat
        {
            get
            {
                if (imageManager.Image == null)
                    return "(N/A)";
                else
                {
                    // The PixelFormat enum name as text, for example Format24bppRgb.
                    return imageManager.Image.PixelFormat.ToString();
                }
            }
        }
        #endregion

        #region proprietary properties
        [Browsable(false)]
        public ImageManager ImageHandler
        {
            // Hidden from the property grid; clone and copy code uses it to reach the other
            // shape's image path.
            get { return this.imageManager; }
        }

        [Browsable(false)]
        public LabelNode LabelHost
        {
            get { return this.hostLabel; }
            set { this.hostLabel = value; }
        }
        #endregion

        #region Private drawing methods
        /// <summary>
        /// Each stretched side moves outward by its percentage of the current Rectf, which Paint
        /// has already widened by the margin, and sides at 0 stay put. With Rectf at (-210,-160)
        /// sized 420 by 320 and stretchLeft 10, the left edge becomes -210 - 420*10/100 = -252, and
        /// the width becomes 462 if no other side is stretched.
        /// </summary>
        private RectangleF GetStretchRect()
        {
            // The rect positions are initialized to be those of the
            // rectangle prior to stretching.  
            float ImageStretchLeft = Rectf.Left;
            float ImageStretchRight = Rectf.Right;
            float ImageStretchTop = Rectf.Top;
            float ImageStretchBottom = Rectf.Bottom;

            // Process all stretching macros, and
            // return the proper stretching rectangle.
            if (stretchLeft > 0)
                ImageStretchLeft = Rectf.Left - Rectf.Width * stretchLeft / 100;

            if (stretchRight > 0)
                ImageStretchRight = Rectf.Right + Rectf.Width * stretchRight / 100;

            if (stretchTop > 0)
                ImageStretchTop = Rectf.Top - Rectf.Height * stretchTop / 100;

            if (stretchBottom > 0)
                ImageStretchBottom = Rectf.Bottom + Rectf.Height * stretchBottom / 100;

            return new RectangleF(
                new PointF(ImageStretchLeft, ImageStretchTop),
                new SizeF(ImageStretchRight - ImageStretchLeft,
                              ImageStretchBottom - ImageStretchTop));
        }

        // draw background
        private void DrawBg(Graphics g, eDrawMode drawMode)
        {
            // LineWidth is in pixels; it is converted to inches and scaled by the page-to-device
            // factor of the Graphics in use.
            float penWidth = UnitConverter.PixelToInch(this.LineWidth) * BaseEditor.PageToDeviceScale(g);
            Pen p = null;

            // The styled pen exists only when LineWidth is positive, and it is disposed in the
            // matching branch at the end of the method.
            if (this.LineWidth > 0)
            {
                p = new Pen(OpacityColor(this.LineColor), penWidth);
                p.DashStyle = this.LineStyle;
            }

            RectangleF rect = Rectf;
            // A solid fill wins: the image is drawn only when FillBackground is false, an image is
            // loaded and DisplayImage is set.
            if (this.FillBackground)
            {
                SolidBrush fill = new SolidBrush(OpacityColor(BackgroundColor));
                FillShape(g, fill, rect);
                fill.Dispose();
            }

            // otherwise draw the background image if one is loaded and enabled
            else if ((imageManager.Image != null) && DisplayImage)
            {
                // The image goes into the stretched rectangle, which may extend beyond the label;
                // the clip set in Paint trims the excess.
                DrawNormalImage(g, GetStretchRect(), drawMode);
            }

            if (this.BevelEnabled)
            {
                DrawBevel(g, rect);
            }

            // Keeps the full rectangle, because the bevel case below shrinks rect for the gradient
            // only.
            RectangleF rectOrg = rect;

            if (this.GradientEnabled)
            {
                if (this.BevelEnabled)
                {
                    // The gradient fills the inner area left by the bevel, BevelSize percent of
                    // each dimension. With BevelSize 40 and width 200, s.Width is -(60/2)*200/100
                    // = -60, and inflating by that on both sides leaves 80. BevelSize 0 empties
                    // rect instead, and no gradient is drawn.
                    if (BevelSize == 0)
                    {
                        rect = RectangleF.Empty;
                    }
                    else
                    {
                        SizeF s = new SizeF(-((100f - BevelSize) / 2f) *
                            rect.Width / 100f,
                            -((100f - BevelSize) / 2f) *
                            rect.Height / 100f);
                        rect.Inflate(s);
                    }
                }

                PointF gFirst = PointF.Empty, gSecond = PointF.Empty;
                LinearGradientBrush gradientBrush = null;
                // The Vertical style runs left to right along the horizontal centre line, starting
                // GradientStyleValue percent in; Horizontal runs top to bottom along the vertical
                // centre line. At a value of 100 the start lands on the end point and the brush is
                // skipped.
                if (!rect.IsEmpty &&
                    this.GradientStyle == eGradientStyle.Vertical)
                {
                    gFirst = new PointF(rect.Left + rect.Width * (GradientStyleValue / 100f),
                        rect.Top + rect.Height / 2f);
                    gSecond = new PointF(rect.Right,
                       rect.Top + rect.Height / 2f);
                }
                else if (!rect.IsEmpty &&
                    this.GradientStyle == eGradientStyle.Horizontal)
                {
                    gFirst = new PointF (rect.Left + rect.Width/2f,
                        rect.Top + rect.Height * GradientStyleValue / 100f);
                    gSecond = new PointF(rect.Left + rect.Width / 2f,
                        rect.Bottom);
                }

                // Both points stay empty when neither gradient style matched, so nothing is drawn.
                if (!rect.IsEmpty && gFirst != gSecond)
                {
                    // Blends from GradientColor to BackgroundColor; TileFlipXY mirrors the ramp
                    // beyond the two points, and the brush is scaled by the same page-to-device
                    // factor as the pen width.
                    gradientBrush = new LinearGradientBrush(gFirst, gSecond,
                        OpacityColor(this.GradientColor),
                        OpacityColor(this.BackgroundColor));
                    gradientBrush.WrapMode = WrapMode.TileFlipXY;
                    gradientBrush.ScaleTransform(BaseEditor.PageToDeviceScale(g), BaseEditor.PageToDeviceScale(g));
                    FillShape(g, gradientBrush, rect);
                    gradientBrush.Dispose();
                }
            }

            // reset the background rect without margin
            rect = rectOrg;
            // Removes the display margin added in Paint, so the outlines fall on the real label
            // edge and not on the widened clip edge.
            rect.Inflate(-BaseEditor.DISPLAY_MARGIN,
                -BaseEditor.DISPLAY_MARGIN);
            rectOrg = rect;

            // draw the the background without pen width. The drawing uses
            // the pen defined to match the current unit and pen width is 0
            // ie, one pixel pen
            if (drawMode == eDrawMode.DrawOnScreen)
            {
                // The screen-only outlines use a one-pixel pen expressed in inches; they are not
                // drawn when printing.
                Pen screenPen = new Pen(OpacityColor(this.LineColor), UnitConverter.PixelToInch(1));
                // The thin outline stands in for the border only when LineWidth is 0; a positive
                // width gets the styled border below instead.
                if (LineWidth == 0)
                {
                    DrawShape(g, screenPen, rect);
                }

                // the center hole is always a circle
                rect = new RectangleF(-this.hostLabel.CenterHoleDiameter/2,
                    -this.hostLabel.CenterHoleDiameter/2,
                    this.hostLabel.CenterHoleDiameter,
                    this.hostLabel.CenterHoleDiameter);
                // The centre hole outline uses CenterHoleDiameter, which is separate from the
                // spindle hole cut from the clip; DrawShape picks an ellipse or a rectangle by
                // label geometry.
                DrawShape(g, screenPen, rect);
                screenPen.Dispose();
            }

            // the border is drawn again with the line style defined. This
            // will drawn over the previous border if pen width > 1
            rect = rectOrg;

            if (this.LineWidth > 0)
            {
                // The styled pen from the top of this method draws the border.
                DrawShape(g, p, rect);
                p.Dispose();
            }
        }

        /// <summary>
        /// Draws the image with its alpha scaled by Opacity/255 (128 gives about 0.502), using the
        /// manager's ImageRect in pixels as the source. The destination is given by three points
        /// (upper-left, upper-right, lower-left), which map the source onto destRect.
        /// </summary>
        private void DrawOpacityImage(Graphics g, RectangleF destRect,
            eDrawMode drawMode)
        {
            if (drawMode == eDrawMode.DrawOnScreen)
                imageManager.ImageToDisplay = true;
            else
                imageManager.ImageToDisplay = false;

            // Writes into the shared matrix field before a ColorMatrix is built from it.
            bitmapMatrix[3][3] = (float)this.Opacity / 255;
            ColorMatrix transMatrix = new ColorMatrix(bitmapMatrix);
            ImageAttributes imgAttributes = new ImageAttributes();
            imgAttributes.SetColorMatrix(transMatrix,
                    ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            PointF[] pts = new PointF[3];
            pts[0] = new PointF(destRect.Left, destRect.Top);
            pts[1] = new PointF(destRect.Right, destRect.Top);
            pts[2] = new PointF(destRect.Left, destRect.Bottom);

            // with attribute image
            g.DrawImage(imageManager.Image, pts,
                this.imageManager.ImageRect,
                GraphicsUnit.Pixel, imgAttributes);
        }

        private void DrawNormalImage(Graphics g, RectangleF destRect,
             eDrawMode drawMode)
        {
            // The flag is set before Image is read in the draw call, so the manager knows whether
            // this is a screen or a print draw.
            if (drawMode == eDrawMode.DrawOnScreen)
                imageManager.ImageToDisplay = true;
            else
                imageManager.ImageToDisplay = false;

            // without attribute image
            g.DrawImage(imageManager.Image, destRect);
        }

        /// <summary>
        /// Shared by the solid fill and the gradient: round labels get an ellipse inscribed in
        /// rect, any other geometry a rectangle.
        /// </summary>
        private void FillShape(Graphics g, Brush brush, RectangleF rect)
        {
            if (this.hostLabel.LabelGeometry == eLabelGeometry.Round)
            {
                g.FillEllipse(brush, rect);
            }
            else
            {
                g.FillRectangle(brush, rect);
            }
        }

        /// <summary>
        /// Outline counterpart of FillShape, making the same ellipse or rectangle choice.
        /// </summary>
        private void DrawShape(Graphics g, Pen pen, RectangleF r)
        {
            if (this.hostLabel.LabelGeometry == eLabelGeometry.Round)
            {
                g.DrawEllipse(pen, r.Left, r.Top, r.Width, r.Height);
            }
            else
            {
                g.DrawRectangle(pen, r.Left, r.Top, r.Width, r.Height);
            }
        }

        /// <summary>
        /// Truncates toward zero: 1.5 inches at page scale 1 and 96 dpi gives 144, while 0.01
        /// inches gives 0.
        /// </summary>
        protected int InchToPixel(Graphics g, float inchValue, float dpi)
        {
            return (int)(inchValue * g.PageScale * dpi);
        }
        #endregion
    }
}
