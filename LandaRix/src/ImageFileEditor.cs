/*
 * Modal property editor for an image path. It loads the current value into the shared PictureForm
 * instance and shows it over the first open form. The form's path is returned only when the dialog
 * ends with OK.
 */
namespace LandaRix
{
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.Drawing.Design;
	

	public class ImageFileEditor : UITypeEditor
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
                PictureForm.Instance.ImageFilePath = (string)value;
                PictureForm.Instance.ShowDialog(Application.OpenForms[0]);
				if (PictureForm.Instance.DialogResult == DialogResult.OK)
				{
                    return PictureForm.Instance.ImageFilePath;
				}
			}

			// Without an editor service, or when the dialog is cancelled, the old value is
			// returned unchanged.
			return value;
		}
	}

}
