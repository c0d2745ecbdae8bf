/*
 * Turns toolbar clicks into eTemplateMenuAction values and sends them to observers.
 * InitializeComponent builds the buttons, and SetupEvents hooks most of them to small handlers
 * that call FireMenuEvent; FireMenuEvent passes the action to the menuEventHandler delegate, which
 * AddObserver and RemoveObserver fill. The Add Label button instead opens a popup that
 * CreatePopupMenu builds in code, and its three items reach FireMenuEvent through
 * NewLabelPopupHandler. Control also flows the other way: callers hand the editor to
 * OnLabelChanged, which reads its document and zoom flags to grey out buttons. InitializeComponent
 * has to run first, because the styling, event wiring and popup code all use the button fields it
 * creates.
 */
namespace LandaRix
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;


	/// <summary>
	/// Toolbar for the template editor; every button and popup item is turned into an
	/// eTemplateMenuAction and passed to the registered observers.
	/// </summary>
	public class TemplateToolStrip : System.Windows.Forms.ToolStrip
	{
		/// <summary>
		/// These fields stay null until InitializeComponent assigns them, so no method that touches
		/// them may run before it.
		/// </summary>
		private System.Windows.Forms.ToolStripButton tsNewTemplate;
		private System.Windows.Forms.ToolStripButton tsNewRoundLabel;
		private System.Windows.Forms.ToolStripButton tsSave;
		private System.Windows.Forms.ToolStripButton tsSaveAs;
		private System.Windows.Forms.ToolStripButton tsPrint;
		private System.Windows.Forms.ToolStripButton tsDelete;
		private System.Windows.Forms.ToolStripButton tsOpenTemplate;
		private System.Windows.Forms.ToolStripButton tsZoomIn;
		private System.Windows.Forms.ToolStripButton tsZoomOut;
		private System.Windows.Forms.ToolStripSeparator tsSeparator1;
		private System.Windows.Forms.ToolStripSeparator tsSeparator2;
		private System.Windows.Forms.ToolStripButton tsSelectAll;

		/// <summary>
		/// This menu is not part of the toolbar's Items; the only place it is shown is
		/// tsNewRoundLabel_Click.
		/// </summary>
		private System.Windows.Forms.ContextMenuStrip newLabelMenu;
		private System.Windows.Forms.ToolStripMenuItem newRegularLabel;
		private System.Windows.Forms.ToolStripMenuItem newSmallLabel;
		private System.Windows.Forms.ToolStripMenuItem newRectLabel;
		private System.Windows.Forms.ToolStripSeparator newMenuSeparator1;

		/// <summary>
		/// Multicast delegate holding every observer; null while none is registered.
		/// </summary>
		private TemplateToolbarEventHandler menuEventHandler;
		/// <summary>
		/// ITemplateMenuObserver.OnMenuAction has to match this signature, because AddObserver
		/// wraps it in this delegate type.
		/// </summary>
		private delegate void TemplateToolbarEventHandler(object sender, TemplateMenuEventArgs e);

		public TemplateToolStrip()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The text and image appeared "squashed" in the toolbar buttons.
			// The effect is gone after applying the otherwise default layout
			// of ImageAboveText.
			SetToolStripButtonStyle(System.Windows.Forms.TextImageRelation.ImageAboveText);

			// Both calls use the buttons created above. SetupEvents wires the toolbar clicks, and
			// CreatePopupMenu builds the choices for Add Label.
			SetupEvents();			
			CreatePopupMenu();
		}

		/// <summary>
		/// The private event and AddObserver/RemoveObserver all change the same delegate field.
		/// </summary>
		private event TemplateToolbarEventHandler tbMenuEvent
		{
			// On an instance member, Synchronized locks on this toolbar object, so only one add or
			// remove through the event runs at a time.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				menuEventHandler += value;

			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				menuEventHandler -= value;
			}
		}

		public void AddObserver(ITemplateMenuObserver listener)
		{
			// Removal below builds an equal delegate from the same listener, so an observer added
			// twice has to be removed twice.
			menuEventHandler += new TemplateToolbarEventHandler(listener.OnMenuAction);
		}

		/// <summary>
		/// If the listener was never added, the delegate stays as it was. When the last observer is
		/// removed, the field goes back to null, so FireMenuEvent stops calling anything.
		/// </summary>
		public void RemoveObserver(ITemplateMenuObserver listener)
		{
			menuEventHandler -= new TemplateToolbarEventHandler(listener.OnMenuAction);
		}

		/// <summary>
		/// Observers run one after another on the calling thread, in the order they were added, and
		/// each gets the same TemplateMenuEventArgs. If one throws, the rest are not called. Every
		/// caller in this class passes the toolbar itself as the sender.
		/// </summary>
		public void FireMenuEvent(object sender, eTemplateMenuAction action)
		{
			// With no observers the action is silently dropped.
			if (menuEventHandler != null)
				menuEventHandler(sender, new TemplateMenuEventArgs(action));
		}


		/// <summary>
		/// Sets button enabled states from the editor; call it after every change to the document
		/// or zoom level.
		/// </summary>
		public void OnLabelChanged(TemplateEditor te)
		{
			// Only Save, Delete and the two zoom buttons change here. New, Open, Add Label, Save
			// As, Print and Select All keep the enabled state the designer gave them, because
			// nothing else in this class changes it.
			if (te.LabelDocument.Modified)
				tsSave.Enabled = true;
			else
				tsSave.Enabled = false;

			if (te.LabelDocument.HasCurrent)
				tsDelete.Enabled = true;
			else
				tsDelete.Enabled = false;

			if (te.ZoomInAvailable)
				tsZoomIn.Enabled = true;
			else
				tsZoomIn.Enabled = false;

			if (te.ZoomOutAvailable)
				tsZoomOut.Enabled = true;
			else
				tsZoomOut.Enabled = false;

			// An empty document always disables Delete, whatever HasCurrent reported above.
			if (te.LabelDocument.Count <= 0)
			{
				tsDelete.Enabled = false;
				return;
			}

			// Any non-empty document enables Delete, so the HasCurrent check above has no lasting
			// effect.
			tsDelete.Enabled = true;
		}

		/// <summary>
		/// The separators are left out; only the ten buttons take the text/image layout.
		/// </summary>
		public void SetToolStripButtonStyle(System.Windows.Forms.TextImageRelation textImageStyle)
		{
			// The constructor calls this with ImageAboveText. A host may call it again later, for
			// example with ImageBeforeText, to change all ten buttons at once.
			tsNewRoundLabel.TextImageRelation = textImageStyle;
            tsNewTemplate.TextImageRelation = textImageStyle;
            tsSave.TextImageRelation = textImageStyle;
            tsSaveAs.TextImageRelation = textImageStyle;
            tsPrint.TextImageRelation = textImageStyle;
            tsDelete.TextImageRelation = textImageStyle;
            tsOpenTemplate.TextImageRelation = textImageStyle;
            tsZoomIn.TextImageRelation = textImageStyle;
			tsZoomOut.TextImageRelation = textImageStyle;
			tsSelectAll.TextImageRelation = textImageStyle;
		}

        /// <summary>
        /// Built in code, not by the designer, so it has to run after InitializeComponent; the
        /// handler below tells items apart by reference.
        /// </summary>
        private void CreatePopupMenu()
        {
            // Items are added in this order below: regular round, small round, a separator, then
            // rectangle.
            newLabelMenu = new System.Windows.Forms.ContextMenuStrip();
            newRegularLabel = new System.Windows.Forms.ToolStripMenuItem();
            newRegularLabel.Text = "New Regular Round Label";
            newRegularLabel.Name = "regularRoundLabel";
            newRegularLabel.Click += new EventHandler(NewLabelPopupHandler);

            newSmallLabel = new System.Windows.Forms.ToolStripMenuItem();
            newSmallLabel.Text = "New Small Round Label";
            newSmallLabel.Name = "smallLabel";
            newSmallLabel.Click += new EventHandler(NewLabelPopupHandler);

            newMenuSeparator1 = new ToolStripSeparator();
            // Same Name as the toolbar's first separator, but in a different item collection.
            newMenuSeparator1.Name = "tsSeparator1";

            newRectLabel = new System.Windows.Forms.ToolStripMenuItem();
            newRectLabel.Text = "New Rectangle Label";
            newRectLabel.Name = "rectLabel";
            newRectLabel.Click += new EventHandler(NewLabelPopupHandler);

            newLabelMenu.Items.Add(newRegularLabel);
            newLabelMenu.Items.Add(newSmallLabel);
            newLabelMenu.Items.Add(newMenuSeparator1);
            newLabelMenu.Items.Add(newRectLabel);
        }

        /// <summary>
        /// Items are matched by instance, so a new item added to the menu without a branch here
        /// fires nothing.
        /// </summary>
        private void NewLabelPopupHandler(object sender, System.EventArgs e)
        {
            // The cast holds because only the three menu items created in CreatePopupMenu are
            // hooked to this handler.
            System.Windows.Forms.ToolStripMenuItem menuitem = (System.Windows.Forms.ToolStripMenuItem)sender;
            if (menuitem == newRegularLabel)
                FireMenuEvent(this, eTemplateMenuAction.NewRegularRoundLabel);
            else if (menuitem == newSmallLabel)
                FireMenuEvent(this, eTemplateMenuAction.NewSmallRoundLabel);
            else if (menuitem == newRectLabel)
				FireMenuEvent(this, eTemplateMenuAction.NewRectLabel);
        }

        /// <summary>
        /// Ten buttons get one handler each. Separators are not clickable items, so they get none.
        /// </summary>
        private void SetupEvents()
		{
			tsNewRoundLabel.Click += new EventHandler(tsNewRoundLabel_Click);
			tsNewTemplate.Click += new EventHandler(tsNewTemplate_Click);
			tsSave.Click += new EventHandler(tsSave_Click);
			tsSaveAs.Click += new EventHandler(tsSaveAs_Click);
			tsPrint.Click += new EventHandler(tsPrint_Click);
			tsDelete.Click += new EventHandler(tsDelete_Click);
			tsOpenTemplate.Click += new EventHandler(tsOpenTemplate_Click);
			tsZoomIn.Click += new EventHandler(tsZoomIn_Click);
			tsZoomOut.Click += new EventHandler(tsZoomOut_Click);
			tsSelectAll.Click += new EventHandler(tsSelectAll_Click);
		}
		/// <summary>
		/// Each handler sends this toolbar as the sender instead of the clicked button, so
		/// observers can tell the action only from the eTemplateMenuAction value.
		/// </summary>
		private void tsSelectAll_Click(object sender, System.EventArgs e)
		{
			FireMenuEvent(this, eTemplateMenuAction.SelectAll);
		}

		private void tsZoomOut_Click(object sender, System.EventArgs e)
		{
			FireMenuEvent(this, eTemplateMenuAction.ZoomOut);
		}

		private void tsZoomIn_Click(object sender, System.EventArgs e)
		{
			FireMenuEvent(this, eTemplateMenuAction.ZoomIn);
		}

		private void tsOpenTemplate_Click(object sender, EventArgs e)
		{
			FireMenuEvent(this, eTemplateMenuAction.OpenTemplate);
		}


		private void tsDelete_Click(object sender, System.EventArgs e)
		{
			FireMenuEvent(this, eTemplateMenuAction.Delete);
		}
		private void tsPrint_Click(object sender, System.EventArgs e)
		{
			FireMenuEvent(this, eTemplateMenuAction.PrintTemplate);
		}
		private void tsSaveAs_Click(object sender, System.EventArgs e)
		{
			FireMenuEvent(this, eTemplateMenuAction.SaveAs);
		}
		private void tsSave_Click(object sender, System.EventArgs e)
		{
			FireMenuEvent(this, eTemplateMenuAction.Save);
		}

		private void tsNewTemplate_Click(object sender, System.EventArgs e)
		{
			FireMenuEvent(this, eTemplateMenuAction.NewTemplate);
		}
		/// <summary>
		/// Add Label fires no action of its own; it only opens the round/rectangle choice at the
		/// mouse position.
		/// </summary>
		private void tsNewRoundLabel_Click(object sender, System.EventArgs e)
		{
			// Cursor.Position is in screen coordinates and Show(control, point) expects client
			// coordinates, hence the conversion.
			this.newLabelMenu.Show(this, this.PointToClient(Cursor.Position));
		}

		#region Component Designer generated code
		/// <summary>
		/// The order in Items.AddRange sets the left-to-right order on screen, not the order the
		/// fields are declared in. Images are drawn at their own size, with Teal shown as
		/// transparent.
		/// </summary>
		private void InitializeComponent()
		{
			this.tsNewTemplate = new System.Windows.Forms.ToolStripButton();
			this.tsOpenTemplate = new System.Windows.Forms.ToolStripButton();
			this.tsNewRoundLabel = new System.Windows.Forms.ToolStripButton();
			this.tsSave = new System.Windows.Forms.ToolStripButton();
			this.tsSaveAs = new System.Windows.Forms.ToolStripButton();
			this.tsPrint = new System.Windows.Forms.ToolStripButton();
			this.tsDelete = new System.Windows.Forms.ToolStripButton();
			this.tsZoomIn = new System.Windows.Forms.ToolStripButton();
			this.tsZoomOut = new System.Windows.Forms.ToolStripButton();
			this.tsSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tsSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tsSelectAll = new System.Windows.Forms.ToolStripButton();
			this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsNewTemplate,
            this.tsOpenTemplate,
            this.tsNewRoundLabel,
            this.tsSave,
            this.tsSaveAs,
            this.tsPrint,
            this.tsDelete,
            this.tsSeparator2,
            this.tsSelectAll,
            this.tsSeparator1,
            this.tsZoomIn,
            this.tsZoomOut});
			this.Location = new System.Drawing.Point(0, 0);
			this.Name = "toolStrip";
			this.Size = new System.Drawing.Size(592, 25);
			this.TabIndex = 1;
			this.Text = "toolStrip";
			// 
			// tsNewTemplate
			// 
			this.tsNewTemplate.Image = ((System.Drawing.Image)(global::LandaRix.Properties.Resources.OpenNew));
			this.tsNewTemplate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsNewTemplate.ImageTransparentColor = System.Drawing.Color.Teal;
			this.tsNewTemplate.Name = "tsNewTemplate";
			this.tsNewTemplate.Size = new System.Drawing.Size(42, 22);
			this.tsNewTemplate.Text = "New";
			this.tsNewTemplate.ToolTipText = "Create a new empty label template";
			// 
			// tsOpenTemplate
			// 
			this.tsOpenTemplate.Image = ((System.Drawing.Image)(global::LandaRix.Properties.Resources.OpenFile));
			this.tsOpenTemplate.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsOpenTemplate.ImageTransparentColor = System.Drawing.Color.Teal;
			this.tsOpenTemplate.Name = "tsOpenTemplate";
			this.tsOpenTemplate.Size = new System.Drawing.Size(42, 22);
			this.tsOpenTemplate.Text = "Open";
			this.tsOpenTemplate.ToolTipText = "Open a new label template";
			// 
			// tsNewRoundLabel
			// 
			this.tsNewRoundLabel.Image = ((System.Drawing.Image)(global::LandaRix.Properties.Resources.NewLabel));
			this.tsNewRoundLabel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsNewRoundLabel.ImageTransparentColor = System.Drawing.Color.Teal;
			this.tsNewRoundLabel.Name = "tsNewRoundLabel";
			this.tsNewRoundLabel.Size = new System.Drawing.Size(127, 22);
            this.tsNewRoundLabel.Text = "Add Label";
			this.tsNewRoundLabel.ToolTipText = "Add a new round/rectangle label";
			// 
			// tsSave
			// 
			this.tsSave.Image = ((System.Drawing.Image)(global::LandaRix.Properties.Resources.Save));
			this.tsSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsSave.ImageTransparentColor = System.Drawing.Color.Teal;
			this.tsSave.Name = "tsSave";
			this.tsSave.Size = new System.Drawing.Size(56, 22);
			this.tsSave.Text = "Save";
			// 
			// tsSaveAs
			// 
			this.tsSaveAs.Image = ((System.Drawing.Image)(global::LandaRix.Properties.Resources.SaveAs));
			this.tsSaveAs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsSaveAs.ImageTransparentColor = System.Drawing.Color.Teal;
			this.tsSaveAs.Name = "tsSaveAs";
			this.tsSaveAs.Size = new System.Drawing.Size(74, 22);
			this.tsSaveAs.Text = "Save As";
			// 
			// tsPrint
			// 
			this.tsPrint.Image = ((System.Drawing.Image)(global::LandaRix.Properties.Resources.Print));
			this.tsPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsPrint.ImageTransparentColor = System.Drawing.Color.Teal;
			this.tsPrint.Name = "tsPrint";
			this.tsPrint.Size = new System.Drawing.Size(95, 22);
			this.tsPrint.Text = "Print Layout";
			// 
			// tsDelete
			// 
			this.tsDelete.Image = ((System.Drawing.Image)(global::LandaRix.Properties.Resources.Delete));
			this.tsDelete.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsDelete.ImageTransparentColor = System.Drawing.Color.Teal;
			this.tsDelete.Name = "tsDelete";
			this.tsDelete.Size = new System.Drawing.Size(64, 20);
            this.tsDelete.Text = "Delete";
            // 
			// tsZoomIn
			// 
			this.tsZoomIn.Image = ((System.Drawing.Image)(global::LandaRix.Properties.Resources.ZoomIn));
			this.tsZoomIn.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsZoomIn.ImageTransparentColor = System.Drawing.Color.Teal;
			this.tsZoomIn.Name = "tsZoomIn";
			this.tsZoomIn.Size = new System.Drawing.Size(95, 22);
			this.tsZoomIn.Text = "Zoom In";
			this.tsZoomIn.ToolTipText = "Zoom in";
			// 
			// tsZoomOut
			// 
			this.tsZoomOut.Image = ((System.Drawing.Image)(global::LandaRix.Properties.Resources.ZoomOut));
			this.tsZoomOut.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsZoomOut.ImageTransparentColor = System.Drawing.Color.Teal;
			this.tsZoomOut.Name = "tsZoomOut";
			this.tsZoomOut.Size = new System.Drawing.Size(95, 22);
			this.tsZoomOut.Text = "Zoom Out";
			this.tsZoomOut.ToolTipText = "Zoom out";
			// 
			// tsSeparator1
			// 
			this.tsSeparator1.Name = "toolStripSeparator1";
			this.tsSeparator1.Size = new System.Drawing.Size(6, 55);
			// 
			// tsSeparator2
			// 
			this.tsSeparator2.Name = "tsSeparator2";
			this.tsSeparator2.Size = new System.Drawing.Size(6, 55);
			// 
			// tsSelectAll
			// 
			this.tsSelectAll.Image = ((System.Drawing.Image)(global::LandaRix.Properties.Resources.SelectAll));
			this.tsSelectAll.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
			this.tsSelectAll.ImageTransparentColor = System.Drawing.Color.Teal;
			this.tsSelectAll.Name = "tsSelectAll";
			this.tsSelectAll.Size = new System.Drawing.Size(64, 20);
            this.tsSelectAll.Text = "Select all labels";
		}
		#endregion

	}
}
