/*
 * A property panel for the template editor. It shows whatever property the editor reports as
 * active, and after a grid edit it notifies registered ITemplatePropertyObserver instances before
 * refreshing the grid.
 */
using System;
using System.Windows.Forms;

namespace LandaRix
{
	public class TemplateProperty : PropertyContainer, ITemplateEditorObserver
	{
		private delegate void TemplatePropertyEventHandler(object sender, EventArgs e);

		private event TemplatePropertyEventHandler tpEvent;

		public TemplateProperty()
		{
		}

		public void AddObserver(ITemplatePropertyObserver observer)
		{
			tpEvent += new TemplatePropertyEventHandler(observer.OnTemplatePropertyChanged);
		}

		public void RemoveObserver(ITemplatePropertyObserver observer)
		{
			// Removal works because a new delegate for the same observer and method compares equal
			// to the one that was added.
			tpEvent -= new TemplatePropertyEventHandler(observer.OnTemplatePropertyChanged);
		}

		public void FireTemplatePropertyChanged(object sender)
		{
			if (tpEvent != null)
			{
				tpEvent(sender, EventArgs.Empty);
			}
		}

		protected override void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
		{
			if (tpEvent != null)
			{
				// The grid is refreshed only when at least one observer is registered.
				tpEvent(this, EventArgs.Empty);
				propertyGrid.Refresh();
			}
		}

		public void OnTemplateEditorChanged(object sender, EventArgs e)
		{
			// The cast throws if the sender is not a TemplateEditor. The check below catches only
			// a null sender.
			TemplateEditor editor = (TemplateEditor)sender;
			if (editor != null)
			{
				PropertyObject = editor.GetActiveProperty();
				// Mono's grid does not redraw the values of the object it already shows.
				propertyGrid.Refresh();
			}
		}
	}
}
