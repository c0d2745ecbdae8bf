/*
 * FlatButton is a flat owner-drawn button that shows text and an optional image and acts as either
 * a push button or a checkbox-style toggle. SetImages, LayoutStyle and MeasureSizes measure the
 * text and, when AutoSize is on, resize the control. OnPaint then calls CalcItemPosition to place
 * the image and text in the current client area. The mouse handlers track hover, press and checked
 * state in fields and call Invalidate. OnPaint reads that state to choose which image and border
 * to draw.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace EvvaVia.CustomUI
{
	/// <summary>
	/// Summary description for FlatButton.
	/// </summary>
	public class FlatButton : BaseControl
	{
		private System.ComponentModel.Container components = null;
		
		//constants
		private int mMargin = 3;
		private int mSpacer = 5;

		//inherer objects
		private eLayoutStyle mLayoutStyle = eLayoutStyle.TextRight;

		/// <summary>
		/// The hover image can be the same object as the normal image. Both are the caller's bitmap
		/// or one converted from an icon.
		/// </summary>
		private Bitmap mNormalBitmap;
		private Bitmap mHoverBitmap;

		private int mBitmapX;
		private int mBitmapY;
		private RectangleF mTextRect;

		private SizeF mTextSize;

		/// <summary>
		/// This is set by the mouse handlers and read by OnPaint to choose the border and image.
		/// </summary>
		private eMouseState mMouseState = eMouseState.Normal;

		private eButtonType mButtonType = eButtonType.PushButton;

		private bool mChecked = false;
		/// <summary>
		/// In checkbox mode this holds the last pointer position seen while the mouse is captured,
		/// so OnMouseMove can tell when the pointer crosses the client edge.
		/// </summary>
		private Point mLastMouseLoc= new Point(0, 0);
		private Color mTransColor = Color.Black;

		#region public methods

		public FlatButton()
		{
			InitializeComponent();			

			this.mTextSize = new SizeF(0.0f, 0.0f);

			mBitmapX = 0;
			mBitmapY = 0;
		}

		//Set Bitmap
		public void SetImages(string str, Bitmap bmNormal, Bitmap bmHover)
		{
			ResizeRedraw = true;

			if(str == null)
				Text = "";
			else
				Text = str;

			// The caller's bitmap is stored by reference, so MakeTransparent below changes the
			// caller's object in place.
			mNormalBitmap = bmNormal;
			if(bmNormal != null) 
			{
				if(bmHover == null) 
				{
					mHoverBitmap = bmNormal;
				} 
				else 
				{
					mHoverBitmap = bmHover;
				}

				mNormalBitmap.MakeTransparent(); 
				mHoverBitmap.MakeTransparent(); 
			}

			this.MeasureSizes(0, 0);
		}

		public void SetImages(string str, Icon iconNormal, Icon iconHover, int iconSize)
		{
			Icon iconTmp;


			// A zero iconSize keeps each icon at its own size. Otherwise a copy is made at
			// iconSize by iconSize, which the disposal block below releases after conversion.
			if (iconNormal != null && iconSize != 0) 
			{
				iconTmp = new Icon(iconNormal, new Size(iconSize, iconSize));
				if (iconTmp != null)
					iconNormal = iconTmp;
			}

			if (iconHover != null && iconSize != 0) 
			{
				iconTmp = new Icon(iconHover, new Size(iconSize, iconSize));
				if (iconTmp != null)
					iconHover = iconTmp;
			}



			if(str == null)
				Text = "";
			else
				Text = str;

			if (iconNormal != null) 
				this.mNormalBitmap = iconNormal.ToBitmap();
			else
				this.mNormalBitmap = null;

			if(this.mNormalBitmap != null) 
			{
				if(iconHover == null) 
				{
					this.mHoverBitmap = this.mNormalBitmap;
				} 
				else 
				{
					this.mHoverBitmap = iconHover.ToBitmap();
				}

				this.mNormalBitmap.MakeTransparent(); 
				this.mHoverBitmap.MakeTransparent(); 
			}

			// The resized copies made above are no longer needed; the caller's icons are kept.
			if (iconSize != 0)
			{
				if (iconNormal != null)
					iconNormal.Dispose();
				if (iconHover != null)
					iconHover.Dispose();
			}

			this.MeasureSizes(0, 0);
		}


		public override bool AutoSize
		{
			get
			{
				// Setting this does not re-measure. It only takes effect at the next MeasureSizes
				// call, which returns early while it is false.
				return this.autoSize;
			}
			set
			{
				this.autoSize = value;
			}
		}

		bool autoSize = true;

		public Color BitmapTransparentColor
		{
			get
			{
				return mTransColor;
			}

			set
			{
				mTransColor = value;
			}
		}

		[System.ComponentModel.Category("LayoutStyle")]
			[Description ("Text placement")]
			public eLayoutStyle LayoutStyle 
		{
			get { return mLayoutStyle; }

			set
			{ 
				mLayoutStyle = value;
				MeasureSizes(0, 0);
			}
		}

		public eButtonType ButtonType
		{
			get
			{
				return mButtonType;
			}

			set
			{
				mButtonType = value;
			}
		}

		public bool Checked
		{
			get
			{
				return mChecked;
			}

			set
			{
				mChecked = value;
			}
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		components = new System.ComponentModel.Container();
		}
		#endregion

		#region private methods

		/// <summary>
		/// Draws the background first, then places the image and text, then draws a border that
		/// depends on mouse state. BorderStyle may be changed to draw a pressed or hover border and
		/// is restored at the end, so it only affects this paint.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
			Graphics g = pe.Graphics;

			PaintBg(g);

			if(Text.Length == 0 && mNormalBitmap == null)
			{
				PaintBorder(g);
				return;
			}

			CalcItemPosition();

			if(Enabled == false)
			{
				if(mNormalBitmap != null)
				{
					ControlPaint.DrawImageDisabled(g, mNormalBitmap, mBitmapX, mBitmapY, this.BackColor);
				}

				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Center;
				sf.LineAlignment = StringAlignment.Center;

				ControlPaint.DrawStringDisabled(g, this.Text, Font, ForeColor, mTextRect, sf);
				PaintBorder(g);
				return;
			}


			Rectangle r = new Rectangle(0, 0, Width, Height);

			// Saved here so the pressed and hover remapping below does not persist. The early
			// returns above happen before any change.
			Border3DStyle bStle= this.BorderStyle;

			// In checkbox mode the checked state shows the hover image. A border is drawn only
			// while hovered.
			if (mButtonType == eButtonType.Checkbox)
			{
				if (mNormalBitmap != null)
				{
					if (mChecked == true)
						g.DrawImage(mHoverBitmap, mBitmapX, mBitmapY);
					else
						g.DrawImage(mNormalBitmap, mBitmapX, mBitmapY);
				}

				DrawText(g, Text, false);

				if (mMouseState == eMouseState.Hoover)
					ControlPaint.DrawBorder3D(g, r, Border3DStyle.Sunken);
			}
			else
			{
				// && binds tighter than ||, so this is true when the button is captured and
				// hovered, or in the Pressed state. The pressed look maps Sunken to RaisedInner
				// and anything else to SunkenInner.
				if (this.Capture && mMouseState == eMouseState.Hoover  || mMouseState == eMouseState.Pressed)
				{
					if (this.BorderStyle == Border3DStyle.Sunken)
						this.BorderStyle = Border3DStyle.RaisedInner;
					else
						this.BorderStyle = Border3DStyle.SunkenInner;

					PaintBorder(g);
				}
				else if(mMouseState == eMouseState.Hoover)
				{
					// The hover look maps Etched to RaisedOuter, Flat or RaisedInner to Etched,
					// Raised to Sunken, Sunken to Raised, and any other style to RaisedInner.
					if (this.BorderStyle == Border3DStyle.Etched)
						this.BorderStyle = Border3DStyle.RaisedOuter;
					else if (this.BorderStyle == Border3DStyle.Flat || this.BorderStyle == Border3DStyle.RaisedInner)
						this.BorderStyle = Border3DStyle.Etched;
					else if (this.BorderStyle == Border3DStyle.Raised)
						this.BorderStyle = Border3DStyle.Sunken;
						else if (this.BorderStyle == Border3DStyle.Sunken)
						this.BorderStyle = Border3DStyle.Raised;
					else 
						this.BorderStyle = Border3DStyle.RaisedInner;

					PaintBorder(g);
				}
				else
					PaintBorder(g);


				DrawText(g, Text, false);

				if(mNormalBitmap != null)
				{

					if(mMouseState == eMouseState.Pressed || mMouseState == eMouseState.Hoover)
					{
						g.DrawImage(mHoverBitmap, mBitmapX, mBitmapY);
					}
					else
						g.DrawImage(mNormalBitmap, mBitmapX, mBitmapY);
				}



			}

			this.BorderStyle=bStle;
		}

		protected override void OnMouseEnter(EventArgs eventargs)
		{
			mMouseState = eMouseState.Hoover;
			Invalidate();
		}

		protected override void OnMouseLeave(EventArgs eventargs)
		{
			mMouseState = eMouseState.Normal;
			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs mevent)
		{
			// A checkbox toggles as soon as the button is pressed. The reset to (0,0), which is
			// inside any non-empty client area, lets OnMouseMove toggle it back if the pointer is
			// dragged out.
			if (mButtonType == eButtonType.Checkbox)
			{
				mChecked = !mChecked;
				mLastMouseLoc.X = 0;
				mLastMouseLoc.Y = 0;
			}
			else
			{
				mMouseState = eMouseState.Pressed;
			}
				
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs mevent)
		{
			mMouseState = eMouseState.Normal;
			Invalidate();
		}

		/// <summary>
		/// The computed size replaces the whole size when either dimension exceeds cx or cy.
		/// Otherwise (cx, cy) is used. Example: text 40x13, image 16x16, TextRight gives h =
		/// max(16,13)+6 = 22 and w = 16+40+6+5 = 67. With cx=50 and cy=30 the size becomes 67x22.
		/// </summary>
		public void MeasureSizes(int cx, int cy)
		{
			Graphics g;
			g = this.CreateGraphics();
			this.mTextSize = g.MeasureString(Text, Font);
			g.Dispose();

			if(AutoSize == false)
				return;

			int w;
			int h;
			// The casts drop the fractional part of the measured text size.
			w = (int)mTextSize.Width;
			h = (int)mTextSize.Height;
			
			if(mNormalBitmap != null) 
			{
				if(mLayoutStyle == eLayoutStyle.TextBottom) 
				{
					// TextBottom stacks the image above the text with three margins. With the
					// example above this gives h = 16+13+9 = 38 and w = max(16,40)+6 = 46.
					h = (int)(mNormalBitmap.Height + mTextSize.Height + (mMargin * 3));
					w = (int)(Math.Max(mNormalBitmap.Width, mTextSize.Width) + (mMargin * 2));
				} 
				else 
				{
					h = (int)(Math.Max(mNormalBitmap.Height, mTextSize.Height) + (mMargin * 2));
					w = (int)(mNormalBitmap.Width + mTextSize.Width + (mMargin * 2) + mSpacer);
				}
			}
			if(w > cx || h > cy)
				this.Size = new Size(w, h);
			else	
				this.Size = new Size(cx, cy);
		}

		/// <summary>
		/// With no text, the slack is divided by 2 and the image is centered. With text, it is
		/// divided by 3, so a third of the slack goes before the image. Example: client 67x22,
		/// TextRight, image 16x16, text 40 wide gives mBitmapX = (67-56)/3 = 3 and mBitmapY = 3.
		/// The text rectangle then starts at x = 19 and is 48 wide.
		/// </summary>
		void CalcItemPosition()
		{
			int addition;

			if(Text.Length == 0) addition = 2;
			else addition = 3;

			if(mLayoutStyle == eLayoutStyle.TextBottom)
			{
				// Without an image the text is centered in the whole client area, and the image
				// coordinates are left unchanged.
				if(mNormalBitmap == null) 
				{
					mTextRect = ClientRectangle;
					return;
				}

				mBitmapX = (ClientSize.Width - mNormalBitmap.Width) / 2;
				mBitmapY = (ClientSize.Height - (mNormalBitmap.Height + (int)mTextSize.Height)) / addition;

				// The text area starts mMargin pixels above the bottom of the image and runs to
				// the bottom of the control.
				mTextRect = new RectangleF(0.0f,
					mBitmapY + mNormalBitmap.Height - mMargin, 
					ClientSize.Width, 
					ClientSize.Height - (mBitmapY + mNormalBitmap.Height - mMargin));
			}
			else
			{

				if(mNormalBitmap == null) 
				{
					mTextRect = ClientRectangle;
					return;
				}

				mBitmapX = (ClientSize.Width - (mNormalBitmap.Width + (int)mTextSize.Width)) / addition;
				mBitmapY = (ClientSize.Height - mNormalBitmap.Height) / 2;

				mTextRect = new RectangleF(mBitmapX + mNormalBitmap.Width, 
					0.0f, 
					ClientSize.Width - (mBitmapX + mNormalBitmap.Width), 
					ClientSize.Height);
			}
		}

		void DrawText(Graphics g, string str, bool disabled)
		{

			StringFormat sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;

			if(disabled)
				ControlPaint.DrawStringDisabled(g, str, Font, ForeColor, mTextRect, sf);
			else
				using (SolidBrush brush = new SolidBrush(ForeColor))
					g.DrawString(str, Font, brush, mTextRect, sf);
			sf.Dispose();
		}



		/// <summary>
		/// Only captured moves, that is drags that began with a press on this control, are handled.
		/// </summary>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (this.Capture == false)
				return;


			else
			{
				// In checkbox mode mChecked flips each time the pointer crosses the client edge. A
				// press that is dragged out and released outside leaves the checked state as it
				// was before the press.
				if (mButtonType == eButtonType.Checkbox)
				{
					if (ClientRectangle.Contains(e.X, e.Y) == false)
					{
						Rectangle r = ClientRectangle;
						if (r.Contains(mLastMouseLoc) == true)
						{
							mChecked = !mChecked;
							Invalidate();
						}

						mLastMouseLoc.X = e.X;
						mLastMouseLoc.Y = e.Y;

						return;
					}

					if (ClientRectangle.Contains(e.X, e.Y) == true)
					{	
						Rectangle r = ClientRectangle;
						if (r.Contains(mLastMouseLoc) == false)
						{
							mChecked = !mChecked;
							Invalidate();
						}	
						mLastMouseLoc.X = e.X;
						mLastMouseLoc.Y = e.Y;
						return;
					}
				}
				else
				{
					// In push-button mode, dragging outside shows the normal look and returning
					// shows the hover look. Invalidate is called only when the state actually
					// changes.
					if (ClientRectangle.Contains(e.X, e.Y) == false)
					{
						if (mMouseState != eMouseState.Normal)
						{
							mMouseState = eMouseState.Normal;
							Invalidate();
						}
						return;
					}

					if (mMouseState != eMouseState.Hoover)
					{
						mMouseState = eMouseState.Hoover;
						Invalidate();
					}
					return;
				}
			}
		}

		#endregion
	}
}
