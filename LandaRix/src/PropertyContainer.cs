/*
 * A panel docked on the right that stacks a painted caption strip above a PropertyGrid. Assigning
 * PropertyObject loads the grid and retitles the caption. Any value edited in the grid then makes
 * AppEventDispatch tell label observers to update the display. On resize, the caption width and
 * grid size are matched to the panel again.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LandaRix
{
	public class PropertyContainer : Panel
	{
		private System.ComponentModel.IContainer components;
		protected PropertyGrid propertyGrid;
		private PropertyCaption caption;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the caption and grid that the constructor relies on. It has to run before any
		/// event is hooked, because both fields are null until then.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			caption = new PropertyCaption();
			propertyGrid = new PropertyGrid();
			this.SuspendLayout();
			caption.SuspendLayout();
			propertyGrid.SuspendLayout();
			this.Controls.Add(caption);
			this.Controls.Add(propertyGrid);
			caption.Dock = DockStyle.Top;
			propertyGrid.CommandsVisibleIfAvailable = true;
			propertyGrid.Location = new Point(0, caption.Height);
			propertyGrid.Size = new Size(200, 500);
			propertyGrid.TabIndex = 1;
			propertyGrid.Text = "Property";
			propertyGrid.ToolbarVisible = false;
			propertyGrid.Dock = DockStyle.Fill;
			propertyGrid.PropertySort = PropertySort.Categorized;
			this.Dock = DockStyle.Right;
			caption.PerformLayout();
			propertyGrid.ResumeLayout();
			this.PerformLayout();
		}

		public PropertyContainer()
		{
			InitializeComponent();
			// Edits are routed to a virtual handler so that subclasses can replace the
			// notification.
			propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(OnPropertyValueChanged);
			propertyGrid.Font = SystemFonts.MessageBoxFont;
		}

		protected override void OnResize(EventArgs eventargs)
		{
			base.OnResize(eventargs);
			caption.AdjustSize();
			propertyGrid.Size = this.ClientSize;
			caption.PerformLayout();
			caption.Invalidate();
		}

		protected virtual void OnPropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Every grid edit triggers a display update, and this panel is passed as the sender.
			AppEventDispatch.Instance.FireLabelEvent(this, eLabelAction.UpdateDisplay);
		}

		public virtual object PropertyObject
		{
			get { return propertyGrid.SelectedObject; }
			set
			{
				propertyGrid.SelectedObject = value;
				// The title comes from the object's name. For example, a PropertyName of "Circle"
				// gives "Circle Property", while null or any other object gets the generic title.
				if (value is IObjectProperty)
				{
					IObjectProperty objectProperty = (IObjectProperty)value;
					caption.Text = objectProperty.PropertyName + " Property";
				}
				else
				{
					caption.Text = "Object Property Panel";
				}
				caption.PerformLayout();
				caption.Invalidate();
			}
		}

		public class PropertyCaption : Control
		{
			public PropertyCaption()
			{
				this.Size = new Size(200, 20);
				MinimumSize = new Size(0, 20);
				Text = "Properties";
			}

			public void AdjustSize()
			{
				// Needs a parent. It stretches the strip to the parent's width and keeps the
				// height fixed at 20.
				this.Size = new Size(Parent.ClientSize.Width, 20);
			}

			protected override void OnPaint(PaintEventArgs e)
			{
				Graphics graphics = e.Graphics;
				Font font = new Font("Arial", 10f, FontStyle.Regular);
				graphics.SmoothingMode = SmoothingMode.AntiAlias;
				LinearGradientBrush gradientBrush = new LinearGradientBrush(
					new Point(0, Height / 2), new Point(Width, Height / 2),
					SystemColors.ActiveCaption, SystemColors.GradientActiveCaption);
				graphics.FillRectangle(gradientBrush, 0, 0, ClientSize.Width, ClientSize.Height);
				gradientBrush.Dispose();
				SizeF textSize = graphics.MeasureString(Text, font);
				// Centres the text vertically. For example, a height of 20 and a measured text
				// height of 16 give top = 2.
				float top = (ClientSize.Height - textSize.Height) / 2f;
				using (SolidBrush textBrush = new SolidBrush(SystemColors.ActiveCaptionText))
					graphics.DrawString(Text, font, textBrush, 5f, top);
				font.Dispose();
				using (Pen pen = new Pen(SystemColors.ControlDark, 1f))
					graphics.DrawLine(pen, 0, ClientSize.Height - 1, ClientSize.Width, ClientSize.Height - 1);
			}
		}
	}
}
