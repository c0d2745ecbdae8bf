/*
 * Points the inherited property grid at the shape or background object that a label event reports
 * as activated.
 */
namespace LandaRix
{
	public class AppProperty : PropertyContainer, ILabelObserver
	{
		public AppProperty()
		{
		}

		public void OnLabelChanged(object sender, LabelEventArgs e)
		{
			if (e.action == eLabelAction.ShapeActivated && sender is ShapeObject)
			{
				PropertyObject = sender;
				return;
			}
			if (e.action == eLabelAction.BgActivated && PropertyObject != sender)
			{
				PropertyObject = sender;
			}
		}
	}
}
