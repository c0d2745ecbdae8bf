namespace LandaRix
{
	using System;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.Drawing.Design;


	/// <summary>
	/// Property-grid drop-down track bar for int properties marked with TrackerBarParam.
	/// </summary>
	public class PropertyTrackBarEditor : UITypeEditor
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
				TrackerBarParamAttribute param = (TrackerBarParamAttribute)context.PropertyDescriptor.Attributes[typeof(TrackerBarParamAttribute)];
				TrackBar trackBar = new TrackBar();
				trackBar.Minimum = param.Minimum;
				trackBar.Maximum = param.Maximum;
				trackBar.SmallChange = param.Step;
				trackBar.LargeChange = param.Step;
				trackBar.TickFrequency = param.Step;
				// TrackBar throws on a value outside its range, so the value is clamped first.
				trackBar.Value = Math.Max(param.Minimum, Math.Min(param.Maximum, (int)value));
				srv.DropDownControl(trackBar);
				return trackBar.Value;
			}

			return value;
		}
	}

}
