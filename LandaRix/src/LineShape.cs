/*
 * A straight-line shape held as two endpoints with a color, width and dash style. ReadData and
 * WriteData store these as child elements next to the base object data. Paint draws the segment
 * and, on screen, the tracker handles. The Move and Resize methods shift one or both endpoints,
 * and PointOnShape tests hits against those endpoints, or against the tracker while the line is
 * active.
 */
namespace LandaRix
{
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.ComponentModel;
	using System.Xml;
	using System.Drawing.Design;


	[TypeConverter(typeof(PropertySorter))]
	public class LineShape : ShapeObject
	{
		private Color lineColor = Color.Black;	// default to Black
		private int lineWidth = 1;                  // default to 1.0 W&H 
		private DashStyle lineStyle;              // default to Solid
		private PointF startPointF, endPointF;    // Beginning and Ending points in cordinates

		public LineShape()
		{
			ShapeType = eShapeType.Line;
			// A line read from a file or cloned gets its handles and moves as a drawn line does.
			focusTracker = new LineFocusTracker(this, null);
		}

		/// <summary>
		/// Starts as a zero-length line at pt, so both endpoints coincide until one is moved; the
		/// new line is active and its tracker is bound to display.
		/// </summary>
		public LineShape(BaseEditor display, PointF pt)
		{
			ShapeType = eShapeType.Line;

			startPointF = new PointF(pt.X, pt.Y);
			endPointF = new PointF(pt.X, pt.Y);
			focusTracker = new LineFocusTracker(this, display);
			Active = true;
		}

		/// <summary>
		/// Unknown child elements are skipped and missing ones leave the current values. Malformed
		/// numbers make Int32.Parse or Single.Parse throw, and a LineWidth outside 1 to 20 is
		/// dropped by the property setter.
		/// </summary>
		public override void ReadData(XmlNode node)
		{
			ReadObjectData(node);

			for (int i = 0; i < node.ChildNodes.Count; i++)
			{
				if (node.ChildNodes[i].Name == "LineColor")
				{
					// Color is stored as its signed ARGB integer, for example opaque black as
					// -16777216.
					this.LineColor = Color.FromArgb(Int32.Parse(node.ChildNodes[i].InnerText));
				}
				else if (node.ChildNodes[i].Name == "LineWidth")
				{
					this.LineWidth = Int32.Parse(node.ChildNodes[i].InnerText);
				}
				else if (node.ChildNodes[i].Name == "LineStyle")
				{
					this.LineStyle = (DashStyle)Enum.Parse(typeof(DashStyle), node.ChildNodes[i].InnerText);
				}
				else if (node.ChildNodes[i].Name == "StartPoint")
				{
					float X = Single.Parse(node.ChildNodes[i].Attributes.GetNamedItem("X").Value);
					float Y = Single.Parse(node.ChildNodes[i].Attributes.GetNamedItem("Y").Value);
					this.startPointF = new PointF(X, Y);
				}
				else if (node.ChildNodes[i].Name == "EndPoint")
				{
					float X = Single.Parse(node.ChildNodes[i].Attributes.GetNamedItem("X").Value);
					float Y = Single.Parse(node.ChildNodes[i].Attributes.GetNamedItem("Y").Value);
					this.endPointF = new PointF(X, Y);
				}
			}
		}

		public override XmlNode WriteData(XmlDocument doc)
		{
			// The element is named after the ShapeType enum value, and the color, width, style and
			// both points follow as children.
			XmlNode shapenode = doc.CreateElement(Enum.GetName(typeof(eShapeType), this.ShapeType));

			WriteObjectData(doc, shapenode);


			XmlNode node = doc.CreateElement("LineColor");
			node.InnerText = string.Format("{0}", this.LineColor.ToArgb());
			shapenode.AppendChild(node);

			node = doc.CreateElement("LineWidth");
			node.InnerText = string.Format("{0}", this.LineWidth);
			shapenode.AppendChild(node);

			node = doc.CreateElement("LineStyle");
			node.InnerText = Enum.GetName(typeof(DashStyle), this.LineStyle);
			shapenode.AppendChild(node);

			node = doc.CreateElement("StartPoint");
			XmlAttribute att = doc.CreateAttribute("X");
			// Coordinates keep two decimals, so 1.234 is written as 1.23 and reads back rounded.
			att.Value = string.Format("{0:F2}", startPointF.X);
			node.Attributes.Append(att);
			att = doc.CreateAttribute("Y");
			att.Value = string.Format("{0:F2}", startPointF.Y);
			node.Attributes.Append(att);
			shapenode.AppendChild(node);

			node = doc.CreateElement("EndPoint");
			att = doc.CreateAttribute("X");
			att.Value = string.Format("{0:F2}", endPointF.X);
			node.Attributes.Append(att);
			att = doc.CreateAttribute("Y");
			att.Value = string.Format("{0:F2}", endPointF.Y);
			node.Attributes.Append(att);
			shapenode.AppendChild(node);

			return shapenode;
		}

		public override void Paint(Graphics g, eDrawMode drawMode)
		{
			// The pixel width is converted with UnitConverter.PixelToInch and scaled by the
			// page-to-device factor of g. The pen is disposed once the line is drawn.
			Pen pen = new Pen(OpacityColor(this.LineColor), UnitConverter.PixelToInch(this.LineWidth) * BaseEditor.PageToDeviceScale(g));
			pen.DashStyle = this.LineStyle;
			g.DrawLine(pen, startPointF.X, startPointF.Y, endPointF.X, endPointF.Y);
			pen.Dispose();

			// Tracker handles are drawn only in screen mode.
			if (drawMode == eDrawMode.DrawOnScreen)
				base.DrawTracker(g);
		}

		public override object Clone()
		{
			// The copy is built through the parameterless constructor, so its tracker has no
			// display, and only the line fields set in CloneTo carry over.
			LineShape shape = new LineShape();
			CloneTo(shape);
			return shape;
		}

		public override void CloneTo(ShapeObject obj)
		{
			LineShape line = (LineShape)obj;
			line.ShapeType = this.ShapeType;
			line.LineColor = this.LineColor;
			line.LineWidth = this.LineWidth;
			line.LineStyle = this.LineStyle;
			line.StartPoint = this.StartPoint;
			line.EndPoint = this.EndPoint;
		}

		public override void CopyFrom(ShapeObject obj)
		{
			// For any other shape type this does nothing.
			if (!(obj is LineShape))
				return;

			base.CopyFrom(obj);

			float offset = UnitConverter.PixelToInch(15);
			MoveObject(offset, offset);

			LineShape line = (LineShape)obj;
			this.ShapeType = line.ShapeType;
			this.LineColor = line.LineColor;
			this.LineWidth = line.LineWidth;
			this.LineStyle = line.LineStyle;
			this.StartPoint = line.StartPoint;
			this.EndPoint = line.EndPoint;
		}

		public override System.Collections.ArrayList GetAreaPoints()
		{
			// Holds the start point first and then the end point, as boxed PointF values.
			ArrayList alist = new ArrayList();

			alist.Add(this.startPointF);
			alist.Add(this.endPointF);

			return alist;
		}

		/// <summary>
		/// Both endpoints move by the same offset; for example, (1,2)-(3,4) moved by (0.5,0)
		/// becomes (1.5,2)-(3.5,4).
		/// </summary>
		public override void MoveObject(float offsetX, float offsetY)
		{
			PointF[] t = new PointF[2];
			t[0] = startPointF;
			t[1] = endPointF;

			t[0].X += offsetX;
			t[0].Y += offsetY;

			t[1].X += offsetX;
			t[1].Y += offsetY;


			startPointF = t[0];
			endPointF = t[1];
		}

		public override void MoveObject(PointF offset)
		{
			MoveObject(offset.X, offset.Y);
		}


		/// <summary>
		/// Handle 0 moves the start point and any other number moves the end point. The moved point
		/// is returned; for example, end (3,4) with offset (1,-1) gives (4,3).
		/// </summary>
		public override object ResizeObject(PointF moveSizeOffset, int handleNumber)
		{
			PointF handle;
			if (handleNumber == 0)//start point
			{
				handle = this.startPointF;
			}
			else
			{
				handle = this.endPointF;
			}

			handle.X += moveSizeOffset.X;
			handle.Y += moveSizeOffset.Y;

			if (handleNumber == 0)//start point
			{
				startPointF = handle;
			}
			else
			{
				endPointF = handle;
			}

			return handle;
		}
		

		/// <summary>
		/// An active line is hit-tested through its tracker, and an inactive one through
		/// LineFocusTracker.PointOnLine on the segment between its endpoints.
		/// </summary>
		public override bool PointOnShape(PointF ptf)
		{
			if (this.Active)
				return FocusTracker.PointOnTracker(ptf);
			else
				return LineFocusTracker.PointOnLine(ptf, startPointF, endPointF);
		}

		[Browsable(false)]
		public override RectangleF ShapeBounds
		{
			// Lines report an empty rectangle rather than a box around their endpoints.
			get
			{
				return RectangleF.Empty;
			}
		}

		[Browsable(false)]
		public PointF StartPoint
		{
			get
			{
				return this.startPointF;
			}
			// The setter does no validation, so Paint and hit testing use the new value directly.
			set
			{
				this.startPointF = value;
			}
		}

		[Browsable(false)]
		public PointF EndPoint
		{
			get
			{
				return this.endPointF;
			}
			set
			{
				this.endPointF = value;
			}
		}


		[Editor(typeof(PropertyTrackBarEditor), typeof(UITypeEditor))]
		[TrackerBarParam(0, 20, 5, false)]
		[Category(LINE_CAT)]
		[PropertyOrder(10)]
		public int LineWidth
		{
			get
			{
				return lineWidth;
			}
			// Values outside 1 to 20 are ignored without notice, so setting 0 or 25 keeps the
			// previous width.
			set
			{
				if (value >= 1 && value <= 20)
					lineWidth = value;
			}
		}

		[Editor(typeof(PropertyColorEditor), typeof(UITypeEditor))]
		[Category(LINE_CAT)]
		[PropertyOrder(12)]
		public Color LineColor
		{
			get
			{
				return this.lineColor;
			}
			set
			{
				this.lineColor = value;
			}
		}

		[Editor(typeof(PropertyLineStyleEditor), typeof(UITypeEditor))]
		[Category(LINE_CAT)]
		[PropertyOrder(14)]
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
	}
}
