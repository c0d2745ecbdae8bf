/*
 * Defines a rectangle shape on a label with outline, solid fill, linear gradient and bevel
 * settings, plus code to save, load, copy and paint them. ReadData and WriteData store each
 * setting as a child XML element after the base data: colours as signed ARGB integers, enums by
 * name and booleans as True or False. Paint draws in a fixed order: fill, bevel, gradient,
 * outline, then the tracker on screen only. Each layer covers the one before, and the fills stay
 * inside the rectangle shrunk by half the line width. CloneTo, Clone and CopyFrom copy every style
 * setting through the properties, whose setters drop values outside their ranges.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;


namespace LandaRix
{
	[TypeConverter(typeof(PropertySorter))]
    public class RectangleShape : ShapeObject
	{
        #region Rectangle Properties

        private Color lineColor = Color.Black;
        private int lineWidth = 1;
        /// <summary>
        /// Starts at DashStyle.Solid, the enum's zero value.
        /// </summary>
        private DashStyle lineStyle;
        private bool fillBackground = false;
        private Color bgColor = Color.Wheat;
        private bool gradientEnabled = false;
        private Color gradientColor = Color.White;
        private eGradientStyle gradientStyle;
        /// <summary>
        /// Percent offset of the gradient start, kept in 0 to 90 by its property.
        /// </summary>
        private int gradientStyleValue = 0;
        private bool bevelEnabled = false;
        /// <summary>
        /// Percent of the fill area that keeps the solid inner bevel colour, and also the share of
        /// the fill that the gradient covers when the bevel is on.
        /// </summary>
        private int bevelSize = 90;
        private int bevelEffect = 90;
        private Color bevelOuterColor = Color.FromArgb(128, 64, 64);
        private Color bevelInnerColor = Color.White;

        #endregion

		/// <summary>
		/// Parameterless constructor, used by Clone before CloneTo fills in the settings.
		/// </summary>
		public RectangleShape()
		{
            ShapeType = eShapeType.Rectangle;
		}

        public RectangleShape(BaseEditor display, PointF pt)
        {
            ShapeType = eShapeType.Rectangle;

            // Places the new shape at the given point on the display and marks it active, as when
            // a shape is created on the editor.
            InitializeShape(display, pt);
            Active = true;
        }

        public RectangleShape(BaseEditor displayControl)
        {
            // Attaches a RectTracker that links this shape to the given display control.
            focusTracker = new RectTracker(this, displayControl);
        }

        public override void ReadData(XmlNode node)
        {
            // Base object data is read first; the loop then reads only the style elements.
            ReadObjectData(node);

            // Elements are matched by name. Unknown names are ignored and missing ones keep their
            // defaults. A bad number or enum name throws from int.Parse or Enum.Parse and is not
            // caught here.
            for (int nCount = 0; nCount < node.ChildNodes.Count; nCount++)
            {
                if (node.ChildNodes[nCount].Name == "LineColor")
                {
                    LineColor = Color.FromArgb(int.Parse(node.ChildNodes[nCount].InnerText));
                }
                else if (node.ChildNodes[nCount].Name == "LineWidth")
                {
                    // Goes through the property, so a stored value outside 0 to 20 is dropped and
                    // the previous width kept.
                    LineWidth = int.Parse(node.ChildNodes[nCount].InnerText);
                }
                else if (node.ChildNodes[nCount].Name == "LineStyle")
                {
                    LineStyle = (DashStyle)Enum.Parse(typeof(DashStyle), node.ChildNodes[nCount].InnerText);
                }
                else if (node.ChildNodes[nCount].Name == "FillBackground")
                {
                    FillBackground = Boolean.Parse(node.ChildNodes[nCount].InnerText);
                }
                else if (node.ChildNodes[nCount].Name == "BgColor")
                {
                    BackgroundColor = Color.FromArgb(int.Parse(node.ChildNodes[nCount].InnerText));
                }
                else if (node.ChildNodes[nCount].Name == "GradientEnabled")
                {
                    GradientEnabled = Boolean.Parse(node.ChildNodes[nCount].InnerText);
                }
                else if (node.ChildNodes[nCount].Name == "GradientColor")
                {
                    GradientColor = Color.FromArgb(int.Parse(node.ChildNodes[nCount].InnerText));
                }
                else if (node.ChildNodes[nCount].Name == "GradientStyle")
                {
                    GradientStyle = (eGradientStyle)Enum.Parse(typeof(eGradientStyle), node.ChildNodes[nCount].InnerText);
                }
                else if (node.ChildNodes[nCount].Name == "GradientStyleValue")
                {
                    GradientStyleValue = int.Parse(node.ChildNodes[nCount].InnerText);
                }
                else if (node.ChildNodes[nCount].Name == "BevelEnabled")
                {
                    BevelEnabled = Boolean.Parse(node.ChildNodes[nCount].InnerText);
                }
                else if (node.ChildNodes[nCount].Name == "BevelSize")
                {
                    BevelSize = int.Parse(node.ChildNodes[nCount].InnerText);
                }
                else if (node.ChildNodes[nCount].Name == "BevelEffect")
                {
                    // Assigned straight to the field, so no range check applies to this value,
                    // unlike the BevelEffect setter.
                    bevelEffect = int.Parse(node.ChildNodes[nCount].InnerText);
                }
                else if (node.ChildNodes[nCount].Name == "BevelInnerColor")
                {
                    // Colours are rebuilt from the signed ARGB integer that WriteData stores.
                    bevelInnerColor = Color.FromArgb(int.Parse(node.ChildNodes[nCount].InnerText));
                }
                else if (node.ChildNodes[nCount].Name == "BevelOuterColor")
                {
                    bevelOuterColor = Color.FromArgb(int.Parse(node.ChildNodes[nCount].InnerText));
                }
            }
        }

        public override XmlNode WriteData(XmlDocument doc)
        {
            // The root element is named after ShapeType, so a plain rectangle is written as a
            // Rectangle element.
            XmlNode root = doc.CreateElement(Enum.GetName(typeof(eShapeType), ShapeType));
            WriteObjectData(doc, root);

            XmlNode node = doc.CreateElement("LineColor");
            // ToArgb gives a signed integer; opaque black is written as -16777216, and
            // Color.FromArgb in ReadData turns it back into the same colour.
            node.InnerText = string.Format("{0}", LineColor.ToArgb());
            root.AppendChild(node);

            node = doc.CreateElement("LineWidth");
            node.InnerText = string.Format("{0}", LineWidth);
            root.AppendChild(node);

            node = doc.CreateElement("LineStyle");
            node.InnerText = Enum.GetName(typeof(DashStyle), LineStyle);
            root.AppendChild(node);

            node = doc.CreateElement("FillBackground");
            // Boolean.ToString writes True or False, which Boolean.Parse in ReadData accepts.
            node.InnerText = FillBackground.ToString();
            root.AppendChild(node);

            node = doc.CreateElement("BgColor");
            node.InnerText = string.Format("{0}", BackgroundColor.ToArgb());
            root.AppendChild(node);

            node = doc.CreateElement("GradientEnabled");
            node.InnerText = GradientEnabled.ToString();
            root.AppendChild(node);

            node = doc.CreateElement("GradientColor");
            node.InnerText = string.Format("{0}", GradientColor.ToArgb());
            root.AppendChild(node);

            node = doc.CreateElement("GradientStyle");
            node.InnerText = Enum.GetName(typeof(eGradientStyle), GradientStyle);
            root.AppendChild(node);

            node = doc.CreateElement("GradientStyleValue");
            node.InnerText = string.Format("{0}", GradientStyleValue);
            root.AppendChild(node);

            node = doc.CreateElement("BevelEnabled");
            node.InnerText = BevelEnabled.ToString();
            root.AppendChild(node);

            node = doc.CreateElement("BevelSize");
            node.InnerText = string.Format("{0}", BevelSize);
            root.AppendChild(node);

            node = doc.CreateElement("BevelEffect");
            node.InnerText = string.Format("{0}", bevelEffect);
            root.AppendChild(node);

            node = doc.CreateElement("BevelInnerColor");
            node.InnerText = string.Format("{0}", bevelInnerColor.ToArgb());
            root.AppendChild(node);

            node = doc.CreateElement("BevelOuterColor");
            node.InnerText = string.Format("{0}", bevelOuterColor.ToArgb());
            root.AppendChild(node);

            return root;
        }        

        #region Paint Function

        /// <summary>
        /// If ValidDrawRect rejects the rectangle, nothing is filled or outlined; on screen only
        /// the tracker is drawn, so the shape can still be selected.
        /// </summary>
        public override void Paint(Graphics g, eDrawMode drawMode)
        {
            //Define the path using region
            if (!ValidDrawRect(Rectf))
            {
                if (drawMode == eDrawMode.DrawOnScreen)
                {
                    DrawTracker(g);
                }
                return;
            }

            // LineWidth is taken as pixels and converted to inches, so the pen width is in page
            // units; half of it is used below.
            float lineWidthInch = UnitConverter.PixelToInch(LineWidth);

// Create pen.
            Pen pen = null;
            // A width of 0 creates no pen, and the outline step below is skipped for the same
            // condition.
            if (LineWidth > 0)
            {
                // The pen width in page units is multiplied by PageToDeviceScale, the same factor
                // the brushes below are scaled by.
                pen = new Pen(OpacityColor(LineColor), lineWidthInch * BaseEditor.PageToDeviceScale(g));
                pen.DashStyle = LineStyle;
            }

            RectangleF innerRect = Rectf;
            // Shrinking by half the line width on each side keeps the stroke, centred on
            // innerRect's edge, within Rectf. With a line of 0.02, a 1 by 1 rectangle becomes 0.98
            // by 0.98.
            innerRect.Inflate(-lineWidthInch / 2, -lineWidthInch / 2);

            // Every fill below stays inside innerRect, so the caller's clip (the label's) is left
            // as it is: libgdiplus loses a clip that combines a path with another region.

            //Paint the background
            if (FillBackground)
            {
                using (SolidBrush brush = new SolidBrush(OpacityColor(BackgroundColor)))
                    g.FillRectangle(brush, innerRect);
            }

            // The bevel is painted after the solid fill, so it covers the fill wherever it is
            // drawn.
            if (BevelEnabled)
            {
                DrawBevel(g, innerRect);
            }

            //Check to fill the rectangle with gradient colors
            RectangleF savedInnerRect = innerRect;

            if (GradientEnabled)
            {
                if (BevelEnabled)
                {
                    // With a bevel, the gradient covers only the central BevelSize percent of the
                    // fill. A size of 0 leaves no area, and the gradient is skipped.
                    if (BevelSize == 0)
                    {
                        innerRect = RectangleF.Empty;
                    }
                    else
                    {
                        // Each side moves in by (100 - BevelSize) / 2 percent. With BevelSize 90
                        // and a width of 2, each side moves in 0.1, leaving 1.8, which is 90
                        // percent.
                        SizeF BevelRectInflate = new SizeF(-((100 - BevelSize) / 2.0f) * innerRect.Width / 100.0f,
                            -((100 - BevelSize) / 2.0f) * innerRect.Height / 100.0f);
                        innerRect.Inflate(BevelRectInflate);
                    }
                }

                PointF StartPoint = PointF.Empty;
                PointF EndPoint = PointF.Empty;

                LinearGradientBrush GradBrush = null;

                if (!innerRect.IsEmpty && GradientStyle == eGradientStyle.Vertical)
                {
                    // For Vertical, colour changes from left to right along the middle row. The
                    // start sits GradientStyleValue percent in from the left: width 2 and value 30
                    // put it 0.6 in, and the end is the right edge.
                    StartPoint = new PointF(innerRect.Left + (innerRect.Width * (GradientStyleValue / 100.0f)),
                              innerRect.Top + (innerRect.Height) / 2);
                    EndPoint = new PointF(innerRect.Right, innerRect.Top + (innerRect.Height) / 2);
                }
                else if (!innerRect.IsEmpty && GradientStyle == eGradientStyle.Horizontal)
                {
                    // For Horizontal, colour changes from top to bottom down the middle column.
                    // The start sits GradientStyleValue percent down from the top, and the end is
                    // the bottom edge.
                    StartPoint = new PointF(innerRect.Left + (innerRect.Width) / 2,
                            innerRect.Top + (innerRect.Height * GradientStyleValue / 100.0f));
                    EndPoint = new PointF(innerRect.Left + (innerRect.Width) / 2, innerRect.Bottom);
                }

                // Styles other than Vertical and Horizontal leave both points empty, which skips
                // the gradient.
                if (!innerRect.IsEmpty && StartPoint != EndPoint)
                {
                    // Goes from GradientColor at the start point to BackgroundColor at the end
                    // point.
                    GradBrush = new LinearGradientBrush(StartPoint, EndPoint, OpacityColor(GradientColor), OpacityColor(BackgroundColor));
                    // TileFlipXY mirrors the gradient past its ends, so the strip between the
                    // rectangle edge and the start point is filled with a mirrored copy instead of
                    // being left blank.
                    GradBrush.WrapMode = WrapMode.TileFlipXY;
                    GradBrush.ScaleTransform(BaseEditor.PageToDeviceScale(g), BaseEditor.PageToDeviceScale(g));
                    g.FillRectangle(GradBrush, innerRect);
                    GradBrush.Dispose();
                }
            }
            // The outline uses the rectangle from before the bevel shrink, so it stays at the
            // shape's edge.
            innerRect = savedInnerRect;

            //Draws the outline

            if (LineWidth > 0)
            {
                // Drawn last among the shape's layers, so the border stays visible over the fills;
                // the pen is disposed here since it exists only when LineWidth is above zero.
                g.DrawRectangle(pen, innerRect.Left, innerRect.Top, innerRect.Width, innerRect.Height);
                pen.Dispose();
            }

            //Draws tracker only in design mode
            if (drawMode == eDrawMode.DrawOnScreen)
            {
                DrawTracker(g);
            }
        }
        #endregion

        #region Clone Function
        public override void CloneTo(ShapeObject obj)
        {
            // An object of another type is left unchanged.
            if (!(obj is RectangleShape))
                return;

            RectangleShape rectObj = (RectangleShape)obj;
            // ShapeType and Rectf are copied first, then every style setting through its property.
            rectObj.ShapeType = ShapeType;
            rectObj.Rectf = Rectf;


            rectObj.LineColor = LineColor;
            rectObj.LineWidth = LineWidth;
            rectObj.LineStyle = LineStyle;

            rectObj.FillBackground = FillBackground;
            rectObj.BackgroundColor = BackgroundColor;

            rectObj.GradientEnabled = GradientEnabled;
            rectObj.GradientColor = GradientColor;
            rectObj.GradientStyle = GradientStyle;
            rectObj.GradientStyleValue = GradientStyleValue;

            rectObj.BevelEnabled = BevelEnabled;
            rectObj.BevelSize = BevelSize;
            rectObj.BevelEffect = BevelEffect;
            rectObj.BevelInnerColor = BevelInnerColor;
            rectObj.BevelOuterColor = BevelOuterColor;
        }

        public override object Clone()
        {
            // A new instance from the parameterless constructor, filled in by CloneTo.
            RectangleShape rectObj = new RectangleShape();
            CloneTo(rectObj);
            return rectObj;
        }

        /// <summary>
        /// Used to copy the attributes from the selected shape
        /// </summary>
        /// <param name="obj"></param>
        public override void CopyFrom(ShapeObject obj)
        {
            if (!(obj is RectangleShape))
                return;

            // The base copy runs first; then the shape is moved by 15 pixels converted to inches
            // on both axes, so the copy does not sit exactly on its source.
            base.CopyFrom(obj);

            float distance = UnitConverter.PixelToInch(15);
            MoveObject(distance, distance);

            RectangleShape source = (RectangleShape)obj;
            // Style settings are copied after the move, through the setters, so their range checks
            // apply.
            LineColor = source.LineColor;
            LineWidth = source.LineWidth;
            LineStyle = source.LineStyle;

            FillBackground = source.FillBackground;
            BackgroundColor = source.BackgroundColor;

            GradientEnabled = source.GradientEnabled;
            GradientColor = source.GradientColor;
            GradientStyle = source.GradientStyle;
            GradientStyleValue = source.GradientStyleValue;

            BevelEnabled = source.BevelEnabled;
            BevelSize = source.BevelSize;
            BevelEffect = source.BevelEffect;
            BevelInnerColor = source.BevelInnerColor;
            BevelOuterColor = source.BevelOuterColor;
        }
        #endregion

        /// <summary>
        /// Fills the rectangle with a radial bevel: the inner colour in the middle and the outer
        /// colour at the edge.
        /// </summary>
        protected virtual void DrawBevel(Graphics g, RectangleF r)
        {
            GraphicsPath path = new GraphicsPath();
            // The path follows the shape type: a rectangle for Rectangle and an ellipse for any
            // other type.
            if (ShapeType == eShapeType.Rectangle)
            {
                path.AddRectangle(r);
            }
            else
            {
                path.AddEllipse(r);
            }

            // Both percentages become fractions for the brush. A BevelSize of 90 becomes 0.9.
            float bevelSizeScale = BevelSize / 100.0f;
            float bevelEffectScale = BevelEffect / 100.0f;
            PathGradientBrush pathBrush = new PathGradientBrush(path);
            pathBrush.CenterColor = OpacityColor(BevelInnerColor);
            pathBrush.SurroundColors = new Color[] { OpacityColor(BevelOuterColor) };
            // The focus scale keeps the centre colour solid over that fraction of the path. At 0.9
            // the colour changes only in the outer band.
            pathBrush.FocusScales = new PointF(bevelSizeScale, bevelSizeScale);
            // TileFlipXY lets the brush cover the fill area even after its scale transform below.
            pathBrush.WrapMode = WrapMode.TileFlipXY;
            pathBrush.ScaleTransform(BaseEditor.PageToDeviceScale(g), BaseEditor.PageToDeviceScale(g));
            // Sets a triangular blend whose focus is at BevelEffect / 100 between the edge and the
            // centre, which changes how sharp the bevel looks.
            pathBrush.SetBlendTriangularShape(bevelEffectScale);

            if (ShapeType == eShapeType.Rectangle)
            {
                // The fill covers the inner rectangle only, inside the outline.
                g.FillRectangle(pathBrush, r);
            }
            else
            {
                // Types other than Rectangle are filled as an ellipse, matching the elliptical
                // path.
                g.FillEllipse(pathBrush, r);
            }
            pathBrush.Dispose();
            path.Dispose();
        }

        #region Properties

        /// <summary>
        /// Used to get the rectangle for the shape
        /// </summary>
        [Browsable(false)]
        public override RectangleF ShapeBounds
        {
            get
            {
                // Returns a copy of Rectf as the shape's bounds.
                RectangleF rect = Rectf;

                return new RectangleF(rect.Location, rect.Size);
            }
        }

        #region Line Properties

        /// <summary>
        /// Gets / Sets the Color for the outline of the Shape
        /// </summary>
        [Category(LINE_CAT)]
        [PropertyOrder(11)]
        [Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
        public Color LineColor
        {
            get
            {
                return lineColor;
            }
            set
            {
                lineColor = value;
            }
        }

        /// <summary>
        /// Gets / Sets the line width
        /// </summary>
        [PropertyOrder(12)]
        [Category(LINE_CAT)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
        [TrackerBarParam(0, 20, 2, false)]
        public int LineWidth
        {
            get
            {
                return lineWidth;
            }
            set
            {
                // Values outside 0 to 20 are ignored without an error, so the previous width
                // stays.
                if (value >= 0 && value <= 20)
                {
                    lineWidth = value;
                }
            }
        }

        /// <summary>
        /// Gets / Sets the Line style of the Shape
        /// </summary>
        [Category(LINE_CAT)]
        [PropertyOrder(13)]
        [Editor(typeof(PropertyLineStyleEditor), typeof(UITypeEditor))]
        public DashStyle LineStyle
        {
            get
            {
                return lineStyle;
            }
            set
            {
                lineStyle = value;
            }
        }
        #endregion

        #region Background Properties

        /// <summary>
        /// Gets / Sets if the background of the shape is to be filled or not
        /// </summary>
        [Category(BACKGROUND_CAT)]
        [PropertyOrder(10)]
        [Description("Whether or not to fill the background")]
        public virtual bool FillBackground
        {
            get
            {
                return fillBackground;
            }
            set
            {
                fillBackground = value;
            }
        }

        /// <summary>
        /// Gets / Sets the back ground color of the shape
        /// </summary>
        [Category(BACKGROUND_CAT)]
        [PropertyOrder(12)]
        [Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
        public virtual Color BackgroundColor
        {
            get
            {
                return bgColor;
            }
            set
            {
                bgColor = value;
            }
        }
        #endregion

        #region Gradient Color Properties
        /// <summary>
        /// Gets / Sets if the gradient is enabled
        /// </summary>        
        [Category(GRADIENT_CAT)]
        [PropertyOrder(20)]
        public bool GradientEnabled
        {
            get
            {
                return gradientEnabled;
            }
            set
            {
                gradientEnabled = value;
            }
        }

        /// <summary>
        /// Gets / Sets the Gradient Color for Background of Shape
        /// </summary>
        [Category(GRADIENT_CAT)]
        [PropertyOrder(21)]
        [Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
        public Color GradientColor
        {
            get
            {
                return gradientColor;
            }
            set
            {
                gradientColor = value;
            }
        }

        /// <summary>
        /// Gets / Sets the Gradient Style
        /// </summary>
        [Category(GRADIENT_CAT)]
        [PropertyOrder(22)]
        public eGradientStyle GradientStyle
        {
            get
            {
                return gradientStyle;
            }
            set
            {
                gradientStyle = value;
            }
        }

        /// <summary>
        /// Gets / Sets the degree of the angle for the gradient fill to be used
        /// </summary>
        [Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
        [TrackerBarParam(0, 90, 5, false)]
        [Category(GRADIENT_CAT)]
        [PropertyOrder(23)]
        public int GradientStyleValue
        {
            get
            {
                return gradientStyleValue;
            }
            set
            {
                // Values outside 0 to 90 are ignored. The limit keeps the gradient start short of
                // the far edge, so the start and end points differ whenever the area is not empty.
                if (value >= 0 && value <= 90)
                {
                    gradientStyleValue = value;
                }
            }
        }
        #endregion

        #region Border Bevel Properties

        /// <summary>
        /// Gets / Sets if the border bevel is enabled or not
        /// </summary>
        [PropertyOrder(30)]
        [Category(BEVEL_CAT)]
        public bool BevelEnabled
        {
            get
            {
                return bevelEnabled;
            }
            set
            {
                bevelEnabled = value;
            }
        }

        /// <summary>
        /// Gets / Sets the border bevel size
        /// </summary>
        [TrackerBarParam(0, 100, 5, false)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
        [Category(BEVEL_CAT)]
        [PropertyOrder(40)]
        public int BevelSize
        {
            get
            {
                return bevelSize;
            }
            set
            {
                // Values outside 0 to 100 are ignored; 100 gives no gradient shrink and a focus
                // over the full path.
                if (value >= 0 && value <= 100)
                {
                    bevelSize = value;
                }

            }
        }


        /// <summary>
        /// Gets / Sets the border bevel effect
        /// </summary>
        [Category(BEVEL_CAT)]
        [PropertyOrder(45)]
        [Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
        [TrackerBarParam(0, 100, 5, false)]
        public int BevelEffect
        {
            get
            {
                return bevelEffect;
            }
            set
            {
                // Values outside 0 to 100 are ignored, which keeps the blend focus between 0 and
                // 1.
                if (value >= 0 && value <= 100)
                {
                    bevelEffect = value;
                }
            }
        }

        /// <summary>
        /// Gets / Sets the border bevel inner color
        /// </summary>
        [Category(BEVEL_CAT)]
        [Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
        [PropertyOrder(50)]
        public Color BevelInnerColor
        {
            get
            {
                return bevelInnerColor;
            }
            set
            {
                bevelInnerColor = value;
            }
        }

        /// <summary>
        /// Gets / Sets the border bevel outer color
        /// </summary>
        [Category(BEVEL_CAT)]
        [Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
        [PropertyOrder(55)]
        public Color BevelOuterColor
        {
            get
            {
                return bevelOuterColor;
            }
            set
            {
                bevelOuterColor = value;
            }
        }
        #endregion
        #endregion
    }
}
