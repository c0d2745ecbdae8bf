///////////////////////////////////////////////////////////////////////////////
//A class representing a custom color Progress Bar
///////////////////////////////////////////////////////////////////////////////
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace EvvaVia.CustomUI
{
	[ToolboxBitmap (typeof(System.Windows.Forms.ProgressBar))]
	[Description("Color Progress Bar")]
	public class ColorProgressBar : BaseControl
	{
		//private members
		private int _Value;
		private int _Minimum;
		private int _Maximum = 100;
		private int _Step = 10;
        private ProgressStyle mProgressStyle = ProgressStyle.BarAndText;
		bool mShowPercent = true;
		FillStyles _FillStyle;
		BarFillStyle mBarFillStyle = BarFillStyle.MiddleGradient;
		private Color _BarColor   = Color.FromArgb(255, 128, 128);
		private Color _BorderColor = Color.Black;
		private Color _HiliteColor = Color.White;

        /// <summary>
        /// Double buffering, with all painting done in WM_PAINT, avoids flicker on each Invalidate;
        /// ResizeRedraw repaints the whole bar on resize.
        /// </summary>
        public ColorProgressBar ()
		{
			this.Size       = new System.Drawing.Size(150, 15);
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint | 
				ControlStyles.DoubleBuffer, true);
		}

		public string StatusText
		{
			get{return  this.Text;}
			set{this.Text = value; this.Invalidate();}
		}
 

		/// <summary>
		/// The Drawing Style used for the ColorProgressBar's Bar
		/// </summary>
		[Category("ColorProgressBar")]
		[Description("ColorProgressBar Bar Style")]
		public BarFillStyle ProgressFillStyle
		{
			get{return mBarFillStyle;}
			set{mBarFillStyle = value; Invalidate();}
		}


		/// <summary>
		/// Whether the ColorProgressBar displays the percentage
		/// </summary>
		[Category("ColorProgressBar")]
		[Description("ColorProgressBar Show Percentage")]
		public bool ShowPercent
		{
			get{return mShowPercent;}
			set{mShowPercent = value; Invalidate();}
		}

		/// <summary>
		/// Whether the ColorProgressBar draws the bar and text or only the text
		/// </summary>
		[Category("ColorProgressBar")]
		[Description("ColorProgressBar bar style")]
		public ProgressStyle BarStyle
		{
			get{return mProgressStyle;}
			set{mProgressStyle = value; Invalidate();}
		}

		/// <summary>
		/// The color that it paints with.
		/// </summary>
		[Category("ColorProgressBar")]
		[Description("ColorProgressBar color")]
		public Color BarColor
		{
			get{return _BarColor;}
			set{_BarColor = value; Invalidate();}
		}

        /// <summary>
        /// The highlight color of the bar's gradient.
        /// </summary>
        [Category("ColorProgressBar")]
		[Description("ColorProgressBar Highlight color")]
        public Color HiliteColor
        {
            get{return _HiliteColor;}
            set{_HiliteColor = value; Invalidate();}
        }

        /// <summary>
        /// How we want to fill in the bar
        /// </summary>
        [Category("ColorProgressBar")]
		[Description("ColorProgressBar fill style")]
        public FillStyles FillStyle
        {
            get{return _FillStyle;}
            set{_FillStyle = value; Invalidate();}
        }

        /// <summary>
        /// The current value for the ColorProgressBar, in the range specified by the 
		/// Minimum and Maximum properties.
        /// </summary>
        [Category("ColorProgressBar")]
		[Description("The current value for the ColorProgressBar, in the range specified by the Minimum and Maximum properties.")]
		[RefreshProperties(RefreshProperties.All)] 
        public int Value
        {
            get{return _Value;}
            set
            {
				// Only this setter rejects out-of-range values; Minimum, Maximum and the step
				// methods clamp _Value into the range instead.
				if(value < _Minimum)
					throw new ArgumentException("'" + value + "' is not a valid value for 'Value'.\n'Value' must be between 'Minimum' and 'Maximum'.");
				if(value > _Maximum)
					throw new ArgumentException("'" + value + "' is not a valid value for 'Value'.\n'Value' must be between 'Minimum' and 'Maximum'.");
                _Value = value; 
                this.Invalidate();
            }
        }

        /// <summary>
        /// The lower bound of the range this ColorProgressbar is working with.
        /// </summary>
		[Category("ColorProgressBar")]
		[Description("The lower bound of the range this ColorProgressbar is working with.")]
		[RefreshProperties(RefreshProperties.All)]
        public int Minimum
        {
            get{return _Minimum;}
            set
            { 
                // Raising Minimum drags Maximum and Value up with it, so Minimum <= Maximum and
                // Value >= Minimum still hold.
                _Minimum = value; 

                if(_Minimum > _Maximum)
                    _Maximum = _Minimum;
                if(_Minimum > _Value)
                    _Value = _Minimum;
                Invalidate();
            }
        }

        /// <summary>
        /// The uppper bound of the range this ColorProgressbar is working with.
        /// </summary>
		[Category("ColorProgressBar")]
		[Description("The uppper bound of the range this ColorProgressbar is working with.")]
		[RefreshProperties(RefreshProperties.All)]
        public int Maximum
        {
            get{return _Maximum;}
            set
            {
                // Lowering Maximum pulls Value and Minimum down, so Value <= Maximum and Minimum
                // <= Maximum still hold.
                _Maximum = value; 

                if(_Maximum < _Value)
                    _Value = _Maximum;
                if(_Maximum < _Minimum)
                    _Minimum = _Maximum;
                Invalidate();
            }
        }

        /// <summary>
        /// The amount to jump the current value of the control by when the Step()
        /// method is called.
        /// </summary>
		[Category("ColorProgressBar")]
		[Description("The amount to jump the current value of the control by when the Step() method is called.")]
        public int Step
        {
            get{return _Step;}
            set{ _Step = value; Invalidate();}
        }

        /// <summary>
        /// The border color of the ColorProgressBar.
        /// </summary>
        [Category("ColorProgressBar")]
		[Description("The border color of ColorProgressBar")]
        public Color BorderColor
        {
            get{return _BorderColor;}
            set{_BorderColor = value; Invalidate();}
        }


        /// <summary>
        /// Moves this ColorProgressBar's Value property ahead by the current value of
        /// the Step property. 
        /// </summary>
        public void PerformStep()
        {
            // A step that would pass Maximum stops at it: with Value 95, Step 10, Maximum 100,
            // Value becomes 100.
            if (_Value + _Step < _Maximum)
                _Value += _Step;
            else
                _Value = _Maximum;

            Invalidate();
		}

		public void PerformStepBack()
		{
			// As with PerformStep, a step back that would go below Minimum stops at it.
			if (_Value - _Step > _Minimum)
				_Value -= _Step;
			else
				_Value = _Minimum;

			Invalidate();
		}
        
        /// <summary>
        /// Advances the current position of this ColorProgressBar by the amount  specified.
        /// </summary>
        public void Increment(int value)
        {
            // Stops at Maximum, as with PerformStep.
            if (_Value + value < _Maximum)
                _Value += value;
            else
                _Value = _Maximum;

            Invalidate();
        }

        /// <summary>
        /// decrements the current position of this ColorProgressBar by the amount  specified.
        /// </summary>
        public void Decrement(int value)
        {
            // Stops at Minimum.
            if (_Value - value > _Minimum)
                _Value -= value;
            else
                _Value = _Minimum;

            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
			e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            PaintBg(e.Graphics);

            // An empty range would divide by zero below, so only text and border are drawn.
            if (_Maximum == _Minimum || _Value == _Minimum)
            {
                PaintText(e.Graphics);
                PaintBorder(e.Graphics);
                return;
            }

            //calculate the Value
            int pb_X = ((Width * (_Value-_Minimum))/(_Maximum-_Minimum));


			// A bar rounded down to zero pixels, or text-only mode, skips bar drawing.
			if (pb_X == 0 || BarStyle == ProgressStyle.TextOnly)
			{
				PaintText(e.Graphics);
				PaintBorder(e.Graphics);
				return;
			}

			Color DarkerColor = ControlPaint.Dark(BarColor);
			Color HiliteColor = ControlPaint.Light(this.HiliteColor);

			//draw the actual bar
			LinearGradientBrush LinearB;
			Rectangle r1= new Rectangle(ClientRectangle.Left,ClientRectangle.Top, pb_X, ClientRectangle.Height);
			if(ProgressFillStyle== BarFillStyle.MiddleGradient)
			{
				// Gradient over the top half, mirrored by TileFlipXY, makes the bar dark at the
				// top and bottom edges and light in the middle.
				LinearB = new LinearGradientBrush(new Point(Width/2, 0), new Point(Width/2, Height/2), 
					DarkerColor, HiliteColor);
				LinearB.WrapMode = WrapMode.TileFlipXY;

				e.Graphics.FillRectangle(LinearB, r1);
				LinearB.Dispose();
			}
			else if(ProgressFillStyle== BarFillStyle.UpperGradient)
			{
				LinearB = new LinearGradientBrush(new Point(Width/2, 0), new Point(Width/2, Height), 
					DarkerColor, HiliteColor);
				LinearB.WrapMode = WrapMode.TileFlipXY;

				e.Graphics.FillRectangle(LinearB, r1);
				LinearB.Dispose();
			}
			else if(ProgressFillStyle== BarFillStyle.BottomGradient)
			{
				LinearB = new LinearGradientBrush(new Point(Width/2, 0), new Point(Width/2, Height), 
					HiliteColor, DarkerColor);
				LinearB.WrapMode = WrapMode.TileFlipXY;

				e.Graphics.FillRectangle(LinearB, r1);
				LinearB.Dispose();
			}
			else
			{
				using (SolidBrush b = new SolidBrush(this.BarColor))
					e.Graphics.FillRectangle(b, r1);
			}




			// Dash spacing is two thirds of the height. Example: Height 15 gives 10 px, so a 60 px
			// bar gets 6 lines.
			int sgmtWidthS = (int)(Height * 0.67);
			int noOfStrips = pb_X/(sgmtWidthS);

			Color lightLightBarColor = ControlPaint.LightLight(_BarColor);
			switch(_FillStyle)
			{

				case FillStyles.Dashed:
					//draw the lines
					for(int n=1; n<= noOfStrips; n++)
					{
						using (Pen p = new Pen(lightLightBarColor,1))
							e.Graphics.DrawLine(p, sgmtWidthS*n, 0, sgmtWidthS*n, Height);
					}
					break;

				case FillStyles.Solid:
					break;
			}

			// Text and border come after the bar so they are drawn on top of it.
			PaintText(e.Graphics);
			PaintBorder(e.Graphics);
		}

        protected void PaintText(Graphics g)
        {
			string text = null;

			// Text-only mode always shows Text; other modes show the percentage when ShowPercent
			// is set.
			if (BarStyle == ProgressStyle.TextOnly)
				text = Text;
			else if (ShowPercent)
			{
				// Percent counts Value from Minimum over the span, like the bar width. Example:
				// Value 75, range 50 to 100 gives 50 %.
				int pcnt = (Maximum == Minimum) ? 0 : 100*(Value - Minimum)/(Maximum - Minimum);
				text = "" + pcnt + " %";
			}
			else
				text = Text;

			if (text == null)
				return;

			StringFormat sf = new StringFormat ();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			using (SolidBrush b = new SolidBrush (this.ForeColor))
				g.DrawString (text, this.Font, b, 
					ClientRectangle, sf);
        }


      }

	/// <summary>
	/// Status-bar panel that shows a ColorProgressBar over its area; the panel itself is
	/// owner-drawn and left blank.
	/// </summary>
	public class ProgressBarPanel : StatusBarPanel
	{
		private bool isAdded = false;
		[Category("Progress")]
		public ColorProgressBar ProgressBar
		{
			get{return progressBar;}
		}

		private ColorProgressBar progressBar = new ColorProgressBar ();

		public ProgressBarPanel()
		{
			base.Style = StatusBarPanelStyle.OwnerDraw;
		}

		/// <summary>
		/// Adds the ColorProgressBar to the parent and places it over the panel when the panel is drawn.
		/// </summary>
		public void ParentDrawItemHandler(object sender, StatusBarDrawItemEventArgs sbdevent)
		{
			// The bar is added to the parent's controls on the first draw only, so later draws do
			// not add it again.
			if (!isAdded)
			{
				this.Parent.Controls.Add (progressBar);
				isAdded = true;
			}

			// Set the bounds of the progressBar to the bounds specified in sbdevent
			if (sbdevent.Panel == this)
				progressBar.Bounds = sbdevent.Bounds;
		}
	}
}
