/*
 * Tests template editing, label picking, the progress dialog and the folder tree by driving each
 * form or control through its public or protected entry points. The test class registers itself as
 * a document observer and a folder tree observer, and these callbacks store the changed template
 * name and the selected folder in fields that the tests then check. WriteTemplate saves a
 * two-label template to a temporary file that several tests open. The nested StepTask fires start,
 * progress and complete events in that order, and can block until it is stopped so that cancelling
 * can be tested.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Belvimex.Windows.Forms;
using EvvaVia.CustomUI;
using LandaRix;
using LandaRix.ui;
using Xunit;

public class FormsTests : IDocObserver, IFolderTreeObserver
{
	/// <summary>
	/// Set only by OnDocChanged for TemplateFileChanged events, to the editor's TemplateName; the
	/// first test compares it with the saved file path.
	/// </summary>
	private string changedTemplate;
	/// <summary>
	/// Written by OnFolderSelected with the tree's selected node path.
	/// </summary>
	private string selectedFolder;

	// A letter sheet with a small rectangle label (Id 1) and a large round label (Id 2) over the
	// middle of the page, saved as a user template.
	static string WriteTemplate()
	{
		// A random name in the temp folder, so runs do not share a file.
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".plt");
		EditTemplateDocument doc = new EditTemplateDocument();
		doc.FileNew(null);
		doc.AddRectLabel(0.5f, 0.5f);
		doc.AddRoundLabel(1.95f, 3.2f, 4.6f);
		doc.FileSave(file);
		return file;
	}

	void IDocObserver.OnDocChanged(object sender, DocEventArgs e)
	{
		// Other document actions are ignored. The sender is cast to TemplateEditor, so a sender of
		// any other type would throw here.
		if (e.action == eDocAction.TemplateFileChanged)
			changedTemplate = ((TemplateEditor)sender).TemplateName;
	}

	void IFolderTreeObserver.OnFolderSelected(object sender)
	{
		// The sender must be a FolderTreeView, and the path is read when the event fires.
		selectedFolder = ((FolderTreeView)sender).GetSelectedNodePath();
	}

	[Fact]
	public void TemplateFormAddsLabelFromItsToolStripSavesAndTellsDocuments()
	{
		string file = WriteTemplate();
		TemplateForm form = new TemplateForm(file);
		// The strip is looked up by its control name inside the form's Controls collection.
		TemplateToolStrip strip = (TemplateToolStrip)form.Controls["templateToolStrip"];
		// The dispatcher is a shared singleton, so the observer is removed in finally; otherwise
		// later tests would keep calling into this instance.
		AppEventDispatch.Instance.AddDocObserver(this);
		try
		{
			form.Show();
			// Adds a third rectangle label to the two written by WriteTemplate.
			strip.FireMenuEvent(strip, eTemplateMenuAction.NewRectLabel);
			strip.FireMenuEvent(strip, eTemplateMenuAction.Save);
			form.Close();
		}
		finally
		{
			AppEventDispatch.Instance.RemoveDocObserver(this);
		}

		TemplateDocument saved = new TemplateDocument();
		saved.FileOpen(file);
		// Two labels from WriteTemplate plus the one added from the strip gives 3.
		Assert.Equal(3, saved.Count);
		Assert.Equal(file, changedTemplate);
	}

	[Fact]
	public void CancellingSaveAsOfAChangedSystemTemplateKeepsItModified()
	{
		TemplateForm form = new TemplateForm(TestHost.ShippedTemplate());
		TemplateToolStrip strip = (TemplateToolStrip)form.Controls["templateToolStrip"];
		TemplateEditor editor = TestHost.Field<TemplateEditor>(form, "templateEditor");
		form.Show();
		strip.FireMenuEvent(strip, eTemplateMenuAction.NewRectLabel);
		// The timer waits for the form titled with SaveTemplateTitle and sets its DialogResult to
		// Cancel, which closes a modal form; the timer is stopped once Save returns.
		System.Windows.Forms.Timer timer = TestHost.WhenShown<Form>(f => f.DialogResult = DialogResult.Cancel,
			f => f.Text == LandaRix.Properties.Settings.Default.SaveTemplateTitle);
		strip.FireMenuEvent(strip, eTemplateMenuAction.Save);
		timer.Stop();
		// The cancelled Save As must leave the added label unsaved.
		Assert.True(editor.EditDocument.Modified);
		editor.EditDocument.Modified = false;
		form.Dispose();
	}

	[Fact]
	public void CurrentLabelStaysOnTheListAfterSelectRemoveDeleteAndClear()
	{
		string file = WriteTemplate();
		TemplateDocument doc = new TemplateDocument();
		doc.FileOpen(file);
		// Ids run from 1, so the last label's Id is the count.
		doc.Current = doc.GetLabelNode(1);
		// The node at index 1 is the second label, so LabelNumber reads 2.
		Assert.Equal(2, doc.LabelNumber);
		doc.RemoveCurrent();
		// After the current label is removed, the one label left becomes current.
		Assert.Same(doc.GetLabelNode(0), doc.Current);
		doc.GetLabelNode(0).Selected = true;
		// Removing the last label by selection leaves the list empty, so there is no current
		// label.
		doc.RemoveSelectedLabels();
		Assert.False(doc.HasCurrent);

		// Reopening refills the document from the file, so that Clear is tested on a full list; on
		// an empty document LabelNumber is 0.
		doc.FileOpen(file);
		doc.Clear();
		Assert.False(doc.HasCurrent);
		Assert.Equal(0, doc.LabelNumber);
	}

	[Fact]
	public void LabelPickerClickMakesLabelCurrentAndDoubleClickSelects()
	{
		DataDocument doc = new DataDocument();
		doc.FileNew(WriteTemplate());
		LabelPickerForm form = new LabelPickerForm(null, doc);
		form.Show();
		Control picker = form.Controls.Find("labelContainer", true)[0];
		// The centre of the page lies on the round label.
		MouseEventArgs centre = new MouseEventArgs(MouseButtons.Left, 1, picker.Width / 2, picker.Height / 2, 0);

		// A new document starts with its first label current.
		Assert.Equal(1, doc.Current.Id);
		// OnMouseDown is protected on Control, so it is invoked through reflection with a left
		// click at the centre.
		typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picker, new object[] { centre });
		Assert.Equal(2, doc.Current.Id);
		// A double click on a label closes the picker with OK.
		typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picker, new object[] { centre });
		Assert.Equal(DialogResult.OK, form.DialogResult);
	}

	/// <summary>
	/// A task that reports Start at 0, Progress at 50 and then Complete; with WaitForStop set, it
	/// blocks between the last two until StopTask runs.
	/// </summary>
	class StepTask : AsynchTask
	{
		public bool WaitForStop;
		public bool Stopped;
		/// <summary>
		/// Released by StopTask so that AsynchRun can go on to Complete.
		/// </summary>
		private ManualResetEvent stop = new ManualResetEvent(false);

		public override bool PreTask() { return true; }
		public override void StopTask() { Stopped = true; stop.Set(); }
		public override void AsynchRun()
		{
			FireAsynchTask(new AsynchTaskEventArgs(eAsynchTaskAction.Start, 0));
			FireAsynchTask(new AsynchTaskEventArgs(eAsynchTaskAction.Progress, 50));
			if (WaitForStop)
				stop.WaitOne(10000);
			FireAsynchTask(new AsynchTaskEventArgs(eAsynchTaskAction.Complete, 0));
		}
	}

	[Fact]
	public void ProgressDialogRunsTaskAndClosesOnComplete()
	{
		StepTask task = new StepTask();
		ProgressDialog dlg = new ProgressDialog(null);
		// The dialog is added as an observer before the task is handed over, so it receives every
		// event from Start on.
		task.AddObserver(dlg);
		dlg.SetAsynchTask(task);
		// ShowDialog returns only once the dialog closes on Complete.
		dlg.ShowDialog();
		// Complete carries 0, but the bar keeps the 50 that Progress set.
		Assert.Equal(50, ((ColorProgressBar)dlg.Controls["progressBar"]).Value);
	}

	[Fact]
	public void ProgressDialogCancelStopsTask()
	{
		StepTask task = new StepTask();
		task.WaitForStop = true;
		ProgressDialog dlg = new ProgressDialog(null);
		task.AddObserver(dlg);
		dlg.SetAsynchTask(task);
		// Clicks Cancel once the dialog is visible; StopTask sets Stopped and releases the wait,
		// and then Complete closes the dialog.
		dlg.Shown += delegate { ((Button)dlg.Controls["cancelButton"]).PerformClick(); };
		dlg.ShowDialog();
		Assert.True(task.Stopped);
	}

	[Fact]
	public void FolderTreeDrillsToFolderAndTellsObserver()
	{
		// A unique parent folder with a nested "pictures" folder, so the tree must expand through
		// levels that did not exist before.
		string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "pictures");
		Directory.CreateDirectory(folder);
		FolderTreeView tree = new FolderTreeView();
		tree.InitFolderTreeView();
		tree.AddFolderTreeObserver(this);
		// Selects the folder's node, and the observer receives the same path.
		tree.DrillToFolder(folder);
		Assert.Equal(folder, tree.GetSelectedNodePath());
		Assert.Equal(folder, selectedFolder);
	}

	[Fact]
	public void FolderTreeTellsObserverOfTopFolderBeforeItHasWindow()
	{
		// The root of the drive that holds the user's documents folder; the tree is never shown,
		// so it has no window handle.
		string root = Path.GetPathRoot(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
		FolderTreeView tree = new FolderTreeView();
		tree.InitFolderTreeView();
		tree.AddFolderTreeObserver(this);
		tree.DrillToFolder(root);
		Assert.Equal(root, selectedFolder);
	}
}
