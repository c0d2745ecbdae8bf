/*
 * Drop-down property editor for eTextAlignment that shows a TextAlignCombo preset to the current
 * value and returns its selection.
 */
namespace LandaRix
{
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.Drawing.Design;


	public class PropertyTextAlignEditor : UITypeEditor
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
				TextAlignCombo combo = new TextAlignCombo();
				combo.SelectedStyle = (eTextAlignment)value;
				// DropDownControl blocks until the drop-down closes, so the selection read next is
				// the final choice.
				srv.DropDownControl(combo);
				
				return combo.SelectedStyle;
			}

			return value;
		}
	}

}
