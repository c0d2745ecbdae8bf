/*
 * Hosts the open documents as tab pages and forwards menu commands to the selected tab. Nearly
 * every command checks whether the selected tab is a LabelManager and silently does nothing
 * otherwise. Selecting a tab, or changing the selected tab's template file, raises
 * tabActivatedEvent for each registered ITabActivatedObserver. A right-click on a tab selects it
 * and opens a Close/Save menu. As an observer of labels and documents, the control sends label
 * changes to the selected manager and template file changes to every manager using that template.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace LandaRix
{
    /**
    * Viewport Controller: controll the tabbed page
    */
    public class WorkspaceController : TabControl, ILabelObserver, IDocObserver
    {
        /// <summary>
        /// Built once by initializeControl and shown by TabMouseClick for the tab under the mouse.
        /// </summary>
        ContextMenuStrip popupMenu;
        delegate void TabActivatedHandler(object sender, EventArgs e);
        /// <summary>
        /// Private, so observers can only join through AddTabActivatedObserver; it stays null until
        /// the first one does.
        /// </summary>
        private event TabActivatedHandler tabActivatedEvent;

        public WorkspaceController()
            : base()
        {
            // The menu is built before the mouse handler is wired, so it exists by the first
            // click.
            initializeControl();
            this.MouseClick += new MouseEventHandler(this.TabMouseClick);
            Selected += new TabControlEventHandler(this.TabSelected);
        }
        public void AddTabActivatedObserver(ITabActivatedObserver observer)
        {
            // Each call adds another handler, so registering an observer twice makes it hear each
            // event twice.
            tabActivatedEvent += new TabActivatedHandler(observer.OnTabActivatedEvent);
        }
        public void FireTabActivatedEvent(Object sender)
        {
            // With no observers the event is null, hence the check.
            if (tabActivatedEvent != null)
                tabActivatedEvent(sender, new EventArgs());
        }
        //--- Add Tab Page ---------------------------------
        public void AddTab(TabPage page)
        {
            // Adding the page to Controls appends it as the last tab.
            this.Controls.Add(page);
        }
        //------ Return number of doc manager tab ------------
        public int DocTabCount()
        {
            // Counts only LabelManager pages; other page types are not included.
            int cnt = 0;
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] is LabelManager)
                {
                    cnt++;
                }
            }
            return cnt;
        }
        public void RemoveCurrentTab()
        {
            // The tab shown next (the following one, or the one before the last) is selected as a
            // click selects it before the current tab goes; with no other tab that index is -1.
            TabPage closing = SelectedTab;
            int index = this.SelectedIndex;
            this.SelectedIndex = index + 1 < this.Controls.Count ? index + 1 : index - 1;
            this.Controls.Remove(closing);
        }
        public ILabelPage GetSelectedTab()
        {
            if (SelectedTab == null)
            {
                return null;
            }
            // This is a hard cast: every tab page must implement ILabelPage or this throws
            // InvalidCastException.
            return (ILabelPage)SelectedTab;
        }

        //----- Return Selected Tab display option ------
        public DisplayOption GraphicsOption
        {
            // Reads and writes go to the selected page. With no tab, the getter returns null and
            // the setter drops the value.
            get
            {
                ILabelPage page = GetSelectedTab();
                if (page != null)
                {
                    return page.GraphicsOption;
                }
                else
                {
                    return null;
                }

            }
            set
            {
                ILabelPage page = GetSelectedTab();
                if (page != null)
                {
                    page.GraphicsOption = value;
                }
            }
        }


        //----- Next Label ---------------------------------
        public void NextLabel()
        {
            // Like most commands below, this is a no-op when no tab is selected or the selected
            // tab is not a LabelManager.
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.NextLabel();
        }
        //----- Prev Label ---------------------------------
        public void PrevLabel()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.PrevLabel();
        }

        //----- Update Display ---------------
        public void UpdateDisplay()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.UpdateDisplay();
        }
        public void TabPageActivated()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            // Lets the selected manager react to activation. TabSelected does not call this; it
            // only fires the event.
            manager.TabPageActivated();
        }

        //----- Zoom In ----------------------------------
        public void ZoomIn()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.ZoomIn();
        }
        public void ZoomOut()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.ZoomOut();
        }
        public void Zoom100()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.Zoom100();
        }
        public void FileSave()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.FileSave();
        }
        public void FileOpen()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.FileOpen(null);
        }
        public void FileClose()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            // Unsaved changes are handled while the tab is still selected, since RemoveCurrentTab
            // removes whatever tab is selected at that moment.
            manager.SaveChangedDoc();
            RemoveCurrentTab();
        }

        public void FileSaveAll()
        {
            // The foreach casts each control to ILabelPage, so a page that does not implement it
            // throws here before the LabelManager test.
            foreach (ILabelPage page in this.Controls)
            {
                if (page is LabelManager)
                {
                    LabelManager manager = (LabelManager)page;
                    manager.FileSave();
                }
            }
        }
        public void FileSaveAs()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.FileSaveAs(true);
        }

        public TemplateDocument SelectedTabDocument
        {
            get
            {
                if (!(SelectedTab is LabelManager))
                {
                    // Null both with no tab and with a tab that is not a LabelManager.
                    return null;
                }
                LabelManager manager = (LabelManager)SelectedTab;
                return manager.LabelDoc;
            }
        }


        public void UpdateTemplateFile(string filename)
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.UpdateTemplateFile(filename);
            // Observers hear of the new template as if the tab had just been activated.
            FireTabActivatedEvent(this);
        }
        //---- On Close App event ------------------------
        public void CloseAll()
        {
            // Only handles unsaved changes in each LabelManager; the tabs stay open.
            for (int i = 0; i < this.Controls.Count; i++)
            {
                if (this.Controls[i] is LabelManager)
                {
                    LabelManager manager = (LabelManager)this.Controls[i];
                    manager.SaveChangedDoc();
                }
            }
        }

        public void SaveUndo()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            // The controller keeps no undo state of its own; saving and restoring undo points are
            // left to the selected manager.
            manager.SaveUndo();
        }
        public void Undo()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.Undo();
        }
        public void Delete()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.Delete();
        }
        public void SelectAll()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.SelectAll();
        }

        public void Copy()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.Copy();
        }
        public void Paste()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.Paste();
        }

        public void ShapeToFront()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.ShapeToFront();
        }
        public void ShapeToBack()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.ShapeToBack();
        }
        public void ShapeAlign(eAppAction alignAction)
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            // The alignment action is passed through unchanged for the manager to interpret.
            manager.ShapeAlign(alignAction);
        }

        public void LabelPrintEnable()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.LabelPrintEnable();
        }
        public void CloneToAllLabels()
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            manager.CloneToAllLabels();
        }
        private void initializeControl()
        {
            // Called once from the constructor; the menu and its two items live as long as the
            // control.
            popupMenu = new ContextMenuStrip();
            ToolStripMenuItem closeItem = new ToolStripMenuItem();
            // The ampersand makes C the menu mnemonic, and below S for Save.
            closeItem.Text = "&Close";
            closeItem.Name = "close";
            // Both items share PopupHandler, which tells them apart by Name, so the names close
            // and save must match the checks there.
            closeItem.Click += new EventHandler(PopupHandler);
            ToolStripMenuItem saveItem = new ToolStripMenuItem();
            saveItem.Text = "&Save";
            saveItem.Name = "save";
            saveItem.Click += new EventHandler(PopupHandler);
            popupMenu.Items.Add(closeItem);
            popupMenu.Items.Add(saveItem);
        }

        // Draw tab item
        private void DrawTabItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            LinearGradientBrush br = null;

            Rectangle rect = e.Bounds;
            PointF p1 =
                new PointF(rect.Left, e.Bounds.Bottom - e.Bounds.Height / 2);
            PointF p2 =
                new PointF(e.Bounds.Right, e.Bounds.Bottom - e.Bounds.Height / 2);
            // A left-to-right blend across the tab bounds at mid height, from the active caption
            // colour to its gradient partner.
            br = new LinearGradientBrush(p1, p2, SystemColors.ActiveCaption, SystemColors.GradientActiveCaption);
            g.FillRectangle(br, e.Bounds);
        }

        ///////////////Events///////////////////////////
        //----- Tab Activated event
        private void TabSelected(object sender, TabControlEventArgs e)
        {
            // Observers get this control as sender, not the TabControlEventArgs.
            FireTabActivatedEvent(this);
        }

        //--------- Right mouse in tab -------------------
        protected void TabMouseClick(object sender, MouseEventArgs e)
        {
            // A right-click selects the tab under the mouse first, so the menu acts on that tab.
            for (int i = 0; i < TabCount; i++)
                if (e.Button == MouseButtons.Right && GetTabRect(i).Contains(e.Location))
                    SelectedIndex = i;
            // The tab named StartPage gets no menu; for any other tab the menu opens at the click
            // point.
            if (e.Button != MouseButtons.Right || SelectedTab.Name == "StartPage")
            {
                return;
            }
            popupMenu.Show(this, new Point(e.X, e.Y));

        }

        //----- Popup handler
        protected void PopupHandler(Object sender, EventArgs e)
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item.Name == "close")
            {
                // Close goes through FileClose, which handles unsaved changes before removing the
                // tab; Save only saves.
                FileClose();
            }
            else if (item.Name == "save")
            {
                manager.FileSave();
            }
        }

        public void OnLabelChanged(object sender, LabelEventArgs e)
        {
            if (!(SelectedTab is LabelManager))
            {
                return;
            }
            LabelManager manager = (LabelManager)SelectedTab;
            // Acts on the selected tab whatever label raised the event. For ShapeObjectChanged the
            // sender must be a RectTracker or the cast throws, and any other action is ignored.
            if (e.action == eLabelAction.ShapeObjectChanged)
            {
                manager.OnObjectFocusAction((RectTracker)sender);
            }
            else if (e.action == eLabelAction.UpdateDisplay)
            {
                manager.UpdateDisplay();
            }
        }

        public void OnDocChanged(object sender, DocEventArgs e)
        {
            // Only template file changes from a TemplateEditor matter; other actions and senders
            // return at once.
            if (e.action != eDocAction.TemplateFileChanged)
            {
                return;
            }
            if (!(sender is TemplateEditor))
            {
                return;
            }
            TemplateEditor editor = (TemplateEditor)sender;
            // Every open LabelManager is checked, not just the selected one, so all tabs sharing
            // the edited template reload it.
            foreach (Object page in Controls)
            {
                if (page is LabelManager)
                {
                    LabelManager manager = (LabelManager)page;
                    // Plain case-sensitive string equality, so the same file spelled with
                    // different case or path form does not match.
                    if (manager.LabelDoc.TemplateFilename
                        ==
                        editor.LabelDocument.TemplateFilename)
                    {
                        // Calls the manager directly, unlike this class's own UpdateTemplateFile,
                        // so no tab-activated event is raised for these pages.
                        manager.UpdateTemplateFile(editor.LabelDocument.TemplateFilename);
                    }
                }
            }

        }
    }
}
