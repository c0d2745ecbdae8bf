/*
 * Draws a picture on the label canvas. The image comes from an ImageManager and fills the shape's
 * rectangle, optionally rotated about its centre, framed by a bevel gradient and a border, and
 * faded by an opacity colour matrix. Paint sets up the rotation transform, lets DrawBevel fill the
 * frame and return the smaller rectangle left for the image, then calls DrawOpacityImage or
 * DrawNormalImage and finally strokes the border. ReadData and WriteData round-trip the same
 * settings through XML child elements, and CloneTo and CopyFrom copy them to another instance.
 * Range-checked setters feed a property grid and silently ignore out-of-range values.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing;
using System.Linq;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace LandaRix
{
    [TypeConverter(typeof(PropertySorter))]
    public class ImageObject : ShapeObject
    {
        #region Shape Properties

        protected const string IMAGEINFO_CAT = "Image Information";
        private DashStyle lineStyle = DashStyle.Solid;
        private int rotateAngle = 0;        // image rotate angle
        private bool bevelEnabled = false;
        /// <summary>
        /// A 5x5 identity colour matrix kept for this instance. DrawOpacityImage overwrites only
        /// the alpha scale at [3][3] before each faded draw, so the other cells must stay identity
        /// or every colour channel would shift too.
        /// </summary>
        private float[][] bitmapMatrix = new float[][]{
                                        new float[]{1.0f, 0.0f, 0.0f, 0.0f, 0.0f},
                                        new float[]{0.0f, 1.0f, 0.0f, 0.0f, 0.0f},
                                        new float[]{0.0f, 0.0f, 1.0f, 0.0f, 0.0f},
                                        new float[]{0.0f, 0.0f, 0.0f, 1.0f, 0.0f},
                                        new float[]{0.0f, 0.0f, 0.0f, 0.0f, 1.0f}};

        protected const string BORDER_CAT = "Image Information";

        //Line Properties
        private Color lineColor = Color.Black;
        private int lineWidth = 1;
        /// <summary>
        /// Owns the image file path and the loaded Image. Every image query in this class goes
        /// through it, and a null Image means nothing could be loaded.
        /// </summary>
        private ImageManager imageManager = new ImageManager();

        /// <summary>
        /// With the default size of 90, DrawBevel leaves 90% of the width and height for the image
        /// and gives the outer 5% on each side to the bevel.
        /// </summary>
        private int bevelSize = 90;
        private int bevelEffect = 90;
        private Color bevelOuterColor = Color.FromArgb(128, 64, 64);
        private Color bevelInnerColor = Color.White;
        #endregion 

        /// <summary>
        /// Sets only the shape type, with no InitializeShape and no activation; Clone uses this
        /// form before copying values in.
        /// </summary>
        public ImageObject() 
        {
            this.ShapeType = eShapeType.Image;
        }
       
        /// <summary>
        /// Places a new shape at pt through InitializeShape and marks it active.
        /// </summary>
        public ImageObject(BaseEditor display, PointF pt) 
        {
            this.ShapeType = eShapeType.Image;
            InitializeShape(display, pt);
            Active = true;
        }

        //Shape paint processing
        public override void Paint(Graphics g, eDrawMode drawMode) 
        {
            // A rectangle that fails ValidDrawRect gets no image or border, only the on-screen
            // tracker.
            if (!ValidDrawRect(Rectf))
            {
                if (drawMode == eDrawMode.DrawOnScreen)
                    DrawTracker(g);
                return;
            }

            // The border width is kept in pixels and converted here so it can be subtracted from
            // the shape's rectangle and scaled for the pen.
            float lineWidthInch = UnitConverter.PixelToInch(this.LineWidth);
           
            RectangleF destRect = Rectf;
            Matrix old = null;

            // g.Transform returns a matrix that is kept in old and written back on both exit paths
            // below, so later shapes are not drawn rotated.
            if (RotateAngle != 0)
            {
                //save old Matrix for restore after rotation draw
                old = g.Transform;

                // The two translations move the origin to the rectangle's centre and the rotation
                // turns about it. destRect is then re-expressed around (0,0); for a 200x100 shape
                // that is (-100,-50,200,100).
                g.TranslateTransform(destRect.Left, destRect.Top);
                g.TranslateTransform(destRect.Width/2, destRect.Height/2);
                g.RotateTransform(RotateAngle);
                destRect = new RectangleF(-destRect.Width/2, -destRect.Height/2, destRect.Width, destRect.Height);
            }

            // DrawBevel returns Empty when BevelSize is 0, because the gradient already covers the
            // whole frame; in that case the image and border are skipped.
            destRect = DrawBevel(g, destRect);
            if (destRect.IsEmpty)
            {
                if (RotateAngle != 0)
                    g.Transform = old;      //restore the origin Matrix
                if (drawMode == eDrawMode.DrawOnScreen)
                    DrawTracker(g);
                return;
            }
            // Shrinks each side by the full line width so the image sits inside the border band.
            destRect.Inflate(-lineWidthInch, -lineWidthInch);

            if (imageManager.Image != null) 
            {
                // At full opacity of 255 the colour-matrix pass is skipped and the image is drawn
                // directly.
                if (this.Opacity < 255)
                  DrawOpacityImage(g, destRect, drawMode);
                else
                  DrawNormalImage(g, destRect, drawMode);
            }
            else 
            {
                //Draw text about no image
                 StringFormat sf = new StringFormat();
                 sf.Alignment = StringAlignment.Center;
                 sf.LineAlignment = StringAlignment.Center;
                 g.DrawString("No Image", SystemFonts.MessageBoxFont, new SolidBrush(Color.Black), destRect, sf);
            }

            // Growing back by half the width puts the pen's centre line halfway into the band.
            // Since GDI+ centres strokes on the path, a width w covers exactly the w-wide band
            // removed above.
            destRect.Inflate(lineWidthInch / 2, lineWidthInch / 2);
            if (lineWidth > 0)
            {
                // The pen width is multiplied by BaseEditor.PageToDeviceScale(g), so the border is
                // sized through that factor for the target Graphics.
                Pen pen = new Pen(OpacityColor(LineColor), lineWidthInch * BaseEditor.PageToDeviceScale(g));
                pen.DashStyle = LineStyle;
                g.DrawRectangle(pen, destRect.Left, destRect.Top, destRect.Width, destRect.Height);
                pen.Dispose();
            }
            if (RotateAngle != 0)
               g.Transform = old;      //restore the origin Matrix
            if (drawMode == eDrawMode.DrawOnScreen)
               DrawTracker(g);
        }

        /// <summary>
        /// Starts with the shared data from ReadObjectData, then reads the children by name in any
        /// order. Unknown elements are skipped and absent ones keep their current values. Malformed
        /// text throws from int.Parse, bool.Parse or Enum.Parse.
        /// </summary>
        public override void ReadData(XmlNode node)
        {
            ReadObjectData(node);
            for (int i = 0; i < node.ChildNodes.Count; i++)
            {
                // RotateAngle, LineWidth and BevelSize go through their setters, so stored values
                // outside the setter ranges are dropped. BevelEffect and the two bevel colours are
                // assigned to the fields directly, so the 0–100 BevelEffect check does not apply
                // to them.
                if (node.ChildNodes[i].Name == "ImageObjectFile")
                    imageManager.ImageFilePath = node.ChildNodes[i].InnerText;
                else if (node.ChildNodes[i].Name == "RotateAngle")
                    RotateAngle = int.Parse(node.ChildNodes[i].InnerText);
                else if (node.ChildNodes[i].Name == "LineColor")
                    LineColor = Color.FromArgb(int.Parse(node.ChildNodes[i].InnerText));
                else if (node.ChildNodes[i].Name == "LineWidth")
                    LineWidth = int.Parse(node.ChildNodes[i].InnerText);
                else if (node.ChildNodes[i].Name == "LineStyle")
                    LineStyle = (DashStyle)Enum.Parse(typeof(DashStyle), node.ChildNodes[i].InnerText);
                else if (node.ChildNodes[i].Name == "BevelEnabled")
                    BevelEnabled = bool.Parse(node.ChildNodes[i].InnerText);
                else if (node.ChildNodes[i].Name == "BevelSize")
                    BevelSize = int.Parse(node.ChildNodes[i].InnerText);
                else if (node.ChildNodes[i].Name == "BevelEffect")
                    bevelEffect = int.Parse(node.ChildNodes[i].InnerText);
                else if (node.ChildNodes[i].Name == "BevelInnerColor")
                    bevelInnerColor = Color.FromArgb(int.Parse(node.ChildNodes[i].InnerText));
                else if (node.ChildNodes[i].Name == "BevelOuterColor")
                    bevelOuterColor = Color.FromArgb(int.Parse(node.ChildNodes[i].InnerText));
            }
        }

        /// <summary>
        /// Writes the settings under an element named after the ShapeType enum value, using the
        /// child names ReadData expects. Colours are written as ToArgb integers, and BevelEnabled
        /// as "True" or "False", which bool.Parse reads back.
        /// </summary>
        public override XmlNode WriteData(XmlDocument doc)
        {
            XmlNode pNode = doc.CreateElement(Enum.GetName(typeof(eShapeType), ShapeType));
            WriteObjectData(doc, pNode);
            
            XmlNode node = doc.CreateElement("ImageObjectFile");
            node.InnerText = imageManager.ImageFilePath;
            pNode.AppendChild(node);

            node = doc.CreateElement("RotateAngle");
            node.InnerText = string.Format("{0}", RotateAngle);
            pNode.AppendChild(node);

            node = doc.CreateElement("LineColor");
            node.InnerText = string.Format("{0}", LineColor.ToArgb());
            pNode.AppendChild(node);

            node = doc.CreateElement("LineWidth");
            node.InnerText = string.Format("{0}", LineWidth);
            pNode.AppendChild(node);

            node = doc.CreateElement("LineStyle");
            node.InnerText = Enum.GetName(typeof(DashStyle), LineStyle);
            pNode.AppendChild(node);

            node = doc.CreateElement("BevelEnabled");
            node.InnerText = BevelEnabled.ToString();
            pNode.AppendChild(node);

            node = doc.CreateElement("BevelSize");
            node.InnerText = string.Format("{0}", BevelSize);
            pNode.AppendChild(node);

            node = doc.CreateElement("BevelEffect");
            node.InnerText = string.Format("{0}", bevelEffect);
            pNode.AppendChild(node);

            node = doc.CreateElement("BevelInnerColor");
            node.InnerText = string.Format("{0}", bevelInnerColor.ToArgb());
            pNode.AppendChild(node);

            node = doc.CreateElement("BevelOuterColor");
            node.InnerText = string.Format("{0}", bevelOuterColor.ToArgb());
            pNode.AppendChild(node);

            return pNode;
        }

        #region Shape property for GUI display

        [PropertyOrder(10)]
        [Editor(typeof(ImageFileEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Category(BACKGROUND_CAT)]
        public string ImageFilename
        {
            get { return imageManager.ImageFilePath; }
            // Besides storing the path, the setter raises a BgActivated label event through
            // AppEventDispatch.Instance; ImageName below sets the path without any event.
            set 
            { 
                imageManager.ImageFilePath = value;
                AppEventDispatch.Instance.FireLabelEvent(this, eLabelAction.BgActivated);
            }
        }

        [PropertyOrder(12)]
        [TrackerBarParam(0, 360, 15)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
        [Category(BACKGROUND_CAT)]
        public int RotateAngle
        {
            get { return rotateAngle; }
            set
            {
                // Accepts 0 to 360 inclusive; a value such as 400 or -15 leaves the previous angle
                // in place.
                if (value >= 0 && value <= 360)
                    rotateAngle = value;
            }
        }

        [PropertyOrder(10)]
        [TrackerBarParam(0, 255, 5)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
        [Category(OPACITY_CAT)]
        [Description("Transparency level - Value range from 0 to 255")]
        public override int Opacity
        {
            get { return opacity; }
            set
            {
                // Writes the base class's opacity field; 255 draws the image unfaded and 0 gives
                // an alpha scale of 0 in DrawOpacityImage.
                if (value >= 0 && value <= 255)
                    opacity = value;
            }
        }

        [PropertyOrder(10)]
        [ReadOnly(true)]
        [Category(IMAGEINFO_CAT)]
        public SizeF ResolutionPerInch
        {
            get 
            {
                // Reports 0x0 when no image is loaded, so the read-only grid row still has a
                // value.
                if(imageManager.Image == null)
                    return new SizeF(0, 0);
                return new SizeF(imageManager.Image.HorizontalResolution, imageManager.Image.VerticalResolution); 
            }
        }

        [PropertyOrder(12)]
        [ReadOnly(true)]
        [Category(IMAGEINFO_CAT)]
        public Size ImageSize
        {
            get 
            {
                if(imageManager.Image == null)
                    return new Size(0, 0);
                return new Size(imageManager.Image.Width, imageManager.Image.Height); 
            }
        }

        [PropertyOrder(14)]
        [ReadOnly(true)]
        [Category(IMAGEINFO_CAT)]
        public string ColorFormat
        {
            get 
            {
                if(imageManager.Image == null)
                    return "(N/A)";
                else
                    return imageManager.Image.PixelFormat.ToString(); 
            }
        }

        [PropertyOrder(11)]
        [Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
        [Category(LINE_CAT)]
        public Color LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }

        [PropertyOrder(12)]
        [TrackerBarParam(0, 20, 2)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
        [Category(LINE_CAT)]
        public int LineWidth
        {
            get { return lineWidth; }
            set
            {
                // Accepts 0 to 20 pixels; 0 makes Paint skip the border stroke but still insets
                // the image by nothing.
                if (value >= 0 && value <= 20)
                    lineWidth = value;
            }
        }

        [Category(LINE_CAT)]
        [PropertyOrder(13)]
        [Editor(typeof(PropertyLineStyleEditor), typeof(UITypeEditor))]
        public DashStyle LineStyle
        {
            get { return lineStyle; }
            set { lineStyle = value; }
        }

        #region Bevel
        [PropertyOrder(30)]
        [Category(BEVEL_CAT)]
        public bool BevelEnabled
        {
            get { return bevelEnabled; }
            set { bevelEnabled = value; }
        }

        [PropertyOrder(40)]
        [TrackerBarParam(0, 100, 5)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
        [Category(BEVEL_CAT)]
        public int BevelSize
        {
            get { return bevelSize; }
            set
            {
                // 0 to 100 percent of the frame kept for the inner area; other values leave the
                // current size.
                if (value >= 0 && value <= 100)
                    bevelSize = value;
            }
        }

        [PropertyOrder(45)]
        [TrackerBarParam(0, 100, 5)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
        [Category(BEVEL_CAT)]
        public int BevelEffect
        {
            get { return bevelEffect; }
            set
            {
                // 0 to 100, passed to SetBlendTriangularShape as a 0.0–1.0 focus in DrawBevel.
                if (value >= 0 && value <= 100)
                    bevelEffect = value;
            }
        }

        [PropertyOrder(50)]
        [Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
        [Category(BEVEL_CAT)]
        public Color BevelInnerColor
        {
            get { return bevelInnerColor; }
            set { bevelInnerColor = value; }
        }

        [PropertyOrder(55)]
        [Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
        [Category(BEVEL_CAT)]
        public Color BevelOuterColor
        {
            get { return bevelOuterColor; }
            set { bevelOuterColor = value; }
        }
        #endregion

        [Browsable(false)]
        public string ImageName
        {
            get { return imageManager.ImageFilePath; }
            // Goes through imageManager.SetImageFilePath rather than the ImageFilePath setter and
            // raises no label event.
            set { imageManager.SetImageFilePath(value); }
        }
        #endregion

        //draw Bevel effect
        protected RectangleF DrawBevel(Graphics g, RectangleF r)
        {
            // With the bevel off, the rectangle comes back unchanged and nothing is drawn.
            if (!BevelEnabled)
                return r;

            GraphicsPath path = new GraphicsPath();
            path.AddRectangle(r);

            PathGradientBrush bevelBrush = new PathGradientBrush(path);
            bevelBrush.CenterColor = OpacityColor(BevelInnerColor);
            bevelBrush.SurroundColors = new Color[] { OpacityColor(BevelOuterColor) };
            // FocusScales set to BevelSize/100 scale the region filled with the centre colour. At
            // 90, the inner colour spans 90% of the rectangle before the blend toward the outer
            // colour begins.
            bevelBrush.FocusScales = new PointF((float)BevelSize / 100, (float)BevelSize / 100);
            bevelBrush.WrapMode = WrapMode.TileFlipXY;
            bevelBrush.ScaleTransform(BaseEditor.PageToDeviceScale(g), BaseEditor.PageToDeviceScale(g));
            // The triangular blend peaks at BevelEffect/100 along the path, so 0.9 puts the
            // strongest centre colour 90% of the way in.
            bevelBrush.SetBlendTriangularShape(BevelEffect / 100.0f);
            g.FillRectangle(bevelBrush, r);
            bevelBrush.Dispose();
            path.Dispose();
            if (BevelSize == 0)
                return System.Drawing.RectangleF.Empty;

            // Shrinks the rectangle so BevelSize percent of each dimension stays centred. For
            // BevelSize 90 and a 200x100 rectangle, the change is -(10)/2*200/100 = -10
            // horizontally and -5 vertically per side, giving 180x90.
            SizeF size = new SizeF(-(float)(100 - BevelSize) / 2 * r.Width / 100, -(float)(100 - BevelSize) / 2 * r.Height / 100);
            r.Inflate(size);
            return r;
        }

        private void DrawOpacityImage(Graphics g, RectangleF destRect, eDrawMode drawMode)
        {
            if (drawMode == eDrawMode.DrawOnScreen)
                imageManager.ImageToDisplay = true;
            else
                imageManager.ImageToDisplay = false;

            // Sets the alpha scale to Opacity/255; for Opacity 128 that is about 0.502, so each
            // pixel keeps roughly half its alpha.
            bitmapMatrix[3][3] = Opacity / 255.0f;
            ColorMatrix mx = new ColorMatrix(bitmapMatrix);

            ImageAttributes ia = new ImageAttributes();
            // ColorAdjustType.Bitmap limits the matrix to bitmap drawing on this ImageAttributes.
            ia.SetColorMatrix(mx, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

            // The opacity goes onto a copy at the image's own size, which is drawn as
            // DrawNormalImage draws: libgdiplus leaves the destination of a DrawImage with
            // attributes out of the page unit. Rotation itself comes from the Graphics transform.
            using (Bitmap faded = new Bitmap(imageManager.Image.Width, imageManager.Image.Height))
            {
                // Copies the whole source image pixel for pixel, with the alpha matrix applied,
                // into a same-sized bitmap that is then scaled into destRect.
                using (Graphics fadedGraphics = Graphics.FromImage(faded))
                    fadedGraphics.DrawImage(imageManager.Image, new Rectangle(Point.Empty, faded.Size), 0, 0, faded.Width, faded.Height, GraphicsUnit.Pixel, ia);
                g.DrawImage(faded, destRect);
            }
            ia.Dispose();
        }

        private void DrawNormalImage(Graphics g, RectangleF destRect, eDrawMode drawMode)
        {
            // Tells imageManager whether this draw goes to the screen; any other draw mode sets it
            // false.
            if (drawMode == eDrawMode.DrawOnScreen)
                imageManager.ImageToDisplay = true;
            else
                imageManager.ImageToDisplay = false;

            // The rectangle form: libgdiplus leaves the points form out of the graphics transform.
            g.DrawImage(imageManager.Image, destRect);
        }

        //clone the current shape to new shape
        public override void CloneTo(ShapeObject shape)
        {
            // Copies the image settings over what base.CloneTo set. The cast throws
            // InvalidCastException if shape is not an ImageObject.
            base.CloneTo(shape);
            ImageObject imshape = (ImageObject)shape;
            
            imshape.LineColor = this.LineColor;
            imshape.LineWidth = this.LineWidth;
            imshape.LineStyle = this.LineStyle;
            imshape.RotateAngle = this.RotateAngle;
            imshape.BevelEnabled = this.BevelEnabled;
            imshape.BevelSize = this.BevelSize;
            imshape.BevelEffect = this.bevelEffect;
            imshape.BevelInnerColor = this.BevelInnerColor;
            imshape.BevelOuterColor = this.BevelOuterColor;
            // The target gets the path through SetImageFilePath, the same route as ImageName, not
            // through the ImageFilePath setter used in CopyFrom.
            imshape.imageManager.SetImageFilePath(this.imageManager.ImageFilePath);
        }
        public override object Clone()
        {
            // Built with the parameterless constructor, so the copy is not activated by
            // InitializeShape.
            ImageObject f = new ImageObject();
            this.CloneTo(f);
            return f;
        }

       [Browsable(false)]
        public override RectangleF ShapeBounds
        {
            get
            {
                RectangleF orig = Rectf;
                RectangleF rect = new RectangleF(orig.Location, Rectf.Size);
                // Unrotated shapes report Rectf itself; otherwise the bounds of the rotated
                // rectangle are computed.
                if (RotateAngle == 0)
                    return rect;
                GraphicsPath pathRotate = new GraphicsPath();
                pathRotate.AddRectangle(rect);

                Matrix rotateAtOrigin = new Matrix();
                // The first matrix moves the centre to the origin and then rotates, and the second
                // moves it back. The result is the axis-aligned box around the turned rectangle: a
                // 100x50 rectangle at 45° gives about 106x106 with the same centre.
                float x = -rect.Left - rect.Width/2;
                float y = -rect.Top - rect.Height/2;
                rotateAtOrigin.Translate(x, y);
                rotateAtOrigin.Rotate(RotateAngle, MatrixOrder.Append);
                pathRotate.Transform(rotateAtOrigin);
                rotateAtOrigin = new Matrix();
                rotateAtOrigin.Translate(-x, -y);
                pathRotate.Transform(rotateAtOrigin);
                return pathRotate.GetBounds();
            }
        }

        public override void CopyFrom(ShapeObject obj)
        {
            // Any other shape type is ignored, so neither base data nor the offset is applied.
            if (!(obj is ImageObject))
                return;

            base.CopyFrom(obj);

            // The 15-pixel offset is applied after base.CopyFrom, so it shifts whatever position
            // the base copy set. This lets the pasted shape sit diagonally off its source.
            float offset = UnitConverter.PixelToInch(15);
            MoveObject(offset, offset);

            ImageObject co = (ImageObject)obj;
            this.LineColor = co.LineColor;
            this.LineWidth = co.LineWidth;
            this.LineStyle = co.LineStyle;
            this.RotateAngle = co.RotateAngle;
            this.BevelEnabled = co.BevelEnabled;
            this.BevelSize = co.BevelSize;
            this.BevelEffect = co.BevelEffect;
            this.BevelInnerColor = co.BevelInnerColor;
            this.BevelOuterColor = co.BevelOuterColor;
            this.imageManager.ImageFilePath = co.imageManager.ImageFilePath;
        }
    }
}
