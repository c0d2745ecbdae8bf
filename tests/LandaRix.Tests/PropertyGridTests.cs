/*
 * Checks two property-grid pieces without a live grid: the order in which TextObject's type
 * converter lists its properties, and the bound PropertyTrackBarEditor puts on an edited value,
 * driven through a small stub context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using LandaRix;
using Xunit;

namespace LandaRix.Tests
{
	public class PropertyGridTests
	{
		// Stands in for the property grid's edit context and drop-down service; the drop-down
		// closes at once.
		private class GridContext : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			public PropertyDescriptor PropertyDescriptor { get; set; }
			public IContainer Container => null;
			public object Instance => null;
			public void OnComponentChanged() { }
			public bool OnComponentChanging() => true;
			/// <summary>
			/// Handing back this object for every service means an editor that asks for
			/// IWindowsFormsEditorService gets this stub.
			/// </summary>
			public object GetService(Type serviceType) => this;
			public void CloseDropDown() { }
			/// <summary>
			/// Returns at once, so an editor that opens a drop-down goes straight on to return its
			/// value with no user input.
			/// </summary>
			public void DropDownControl(Control control) { }
			public DialogResult ShowDialog(Form dialog) => DialogResult.OK;
		}

		[Fact]
		public void SorterListsPropertiesByPropertyOrderThenByName()
		{
			// Declared as WarpStyle (12), WarpEffect (14), TextDistortion (14).
			TextObject text = new TextObject();
			List<string> names = new List<string>();
			foreach (PropertyDescriptor p in TypeDescriptor.GetConverter(text).GetProperties(text))
			{
				// Only the Warp category is kept, so the check covers the order among properties
				// of equal and differing PropertyOrder in one group.
				if (p.Category == "Warp")
					names.Add(p.Name);
			}
			// WarpStyle (12) sorts first; the two at 14 tie and fall back to name order, which
			// puts TextDistortion before WarpEffect.
			Assert.Equal(new[] { "WarpStyle", "TextDistortion", "WarpEffect" }, names);
		}

		[Fact]
		public void TrackBarEditorClampsValueAboveRange()
		{
			RectangleShape shape = new RectangleShape();
			GridContext context = new GridContext();
			context.PropertyDescriptor = TypeDescriptor.GetProperties(shape)["LineWidth"];
			// The editor learns which property it edits from the context's descriptor; 35 is
			// expected back as 20.
			Assert.Equal(20, new PropertyTrackBarEditor().EditValue(context, context, 35));
		}
	}
}
