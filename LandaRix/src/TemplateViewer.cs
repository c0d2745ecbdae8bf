/*
 * Shows a preview of a whole template sheet, with every label drawn as an outline at its position
 * on the page. LoadTemplate reads a TemplateDocument from a file and hands it to SetData. SetData
 * takes the page size from the sheet and calls Reposition. Reposition scales the page to fit,
 * sizes the control to that page and centres it in its parent. OnPaint applies the same page
 * scaling and draws each label node.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace LandaRix
{
	public class TemplateViewer : BaseEditor
	{
		/// <summary>
		/// Page size is SheetSize divided by 100, shared by OnPaint and Reposition for scaling.
		/// </summary>
		protected float pageWidth;
		protected float pageHeight;
		protected bool showDisabledLabel;
		protected bool drawOuterBorder;

		#region Constructor
		public TemplateViewer() : base()
		{
			this.Font = new Font("Arial", 16);
		}
		#endregion	// Constructor

		public void LoadTemplate(string filename)
		{
			try 
			{
				TemplateDocument doc = new TemplateDocument();
				// Events are turned off before FileOpen, so loading does not raise document
				// events.
				doc.EnableFireEvent = false;
				doc.FileOpen(filename);
				doc.TemplateFilename = filename;
				SetData(doc);
				Invalidate();
			} 
			catch (System.Exception err) 
			{
				// Any failure while opening shows this message; SetData is never reached, so the
				// previous document stays displayed.
				MessageBox.Show(LandaRix.Properties.Settings.Default.MsgOpenFailed + "\n" + err.Message,
					LandaRix.Properties.Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		public string TemplateFile
		{
			get 
			{
				if (LabelDocument == null)
				{
					return null;
				}

				return LabelDocument.TemplateFilename;
			}
		}

		public override void SetData(TemplateDocument data)
		{
			LabelDocument = data;
			// Fit-to-window is forced on each time a document is set.
			graphicsOption.ViewFitToWindow = true;

			OuterLabelMargin = 0.0f;

			PageSetupDialog dlg = new PageSetupDialog();
			PrintDocument printDoc = new PrintDocument();
			dlg.Document = printDoc;
			pageWidth = dlg.PrinterSettings.DefaultPageSettings.Bounds.Width / 100.0f;
			pageHeight = dlg.PrinterSettings.DefaultPageSettings.Bounds.Height / 100.0f;

			// For example, a SheetSize of 850 by 1100 becomes a page of 8.5 by 11.
			pageHeight = data.SheetSize.Height / 100.0f;
			pageWidth = data.SheetSize.Width / 100.0f;

			// Must come after the page size is set, because Reposition sizes the control from it.
			this.Reposition();
		}

		#region Overridden Events
		protected override void OnPaint(PaintEventArgs e)
		{
			if (LabelDocument == null)
			{
				return;
			}

			Graphics g = e.Graphics;

			GraphicsState state = g.Save();

			g.SmoothingMode = SmoothingMode.AntiAlias;

			// Drawn before ScaleToPageSize, so the etched border follows the client edge in device
			// pixels.
			ControlPaint.DrawBorder3D(g, ClientRectangle,
				Border3DStyle.Etched);

			ScaleToPageSize(g, pageWidth, pageHeight);

			foreach (LabelNode node in LabelDocument)
			{
				DrawLabelLayout(g, node, Color.White, Color.Black, Properties.Settings.Default.LabelControlBgColor);
			}
			g.Restore(state);
		}

		protected void DrawLabelLayout(
			System.Drawing.Graphics g, 
			LabelNode label,
			System.Drawing.Color backColor,
			System.Drawing.Color borderColor,
			System.Drawing.Color centerColor)
		{
			RectangleF r = new RectangleF(label.Left, label.Top, label.Width, label.Height);
			if (label.LabelGeometry == eLabelGeometry.Round)
			{
				using (SolidBrush brush = new SolidBrush(backColor))
					g.FillEllipse(brush,
						r);
				using (Pen pen = new Pen(borderColor, UnitConverter.PixelToInch(1)))
					g.DrawEllipse(pen,
						r);

				// The hole is centred on the label: Left 1, Width 4 and a spindle of 1.5 give x =
				// 1 + 2 − 0.75 = 2.25.
				r = new RectangleF(
					label.Left + label.Width / 2 - label.SpindleHoleDiameter / 2,
					label.Top + label.Height / 2 - label.SpindleHoleDiameter / 2,
					label.SpindleHoleDiameter,
					label.SpindleHoleDiameter);
				using (SolidBrush brush = new SolidBrush(centerColor))
					g.FillEllipse(
						brush,
						r);

				r = new RectangleF(
					label.Left + label.Width / 2 - label.CenterHoleDiameter / 2,
					label.Top + label.Height / 2 - label.CenterHoleDiameter / 2,
					label.CenterHoleDiameter,
					label.CenterHoleDiameter);
				using (Pen pen = new Pen(borderColor, UnitConverter.PixelToInch(1)))
					g.DrawEllipse(
						pen,
						r);

				// Draws a ring DisplayMargin outside the label, in the back colour.
				if (drawOuterBorder)
				{
					RectangleF r2 = new RectangleF(label.Left, label.Top, label.Width, label.Height);
					r2.Inflate(DisplayMargin, DisplayMargin);
					using (Pen pen = new Pen(backColor, UnitConverter.PixelToInch(1)))
						g.DrawEllipse(pen,	r2);
				}
			}
			else
			{
				// Rectangular labels get only a fill and a border, with no holes.
				using (SolidBrush brush = new SolidBrush(backColor))
					g.FillRectangle(brush, r);
				using (Pen pen = new Pen(borderColor, UnitConverter.PixelToInch(1)))
					g.DrawRectangle(pen, r.Left, r.Top, r.Width, r.Height);
			}
		}

		protected override void OnParentSizeChanged(object sender, System.EventArgs e)
		{
			Reposition();
		}

		/// <summary>
		/// Replaces the default background with the configured colour and does not call the base
		/// method.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.FillRectangle(new SolidBrush(Properties.Settings.Default.LabelControlBgColor),
				this.ClientRectangle);
		}
		#endregion
		public void Reposition()
		{
			if (this.Parent == null)
			{
				return;
			}

			Graphics g = this.CreateGraphics();
			// For example, a page 8.5 wide at 96 DPI with scale 0.5 gives a control 408 pixels
			// wide.
			float scale = ScaleToPageSize(g, pageWidth, pageHeight);
			float height = pageHeight * g.DpiY * scale;
			float width = pageWidth * g.DpiX * scale;
			g.Dispose();
            
			// Dock and Anchor are cleared so the parent's layout does not override the explicit
			// size and location set below.
			Dock = DockStyle.None;
			Anchor = AnchorStyles.None;

			Width = (int)width;
			Height = (int)(height);

			Point pt = System.Drawing.Point.Empty;

			// With a parent 600 wide and a control 408 wide, X is 96; a control as wide as its
			// parent or wider is pinned at 0 rather than given a negative offset.
			if (this.Width >= this.Parent.Width)
			{
				pt.X = 0;
			}
			else
			{
				pt.X = (this.Parent.Width - this.Width)/2;
			}

			if (this.Height >= this.Parent.Height)
			{
				pt.Y = 0;
			}
			else
			{
				pt.Y = (this.Parent.Height - this.Height)/2;
			}

			this.Location = pt;
			Parent.PerformLayout();
			Invalidate();
		}
	}
}
