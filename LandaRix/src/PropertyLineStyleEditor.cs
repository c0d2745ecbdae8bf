/*
 * Lets a property grid edit a DashStyle value through a drop-down, owner-drawn list box. EditValue
 * fills the list from DashStyleConverter's standard values, waits in DropDownControl until a click
 * or the grid closes the drop-down, and returns the picked style. LineStyleList_DrawItem paints
 * each row as a two-pixel line in its own style. With no editor service, or with nothing selected,
 * the incoming value comes back unchanged.
 */
namespace LandaRix
{
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.Windows.Forms.Design;
	using System.ComponentModel;
	using System.Drawing.Design;


	/// <summary>
	/// Property-grid drop-down list of the DashStyle values (Custom left out, as DashStyleConverter
	/// lists them), each drawn as a line sample.
	/// </summary>
	public class PropertyLineStyleEditor : UITypeEditor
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
				ListBox list = new ListBox();
				list.DrawMode = DrawMode.OwnerDrawFixed;
				list.ItemHeight = 20;
				list.BorderStyle = BorderStyle.None;
				foreach (object style in new DashStyleConverter(typeof(DashStyle)).GetStandardValues(context))
				{
					list.Items.Add(style);
				}
				// Height is the row height times the item count, so every style shows without a
				// scroll bar.
				list.Height = list.ItemHeight * list.Items.Count;
				// The current style is highlighted when it is one of the listed values.
				list.SelectedItem = value;
				list.DrawItem += new DrawItemEventHandler(LineStyleList_DrawItem);
				// A click picks the style and closes the drop-down.
				list.Click += delegate { srv.CloseDropDown(); };
				// DropDownControl returns only after the drop-down closes, so SelectedItem below
				// holds the final pick.
				srv.DropDownControl(list);

				if (list.SelectedItem != null)
					return list.SelectedItem;
			}

			return value;
		}

		private void LineStyleList_DrawItem(object sender, DrawItemEventArgs e)
		{
			// An index of -1 means there is no item to paint.
			if (e.Index == -1)
				return;

			e.DrawBackground();

			// y is the row's vertical middle: a row at Top 40 and height 20 gives y = 50.
			int y = e.Bounds.Top + e.Bounds.Height / 2;
			using (Pen pen = new Pen(e.ForeColor, 2))
			{
				// The list holds DashStyle values, so the item unboxes straight into the pen's
				// style.
				pen.DashStyle = (DashStyle)((ListBox)sender).Items[e.Index];
				e.Graphics.DrawLine(pen, e.Bounds.Left + 4, y, e.Bounds.Right - 4, y);
			}
		}
	}

}
