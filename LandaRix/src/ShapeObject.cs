/*
 * Base class for drawable shapes held as a rectangle in inches, together with a type, a global
 * opacity and an active flag. It pairs with a RectTracker that draws the selection handles and
 * turns mouse drags into moves and resizes. Mouse handlers activate the shape, pass pointer
 * positions to the tracker and report changes as AppEventDispatch label events, using
 * UndoHandler's EnableUndo so PreShapeChanged fires once per drag. WriteObjectData and
 * ReadObjectData save and restore the common fields as XML children, while subclasses supply
 * painting, their own data, bounds and cloning. Rectf should be set through the property so the
 * tracker's copy stays in step.
 */
using System;
using System.Xml;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;

namespace LandaRix
{
	/// <summary>
	/// Summary description for ShapeObject.
	/// </summary>
	public abstract class ShapeObject : IRectTrackerAction, ICloneable, IObjectProperty
	{
		protected const string OPACITY_CAT = "Global Opacity";
		protected const string LINE_CAT = "Line";
		protected const string BEVEL_CAT = "Border Bevel";
		protected const string GRADIENT_CAT = "Gradient";
		protected const string BACKGROUND_CAT = "Background";

		protected RectangleF shapeRectf = RectangleF.Empty;

		private eShapeType shapeType;
 		private bool active;
		private Point lastMousePoint = Point.Empty;
		protected RectTracker focusTracker;
		protected int opacity = 255;

		/// <summary>
		/// Rejects rectangles smaller than 0.05 in either dimension; for example, 1.0 by 0.04
		/// fails, and negative sizes fail too.
		/// </summary>
		public bool ValidDrawRect(RectangleF r)
		{
			if (r.Width < .05f || r.Height < .05f)
				return false;
			return true;
		}

		public abstract void ReadData(XmlNode xml);
		public abstract XmlNode WriteData(XmlDocument doc);
		public abstract void Paint(Graphics g, eDrawMode drawMode);

		public abstract RectangleF ShapeBounds
		{
			get;
		}

		public void WriteObjectData(XmlDocument doc, XmlNode parent)
		{	
			//Write ShapeType
			XmlNode typeNode = doc.CreateElement("ShapeType");
			// The enum member name is written, so ReadObjectData can restore it with Enum.Parse.
			typeNode.InnerText = Enum.GetName(typeof(eShapeType), ShapeType);
			parent.AppendChild(typeNode);

			// Write ShapeRect
			typeNode = doc.CreateElement("ShapeRect");
			XmlAttribute attr = doc.CreateAttribute("Left");
			// Values are rounded to two decimals, so 1.2345 is saved as 1.23 and a save-load round
			// trip can shift the rectangle slightly; both string.Format here and float.Parse when
			// reading use the current culture.
			attr.Value = string.Format("{0:F2}", Rectf.Left);
			typeNode.Attributes.Append(attr);
			attr = doc.CreateAttribute("Top");
			attr.Value = string.Format("{0:F2}", Rectf.Top);
			typeNode.Attributes.Append(attr);
			attr = doc.CreateAttribute("Width");
			attr.Value = string.Format("{0:F2}", Rectf.Width);
			typeNode.Attributes.Append(attr);
			attr = doc.CreateAttribute("Height");
			attr.Value = string.Format("{0:F2}", Rectf.Height);
			typeNode.Attributes.Append(attr);
			parent.AppendChild(typeNode);

			//Write global opacity
			typeNode = doc.CreateElement("Opacity");
			typeNode.InnerText = string.Format("{0}", Opacity);
			parent.AppendChild(typeNode);
		}

		public void ReadObjectData(XmlNode node)
		{
			// Children are matched by name in any order; unknown children are skipped, and a
			// missing child leaves that field unchanged. A ShapeRect without one of its four
			// attributes throws, because GetNamedItem then returns null.
			for (int i = 0; i < node.ChildNodes.Count; i++)
			{
				if (node.ChildNodes[i].Name == "ShapeType")
					ShapeType = (eShapeType)Enum.Parse(typeof(eShapeType), node.ChildNodes[i].InnerText);
				else if (node.ChildNodes[i].Name == "ShapeRect")
				{
					float left = float.Parse(node.ChildNodes[i].Attributes.GetNamedItem("Left").Value);
					float top = float.Parse(node.ChildNodes[i].Attributes.GetNamedItem("Top").Value);
					float width = float.Parse(node.ChildNodes[i].Attributes.GetNamedItem("Width").Value);
					float height = float.Parse(node.ChildNodes[i].Attributes.GetNamedItem("Height").Value);
					// Assigning through Rectf also moves an existing tracker.
					Rectf = new RectangleF(left, top, width, height);
				}
				else if (node.ChildNodes[i].Name == "Opacity")
					Opacity = int.Parse(node.ChildNodes[i].InnerText);
			}
		}


		#region IRectTrackerAction

		[Browsable(false)]
		public IRectTrackerHost RectUIHost
		{
			get
			{
				// Throws if no tracker exists yet; the setter creates one on first use.
				return focusTracker.TrackerUIHost;
			}
			set
			{
				if (focusTracker == null)
					focusTracker = new RectTracker(this, value);
				else
					focusTracker.TrackerUIHost = value;
			}
		}

		[Browsable(false)]
		public System.Drawing.RectangleF Rectf
		{
			get
			{
				return this.shapeRectf;
			}
			set
			{
				this.shapeRectf = value;
				// Keeps the tracker's handles on the shape; writing to shapeRectf directly, as
				// MoveObject does, skips this step.
				if (focusTracker != null)
					FocusTracker.ShapeRectf = value;
			}
		}

		[Browsable(false)]
		public eShapeType ShapeType
		{
			get
			{
				return shapeType;
			}
			set
			{
				this.shapeType = value;
			}
		}

		[Browsable(false)]
		public RectTracker FocusTracker
		{
			get{return this.focusTracker;}
			set{this.focusTracker = value;}
		}


		[Browsable(false)]
		public bool Active
		{
			get{return active;}
			set{active = value;}
		}

		[Browsable(false)]
		public string ShapeName
		{
			get{return Enum.GetName(typeof(eShapeType), this.ShapeType);}
		}
		/// <summary>
		/// Used to blanket all drawings -- drawing objects retain local opacity (requires a conversion to an & of color values)
		/// </summary>
		[
		Description("This global opacity does NOT override local opacity"),
		Category(OPACITY_CAT),
		PropertyOrder(10),
		Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor)),
		TrackerBarParam(0,255,5,false)
		]
		public virtual int Opacity
		{
			get{return opacity;}
			set{opacity = value;}
		}

		

		#endregion

		/// <summary>
		/// Copies only the rectangle and type; opacity and tracker stay as they are.
		/// </summary>
		public virtual void CopyFrom(ShapeObject obj)
		{
			this.Rectf = obj.Rectf;
			this.ShapeType = obj.ShapeType;
		}
		
		public virtual void CloneTo(ShapeObject shape)
		{
			shape.Rectf = this.Rectf;
			shape.ShapeType = this.ShapeType;
			// Needs an existing tracker; after cloning, the copy's tracker reports its actions to
			// the new shape instead of this one.
			shape.FocusTracker = (RectTracker)focusTracker.Clone();
			shape.FocusTracker.TrackerActionHandler = shape;
		}

		public virtual void MouseDown(BaseEditor display, MouseEventArgs e, PointF ptf)
		{
			bool redraw = false;

			// A first click on an inactive shape activates it, syncs the tracker to the current
			// rectangle and repaints so the handles appear.
			if (!Active)
			{
				Active = true;
				FocusTracker.ShapeRectf = Rectf;
				redraw = true;
			}
			FocusTracker.MouseDown(ptf);
			if (redraw)
				display.Invalidate();

			lastMousePoint.X =  e.X;
			lastMousePoint.Y =  e.Y;

			// Re-arms undo so the next drag records one PreShapeChanged before anything changes.
			UndoHandler.GetInstance.EnableUndo = true;
			// initialize user controls
			AppEventDispatch.Instance.FireLabelEvent(this, eLabelAction.ShapeActivated);
		}

		public virtual void MouseUp(BaseEditor display, MouseEventArgs e, PointF ptf)
		{
			if (Active) 
			{	
		       FocusTracker.MouseUp(ptf);
				UndoHandler.GetInstance.EnableUndo = true;
			}
		}

		public virtual void MouseMove(BaseEditor display, MouseEventArgs e, PointF ptf)
		{
			if (Active)  
			{
				if (display.Capture && e.Button == MouseButtons.Left) 
				{
					// EnableUndo works as a once-per-drag latch: the first captured left-button
					// move fires PreShapeChanged and clears it, and later moves skip it until
					// MouseDown or MouseUp sets it again.
					if (UndoHandler.GetInstance.EnableUndo)
					{
						AppEventDispatch.Instance.FireLabelEvent(this, eLabelAction.PreShapeChanged);
						UndoHandler.GetInstance.EnableUndo = false;
					}
					FocusTracker.MouseMove(ptf);
				}
				else
					FocusTracker.SetCursor(ptf);

			}
		}

		public virtual bool PointOnShape(PointF ptf)
		{
			// An active shape counts hits on its tracker, handles included; an inactive one counts
			// only points inside its rectangle.
			if (Active) 
				return FocusTracker.PointOnTracker(ptf);
			return this.Rectf.Contains(ptf);

		}

		/// <summary>
		/// Moves shapeRectf only; the tracker is not updated here.
		/// </summary>
		public virtual void MoveObject(float offsetX, float offsetY)
		{
			// Move the object
			shapeRectf.Offset(offsetX, offsetY);
		}

		public virtual void MoveObject(PointF offset)
		{
			// Move the object
			shapeRectf.Offset(offset);
		}

		public void SetCursorOnHandle(Point clientPt)
		{	
			if (focusTracker != null)
				focusTracker.SetCursorOnHandle(clientPt);
		}

		#region Creation

		public void InitializeShape(BaseEditor display, PointF pt)
		{

			// Starts as a 10 by 10 pixel square converted to inches, then is shifted up and left
			// by its own size plus half a handle, so it ends just above and to the left of the
			// point.
			float width = display.PixelToInch(10);
			float height = display.PixelToInch(10);
			shapeRectf = new RectangleF(pt.X, pt.Y, width, height);
			shapeRectf.Offset((-1f)*(width + display.PixelToInch(RectTracker.HANDLE_SIZE/2)), (-1f)*(height + display.PixelToInch(RectTracker.HANDLE_SIZE/2)));
			focusTracker = new RectTracker(this, display);
			focusTracker.ShapeRectf = shapeRectf;

		}
	
		/// <summary>
		/// The result is stored through Rectf, which also updates the tracker, and returned boxed.
		/// </summary>
		public virtual object ResizeObject(PointF moveSizeOffset, int handleNumber)
		{ 
			Rectf = (RectangleF)ResizeObject(shapeRectf, moveSizeOffset, handleNumber);
			return Rectf;
		}

		public virtual object ResizeObject(RectangleF rect, PointF moveSizeOffset, int handleNumber)
		{ 
			float left = rect.Left;
			float top = rect.Top;
			float right = rect.Right;
			float bottom = rect.Bottom;
			// Handles run clockwise from the top left: 0 top-left, 1 top, 2 top-right, 3 right, 4
			// bottom-right, 5 bottom, 6 bottom-left, 7 left, and each moves only its own edges.
			// For example, handle 4 with offset (0.5, 0.25) on (1, 1, 2, 2) makes right 3.5 and
			// bottom 3.25; any other number leaves the edges unchanged.
			switch(handleNumber)
			{
				case 0:
					left += moveSizeOffset.X;
					top += moveSizeOffset.Y;
					break;
				case 1:
					top += moveSizeOffset.Y;
					break;
				case 2:
					right += moveSizeOffset.X;
					top += moveSizeOffset.Y;
					break;
				case 3:
					right += moveSizeOffset.X;
					break;
				case 4:
					right += moveSizeOffset.X;
					bottom += moveSizeOffset.Y;
					break;
				case 5:
					bottom += moveSizeOffset.Y;
					break;
				case 6:
					left += moveSizeOffset.X;
					bottom += moveSizeOffset.Y;
					break;
				case 7:
					left += moveSizeOffset.X;
					break;
			}
		
			// The tracker turns the four edges into the returned rectangle, so focusTracker must
			// already exist.
			return focusTracker.NormalizedRect(left, top, right, bottom);

		}

		/// <summary>
		/// Records the mouse position on the axes the handle moves: both for corners, only Y for
		/// top and bottom, only X for the sides.
		/// </summary>
		private void UpdateLastPoint(int handleNumber, int x, int y)
		{
			switch(handleNumber)
			{
				case 0: 
				case 2: 
				case 4: 
				case 6: 
					lastMousePoint.X =  x;
					lastMousePoint.Y =  y;
					break;
				case 1: 
				case 5: 
					lastMousePoint.Y = y;
					break;
				case 3: 
				case 7: 
					lastMousePoint.X =  x;
					break;
				}	
		}

		#endregion

		public virtual void CleanUp(){}

		#region Interface _IObjectProperty

		[Browsable(false)]
		public string PropertyName
		{	
			get{return Enum.GetName(typeof(eShapeType), this.ShapeType);}
		}

		#endregion

		/// <summary>
		/// Returns the top-left and bottom-right corners as PointF values.
		/// </summary>
		public virtual ArrayList GetAreaPoints()
		{
			ArrayList list = new ArrayList();
			list.Add(this.Rectf.Location);
 			list.Add(new PointF(this.Rectf.Right, this.Rectf.Bottom));
			return list;
		}

		/// <summary>
		/// Called only by the RectTracker. The Shape as the 'handler' fires off the event.
		/// </summary>
		/// <param name="sender"></param>
		public virtual void TrackerFireActionEvent(object sender)
		{
			// The sender passed in is forwarded unchanged, not replaced by this shape.
			AppEventDispatch.Instance.FireLabelEvent(sender, eLabelAction.ShapeObjectChanged);
		}

		#region Drawings Helpers

		/// <summary>
		/// Clip is swapped for an unbounded Region so handles that reach past the shape are still
		/// drawn, then restored.
		/// </summary>
		protected void DrawTracker(Graphics g)
		{
		
			if (Active)
			{
				Region saveRegion = g.Clip;
				g.Clip = new Region();
				focusTracker.Paint(g);
				g.Clip = saveRegion;
			}
		}

		/// <summary>
		/// Replaces the color's alpha with the global opacity; for example, Opacity 128 makes any
		/// color half transparent.
		/// </summary>
		protected Color OpacityColor(Color c)
		{
			return Color.FromArgb(Opacity, c);
		}

		#endregion	

		#region IClonable Interface

		public abstract object Clone();


		#endregion
	}
}
