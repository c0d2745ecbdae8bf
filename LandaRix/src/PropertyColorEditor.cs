/*
 * Lets a property grid edit Color values in a modal ColorDialog and paint a swatch of the colour.
 * EditValue opens the dialog only when the host supplies an IWindowsFormsEditorService. It starts
 * from the current colour with the full panel open. If the user cancels, or there is no service,
 * it returns the value it was given unchanged. PaintValue fills the grid's bounds with a solid
 * brush of that colour.
 */
namespace LandaRix
{
	using System.Drawing;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.Drawing.Design;


	/// <summary>
	/// Property-grid editor for Color values: a ColorDialog, and a swatch of the colour in the grid.
	/// </summary>
	public class PropertyColorEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService srv = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (srv != null)
			{
				ColorDialog dialog = new ColorDialog();
				dialog.Color = (Color)value;
				dialog.FullOpen = true;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					return dialog.Color;
				}
			}

			return value;
		}

		public override bool GetPaintValueSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override void PaintValue(PaintValueEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush((Color)e.Value))
			{
				e.Graphics.FillRectangle(brush, e.Bounds);
			}
		}
	}

}
