/*
 * Lets a property grid edit a string in a drop-down multi-line text box 120 pixels high. EditValue
 * seeds the box with the current value and waits in DropDownControl until the grid closes the
 * drop-down. It then returns whatever text the box holds, even when nothing changed. Without an
 * editor service the value passes through unchanged.
 */
namespace LandaRix
{
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.Drawing.Design;


	/// <summary>
	/// Property-grid drop-down multi-line text box; the text is taken when the drop-down closes.
	/// </summary>
	public class PropertyTextEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			IWindowsFormsEditorService srv = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (srv != null)
			{
				TextBox textBox = new TextBox();
				textBox.Multiline = true;
				textBox.AcceptsReturn = true;
				textBox.ScrollBars = ScrollBars.Vertical;
				textBox.Height = 120;
				// A null value shows as an empty box, so closing it returns an empty string rather
				// than null.
				textBox.Text = (string)value;
				// There is no cancel path: the box's text is returned however the drop-down
				// closed.
				srv.DropDownControl(textBox);
				return textBox.Text;
			}

			return value;
		}
	}

}
