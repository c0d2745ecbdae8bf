/*
 * Carries document and label notifications from senders to registered observers through one shared
 * dispatcher. DocEventArgs pairs an eDocAction with an optional payload, and LabelEventArgs pairs
 * an eLabelAction with an optional WorkspaceController. AppEventDispatch keeps two private
 * multicast events that observers join and leave through their interfaces. The Fire methods build
 * the argument object and call every subscriber synchronously, in registration order, and do
 * nothing when no one is registered.
 */
using System;

namespace LandaRix
{
	public class DocEventArgs : EventArgs
	{
		public object actionData = null;
		public eDocAction action = eDocAction.None;

		public DocEventArgs(eDocAction action)
		{
			this.action = action;
		}
		public DocEventArgs(eDocAction action, object actionData)
		{
			this.action = action;
			this.actionData = actionData;
		}
	}

	public class LabelEventArgs : EventArgs
	{
		public eLabelAction action = eLabelAction.None;
		public WorkspaceController wsController = null;
		public LabelEventArgs(eLabelAction action)
		{
			this.action = action;
		}
		public LabelEventArgs(eLabelAction action, WorkspaceController ws)
		{
			this.action = action;
			this.wsController = ws;
		}
	}

	/// <summary>
	/// Summary description for AppEventDispatch.
	/// </summary>
	public class AppEventDispatch
	{
		private delegate void DocEventHandler(object sender, DocEventArgs e);
		private delegate void LabelEventHandler(object sender, LabelEventArgs e);
		private event DocEventHandler docEvent;
		private event LabelEventHandler labelEvent;
		/// <summary>
		/// Created once when the type initializes; the private constructor means no other instance
		/// is built, and Instance returns this field.
		/// </summary>
		public static AppEventDispatch appEventRouter = new AppEventDispatch();

		public static AppEventDispatch Instance
		{
			get{return appEventRouter;}
		}

		private AppEventDispatch()
		{
		
		}
		
		/// <summary>
		/// Registers an IDocObserver to be notified of document events.
		/// </summary>
		/// <param name="observer"></param>
		public void AddDocObserver(IDocObserver observer)
		{
			docEvent += new DocEventHandler(observer.OnDocChanged);
		}


		public void RemoveDocObserver(IDocObserver observer)
		{
			// Removal works because a new delegate to the same method on the same observer
			// compares equal to the one added; removing an observer that was never added changes
			// nothing.
			docEvent -= new DocEventHandler(observer.OnDocChanged);
		}

		public void FireDocEvent(object sender, eDocAction action)
		{
			if (docEvent != null)
				docEvent(sender, new DocEventArgs(action));
		}
		public void FireDocEvent(object sender, eDocAction action, object data)
		{
			if (docEvent != null)
				docEvent(sender, new DocEventArgs(action, data));
		}
		public void AddLabelObserver(ILabelObserver observer)
		{
			labelEvent += new LabelEventHandler(observer.OnLabelChanged);
		}


		public void RemoveLabelObserver(ILabelObserver observer)
		{
			labelEvent -= new LabelEventHandler(observer.OnLabelChanged);
		}

		public void FireLabelEvent(object sender, eLabelAction action)
		{
			if (labelEvent != null)
				labelEvent(sender, new LabelEventArgs(action));
		}
	}
}
