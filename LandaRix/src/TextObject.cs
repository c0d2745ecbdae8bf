/*
 * Renders a text string as a vector outline inside the shape's rectangle, with optional warp,
 * rotation, shadow, texture, gradient and outline. Paint builds the glyph outline from Text,
 * TextFont and TextAlignment once, in inches with its upper-left at the origin, and caches it in
 * computedPath. Each paint clones that outline, warps it, rotates it, scales it to Rectf, centres
 * it and draws the layers in a fixed order. The setters that change the glyph outline clear the
 * cache; the other settings are applied after it and show on the next paint. ReadData and
 * WriteData store each setting as a named XML child element, and CloneTo and CopyFrom copy them
 * between instances.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Runtime;
using System.Xml;

namespace LandaRix
{
	/// <summary>
	/// Reads and writes its settings as XML child elements, copies them between instances and
	/// rebuilds the drawn outline from them on each Paint. The glyph outline is the only geometry
	/// kept between paints.
	/// </summary>
	[TypeConverter(typeof(PropertySorter))]
	public class TextObject : ShapeObject
	{
		/// <summary>
		/// Path-type byte values that FineTuneControlPoints compares with GraphicsPath.PathTypes to
		/// find subpath starts, plain line points and subpath ends. They are cast back to byte when
		/// new points are added.
		/// </summary>
		private static int PATH_END = 161;
		private static int PATH_START = 0;
		private static int PATH_POINT = 1;
		/// <summary>
		/// Also the XML element name for the text string in ReadData and WriteData, so renaming it
		/// changes the file format.
		/// </summary>
		protected const String TEXT_CAT = "Text";
		// The grid category may not share its name with the Text property: Mono's PropertyGrid
		// then hides the whole category.
		protected const String TEXT_GRID_CAT = "Text Settings";
		protected const String ROTATION_CAT = "Rotation";
		protected const String WARP_CAT = "Warp";
		protected const String SHADOW_CAT = "Shadow";
		protected const String OUTLINE_CAT = "Outline";
		protected const String TEXTURE_CAT = "Texture Pattern";

		private String text;
		private Font textFont;
		/// <summary>
		/// Affects drawing only through ScaleToFit, and only while autoFontSize is on. True scales
		/// both axes by the same factor; false stretches the text to the rectangle.
		/// </summary>
		private Boolean keepFontAspectRatio = true;
		private Boolean autoFontSize;
		private Color textColor = Color.Black;
		private Boolean textColorEnabled = true;
		private eTextAlignment textAlignment;
		private Boolean drawOutline;
		/// <summary>
		/// Stroke width in pixels. DrawOutlineText converts it to inches and draws nothing when it
		/// is zero or less.
		/// </summary>
		private int outlineWidth = 1;
		private Color outlineColor = Color.Black;
		private Boolean bevelEnabled;
		private int bevelSize = 90;
		private int bevelEffect = 90;
		private Boolean gradientEnabled = false;
		private Color gradientColor = Color.White;
		private eGradientStyle gradientStyle;
		/// <summary>
		/// Percent, 0 to 90, of the path's width or height at which DrawGradient places the
		/// gradient start point.
		/// </summary>
		private int gradientEffect;
		/// <summary>
		/// Ranges from 0 to 10. DrawGradient turns it into the triangular blend focus 1 - level/10:
		/// 0 gives a plain start-to-end blend, and 10 puts the text colour at the start point.
		/// </summary>
		private int gradientLevel;
		private int gradientOpacity = 255;
		/// <summary>
		/// Degrees, 0 to 360, applied by RotateShape after warping and before scaling.
		/// </summary>
		private int rotationAngle = 0;
		/// <summary>
		/// Percent, -100 to 100; zero makes every warp routine return the path unchanged. Arc and
		/// ArcUpperLower use its sign and size, Pinch only its sign, and Concave, Bulge, ArcLeft
		/// and ArcRight only its size.
		/// </summary>
		private int warpEffect = 20;
		private eTextWrapStyle warpStyle = eTextWrapStyle.None;
		/// <summary>
		/// Ranges from 0 to 200, and each warp reads it its own way, from the circle radius in
		/// WarpArc to the spread slope in WarpPinch.
		/// </summary>
		private int textDistortion = 0;
		private Boolean shadowEnabled = false;
		private Color shadowColor = Color.LightGray;
		/// <summary>
		/// Offset in pixels, converted to inches when DrawShadow places the shadow image. It is
		/// kept as a field so that ShadowOffsetX and ShadowOffsetY can assign its Width and Height
		/// in place.
		/// </summary>
		private Size shadowOffset = new Size(3, 3);
		private int shadowOpacity = 255;
		/// <summary>
		/// Divisor for the shadow bitmap's size and drawing scale in DrawShadow, so it has to stay
		/// above zero. Larger values give a smaller bitmap that is stretched back, hence a softer
		/// shadow.
		/// </summary>
		private int fuzzyLevel = 4;
		private Boolean textureEnabled = false;
		/// <summary>
		/// Holds the texture file path and its loaded image. DrawTexture reads the image, and the
		/// path is saved as TextureFile.
		/// </summary>
		ImageManager imageManager = new ImageManager();
		/// <summary>
		/// Glyph outline in inches with its upper-left at the origin, taken before warp, rotation,
		/// scaling and placement. Paint clones it each time so those steps never touch it, and the
		/// Text, TextFont and TextAlignment setters clear it.
		/// </summary>
		private GraphicsPath computedPath = null; // use to cache the control points if only rotating - rotate ok
		/// <summary>
		/// Identity colour matrix. DrawTexture writes Opacity/255 into the alpha diagonal entry
		/// before building a ColorMatrix from it; e.g. Opacity 128 gives about 0.502, which scales
		/// each texture pixel's alpha.
		/// </summary>
		private float[][] bitmapMatrix ={new float[] {1,  0,  0,  0, 0},
						 new float[] {0,  1,  0,  0, 0},
						 new float[] {0,  0,  1,  0, 0},
						 new float[] {0,  0,  0,  1, 0},
						 new float[] {0,  0,  0,  0, 1}};

		/// <summary>
		/// Used by Clone. No editor or position is set here, so only the defaults apply until
		/// CloneTo fills the object in.
		/// </summary>
		public TextObject()
		{
			this.ShapeType = eShapeType.Text;
			this.SetDefault();

		} // TextObject

		/// <summary>
		/// Places a new shape at pt in the given editor and marks it active before applying the
		/// text defaults.
		/// </summary>
		public TextObject(BaseEditor display, PointF pt)
		{
			this.ShapeType = eShapeType.Text;

			this.InitializeShape(display, pt);

			this.Active = true;

			this.SetDefault();
		} // TextObject

		//-----------------------------------------------------------------
		private void SetDefault()
		{
			// Defaults go through the property setters, so the cached path is cleared and the
			// AutoFontSize setter updates the tracker if one exists.
			this.Text = "Your Text";

			this.AutoFontSize = true;

			// Paint uses this size as whole pixel units when it builds the outline, so 16 here
			// gives a 16-pixel em before the outline is scaled to inches.
			this.TextFont = new Font("Arial", 16.0f, FontStyle.Regular);

			this.WarpStyle = eTextWrapStyle.None;
		} // SetDefault

		#region Texture Pattern Properties
		/// <summary>
		/// Enables whether or not to fill object with texture
		/// </summary>
		[Category(TEXTURE_CAT)]
		[PropertyOrder(10)]
		public Boolean TextureEnabled
		{
			get { return this.textureEnabled; }
			set { this.textureEnabled = value; }
		} // TextureEnabled

		/// <summary>
		/// Stored in imageManager rather than in this class, so reading, writing and copying all go
		/// through that object.
		/// </summary>
		[Category(TEXTURE_CAT)]
		[PropertyOrder(20)]
		[System.ComponentModel.Editor(typeof(ImageFileEditor), typeof(UITypeEditor))]
		public String TextureFilename
		{
			get { return this.imageManager.ImageFilePath; }
			set { this.imageManager.ImageFilePath = value; }
		} // TextureFilename
		#endregion Texture Pattern Properties

		#region Text Properties
		/// <summary>
		/// Text to wrap
		/// </summary>
		[PropertyOrder(10)]
		[Category(TEXT_GRID_CAT)]
		[System.ComponentModel.Editor(typeof(PropertyTextEditor), typeof(UITypeEditor))]
		public String Text
		{
			get { return this.text; }
			set
			{
				// The cache is kept when the same string is assigned again, e.g. by ReadData or
				// CopyFrom with unchanged text.
				if (value != this.text)
				{
					this.computedPath = null; // reset
				}

				this.text = value;
			}
		} // Text

		[PropertyOrder(12)]
		[Category(TEXT_GRID_CAT)]
		public Font TextFont
		{
			get { return this.textFont; }
			set
			{
				// Any font assignment clears the cache, even the same font, because the outline
				// depends on family, style and size.
				this.textFont = value;
				this.computedPath = null; // reset
			}
		} // TextFont

		[PropertyOrder(14)]
		[Category(TEXT_GRID_CAT)]
		[System.ComponentModel.Editor(typeof(PropertyTextAlignEditor), typeof(UITypeEditor))]
		public eTextAlignment TextAlignment
		{
			get { return this.textAlignment; }
			set
			{
				// The alignment is read only when the outline is rebuilt, so clearing the cache is
				// what makes a change visible.
				this.textAlignment = value;
				this.computedPath = null; // reset
			}
		} // TextAlignment

		[PropertyOrder(16)]
		[Category(TEXT_GRID_CAT)]
		public Boolean AutoFontSize
		{
			get { return this.autoFontSize; }
			set
			{
				// Sizing handles are offered only in auto mode. With it off, Paint resets Rectf's
				// size to the text bounds on every paint, so a drag would not stick. Before a
				// tracker exists, the flag is only stored.
				this.autoFontSize = value;

				if (this.focusTracker != null)
				{
					if (this.autoFontSize == true)
					{
						this.focusTracker.AllowSizing = true;
					}
					else
					{
						this.focusTracker.AllowSizing = false;
					}
				}
			}
		} // AutoFontSize

		/// <summary>
		/// Keep Font Aspect Ratio while resizing
		/// </summary>
		[PropertyOrder(18)]
		[Category(TEXT_GRID_CAT)]
		[Description("Whether or not to scale font porportionally")]
		public Boolean KeepFontAspectRatio
		{
			get { return this.keepFontAspectRatio; }
			set { this.keepFontAspectRatio = value; }
		} // KeepFontAspectRatio

		[PropertyOrder(20)]
		[Category(TEXT_GRID_CAT)]
		[System.ComponentModel.Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
		public Color TextColor
		{
			get { return this.textColor; }
			// Used for the solid fill, as the gradient's end colour and in the bevel pixels.
			set { this.textColor = value; }
		} // TextColor

		[PropertyOrder(26)]
		[Category(TEXT_GRID_CAT)]
		public Boolean TextColorEnabled
		{
			// Paint fills the text with TextColor only when this is true and texturing is off.
			get { return this.textColorEnabled; }
			set { this.textColorEnabled = value; }
		} // TextColorEnabled
		#endregion Text Properties

		#region Outline Properties
		[PropertyOrder(16)]
		[Category(OUTLINE_CAT)]
		public Boolean DrawOutline
		{
			// The outline is drawn only when this is true and OutlineWidth is above zero.
			get { return this.drawOutline; }
			set { this.drawOutline = value; }
		} // DrawOutline

		[PropertyOrder(18)]
		[Category(OUTLINE_CAT)]
		[TrackerBarParam(0, 10, 1, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int OutlineWidth
		{
			get { return this.outlineWidth; }
			set { this.outlineWidth = value; }
		} // OutlineWidth

		[PropertyOrder(20)]
		[Category(OUTLINE_CAT)]
		[System.ComponentModel.Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
		public Color OutlineColor
		{
			get { return this.outlineColor; }
			set { this.outlineColor = value; }
		} // OutlineColor
		#endregion Outline Properties

		#region Border Bevel Properties
		/// <summary>
		/// Hidden from the grid and left out of ReadData, WriteData and the copy methods. When it
		/// is true, DrawSolidText skips the solid fill.
		/// </summary>
		[PropertyOrder(10)]
		[Browsable(false)]
		[Category(BEVEL_CAT)]
		public Boolean BevelEnabled
		{
			get { return this.bevelEnabled; }
			set { this.bevelEnabled = value; }
		} // BevelEnabled

		[PropertyOrder(12)]
		[Browsable(false)]
		[Category(BEVEL_CAT)]
		[TrackerBarParam(0, 100, 5, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int BevelSize
		{
			get { return this.bevelSize; }
			set
			{
				// Values outside 0 to 100 are ignored and the old value stays. The other ranged
				// setters follow the same rule, so ReadData keeps the current value when a file
				// holds an out-of-range one.
				if (value >= 0 && value <= 100)
				{
					this.bevelSize = value;
				}
			}
		} // BevelSize

		[Browsable(false)]
		[Category(BEVEL_CAT)]
		[PropertyOrder(14)]
		[TrackerBarParam(0, 100, 5, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int BevelEffect
		{
			get { return this.bevelEffect; }
			set
			{
				if (value >= 0 && value <= 100)
				{
					this.bevelEffect = value;
				}
			}
		} // BevelEffect
		#endregion Border Bevel Properties

		#region Gradient Properties
		[PropertyOrder(10)]
		[Category(GRADIENT_CAT)]
		public Boolean GradientEnabled
		{
			// When this is on, DrawGradient fills the text and DrawSolidText steps aside, so the
			// gradient takes the place of the solid fill.
			get { return this.gradientEnabled; }
			set { this.gradientEnabled = value; }
		} // GradientEnabled 

		[PropertyOrder(11)]
		[Category(GRADIENT_CAT)]
		[System.ComponentModel.Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
		public Color GradientColor
		{
			get { return this.gradientColor; }
			set { this.gradientColor = value; }
		} // GradientColor

		/// <summary>
		/// Only Vertical and Horizontal produce a fill in DrawGradient; any other value leaves the
		/// text without a gradient.
		/// </summary>
		[PropertyOrder(12)]
		[Category(GRADIENT_CAT)]
		public eGradientStyle GradientStyle
		{
			get { return this.gradientStyle; }
			set { this.gradientStyle = value; }
		} //GradientStyle

		[PropertyOrder(14)]
		[Category(GRADIENT_CAT)]
		[TrackerBarParam(0, 90, 5, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int GradientEffect
		{
			get { return this.gradientEffect; }
			set
			{
				if (value >= 0 && value <= 90)
				{
					this.gradientEffect = value;
				}
			}
		} // GradientEffect																  

		[PropertyOrder(20)]
		[Category(GRADIENT_CAT)]
		[TrackerBarParam(0, 10, 1, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int GradientLevel
		{
			// Ranges from 0 to 10; e.g. 3 gives DrawGradient a blend focus of 0.7.
			get { return this.gradientLevel; }
			set
			{
				if (value >= 0 && value <= 10)
				{
					this.gradientLevel = value;
				}
			}
		} // GradientLevel

		[PropertyOrder(22)]
		[Category(GRADIENT_CAT)]
		[TrackerBarParam(0, 255, 50, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int GradientOpacity
		{
			// Alpha, 0 to 255, applied to both gradient colours.
			get { return this.gradientOpacity; }
			set
			{
				if (value >= 0 && value <= 255)
				{
					this.gradientOpacity = value;
				}

			}
		} // GradientOpacity
		#endregion Gradient Properties

		#region Rotation Properties
		[PropertyOrder(10)]
		[Category(ROTATION_CAT)]
		[TrackerBarParam(0, 360, 10, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int RotationAngle
		{
			// Out-of-range angles are ignored, and 0 makes RotateShape return the path untouched.
			get { return this.rotationAngle; }
			set
			{
				if (value >= 0 && value <= 360)
				{
					this.rotationAngle = value;
				}
			}
		} // RotationAngle
		#endregion Rotation Properties

		#region Warp Properties
		[PropertyOrder(12)]
		[Category(WARP_CAT)]
		[System.ComponentModel.Editor(typeof(PropertyWrapEffectEditor), typeof(UITypeEditor))]
		public eTextWrapStyle WarpStyle
		{
			// Paint tests this on each paint, and None or any value Paint does not test leaves the
			// outline unwarped. It is not part of the cache, so changing it needs no reset.
			get { return this.warpStyle; }
			set { this.warpStyle = value; }
		} // WarpStyle

		// WarpEffect
		[PropertyOrder(14)]
		[Category(WARP_CAT)]
		[TrackerBarParam(-100, 100, 20, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int WarpEffect
		{
			get { return this.warpEffect; }
			set
			{
				if (value >= -100 && value <= 100)
				{
					this.warpEffect = value;
				}
			}
		} // WarpEffect

		[Category(WARP_CAT)]
		[TrackerBarParam(0, 200, 10, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		[PropertyOrder(14)]
		public int TextDistortion
		{
			get { return this.textDistortion; }
			set
			{
				if (value >= 0 && value <= 200)
				{
					this.textDistortion = value;
				}
			}
		} // TextDistortion
		#endregion Warp Properties

		#region Shadow Properties
		[PropertyOrder(10)]
		[Category(SHADOW_CAT)]
		public Boolean ShadowEnabled
		{
			get { return this.shadowEnabled; }
			set { this.shadowEnabled = value; }
		} // ShadowEnabled

		[PropertyOrder(12)]
		[Category(SHADOW_CAT)]
		[TrackerBarParam(-10, 10, 1, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int ShadowOffsetX
		{
			// This works because shadowOffset is a field; setting Width on a Size returned by a
			// property would not compile.
			get { return this.shadowOffset.Width; }
			set
			{
				if (value >= -10 && value <= 10)
				{
					this.shadowOffset.Width = value;
				}
			}
		} // ShadowOffsetX

		[PropertyOrder(14)]
		[Category(SHADOW_CAT)]
		[TrackerBarParam(-10, 10, 1, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int ShadowOffsetY
		{
			get { return this.shadowOffset.Height; }
			set
			{
				if (value >= -10 && value <= 10)
				{
					this.shadowOffset.Height = value;
				}
			}
		} // ShadowOffsetY

		[PropertyOrder(16)]
		[Category(SHADOW_CAT)]
		[System.ComponentModel.Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
		public Color ShadowColor
		{
			get { return this.shadowColor; }
			set { this.shadowColor = value; }
		} // ShadowColor

		[PropertyOrder(18)]
		[Category(SHADOW_CAT)]
		[TrackerBarParam(0, 255, 10, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int ShadowOpacity
		{
			// No range check here. DrawShadow passes this value as the alpha to Color.FromArgb,
			// which throws for values outside 0 to 255.
			get { return this.shadowOpacity; }
			set { this.shadowOpacity = value; }
		} // ShadowOpacity

		[PropertyOrder(20)]
		[Category(SHADOW_CAT)]
		[TrackerBarParam(1, 20, 2, false)]
		[System.ComponentModel.Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		public int FuzzyLevel
		{
			get { return this.fuzzyLevel; }
			set { this.fuzzyLevel = value; }
		} // FuzzyLevel
		#endregion Shadow Properties

		#region Paint
		/// <summary>
		/// Builds or clones the outline, then warps, re-anchors, rotates, re-anchors, scales to
		/// Rectf and centres in Rectf before drawing the layers. The re-anchoring matters because
		/// warps and rotation centre the path on the origin, while ScaleToFit and the centring
		/// expect its upper-left at the origin.
		/// </summary>
		public override void Paint(System.Drawing.Graphics g, eDrawMode drawMode)
		{
			// When ValidDrawRect rejects Rectf, no text is drawn, but on screen the tracker still
			// is.
			if (this.ValidDrawRect(this.Rectf) == false)
			{
				// draw tracker
				if (drawMode == eDrawMode.DrawOnScreen)
				{
					this.DrawTracker(g);
				}

				return;
			}

			// DrawShadow changes the interpolation mode and DrawTexture translates the transform.
			// Restoring this state undoes both before the tracker is drawn.
			GraphicsState gs = g.Save();


			GraphicsPath gpath = null;

			StringFormat format = new StringFormat();

			// compute path only if needed
			if (this.computedPath == null)
			{
				gpath = new GraphicsPath();

				// The same setting drives both axes: Left gives Near horizontally and vertically,
				// and Right or any other value gives Far.
				format.Alignment = this.GetStringAlignment();
				format.LineAlignment = this.GetStringAlignment();

				// only font height in pixels is allowed, else troubles here: the path is built in
				// pixels and then scaled to inches. Make it grow from point (0, 0)
				gpath.AddString(this.Text, this.TextFont.FontFamily,
					(int)this.TextFont.Style, (int)this.TextFont.Size,
					new PointF(0, 0), format);
				// The size is cast to int for AddString, so 16.5 draws as 16. This matrix then
				// multiplies every coordinate by one pixel's length in inches, taken as
				// PixelToInch(100)/100.
				gpath.Transform(new Matrix(UnitConverter.PixelToInch(100) / 100, 0, 0, UnitConverter.PixelToInch(100) / 100, 0, 0));

				// Anchoring before caching means every clone starts with its upper-left at the
				// origin.
				this.SetOriginUpperLeft(gpath);
				this.computedPath = (GraphicsPath)gpath.Clone();
			}
			else // use cached path
			{
				// clone it so that actual path not modified
				gpath = (GraphicsPath)this.computedPath.Clone();
			} // else

			// warp before rotate
			if (this.WarpStyle == eTextWrapStyle.Arc)
			{
				// Each warp may return a new path, so its result is reassigned; a WarpEffect of
				// zero returns the input.
				gpath = WarpArc(gpath);
			}
			else if (this.WarpStyle == eTextWrapStyle.ArcLeft)
			{
				gpath = this.WarpArcLeft(gpath);
			}
			else if (this.WarpStyle == eTextWrapStyle.ArcRight)
			{
				gpath = this.WarpArcRight(gpath);
			}
			else if (this.WarpStyle == eTextWrapStyle.ArcUpperLower)
			{
				gpath = this.WarpArcUpperLower(gpath);
			}
			else if (this.WarpStyle == eTextWrapStyle.Bulge)
			{
				gpath = WarpBulge(gpath);
			}
			else if (this.WarpStyle == eTextWrapStyle.Pinch)
			{
				gpath = WarpPinch(gpath);
			}
			else if (this.WarpStyle == eTextWrapStyle.Concave)
			{
				gpath = WarpConcave(gpath);
			}

			// Warps leave the path centred on, or offset from, the origin, often with negative
			// coordinates, so it is moved back to the upper-left before rotation.
			this.SetOriginUpperLeft(gpath);

			// move to top left first before rotating
			gpath = this.RotateShape(gpath);

			// RotateShape turns the path about the origin after centring it, so the path straddles
			// the origin again and must be re-anchored for ScaleToFit.
			this.SetOriginUpperLeft(gpath);

			// scale to fit to text rectangle
			this.ScaleToFit(gpath);

			// centre the text after scaling it
			RectangleF gpathRect = gpath.GetBounds();
			// Half the leftover space on each axis; e.g. Rectf 3 wide and text 2 wide give dw 0.5.
			// Text larger than Rectf stays pinned to its left or top edge.
			float dw = (this.Rectf.Width - gpathRect.Width) / 2;
			float dh = (this.Rectf.Height - gpathRect.Height) / 2;

			if (dw < 0)
			{
				dw = 0;
			}

			if (dh < 0)
			{
				dh = 0;
			}

			Matrix mx = new Matrix();

			mx.Translate(this.Rectf.Left + dw, this.Rectf.Top + dh);
			// Moves the anchored path into Rectf, and every draw step below uses these page
			// coordinates.
			gpath.Transform(mx);

			// shadow should be down first to avoid cast on outline / gradient / fill due smoothing
			DrawShadow(g, gpath);

			this.DrawTexture(g, gpath, drawMode);

			this.DrawGradient(g, gpath);

			// The pen straddles the path, and the solid fill drawn afterwards covers the inner
			// half of the stroke.
			this.DrawOutlineText(g, gpath);

			// DrawSolidText also declines when the gradient or the bevel is on.
			if (this.TextureEnabled == false && this.TextColorEnabled == true)
			{
				this.DrawSolidText(g, gpath);
			}

			// important to do so -- update rectangle to bounds 
			// after move up only need to calcuate upper left unchange
			if (autoFontSize == false)
			{
				// Without auto sizing, the rectangle follows the text and keeps its left and top,
				// so the font size decides the object's size.
				RectangleF bounds = gpath.GetBounds();

				this.Rectf = new RectangleF(this.Rectf.Left, this.Rectf.Top, bounds.Width, bounds.Height);
			}

			// restore
			g.Restore(gs);

			// draw tracker
			if (drawMode == eDrawMode.DrawOnScreen)
			{
				// Drawn after Restore, so the tracker is not affected by the state changes made
				// while drawing the text.
				this.DrawTracker(g);
			}


		} // Paint


		/// <summary>
		/// Draw tiny dots every point on path
		/// </summary>
		/// <param name="g"></param>
		/// <param name="path"></param>
		/// <param name="dotColor"></param>
		public void DrawDots(Graphics g, GraphicsPath path, Brush dotColor)
		{
			// Fills a square 0.02 units wide, centred on each path point, in the current Graphics
			// units, and logs start and end markers to the console.
			System.Console.WriteLine("------start DrawDots-----");

			// foreach whole path 
			foreach (PointF pt in path.PathPoints)
			{
				// draw a dot at each point on the glyph
				g.FillRectangle(dotColor, new RectangleF(pt.X - .01f, pt.Y - .01f, .02f, .02f));
			} // foreach

			System.Console.WriteLine("----End-------");
		}


		/// <summary>
		/// ReadObjectData first restores the shared shape data. Each known child element then goes
		/// through its property setter, so range checks apply, and unknown elements are ignored.
		/// Malformed numbers, booleans or enum names throw from the Parse calls, and a missing Font
		/// or ShadowOffset attribute gives null from GetNamedItem.
		/// </summary>
		public override void ReadData(XmlNode node)
		{
			ReadObjectData(node);

			// Stays 1.61f unless a GradientOpacity or ShadowOpacity element is seen. If neither
			// appears, both opacities are set from the shape's Opacity after the loop; if either
			// appears, neither is overwritten.
			float opacityVersion = 1.61f; // pre-version 1.61
			for (int index = 0; index < node.ChildNodes.Count; index++)
			{
				XmlNode text = node.ChildNodes[index];
				if (text.Name == TEXT_CAT)
				{
					this.Text = text.InnerText;
				}
				else if (text.Name == "Font")
				{
					String fontName = text.Attributes.GetNamedItem("Name").Value;
					float fontSize = float.Parse(text.Attributes.GetNamedItem("Size").Value);
					FontStyle fontStyle = (FontStyle)Enum.Parse(typeof(FontStyle),
							text.Attributes.GetNamedItem("Style").Value);
					// The TextFont setter clears the cached outline, and the parsed size keeps the
					// two decimals that WriteData wrote.
					this.TextFont = new Font(fontName, fontSize, fontStyle);
				}
				else if (text.Name == "AutoFontSize")
				{
					this.AutoFontSize = Boolean.Parse(text.InnerText);
				}
				else if (text.Name == "KeepFontAspectRatio")
				{
					this.KeepFontAspectRatio = Boolean.Parse(text.InnerText);
				}
				else if (text.Name == "TextColor")
				{
					// Colours are stored as the signed 32-bit ARGB integer from ToArgb; e.g.
					// opaque black is -16777216.
					this.TextColor = Color.FromArgb(int.Parse(text.InnerText));
				}
				else if (text.Name == "TextAlignment")
				{
					this.TextAlignment = (eTextAlignment)Enum.Parse(typeof(eTextAlignment),
							text.InnerText);
				}
				else if (text.Name == "OutlineWidth")
				{
					this.OutlineWidth = int.Parse(text.InnerText);
				}
				else if (text.Name == "DrawOutline")
				{
					this.DrawOutline = Boolean.Parse(text.InnerText);
				}
				else if (text.Name == "OutlineColor")
				{
					this.OutlineColor = Color.FromArgb(int.Parse(text.InnerText));
				}
				else if (text.Name == "GradientEnabled")
				{
					this.GradientEnabled = Boolean.Parse(text.InnerText);
				}
				else if (text.Name == "GradientColor")
				{
					this.GradientColor = Color.FromArgb(int.Parse(text.InnerText));
				}
				else if (text.Name == "GradientStyle")
				{
					this.GradientStyle = (eGradientStyle)Enum.Parse(typeof(eGradientStyle),	text.InnerText);
				}
				else if (text.Name == "GradientEffect")
				{
					this.GradientEffect = int.Parse(text.InnerText);
				}
				else if (text.Name == "GradientLevel")
				{
					this.GradientLevel = int.Parse(text.InnerText);
				}
				else if (text.Name == "RotationAngle")
				{
					this.RotationAngle = int.Parse(text.InnerText);
				}
				else if (text.Name == "WarpEffect")
				{
					this.WarpEffect = int.Parse(text.InnerText);
				}
				else if (text.Name == "WarpStyle")
				{
					this.WarpStyle = (eTextWrapStyle)Enum.Parse(typeof(eTextWrapStyle),
							text.InnerText);
				}
				else if (text.Name == "TextDistortion")
				{
					this.TextDistortion = int.Parse(text.InnerText);
				}
				else if (text.Name == "ShadowEnabled")
				{
					this.ShadowEnabled = Boolean.Parse(text.InnerText);
				}
				else if (text.Name == "ShadowColor")
				{
					this.ShadowColor = Color.FromArgb(int.Parse(text.InnerText));
				}
				else if (text.Name == "ShadowOffset")
				{
					int width = int.Parse(text.Attributes.GetNamedItem("Width").Value);
					int height = int.Parse(text.Attributes.GetNamedItem("Height").Value);
					// Assigned directly, so the -10 to 10 check in ShadowOffsetX and ShadowOffsetY
					// does not apply to values read from a file.
					this.shadowOffset = new Size(width, height);
				}
				else if (text.Name == "TextColorEnabled")
				{
					this.TextColorEnabled = Boolean.Parse(text.InnerText);
				}
				else if (text.Name == "TextureEnabled")
				{
					this.TextureEnabled = Boolean.Parse(text.InnerText);
				}
				else if (node.ChildNodes[index].Name == "TextureFile")
				{
					// TextureFile goes straight to imageManager. ReadData does not check that the
					// file exists; DrawTexture checks before drawing.
					this.imageManager.ImageFilePath = node.ChildNodes[index].InnerText;
				}
				else if (node.ChildNodes[index].Name == "GradientOpacity")
				{
					this.GradientOpacity = int.Parse(node.ChildNodes[index].InnerText);
					opacityVersion = 1.7f; // version 1.7
				}
				else if (node.ChildNodes[index].Name == "ShadowOpacity")
				{
					this.ShadowOpacity = int.Parse(node.ChildNodes[index].InnerText);
					opacityVersion = 1.7f; // version 1.7
				}
				else if (node.ChildNodes[index].Name == "FuzzyLevel")
				{
					this.FuzzyLevel = int.Parse(node.ChildNodes[index].InnerText);
				}
			}  // for

			if (opacityVersion != 1.7f)
			{
				this.GradientOpacity = this.Opacity;
				this.ShadowOpacity = this.Opacity;

			} // if

		} // ReadData

		/// <summary>
		/// The root element is named after the ShapeType enum value, WriteObjectData adds the
		/// shared shape data, and then each text setting follows as one child element. Every name
		/// here must match a branch in ReadData. Bevel settings are not written.
		/// </summary>
		public override XmlNode WriteData(XmlDocument doc)
		{
			XmlNode root = doc.CreateElement(System.Enum.GetName(typeof(eShapeType), this.ShapeType));

			WriteObjectData(doc, root);

			XmlNode text = doc.CreateElement(TEXT_CAT);
			text.InnerText = this.text;
			root.AppendChild(text);

			text = doc.CreateElement("Font");
			XmlAttribute attrib = doc.CreateAttribute("Name");
			attrib.Value = this.TextFont.Name;
			text.Attributes.Append(attrib);
			attrib = doc.CreateAttribute("Size");
			// Two decimals, e.g. 16 becomes 16.00, which float.Parse reads back in ReadData.
			attrib.Value = string.Format("{0:F2}", this.TextFont.Size);
			text.Attributes.Append(attrib);
			attrib = doc.CreateAttribute("Style");
			attrib.Value = this.TextFont.Style.ToString();
			text.Attributes.Append(attrib);
			root.AppendChild(text);

			text = doc.CreateElement("AutoFontSize");
			text.InnerText = this.AutoFontSize.ToString();
			root.AppendChild(text);

			text = doc.CreateElement("KeepFontAspectRatio");
			text.InnerText = this.KeepFontAspectRatio.ToString();
			root.AppendChild(text);


			text = doc.CreateElement("TextColor");
			// Colours are written as the ARGB integer from ToArgb, the form ReadData passes to
			// Color.FromArgb.
			text.InnerText = String.Format("{0}", this.TextColor.ToArgb());
			root.AppendChild(text);

			text = doc.CreateElement("TextAlignment");
			text.InnerText = Enum.GetName(typeof(eTextAlignment), this.TextAlignment);
			root.AppendChild(text);

			text = doc.CreateElement("OutlineWidth");
			text.InnerText = String.Format("{0}", this.OutlineWidth);
			root.AppendChild(text);

			text = doc.CreateElement("DrawOutline");
			text.InnerText = this.DrawOutline.ToString();
			root.AppendChild(text);

			text = doc.CreateElement("OutlineColor");
			text.InnerText = String.Format("{0}", this.OutlineColor.ToArgb());
			root.AppendChild(text);

			text = doc.CreateElement("GradientEnabled");
			text.InnerText = this.GradientEnabled.ToString();
			root.AppendChild(text);

			text = doc.CreateElement("GradientColor");
			text.InnerText = String.Format("{0}", this.GradientColor.ToArgb());
			root.AppendChild(text);

			text = doc.CreateElement("GradientStyle");
			text.InnerText = Enum.GetName(typeof(eGradientStyle), this.GradientStyle);
			root.AppendChild(text);

			text = doc.CreateElement("GradientEffect");
			text.InnerText = String.Format("{0}", this.GradientEffect);
			root.AppendChild(text);

			text = doc.CreateElement("GradientLevel");
			text.InnerText = String.Format("{0}", this.GradientLevel);
			root.AppendChild(text);

			text = doc.CreateElement("RotationAngle");
			text.InnerText = String.Format("{0}", this.RotationAngle);
			root.AppendChild(text);

			text = doc.CreateElement("WarpEffect");
			text.InnerText = String.Format("{0}", this.WarpEffect);
			root.AppendChild(text);

			text = doc.CreateElement("WarpStyle");
			text.InnerText = Enum.GetName(typeof(eTextWrapStyle), this.WarpStyle);
			root.AppendChild(text);

			text = doc.CreateElement("TextDistortion");
			text.InnerText = String.Format("{0}", this.TextDistortion);
			root.AppendChild(text);

			text = doc.CreateElement("ShadowEnabled");
			text.InnerText = this.ShadowEnabled.ToString();
			root.AppendChild(text);

			text = doc.CreateElement("ShadowColor");
			text.InnerText = String.Format("{0}", this.ShadowColor.ToArgb());
			root.AppendChild(text);

			text = doc.CreateElement("ShadowOffset");
			attrib = doc.CreateAttribute("Width");
			attrib.Value = String.Format("{0}", this.shadowOffset.Width);
			text.Attributes.Append(attrib);
			attrib = doc.CreateAttribute("Height");
			attrib.Value = String.Format("{0}", this.shadowOffset.Height);
			text.Attributes.Append(attrib);
			root.AppendChild(text);

			text = doc.CreateElement("TextColorEnabled");
			text.InnerText = this.TextColorEnabled.ToString();
			root.AppendChild(text);

			text = doc.CreateElement("TextureEnabled");
			text.InnerText = this.TextureEnabled.ToString();
			root.AppendChild(text);

			text = doc.CreateElement("TextureFile");
			text.InnerText = this.imageManager.ImageFilePath;
			root.AppendChild(text);

			text = doc.CreateElement("GradientOpacity");
			text.InnerText = String.Format("{0}", this.GradientOpacity);
			root.AppendChild(text);

			text = doc.CreateElement("ShadowOpacity");
			text.InnerText = String.Format("{0}", this.ShadowOpacity);
			root.AppendChild(text);

			text = doc.CreateElement("FuzzyLevel");
			text.InnerText = String.Format("{0}", this.FuzzyLevel);
			root.AppendChild(text);

			return root;
		} // WriteData

		/// <summary>
		/// Disposes the font and clears it through the setter, which also drops the cached outline.
		/// CloneTo and CopyFrom clone fonts, so disposing here does not affect the source of a
		/// copy. Paint needs a new TextFont afterwards, because rebuilding the outline reads
		/// TextFont.FontFamily.
		/// </summary>
		public override void CleanUp()
		{
			if (this.TextFont != null)
			{
				this.TextFont.Dispose();
			}

			this.TextFont = null;
		} // CleanUp
		#endregion Paint

		#region Graphics Paths Routines
		/// <summary>
		/// Center maps to Center, Left to Near, and every other value to Far.
		/// </summary>
		private StringAlignment GetStringAlignment()
		{
			if (this.TextAlignment == eTextAlignment.Center)
			{
				return StringAlignment.Center;
			}
			else if (this.TextAlignment == eTextAlignment.Left)
			{
				return StringAlignment.Near;
			}
			else
			{
				return StringAlignment.Far;
			}
		} // GetStringAlignment

		/// <summary>
		/// Gives the text ends that are taller than its middle. The width is scaled to span
		/// |WarpEffect|/100·π radians, at least 30 degrees (0.5236); e.g. WarpEffect 20 gives
		/// 0.628. Points are multiplied by cos(x), which is 1 at the centre column and smaller
		/// toward the ends. The lower half is bent while the path lies above the origin; then the
		/// path is recentred below it and the upper half is bent, so the halves move apart at the
		/// ends.
		/// </summary>
		private GraphicsPath WarpConcave(GraphicsPath graphPath)
		{
			if (WarpEffect == 0)
			{
				return graphPath;
			}

			float pi = (float)Math.PI;
			RectangleF bounds = graphPath.GetBounds();
			float angle = ((float)WarpEffect / 100) * pi;
			angle = Math.Abs(angle);
			if (angle < 0.5235988f)
			{
				angle = 0.5235988f; // at least 30 deg
			}

			float scaleFactor = angle / bounds.Width;

			// vDiff places the whole path above the origin. E.g. height 1 and distortion 50 give
			// 1.5 + 0.5 = 2, so y runs from -2 to -1; more distortion moves the path further away.
			float vDiff = bounds.Height / 2 + bounds.Height + textDistortion / 100f * bounds.Height;

			Matrix mx = new Matrix();
			mx.Translate(-bounds.Width / 2f, -vDiff);
			graphPath.Transform(mx);

			mx = new Matrix();
			mx.Scale(scaleFactor, scaleFactor);//Scale to 30 degrees of arc
			graphPath.Transform(mx);

			float angleOfX;

			// PathPoints returns a copy, so edits to this array take effect only through the new
			// GraphicsPath built from it with the original types.
			PointF[] pathPoints = graphPath.PathPoints;
			bounds = graphPath.GetBounds();
			float middleY = bounds.Top + bounds.Height / 2f;

			for (int i = 0; i < pathPoints.Length; i++)
			{
				// This pass changes only points below the middle. Their y is negative, so scaling
				// by a factor under 1 moves them down.
				if (pathPoints[i].Y <= middleY)
				{
					continue;
				}

				angleOfX = pathPoints[i].X + pi / 2; // this determines degree of curve or arc
				pathPoints[i].Y *= (float)Math.Sin(angleOfX);
			}

			graphPath = new GraphicsPath(pathPoints, graphPath.PathTypes);

			bounds = graphPath.GetBounds();
			mx = new Matrix();
			// Centres the bent path vertically on zero, then moves it down by the scaled vDiff so
			// it lies below the origin for the second pass.
			mx.Translate(0, -bounds.Top - bounds.Height / 2);
			mx.Translate(0, vDiff * scaleFactor, MatrixOrder.Append);
			graphPath.Transform(mx);

			pathPoints = graphPath.PathPoints;
			bounds = graphPath.GetBounds();
			middleY = bounds.Top + bounds.Height / 2f;

			for (int i = 0; i < pathPoints.Length; i++)
			{
				// The second pass bends only the upper half. Its y values are now positive, so the
				// same factor moves them up.
				if (pathPoints[i].Y > middleY)
				{
					continue;
				}

				angleOfX = pathPoints[i].X + pi / 2; // this determines degree of curve or arc
				pathPoints[i].Y *= (float)Math.Sin(angleOfX);
			}

			graphPath = new GraphicsPath(pathPoints, graphPath.PathTypes);


			mx = new Matrix();
			if (scaleFactor >= 1)
			{
				scaleFactor = 1f / scaleFactor;
			}
			else
			{
				scaleFactor = 10f / scaleFactor;
			}

			mx.Scale(scaleFactor, scaleFactor);//Back to original scale

			graphPath.Transform(mx);

			return graphPath;
		} // WarpConcave

		/// <summary>
		/// Spreads the text vertically in proportion to each point's distance from one anchored
		/// edge: the left edge for positive WarpEffect, the right edge for negative. Only the sign
		/// of WarpEffect counts; the amount of spread comes from TextDistortion.
		/// </summary>
		private GraphicsPath WarpPinch(GraphicsPath graphPath)
		{
			if (WarpEffect == 0)
			{
				return graphPath;
			}

			RectangleF bounds = graphPath.GetBounds();
			Matrix mx = new Matrix();

			if (WarpEffect > 0)
			{
				mx.Translate(-bounds.Left, -bounds.Height / 2f);
			}
			else
			{
				mx.Translate(-bounds.Right, -bounds.Height / 2f);
			} // else

			graphPath.Transform(mx);

			// The slope from (0, h/2) to (w, dy) equals distortion/50·h/w; e.g. distortion 50,
			// height 1 and width 4 give 0.25. Distortion 0 gives slope 0 and leaves the path
			// unchanged. bounds is the box taken before the translation, so w and h are the text's
			// size.
			float dy = textDistortion / 50f * bounds.Height + bounds.Height / 2f;
			PointF startPt = new PointF(0, bounds.Height / 2f); // middle left
			PointF endPt = new PointF(bounds.Width, dy);

			float m1 = CalcSlope(startPt, endPt);

			PointF[] points = graphPath.PathPoints;
			float newY;
			for (int i = 0; i < points.Length; i++)
			{
				// Points below the centre line move down and points above it move up by slope·|x|;
				// e.g. x = 2 with slope 0.25 shifts them by 0.5. Abs makes the negative x of the
				// right-anchored case spread the same way.
				newY = m1 * Math.Abs(points[i].X);
				if (points[i].Y > 0)
				{
					newY += points[i].Y;
				}
				else
				{
					newY = -1 * newY + points[i].Y;
				} // else

				points[i] = new PointF(points[i].X, newY);

			} // for


			graphPath = new GraphicsPath(points, graphPath.PathTypes);

			return graphPath;
		} // WarpPinch

		/// <summary>
		/// Rise over run between the two points. Equal X values divide by zero in float arithmetic,
		/// giving infinity or NaN rather than an exception.
		/// </summary>
		private float CalcSlope(PointF p1, PointF p2)
		{
			return (p1.Y - p2.Y) / (p1.X - p2.X);
		} // CalcSlope

		/// <summary>
		/// Scales each column's height by amp·cos(x) around a centre line, so the middle of the
		/// text stands taller than its ends. The width spans |WarpEffect|/100·π radians, at least
		/// 30 degrees, and amp is max(TextDistortion, 25)/50 times that span.
		/// </summary>
		private GraphicsPath WarpBulge(GraphicsPath graphPath)
		{
			if (WarpEffect == 0)
			{
				return graphPath;
			}

			RectangleF bounds = graphPath.GetBounds();

			float pi = (float)Math.PI;
			float angle = ((float)WarpEffect / 100) * pi;
			angle = Math.Abs(angle);

			if (angle < 0.5235988f)
			{
				angle = 0.5235988f; // at least 30 deg
			}

			float scaleFactor = angle / bounds.Width;
			float height = bounds.Height / 2;

			Matrix mx = new Matrix();
			mx.Translate(-bounds.Width / 2f, -height);
			graphPath.Transform(mx);

			mx = new Matrix();
			mx.Scale(scaleFactor, scaleFactor);//Scale to 30 degrees of arc
			graphPath.Transform(mx);

			float angleOfX;
			float amp;

			if (this.textDistortion < 25)
			{
				amp = 25f;
			}
			else
			{
				amp = this.textDistortion;
			}

			// The scaled width equals the angle. E.g. WarpEffect 50 and distortion 0 give an angle
			// of about 1.571 and amp of about 0.785, so the centre column is scaled by 0.785 and
			// the ends by 0.785·cos(0.785), about 0.555.
			amp = (amp / 50f) * graphPath.GetBounds().Width;

			PointF[] path2 = graphPath.PathPoints;
			for (int i = 0; i < path2.Length; i++)
			{
				angleOfX = path2[i].X + pi / 2; // this determines degree of curve or arc
				path2[i].Y = (path2[i].Y * amp) * (float)Math.Sin(angleOfX);
			}

			graphPath = new GraphicsPath(path2, graphPath.PathTypes);

			mx = new Matrix();
			if (scaleFactor >= 1)
			{
				scaleFactor = 1f / scaleFactor;
			}
			else
			{
				scaleFactor = 10f / scaleFactor;
			}

			mx.Scale(scaleFactor, scaleFactor);//Back to original scale

			graphPath.Transform(mx);

			return graphPath;
		} // WarpBulge

		/// <summary>
		/// Bends only one side of a chosen row. The width spans π radians, so cos(x) runs from 0 at
		/// the ends to 1 at the centre. Points on one side of the row at y = 0 are scaled by (0.5 +
		/// TextDistortion/50)·cos(x), which flattens them onto that row at both ends.
		/// </summary>
		private GraphicsPath WarpArcUpperLower(GraphicsPath graphPath)
		{
			if (WarpEffect == 0)
			{
				return graphPath;
			}

			RectangleF bounds = graphPath.GetBounds();

			float pi = (float)Math.PI;
			float angle = pi;

			float scaleFactor = angle / bounds.Width;


			// The row that becomes y = 0, measured from the top. E.g. height 1 and WarpEffect 40
			// give 0.4, and WarpEffect -40 gives 1 - 0.4 = 0.6.
			float height = (WarpEffect / 100f) * bounds.Height;

			// Positive WarpEffect - text on the bottom of path is raised
			// Negative WarpEffect - text on the top of path is raised

			if (WarpEffect < 0)
			{
				height = bounds.Height - Math.Abs(height);
			}


			Matrix mx = new Matrix();

			mx.Translate(-bounds.Width / 2f, -Math.Abs(height));
			graphPath.Transform(mx);

			mx = new Matrix();
			mx.Scale(scaleFactor, scaleFactor);//Scale to 180 deg of arc
			graphPath.Transform(mx);

			PointF[] path2 = graphPath.PathPoints;

			float angleOfX;

			// With distortion 0 the factor is 0.5, which halves the bent side at the centre
			// column; distortion 25 gives 1 and leaves the centre column as it is.
			float amp = textDistortion / 50f;


			for (int i = 0; i < path2.Length; i++)
			{
				angleOfX = path2[i].X + pi / 2; // this determines degree of curve or arc

				// Positive WarpEffect - text on the bottom of path is raised 
				if (WarpEffect > 0 && path2[i].Y <= 0)
				{
					path2[i].Y = (path2[i].Y / 2.0f + path2[i].Y * amp) * (float)Math.Sin(angleOfX);

				}
				// Negative WarpEffect - text on the top of path is raised 
				else if (WarpEffect < 0 && path2[i].Y >= 0)
				{
					path2[i].Y = (path2[i].Y / 2.0f + path2[i].Y * amp) * (float)Math.Sin(angleOfX);

				}
				else
				{
					path2[i].Y = path2[i].Y;
				}


			}

			graphPath = new GraphicsPath(path2, graphPath.PathTypes);

			mx = new Matrix();
			if (scaleFactor >= 1)
			{
				scaleFactor = 1f / scaleFactor;
			}
			else
			{
				scaleFactor = 10f / scaleFactor;
			}

			mx.Scale(scaleFactor, scaleFactor);//Back to original scale

			graphPath.Transform(mx);

			return graphPath;
		} // WarpArcUpperLower

		/// <summary>
		/// Wraps the text around a circle centred at the origin. The path is placed above the
		/// origin at a distance set by TextDistortion; then each point keeps its distance (its y)
		/// and is turned by x·WarpEffect/50 radians, with the centre column at π/2 staying in
		/// place. The width spans π after scaling, so WarpEffect 50 bends the text over a half
		/// circle and 100 over a full one.
		/// </summary>
		private GraphicsPath WarpArc(GraphicsPath graphPath)
		{
			if (WarpEffect == 0)
			{
				return graphPath;
			}

			RectangleF bounds = graphPath.GetBounds();

			float pi = (float)Math.PI;

			float scaleFactor = pi / bounds.Width;

			float radiusFactor;
			if (textDistortion == 0)
			{
				radiusFactor = 10;
			}
			else
			{
				// Falls from 10 at distortion 0 to 0 at 200; e.g. 100 gives 5. The formula also
				// yields 10 at 0.
				radiusFactor = (10f - textDistortion / 20f);
			}

			// Distance from the origin to the text's top, in glyph heights: (1 + radiusFactor +
			// 0.2)·height, e.g. 11.2 heights at distortion 0.
			float height = bounds.Height + radiusFactor * bounds.Height;

			height += bounds.Height / 5;

			Matrix mx = new Matrix();

			if (WarpEffect >= 0)
			{
				mx.Translate(-bounds.Width / 2f, -height);
				graphPath.Transform(mx);
			}
			else
			{
				// For a negative effect the outline is first mirrored top to bottom and
				// re-anchored, and the negative multiplier below turns the other way, so the bend
				// runs the opposite way.
				graphPath = FlipGraphicsPath(graphPath, eFlipStyle.Horizontal);

				SetOriginUpperLeft(graphPath);

				mx.Translate(-bounds.Width / 2f, -height);
				graphPath.Transform(mx);
			}

			mx = new Matrix();
			mx.Scale(scaleFactor, scaleFactor);//Scale to 30 degrees of arc
			graphPath.Transform(mx);

			PointF[] path2 = graphPath.PathPoints;

			float angleOfX;
			float xcoord;
			float ycoord;
			for (int i = 0; i < path2.Length; i++)
			{
				angleOfX = path2[i].X * (WarpEffect / 50f) + pi / 2; // this determines degree of curve or arc

				xcoord = path2[i].Y * (float)Math.Cos(angleOfX);
				ycoord = path2[i].Y * (float)Math.Sin(angleOfX);

				path2[i] = new PointF(xcoord, ycoord);
			}

			graphPath = new GraphicsPath(path2, graphPath.PathTypes);

			mx = new Matrix();
			if (scaleFactor >= 1)
			{
				scaleFactor = 1f / scaleFactor;
			}
			else
			{
				scaleFactor = 10f / scaleFactor;
			}

			mx.Scale(scaleFactor, scaleFactor);//Back to original scale

			graphPath.Transform(mx);

			return graphPath;
		} // WarpArc

		/// <summary>
		/// Curves the text around a pivot at the origin to its right. The height spans π radians,
		/// and before scaling x lies between -(1 + d/100)·w and -(d/100)·w. Each row turns about
		/// the origin by y·|WarpEffect|/100 radians while keeping its distance, so the centre row
		/// stays put. WarpEffect 100 fans the text over a half circle, and the sign is ignored.
		/// </summary>
		private GraphicsPath WarpArcLeft(GraphicsPath graphPath)
		{
			if (WarpEffect == 0)
			{
				return graphPath;
			}

			RectangleF bounds = graphPath.GetBounds();
			float pi = (float)Math.PI;

			float scaleFactor = pi / bounds.Height;

			float width = bounds.Width + ((float)textDistortion / 100) * bounds.Width;

			Matrix mx = new Matrix();
			mx.Translate(-width, -bounds.Height / 2f);
			graphPath.Transform(mx);

			mx = new Matrix();
			mx.Scale(scaleFactor, scaleFactor);//Scale to 180 deg of arc
			graphPath.Transform(mx);

			PointF[] path2 = graphPath.PathPoints;

			float angleOfX;
			float xcoord;
			float ycoord;

			float amp = System.Math.Abs(WarpEffect) / 100f;

			for (int i = 0; i < path2.Length; i++)
			{
				angleOfX = path2[i].Y * amp + pi / 2; // this determines degree of curve or arc
				xcoord = path2[i].X * (float)Math.Sin(angleOfX);
				ycoord = path2[i].X * (float)Math.Cos(angleOfX);
				path2[i].X = xcoord;
				path2[i].Y = ycoord;
			}

			graphPath = new GraphicsPath(path2, graphPath.PathTypes);

			mx = new Matrix();
			if (scaleFactor >= 1)
			{
				scaleFactor = 1f / scaleFactor;
			}
			else
			{
				scaleFactor = 10f / scaleFactor;
			}

			mx.Scale(scaleFactor, scaleFactor);//Back to original scale

			graphPath.Transform(mx);

			return graphPath;
		} // WarpArcLeft

		/// <summary>
		/// Mirrors WarpArcLeft. The x shift places the text from (d/100)·w to (1 + d/100)·w, so the
		/// pivot is on its left, and rows turn with the opposite sign, so the text bends around
		/// that pivot.
		/// </summary>
		private GraphicsPath WarpArcRight(GraphicsPath graphPath)
		{
			if (WarpEffect == 0)
			{
				return graphPath;
			}

			RectangleF bounds = graphPath.GetBounds();
			float pi = (float)Math.PI;

			float scaleFactor = pi / bounds.Height;

			float width = ((float)textDistortion / 100) * bounds.Width;

			Matrix mx = new Matrix();
			mx.Translate(width, -bounds.Height / 2f);
			graphPath.Transform(mx);

			mx = new Matrix();
			mx.Scale(scaleFactor, scaleFactor);//Scale to 180 deg of arc
			graphPath.Transform(mx);

			PointF[] path2 = graphPath.PathPoints;

			float angleOfX;
			float xcoord;
			float ycoord;
			for (int i = 0; i < path2.Length; i++)
			{
				angleOfX = path2[i].Y * (System.Math.Abs(WarpEffect) / -100f) + pi / 2; // this determines degree of curve or arc
				xcoord = path2[i].X * (float)Math.Sin(angleOfX);
				ycoord = path2[i].X * (float)Math.Cos(angleOfX);
				path2[i].X = xcoord;
				path2[i].Y = ycoord;
			}

			graphPath = new GraphicsPath(path2, graphPath.PathTypes);
			mx = new Matrix();
			if (scaleFactor >= 1)
			{
				scaleFactor = 1f / scaleFactor;
			}
			else
			{
				scaleFactor = 10f / scaleFactor;
			}

			mx.Scale(scaleFactor, scaleFactor);//Back to original scale

			graphPath.Transform(mx);

			return graphPath;
		} // WarpArcRight

		/// <summary>
		/// Expects the upper-left at the origin, as Paint arranges, so halving the size centres the
		/// path. Matrix.Rotate then turns it by RotationAngle degrees about the origin, clockwise
		/// on screen with y pointing down. The result is rebuilt from points and types as a new
		/// path.
		/// </summary>
		private GraphicsPath RotateShape(GraphicsPath graphPath)
		{
			if (this.RotationAngle == 0)
			{
				return graphPath;
			}

			Matrix mx = new Matrix();

			RectangleF bounds = graphPath.GetBounds();

			// center path
			mx.Translate(-bounds.Width / 2f, -bounds.Height / 2f);

			// rotate from center path
			mx.Rotate(this.RotationAngle, MatrixOrder.Append);
			graphPath.Transform(mx);

			return new GraphicsPath(graphPath.PathPoints, graphPath.PathTypes);
		} // RotateShape

		/// <summary>
		/// Centres the path on the origin, assuming its upper-left is there, then negates y for
		/// Horizontal (a top-to-bottom mirror) or x for any other style and returns a new path. The
		/// input path is left translated.
		/// </summary>
		private GraphicsPath FlipGraphicsPath(GraphicsPath graphPath, eFlipStyle flipStyle)
		{
			RectangleF bounds = graphPath.GetBounds();
			Matrix mx = new Matrix();

			// move to origin
			mx.Translate(-bounds.Width / 2f, -bounds.Height / 2f);
			graphPath.Transform(mx);

			// pixel origin upper left, here thus must use path width and height

			float hh = bounds.Height / 2f;


			PointF[] points = graphPath.PathPoints;
			for (int j = 0; j < points.Length; j++)
			{
				if (flipStyle == eFlipStyle.Horizontal)
				{
					points[j].Y *= -1f;
				}
				else
				{
					points[j].X *= -1f;
				}
			} // for

			return new GraphicsPath(points, graphPath.PathTypes);
		} // FlipGraphicsPath

		/// <summary>
		/// Moves the path in place so its bounds start at (0, 0); e.g. bounds starting at (-2,
		/// -1.5) are shifted by (2, 1.5).
		/// </summary>
		private void SetOriginUpperLeft(GraphicsPath gpath)
		{
			// determine offset to upper left from minX, minY first
			RectangleF bounds = gpath.GetBounds();
			Matrix mx = new Matrix();

			mx.Translate(-bounds.Left, -bounds.Top);

			gpath.Transform(mx);
		} // SetOriginUpperLeft


		/// <summary>
		/// Acts only in auto mode, and the path must start at the origin so that scaling keeps it
		/// there. With KeepFontAspectRatio both axes use the smaller ratio, e.g. Rectf 4 by 1 and
		/// text 2 by 1 give 1 for both. Without it, each axis fits on its own, giving 2 and 1 and
		/// stretching the text.
		/// </summary>
		private void ScaleToFit(GraphicsPath gpath)
		{
			float sx;
			float sy;

			RectangleF textBounds = gpath.GetBounds();

			if (this.autoFontSize == true)
			{
				if (keepFontAspectRatio == true)
				{
					sx = Math.Min(this.Rectf.Width / textBounds.Width,
						this.Rectf.Height / textBounds.Height);

					sy = sx;
				}
				else
				{
					sx = this.Rectf.Width / textBounds.Width;
					sy = this.Rectf.Height / textBounds.Height;
				}

				Matrix mx = new Matrix();

				mx.Scale(sx, sy);

				gpath.Transform(mx);

			} // if

		} // ScaleToFit

		private void DrawBevel(Graphics g, GraphicsPath graphPath)
		{
			if (!this.BevelEnabled)
			{
				return;
			}

			RectangleF bounds = graphPath.GetBounds();

			// brightest on left / top
			Bitmap bitmapBrightest = new Bitmap(4, 4);
			bitmapBrightest.SetPixel(0, 0, Color.FromArgb(180, this.TextColor));
			bitmapBrightest.SetPixel(1, 0, Color.FromArgb(210, this.TextColor));
			bitmapBrightest.SetPixel(0, 1, Color.FromArgb(180, this.TextColor));
			bitmapBrightest.SetPixel(1, 1, Color.FromArgb(210, this.TextColor));

			// darkest on right / bottom
			bitmapBrightest.SetPixel(2, 0, Color.FromArgb(180, this.OutlineColor));
			bitmapBrightest.SetPixel(3, 0, Color.FromArgb(255, this.OutlineColor));
			bitmapBrightest.SetPixel(2, 1, Color.FromArgb(180, this.OutlineColor));
			bitmapBrightest.SetPixel(3, 1, Color.FromArgb(255, this.OutlineColor));

		} // DrawBevel

		/// <summary>
		/// The pen width is OutlineWidth pixels converted to inches to match the path units, and
		/// the colour goes through OpacityColor.
		/// </summary>
		private void DrawOutlineText(Graphics g, GraphicsPath gpath)
		{
			if (this.DrawOutline == true && this.OutlineWidth > 0)
			{
				Pen pen = new Pen(this.OpacityColor(this.OutlineColor),
					UnitConverter.PixelToInch(this.OutlineWidth));

				g.DrawPath(pen, gpath);
				pen.Dispose();
			}
		} // DrawOutlineText

		private void DrawSolidText(Graphics g, GraphicsPath gpath)
		{
			// A gradient or bevel takes the place of the solid fill.
			if (this.GradientEnabled == true || this.BevelEnabled == true)
			{
				return;
			}

			// ignore gradient transparency value
			Brush brush = new SolidBrush(this.OpacityColor(this.TextColor));

			g.FillPath(brush, gpath);

			brush.Dispose();
		} // DrawSolidText


		/// <summary>
		/// Draws a blurred copy by rendering the outline into a bitmap FuzzyLevel times smaller
		/// than its device size and stretching that bitmap back over the text's bounds, shifted by
		/// the shadow offset. Bilinear interpolation softens the edges.
		/// </summary>
		private void DrawShadow(Graphics g, GraphicsPath graphPath)
		{
			if (!this.ShadowEnabled)
			{
				return;
			}

			// must use cloned one since it has been moved to corner already!!
			GraphicsPath gpath = (GraphicsPath)graphPath.Clone();
			SetOriginUpperLeft(gpath);

			RectangleF bounds = gpath.GetBounds();

			// Device pixels covered by the path; e.g. 2 inches at 96 DPI and page scale 1 give
			// 192. With FuzzyLevel 4 the bitmap is then 1 + 48 = 49 pixels wide, and the added 1
			// keeps it from being empty.
			int width = (int)(bounds.Width * g.DpiX * g.PageScale);
			int height = (int)(bounds.Height * g.DpiY * g.PageScale);

			//Make Smoother
			Bitmap shadowImage = new Bitmap(1 + width / this.FuzzyLevel, 1 + height / this.FuzzyLevel);

			Graphics newG = Graphics.FromImage(shadowImage);

			//Make Smoother
			newG.SmoothingMode = SmoothingMode.HighQuality;
			newG.InterpolationMode = InterpolationMode.HighQualityBilinear;
			newG.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;

			//Make Smoother
			Matrix mx = new Matrix(1f / this.FuzzyLevel, 0.0f, 0.0f, 1f / this.FuzzyLevel, 0.0f, 0.0f);
			newG.Transform = mx;
			newG.PageUnit = g.PageUnit;  //Inch
			BaseEditor.SetPageScale(newG, g.PageScale);

			newG.FillPath(new SolidBrush(Color.FromArgb(this.ShadowOpacity, this.ShadowColor)), gpath);
			newG.Dispose();

			g.InterpolationMode = InterpolationMode.HighQualityBilinear;

			// A fresh clone of the placed path gives the shadow's destination, and only its bounds
			// are used.
			gpath = (GraphicsPath)graphPath.Clone();

			// put offset in inch to match grapics object
			Matrix mx2 = new Matrix();
			mx2.Translate(UnitConverter.PixelToInch(this.ShadowOffsetX), UnitConverter.PixelToInch(this.ShadowOffsetY));
			gpath.Transform(mx2);

			g.DrawImage(shadowImage, gpath.GetBounds());
			shadowImage.Dispose();
		} // DrawShadow

		/// <summary>
		/// Fills the path with the tiled texture image. Nothing is drawn when texturing is off, no
		/// image is loaded or the file is missing.
		/// </summary>
		private void DrawTexture(Graphics g, GraphicsPath gp, eDrawMode drawMode)
		{
			if (this.TextureEnabled == false || this.imageManager.Image == null ||
						File.Exists(this.imageManager.ImageFilePath) == false)
			{
				return;
			}

			GraphicsPath gpath = (GraphicsPath)gp.Clone();
			TextureBrush texture;

			// Below full opacity, the brush is built with a colour matrix that scales the image's
			// alpha by Opacity/255.
			if (this.Opacity < 255)
			{
				if (drawMode == eDrawMode.DrawOnScreen)
				{
					imageManager.ImageToDisplay = true;
				}
				else
				{
					imageManager.ImageToDisplay = false;
				}

				this.bitmapMatrix[3][3] = this.Opacity / 255.0f;

				ColorMatrix cm = new ColorMatrix(bitmapMatrix);
				ImageAttributes attributes = new ImageAttributes();

				attributes.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);

				RectangleF rectf = new RectangleF(0, 0, imageManager.Image.Width, imageManager.Image.Height);

				texture = new TextureBrush(this.imageManager.Image, rectf, attributes);
				attributes.Dispose();
			}
			else
			{
				texture = new TextureBrush(this.imageManager.Image);
			} // else

			// translate path to texture displayed at left-top corner

			float leftOffset = gpath.GetBounds().Left;
			float topOffset = gpath.GetBounds().Top;

			// Texture brushes tile from the world origin, so moving the origin to the path corner
			// and the path to the origin lines the first tile up with the text. The move is
			// reversed after the fill.
			g.TranslateTransform(leftOffset, topOffset, MatrixOrder.Append);
			SetOriginUpperLeft(gpath);

			// draw whole bitmap, don't scale it 
			float width = this.imageManager.Image.Width / g.DpiX;
			float height = this.imageManager.Image.Height / g.DpiY;

			// if whole bitmap isn't drawn completely, need zoom in/out ratio - avoid dep
			if (width < gpath.GetBounds().Width || height < gpath.GetBounds().Height)
			{
				// When the image is smaller than the path on either axis, the brush keeps a
				// DPI-based scale and the Tile wrap mode repeats the image over the rest.
				texture.ScaleTransform(width / g.DpiX, height / g.DpiY);
			}
			else
			{
				// When the image covers the path, one copy is stretched over the path bounds; e.g.
				// a path 2 wide and a 400-pixel image give 0.005 per pixel.
				texture.ScaleTransform(gpath.GetBounds().Width / imageManager.Image.Width,
					gpath.GetBounds().Height / imageManager.Image.Height);
			} // else

			texture.WrapMode = WrapMode.Tile;

			g.FillPath(texture, gpath);
			texture.Dispose();

			g.TranslateTransform(-leftOffset, -topOffset, MatrixOrder.Append);

		} // DrawTexture

		/// <summary>
		/// Fills the path with a linear gradient from GradientColor at the start point to TextColor
		/// at the end, both at GradientOpacity alpha. Vertical changes colour along x, starting
		/// GradientEffect percent across the width; e.g. 20 on a path from 1 to 6 starts at x 2 and
		/// ends at the right edge. Horizontal does the same along y toward the bottom.
		/// </summary>
		private void DrawGradient(Graphics g, GraphicsPath graphPath)
		{
			if (!this.GradientEnabled)
			{
				return;
			}

			PointF gradientPo = PointF.Empty;
			PointF gradientPi = PointF.Empty;

			LinearGradientBrush brush = null;

			RectangleF bounds = graphPath.GetBounds();

			if (!bounds.IsEmpty && this.GradientStyle == eGradientStyle.Vertical)
			{
				gradientPo = new PointF(bounds.Left + bounds.Width * (this.GradientEffect / 100f),
						bounds.Top + bounds.Height / 2f);
				gradientPi = new PointF(bounds.Right, bounds.Top + bounds.Height / 2f);
			}
			else if (!bounds.IsEmpty && this.GradientStyle == eGradientStyle.Horizontal)
			{
				gradientPo = new PointF(bounds.Left + bounds.Width / 2f,
						bounds.Top + bounds.Height * this.GradientEffect / 100f);
				gradientPi = new PointF(bounds.Left + bounds.Width / 2f, bounds.Bottom);
			}

			// Both points stay at (0,0) when the style is neither Vertical nor Horizontal, so no
			// brush is made and nothing is filled.
			if (!bounds.IsEmpty && gradientPo != gradientPi)
			{
				brush = new LinearGradientBrush(gradientPo, gradientPi,
						Color.FromArgb(this.GradientOpacity, this.GradientColor),
						Color.FromArgb(this.GradientOpacity, this.TextColor));

				// TileFlipXY mirrors the blend beyond the two points, so the part before the start
				// point is filled too.
				brush.WrapMode = WrapMode.TileFlipXY;
				// The focus at 1 - level/10 is where TextColor is at full strength, fading to
				// GradientColor at both ends; e.g. level 5 puts TextColor halfway.
				brush.SetBlendTriangularShape(1f - (this.GradientLevel / 10f));

				g.FillPath(brush, graphPath);
				brush.Dispose();
			}

		} // DrawGradient

		/// <summary>
		/// Logs each point's coordinates and type byte to the console.
		/// </summary>
		private void DumpPathPoints(GraphicsPath graphPath)
		{
			Console.WriteLine("------------dump---------------");
			for (int i = 0; i < graphPath.PointCount; i++)
			{
				Console.WriteLine("point={0},{1},pathtype={2}",
					graphPath.PathPoints[i].X, graphPath.PathPoints[i].Y,
						graphPath.PathTypes[i]);
			} // for
		} // DumpPathPoints

		/// <summary>
		/// Returns a copy of the path with extra points inserted along straight segments parallel
		/// to an axis. These are the closing segment from a subpath's end point back toward its
		/// start, and runs between two consecutive line points with equal x or equal y. The step is
		/// a quarter of the segment length, or half when the length is below 0.016, so a segment of
		/// 1 gets points every 0.25. All other points are copied with their types.
		/// </summary>
		private GraphicsPath FineTuneControlPoints(Graphics g, GraphicsPath graphPath)
		{
			ArrayList pointList = new ArrayList();
			ArrayList typeList = new ArrayList();
			int j = 0;
			Console.WriteLine("total={0}", graphPath.PointCount);
			for (int i = 0; i < graphPath.PointCount; i++)
			{
				if (graphPath.PathTypes[i] == TextObject.PATH_START)
				{
					pointList.Add(graphPath.PathPoints[i]);
					typeList.Add(graphPath.PathTypes[i]);
					// j remembers the latest start point for the closing-segment check.
					j = i;
				}
				else if (graphPath.PathTypes[i] == TextObject.PATH_END && graphPath.PathTypes[j] == TextObject.PATH_START)
				{
					if (graphPath.PathPoints[j].X == graphPath.PathPoints[i].X)
					{
						float length = Math.Abs(graphPath.PathPoints[j].Y - graphPath.PathPoints[i].Y);
						float nextpoint;
						if (length < .016)
						{
							nextpoint = length / 2;
						}
						else
						{
							nextpoint = length / 4;
						}

						PointF Po, Pi;
						Po = graphPath.PathPoints[j];
						Pi = graphPath.PathPoints[i];
						// The end point is kept as a line point and new points walk back toward
						// the start. The last one added carries the end type, so the subpath still
						// closes there.
						pointList.Add(graphPath.PathPoints[i]);
						typeList.Add((byte)PATH_POINT);
						if (Po.Y > Pi.Y)
						{
							while (Po.Y > Pi.Y)
							{
								Pi.Y += nextpoint;
								pointList.Add(new PointF(Pi.X, Pi.Y));
								if (Po.Y > Pi.Y)
								{
									typeList.Add((byte)PATH_POINT);
								}
								else
								{
									typeList.Add((byte)PATH_END);
								}
							}
						}
						else
						{
							while (Po.Y < Pi.Y)
							{
								Pi.Y -= nextpoint;
								pointList.Add(new PointF(Pi.X, Pi.Y));
								if (Po.Y < Pi.Y)
								{
									typeList.Add((byte)PATH_POINT);
								}
								else
								{
									typeList.Add((byte)PATH_END);
								}
							}
						}
					}
					else if (graphPath.PathPoints[j].Y == graphPath.PathPoints[i].Y)
					{
						float length = Math.Abs(graphPath.PathPoints[j].X - graphPath.PathPoints[i].X);
						float nextpoint;
						if (length < .016)
						{
							nextpoint = length / 2;
						}
						else
						{
							nextpoint = length / 4;
						}

						PointF Po, Pi;
						Po = graphPath.PathPoints[j];
						Pi = graphPath.PathPoints[i];
						pointList.Add(graphPath.PathPoints[i]);
						typeList.Add((byte)PATH_POINT);
						if (Po.X > Pi.X)
						{
							while (Po.X > Pi.X)
							{
								Pi.X += nextpoint;
								pointList.Add(new PointF(Pi.X, Pi.Y));
								if (Po.X > Pi.X)
								{
									typeList.Add((byte)PATH_POINT);
								}
								else
								{
									typeList.Add((byte)PATH_END);
								}
							}
						}
						else
						{
							while (Po.X < Pi.X)
							{
								Pi.X -= nextpoint;
								pointList.Add(new PointF(Pi.X, Pi.Y));
								if (Po.X < Pi.X)
								{
									typeList.Add((byte)PATH_POINT);
								}
								else
								{
									typeList.Add((byte)PATH_END);
								}
							}
						}
					}
					else
					{
						pointList.Add(graphPath.PathPoints[i]);
						typeList.Add(graphPath.PathTypes[i]);
					}
				}
				else if (graphPath.PathTypes[i - 1] == TextObject.PATH_POINT && graphPath.PathTypes[i] == TextObject.PATH_POINT &&
						graphPath.PathPoints[i - 1].X == graphPath.PathPoints[i].X)
				{
					float length = Math.Abs(graphPath.PathPoints[i - 1].Y - graphPath.PathPoints[i].Y);
					float nextpoint;
					if (length < .016)
					{
						nextpoint = length / 2;
					}
					else
					{
						nextpoint = length / 4;
					}

					PointF Po, Pi;
					Po = graphPath.PathPoints[i - 1];
					Pi = graphPath.PathPoints[i];
					if (Po.Y > Pi.Y)
					{
						while (Po.Y > Pi.Y)
						{
							Po.Y -= nextpoint;
							pointList.Add(new PointF(Po.X, Po.Y));
							typeList.Add((byte)PATH_POINT);
						}
					}
					else
					{
						while (Po.Y < Pi.Y)
						{
							Po.Y += nextpoint;
							pointList.Add(new PointF(Po.X, Po.Y));
							typeList.Add((byte)PATH_POINT);
						}
					}

					// After the walk, which stops on or past the current point, the current point
					// is appended too; e.g. from 0 to 1 in steps of 0.25 gives 0.25, 0.5, 0.75, 1
					// and then 1 again.
					pointList.Add(graphPath.PathPoints[i]);
					typeList.Add(graphPath.PathTypes[i]);
				}
				else if (graphPath.PathTypes[i - 1] == TextObject.PATH_POINT && graphPath.PathTypes[i] == TextObject.PATH_POINT &&
						graphPath.PathPoints[i - 1].Y == graphPath.PathPoints[i].Y)
				{
					float length = Math.Abs(graphPath.PathPoints[i - 1].X - graphPath.PathPoints[i].X);
					float nextpoint;
					if (length < .016)
					{
						nextpoint = length / 2;
					}
					else
					{
						nextpoint = length / 4;
					}

					PointF Po, Pi;
					Po = graphPath.PathPoints[i - 1];
					Pi = graphPath.PathPoints[i];
					if (Po.X > Pi.X)
					{
						while (Po.X > Pi.X)
						{
							Po.X -= nextpoint;
							pointList.Add(new PointF(Po.X, Po.Y));
							typeList.Add((byte)PATH_POINT);
						}
					}
					else
					{
						while (Po.X < Pi.X)
						{
							Po.X += nextpoint;
							pointList.Add(new PointF(Po.X, Po.Y));
							typeList.Add((byte)PATH_POINT);
						}
					}

					pointList.Add(graphPath.PathPoints[i]);
					typeList.Add(graphPath.PathTypes[i]);
				}
				else
				{
					pointList.Add(graphPath.PathPoints[i]);
					typeList.Add(graphPath.PathTypes[i]);
				}
			}

			Console.WriteLine("END total={0}", pointList.Count);

			PointF[] vpoints = new PointF[pointList.Count];
			byte[] vtypes = new byte[pointList.Count];
			for (int i = 0; i < pointList.Count; i++)
			{
				vpoints[i] = (PointF)pointList[i];
				vtypes[i] = (byte)typeList[i];
			}

			// Rebuilt from the collected lists. Points and types stay in step because every
			// addition pushes one of each.
			graphPath = new GraphicsPath(vpoints, vtypes);
			return graphPath;
		} // FineTuneControlPoints

		#endregion Graphics Paths Routines

		#region Clone Routines
		/// <summary>
		/// Copies the base data first, then every text setting through its setter. The font is
		/// cloned so each object can dispose its own in CleanUp, and shadowOffset is copied as a
		/// value.
		/// </summary>
		public override void CloneTo(ShapeObject shape)
		{
			base.CloneTo(shape);

			TextObject eto = (TextObject)shape;

			eto.Text = this.Text;
			eto.TextFont = (Font)this.TextFont.Clone();
			eto.AutoFontSize = this.AutoFontSize;
			eto.KeepFontAspectRatio = this.KeepFontAspectRatio;
			eto.TextColor = this.TextColor;
			eto.TextAlignment = this.TextAlignment;
			eto.OutlineWidth = this.OutlineWidth;
			eto.DrawOutline = this.DrawOutline;
			eto.OutlineColor = this.OutlineColor;
			eto.GradientEnabled = this.GradientEnabled;
			eto.GradientColor = this.GradientColor;
			eto.GradientStyle = this.GradientStyle;
			eto.GradientEffect = this.GradientEffect;
			eto.GradientLevel = this.GradientLevel;
			eto.GradientOpacity = this.GradientOpacity;
			eto.RotationAngle = this.RotationAngle;
			eto.WarpEffect = this.WarpEffect;
			eto.WarpStyle = this.WarpStyle;
			eto.TextDistortion = this.TextDistortion;
			eto.ShadowEnabled = this.ShadowEnabled;
			eto.ShadowColor = this.ShadowColor;
			eto.shadowOffset = this.shadowOffset;
			eto.ShadowOpacity = this.ShadowOpacity;
			eto.FuzzyLevel = this.FuzzyLevel;
			eto.TextColorEnabled = this.TextColorEnabled;
			// BevelEnabled is not copied, so the clone keeps its default for it.
			eto.imageManager.SetImageFilePath(this.imageManager.ImageFilePath);
			eto.TextureEnabled = this.TextureEnabled;

		} // CloneTo

		public override object Clone()
		{
			// Starts from the parameterless constructor's defaults, then CloneTo copies this
			// object's settings over them.
			TextObject eto = new TextObject();

			this.CloneTo(eto);

			return eto;
		} // Clone

		/// <summary>
		/// Ignores anything that is not a TextObject. After the base copy, the rectangle is shifted
		/// right and down by 15 pixels converted to inches; the text settings are then copied as in
		/// CloneTo, with the font cloned.
		/// </summary>
		public override void CopyFrom(ShapeObject obj)
		{
			if (!(obj is TextObject))
			{
				return;
			}

			base.CopyFrom(obj);

			float delta = UnitConverter.PixelToInch(15);

			this.Rectf = new RectangleF(this.Rectf.Left + delta, this.Rectf.Top + delta, this.Rectf.Width, this.Rectf.Height);

			TextObject eto = (TextObject)obj;

			this.Text = eto.Text;
			this.TextFont = (Font)eto.TextFont.Clone();
			this.AutoFontSize = eto.AutoFontSize;
			this.KeepFontAspectRatio = eto.KeepFontAspectRatio;
			this.TextColor = eto.TextColor;
			this.TextAlignment = eto.TextAlignment;
			this.OutlineWidth = eto.OutlineWidth;
			this.DrawOutline = eto.DrawOutline;
			this.OutlineColor = eto.OutlineColor;
			this.GradientEnabled = eto.GradientEnabled;
			this.GradientColor = eto.GradientColor;
			this.GradientStyle = eto.GradientStyle;
			this.GradientEffect = eto.GradientEffect;
			this.GradientLevel = eto.GradientLevel;
			this.GradientOpacity = eto.gradientOpacity;
			this.RotationAngle = eto.RotationAngle;
			this.WarpEffect = eto.WarpEffect;
			this.WarpStyle = eto.WarpStyle;
			this.TextDistortion = eto.TextDistortion;
			this.ShadowEnabled = eto.ShadowEnabled;
			this.ShadowColor = eto.ShadowColor;
			this.shadowOffset = eto.shadowOffset;
			this.ShadowOpacity = eto.ShadowOpacity;
			this.FuzzyLevel = eto.FuzzyLevel;
			this.TextColorEnabled = eto.TextColorEnabled;
			this.TextureEnabled = eto.TextureEnabled;
			this.imageManager.ImageFilePath = eto.imageManager.ImageFilePath;
		} // CopyFrom

		#endregion Clone Routines

		#region Shape Bounds
		/// <summary>
		/// Get the shape bounds
		/// </summary>
		[Browsable(false)]
		public override System.Drawing.RectangleF ShapeBounds
		{
			// Returns a new rectangle with the same location and size as Rectf.
			get
			{
				RectangleF rect = this.Rectf;

				// ignore origin x, y - use it as offset
				return new RectangleF(rect.Location, Rectf.Size);
			}
		} // ShapeBounds
		#endregion Shape Bounds

	} // TextObject
} // namespace
