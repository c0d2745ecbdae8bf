/*
 * Drives the running main window the way a user does: through menu and toolbar clicks, the shape
 * toolbar, drag and drop, message boxes and mouse events on the label editor. The constructor
 * starts a form through TestHost and reads its workspace, menubar and toolbar from private fields.
 * The helpers click items and then pump messages, send protected mouse handlers through
 * reflection, and answer message boxes from timers. Dispose stops every timer and every form that
 * was started, then deletes the temp folder, and xUnit creates a new instance for each test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LandaRix;
using LandaRix.Properties;
using LandaRix.ui;
using Xunit;

/// <summary>
/// The user's jobs in the running main window, driven through its menu, toolbars, shape toolbar
/// and the mouse on the label editor.
/// </summary>
public class MainWindowJobsTests : IDisposable
{
	/// <summary>
	/// Flags for the protected or private instance members that are reached through reflection.
	/// </summary>
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
	/// <summary>
	/// Every form started here, so that Dispose can stop each one; a test that stops a form itself
	/// removes it from the list.
	/// </summary>
	readonly List<AppLabelForm> forms = new List<AppLabelForm>();
	/// <summary>
	/// Timers that answer dialogs; they are stopped in Dispose so that none fires during a later
	/// test.
	/// </summary>
	readonly List<Timer> timers = new List<Timer>();
	/// <summary>
	/// A folder for this test's documents, deleted recursively in Dispose.
	/// </summary>
	readonly string dir = Path.Combine(Path.GetTempPath(), "mw-" + Guid.NewGuid().ToString("N"));
	readonly AppLabelForm form;
	readonly WorkspaceController ws;
	readonly AppMenubar menu;
	readonly AppToolbar toolbar;

	public MainWindowJobsTests()
	{
		Directory.CreateDirectory(dir);
		form = TestHost.Start();
		forms.Add(form);
		ws = TestHost.Field<WorkspaceController>(form, "workSpaceTabControl");
		menu = TestHost.Field<AppMenubar>(form, "appMenuStrip");
		toolbar = TestHost.Field<AppToolbar>(form, "appToolbarStrip");
	}

	public void Dispose()
	{
		foreach (Timer t in timers)
			t.Stop();
		foreach (AppLabelForm f in forms)
			TestHost.Stop(f);
		Directory.Delete(dir, true);
	}

	/// <summary>Clicks a menu or toolbar item as the user does; a disabled item does nothing.</summary>
	static void Click(object strip, string item)
	{
		// DoEvents runs any queued messages, so work posted by the click is done before the next
		// assert.
		TestHost.Field<ToolStripItem>(strip, item).PerformClick();
		Application.DoEvents();
	}

	static void Mouse(Control c, string method, Point p, int clicks = 1)
	{
		// Sends a left-button event with the given click count and no wheel movement.
		typeof(Control).GetMethod(method, Hidden).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, clicks, p.X, p.Y, 0) });
	}

	/// <summary>
	/// Sends a single move straight from the press point to the release point, with no positions in
	/// between.
	/// </summary>
	static void Drag(LabelEditor editor, Point from, Point to)
	{
		Mouse(editor, "OnMouseDown", from);
		Mouse(editor, "OnMouseMove", to);
		Mouse(editor, "OnMouseUp", to);
	}

	/// <summary>Answers the next message box with the given button; its text lands in the list.</summary>
	List<string> AnswerMessageBox(DialogResult answer)
	{
		List<string> texts = new List<string>();
		// The timer is kept so that Dispose stops it even if no message box ever appears.
		timers.Add(TestHost.AnswerMessage(answer, texts));
		return texts;
	}

	/// <summary>A document saved from the shipped template, with one rectangle on its first label.</summary>
	string SavedDocument(string name)
	{
		DataDocument doc = new DataDocument();
		doc.FileNew(TestHost.ShippedTemplate());
		RectangleShape shape = new RectangleShape(new LabelEditor(), PointF.Empty);
		// A one-inch square at (-1,-1), given directly rather than drawn.
		shape.Rectf = new RectangleF(-1, -1, 1, 1);
		doc.Current.AddShape(new LabelEditor(), shape);
		string file = Path.Combine(dir, name);
		doc.FileSave(file);
		return file;
	}

	LabelManager Selected
	{
		get { return (LabelManager)ws.SelectedTab; }
	}

	static List<ShapeObject> Shapes(LabelManager manager)
	{
		List<ShapeObject> shapes = new List<ShapeObject>();
		// Enumerating the current label node gives its shapes; the copy in a list is not affected
		// by later changes.
		foreach (ShapeObject s in manager.LabelDoc.Current)
			shapes.Add(s);
		return shapes;
	}

	[Fact]
	public void OpenFromTheCommandLineADroppedFileAndRecentFiles()
	{
		string file = SavedDocument("cmd.lbl");
		// The file path is passed as the command-line argument; the tab opens after Show and one
		// message pump.
		AppLabelForm started = new AppLabelForm(new[] { file });
		forms.Add(started);
		started.Show();
		Application.DoEvents();
		LabelManager opened = (LabelManager)TestHost.Field<WorkspaceController>(started, "workSpaceTabControl").SelectedTab;
		Assert.Equal(file, opened.LabelDoc.DocumentFilename);
		Assert.Single(Shapes(opened));
		// Stopped here and removed from the list, so that Dispose does not stop it a second time.
		TestHost.Stop(started);
		forms.Remove(started);

		string dropped = SavedDocument("Dropped.lbl");
		// A FileDrop payload that allows Copy; its Effect starts at None until DragEnter sets it.
		DragEventArgs drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { dropped }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
		// The drag handlers are private, so they are invoked through reflection.
		typeof(AppLabelForm).GetMethod("AppLabelForm_DragEnter", Hidden).Invoke(form, new object[] { form, drop });
		Assert.Equal(DragDropEffects.Copy, drop.Effect);
		typeof(AppLabelForm).GetMethod("AppLabelForm_DragDrop", Hidden).Invoke(form, new object[] { form, drop });
		// The starting tab plus the dropped document gives 2 tabs.
		Assert.Equal(2, ws.TabCount);
		Assert.Equal(dropped, Selected.LabelDoc.DocumentFilename);
		Assert.Single(Shapes(Selected));

		// The open put the file in File > Recent Files; choosing it opens it again.
		ToolStripItemCollection recent = TestHost.Field<ToolStripMenuItem>(menu, "recentFilesMenuItem").DropDownItems;
		// The newest entry is last, and its Name holds the full path, as the assert after the
		// click shows.
		ToolStripItem item = recent.Cast<ToolStripItem>().Last();
		// Compared in lower case, so the file name's case does not matter.
		Assert.Equal("dropped.lbl", item.Text.ToLower());
		item.PerformClick();
		// Choosing the recent file opens another tab even though the file is already open.
		Assert.Equal(3, ws.TabCount);
		Assert.Equal(item.Name, Selected.LabelDoc.DocumentFilename);
	}

	[Fact]
	public void SaveAllThenCloseAsksToSaveAndExitClosesTheWindow()
	{
		LabelManager first = TestHost.NewDocument(form);
		// A path is set first, so Save All has a file to write to.
		first.LabelDoc.DocumentFilename = Path.Combine(dir, "first.lbl");
		TestHost.AddRectangle(first, new RectangleF(-1, -1, 1, 1));
		first.LabelDoc.Modified = true;
		LabelManager second = TestHost.NewDocument(form);
		second.LabelDoc.DocumentFilename = Path.Combine(dir, "second.lbl");
		second.LabelDoc.Modified = true;
		Click(menu, "fileSaveAll");
		Assert.True(File.Exists(first.LabelDoc.DocumentFilename));
		Assert.True(File.Exists(second.LabelDoc.DocumentFilename));
		Assert.False(first.LabelDoc.Modified);
		Assert.False(second.LabelDoc.Modified);

		TestHost.AddRectangle(second, new RectangleF(0, 0, 1, 1));
		second.LabelDoc.Modified = true;
		List<string> asked = AnswerMessageBox(DialogResult.Yes);
		// The answer Yes saves the second document before its tab closes.
		Click(menu, "fileCloseLabel");
		Assert.Equal(new[] { Settings.Default.SaveChanges }, asked);
		// Three tabs less the closed one leaves 2, with first selected.
		Assert.Equal(2, ws.TabCount);
		Assert.Same(first, ws.SelectedTab);
		LabelManager reopened = new LabelManager();
		// The rectangle added after Save All is in the file, so the Yes answer saved it.
		Assert.True(reopened.FileOpen(second.LabelDoc.DocumentFilename));
		Assert.Single(Shapes(reopened));

		// Closing a tab that is not the last shows and activates the next one, as a click does.
		LabelManager third = TestHost.NewDocument(form);
		ws.SelectedTab = first;
		// With nothing unsaved, closing asks no question.
		first.LabelDoc.Modified = false;
		Click(menu, "fileCloseLabel");
		Assert.Same(third, ws.SelectedTab);
		Assert.True(third.Visible);
		// The property panel is bound to the background shape of the newly shown label.
		Assert.Same(third.LabelDoc.Current.BgShape, TestHost.Field<AppProperty>(form, "propertyContainer").PropertyObject);

		Click(menu, "fileExit");
		Assert.True(form.IsDisposed);
	}

	[Fact]
	public void DrawEveryShapeWithTheShapeToolbarThenSelectAndResizeWithTheMouse()
	{
		LabelManager manager = TestHost.NewDocument(form);
		LabelEditor editor = TestHost.Editor(manager);
		ShapeToolbar shapes = TestHost.Field<ShapeToolbar>(form, "shapeToolbarStrip");
		// The order of the tools is the order of the expected types. Shape i is drawn from x =
		// -1.2 + 0.45 i, so the shapes start at -1.2, -0.75, -0.3, 0.15 and 0.6 inch, each one 30
		// by 40 pixels.
		string[] tools = { "toolShapeText", "toolShapeImage", "toolShapeLine", "toolShapeRect", "toolShapeEllipse" };
		for (int i = 0; i < tools.Length; i++)
		{
			Click(shapes, tools[i]);
			Point from = editor.ToPixel(-1.2f + 0.45f * i, -0.8f);
			Drag(editor, from, new Point(from.X + 30, from.Y + 40));
		}
		Assert.Equal(new[] { typeof(TextObject), typeof(ImageObject), typeof(LineShape), typeof(RectangleShape), typeof(EllipseShape) },
			Shapes(manager).Select(s => s.GetType()));

		Click(shapes, "toolShapePointer");
		// Index 3 is the rectangle, because shapes are kept in drawing order.
		ShapeObject rect = Shapes(manager)[3];
		// A click below all the drawn shapes leaves no shape active.
		Mouse(editor, "OnMouseDown", editor.ToPixel(0, 1));
		Mouse(editor, "OnMouseUp", editor.ToPixel(0, 1));
		Assert.Equal(0, manager.LabelDoc.ActiveShapeCount());
		Point centre = editor.ToPixel(rect.Rectf.Left + rect.Rectf.Width / 2, rect.Rectf.Top + rect.Rectf.Height / 2);
		Mouse(editor, "OnMouseDown", centre);
		Mouse(editor, "OnMouseUp", centre);
		Assert.True(rect.Active);
		Assert.Equal(1, manager.LabelDoc.ActiveShapeCount());

		RectangleF before = rect.Rectf;
		// The bottom-right handle sits just outside the corner.
		Point corner = editor.ToPixel(before.Right, before.Bottom);
		corner.Offset(RectTracker.HANDLE_SIZE / 2, RectTracker.HANDLE_SIZE / 2);
		Drag(editor, corner, new Point(corner.X + 20, corner.Y + 10));
		// Checked to three decimals: only the right and bottom edges may move.
		Assert.Equal(before.Left, rect.Rectf.Left, 3);
		Assert.Equal(before.Top, rect.Rectf.Top, 3);
		Assert.True(rect.Rectf.Width > before.Width && rect.Rectf.Height > before.Height);
		Assert.True(manager.LabelDoc.Modified);
	}

	[Fact]
	public void AHandleDraggedPastTheOppositeEdgeTakesItsMirrorAndFixedSizeTextHasNoHandles()
	{
		LabelManager manager = TestHost.NewDocument(form);
		LabelEditor editor = TestHost.Editor(manager);
		// A 1 by 0.5 inch rectangle at (0,0); a click on its middle row selects it.
		ShapeObject rect = TestHost.AddRectangle(manager, new RectangleF(0, 0, 1, 0.5f));
		RectangleF placed = rect.Rectf;
		float y = placed.Top + placed.Height / 2;
		Mouse(editor, "OnMouseDown", editor.ToPixel(placed.Left + 0.5f, y));
		Mouse(editor, "OnMouseUp", editor.ToPixel(placed.Left + 0.5f, y));

		// The right handle is dragged past the left edge: it becomes the left handle, and the
		// cursor is put on it; dragging on moves the left edge, the right one stays.
		Point right = editor.ToPixel(placed.Right, y);
		right.Offset(RectTracker.HANDLE_SIZE / 2, 0);
		Mouse(editor, "OnMouseDown", right);
		// The cursor moves 0.5 inch past the left edge, so the tracker switches to the MidLeft
		// handle.
		Mouse(editor, "OnMouseMove", editor.ToPixel(placed.Left - 0.5f, y));
		RectTracker tracker = rect.FocusTracker;
		Assert.Equal((int)eSelectHandle.MidLeft, tracker.SelectHandle);
		// The cursor position, taken to client pixels and then to inches, lies inside the new
		// handle's rectangle.
		Assert.True(tracker.GetHandleRectangle(tracker.SelectHandle).Contains(editor.ToInch(editor.PointToClient(Cursor.Position))));
		Mouse(editor, "OnMouseMove", editor.ToPixel(placed.Left - 1, y));
		Mouse(editor, "OnMouseUp", editor.ToPixel(placed.Left - 1, y));
		// The old left edge is now the right edge; the new left edge is 1 inch beyond it, so the
		// width is about 1.
		Assert.Equal(placed.Left, rect.Rectf.Right, 3);
		Assert.True(rect.Rectf.Width > 0.9f);

		// Text whose font sets its size draws no handles: a press where one would be moves it.
		ShapeToolbar shapes = TestHost.Field<ShapeToolbar>(form, "shapeToolbarStrip");
		Click(shapes, "toolShapeText");
		Drag(editor, editor.ToPixel(-1.5f, -1), editor.ToPixel(-0.5f, -0.5f));
		Click(shapes, "toolShapePointer");
		TextObject text = (TextObject)Shapes(manager)[1];
		// With AutoFontSize off, the size is fixed: a press at the corner moves the shape without
		// changing its width or height.
		text.AutoFontSize = false;
		RectangleF before = text.Rectf;
		Point corner = editor.ToPixel(before.Right, before.Bottom);
		corner.Offset(RectTracker.HANDLE_SIZE / 2, RectTracker.HANDLE_SIZE / 2);
		Drag(editor, corner, new Point(corner.X + 20, corner.Y + 10));
		Assert.Equal(before.Width, text.Rectf.Width, 3);
		Assert.Equal(before.Height, text.Rectf.Height, 3);
		Assert.True(text.Rectf.Left > before.Left);
	}

	[Fact]
	public void CloneToAllLabelsKeepsEllipsesAndTheClonedLineMovesByItsHandle()
	{
		LabelManager manager = TestHost.NewDocument(form);
		LabelEditor editor = TestHost.Editor(manager);
		ShapeToolbar shapes = TestHost.Field<ShapeToolbar>(form, "shapeToolbarStrip");
		Click(shapes, "toolShapeEllipse");
		// An ellipse from (-1.5,-1) to (-0.5,-0.5), then a line from (0,0.5) to (1,1).
		Drag(editor, editor.ToPixel(-1.5f, -1), editor.ToPixel(-0.5f, -0.5f));
		Click(shapes, "toolShapeLine");
		Drag(editor, editor.ToPixel(0, 0.5f), editor.ToPixel(1, 1));
		Click(shapes, "toolShapePointer");
		Click(menu, "editCloneAll");
		// Next goes to label 2, which should hold clones of both shapes in their original order.
		Click(toolbar, "toolStripButtonNext");
		Assert.Equal(new[] { typeof(EllipseShape), typeof(LineShape) }, Shapes(manager).Select(s => s.GetType()));

		// The cloned line is picked on its middle, and its end handle drags the end along.
		LineShape line = (LineShape)Shapes(manager)[1];
		// (0.5, 0.75) is the midpoint of the line from (0,0.5) to (1,1).
		Mouse(editor, "OnMouseDown", editor.ToPixel(0.5f, 0.75f));
		Mouse(editor, "OnMouseUp", editor.ToPixel(0.5f, 0.75f));
		Assert.True(line.Active);
		PointF start = line.StartPoint;
		Drag(editor, editor.ToPixel(line.EndPoint), editor.ToPixel(1.5f, 1));
		// The end moves from x 1 to 1.5, checked to one decimal, while the start stays put.
		Assert.Equal(1.5f, line.EndPoint.X, 1);
		Assert.Equal(start, line.StartPoint);
	}

	[Fact]
	public void EditAndShapeMenuCommands()
	{
		LabelManager manager = TestHost.NewDocument(form);
		// a covers (-1,-1) to (-0.5,-0.5), and b covers (0,-0.5) to (0.8,-0.2).
		ShapeObject a = TestHost.AddRectangle(manager, new RectangleF(-1, -1, 0.5f, 0.5f));
		ShapeObject b = TestHost.AddRectangle(manager, new RectangleF(0, -0.5f, 0.8f, 0.3f));
		LabelEditor editor = TestHost.Editor(manager);
		Point onA = editor.ToPixel(-0.75f, -0.75f);
		Mouse(editor, "OnMouseDown", onA);
		Mouse(editor, "OnMouseUp", onA);

		Click(menu, "shapeBringToFront");
		// a was added first; Bring To Front moves it to the last place.
		Assert.Same(a, Shapes(manager)[1]);
		Click(menu, "shapeSendToBack");
		Assert.Same(a, Shapes(manager)[0]);

		Click(menu, "editSelectAll");
		Assert.Equal(2, manager.LabelDoc.ActiveShapeCount());
		// Each side aligns to the outermost shape: a is left of and above b, b reaches further right.
		float left = a.Rectf.Left, top = a.Rectf.Top, right = b.Rectf.Right - b.Rectf.Left + left;
		Click(menu, "shapeAlignLeft");
		Assert.Equal(left, b.Rectf.Left);
		Click(menu, "shapeAlignTop");
		Assert.Equal(top, b.Rectf.Top);
		Click(menu, "shapeAlignRight");
		Assert.Equal(right, a.Rectf.Right, 3);
		Click(menu, "shapeAlignBottom");
		// After Align Top both tops are at -1, so a's bottom is -0.5 and b's is -0.7; Align Bottom
		// moves both to -0.5.
		Assert.Equal(a.Rectf.Bottom, b.Rectf.Bottom, 3);

		Click(menu, "editCut");
		Assert.Empty(Shapes(manager));
		// Cut removes both active shapes and fills the copy buffer; Paste puts both back.
		Assert.True(CopyHandler.Instance.HasCopiedData);
		Click(menu, "editPaste");
		Assert.Equal(2, Shapes(manager).Count);

		// Label 2 of the shipped sheet is round like label 1, label 3 is not.
		Click(menu, "editCloneAll");
		Assert.Equal(2, Shapes(manager).Count);
		// Counts the shapes on each label; the shipped sheet has three labels.
		int[] counts = Enumerable.Range(0, manager.LabelDoc.Count).Select(i => manager.LabelDoc.GetLabelNode(i).Cast<ShapeObject>().Count()).ToArray();
		Assert.Equal(new[] { 2, 2, 0 }, counts);
		Assert.True(manager.LabelDoc.Modified);
	}

	[Fact]
	public void PrintEnabledToggleAndTheLabelPickerFromTheToolbar()
	{
		LabelManager manager = TestHost.NewDocument(form);
		Click(toolbar, "tsLabelPrintEnable");
		Assert.False(manager.LabelDoc.Current.PrintEnabled);
		// The button text shows the state of the current label.
		Assert.Equal("Print Disabled", TestHost.Field<ToolStripItem>(toolbar, "tsLabelPrintEnable").Text);
		Assert.True(manager.LabelDoc.Modified);
		Click(toolbar, "tsLabelPrintEnable");
		Assert.True(manager.LabelDoc.Current.PrintEnabled);

		// In the picker the user double-clicks the third label of the sheet.
		TestHost.WhenShown<LabelPickerForm>(f =>
		{
			LabelPickerContainer picker = TestHost.Field<LabelPickerContainer>(f, "labelContainer");
			LabelNode third = manager.LabelDoc.GetLabelNode(2);
			using (Graphics g = picker.CreateGraphics())
			{
				// ScaleToPageSize is private on BaseEditor. The centre of the third label in
				// inches, times the DPI and this scale, gives its pixel position in the picker.
				float scale = (float)typeof(BaseEditor).GetMethod("ScaleToPageSize", Hidden).Invoke(picker,
					new object[] { g, TestHost.Field<float>(picker, "pageWidth"), TestHost.Field<float>(picker, "pageHeight") });
				Point p = new Point((int)((third.Left + third.Width / 2) * g.DpiX * scale), (int)((third.Top + third.Height / 2) * g.DpiY * scale));
				Mouse(picker, "OnMouseDown", p);
				Mouse(picker, "OnMouseDoubleClick", p, 2);
			}
		});
		Click(toolbar, "tsLabelPicker");
		// The double click closes the picker, and the picked label becomes current.
		Assert.Equal(3, manager.LabelDoc.LabelNumber);
		Assert.Equal("Label 3 of 3", TestHost.Field<ToolStripItem>(toolbar, "toolStripLabelID").Text);
		// The property panel edits the picked label, as after Next.
		Assert.Same(manager.LabelDoc.Current.BgShape, TestHost.Field<AppProperty>(form, "propertyContainer").PropertyObject);
	}

	[Fact]
	public void ZoomAndFitToWindowFromTheViewMenuAndTheToolbar()
	{
		LabelManager manager = TestHost.NewDocument(form);
		Click(menu, "viewZoomIn");
		// Each zoom step is 10: 100 goes to 110, and two steps out give 90.
		Assert.Equal(110f, manager.GraphicsOption.ZoomValue);
		Click(menu, "viewZoomOut");
		Click(menu, "viewZoomOut");
		Assert.Equal(90f, manager.GraphicsOption.ZoomValue);
		Click(menu, "viewNormal100");
		Assert.Equal(100f, manager.GraphicsOption.ZoomValue);

		Click(menu, "viewFitToWindow");
		Assert.True(manager.GraphicsOption.ViewFitToWindow);
		// Fit To Window fills the panel and disables zooming, and the menu item and toolbar button
		// stay in step.
		Assert.Equal(DockStyle.Fill, TestHost.Editor(manager).Dock);
		Assert.False(TestHost.Field<ToolStripItem>(toolbar, "toolStripButtonZoomIn").Enabled);
		Assert.True(TestHost.Field<ToolStripButton>(toolbar, "viewFitToWindow").Checked);
		Click(toolbar, "viewFitToWindow");
		Assert.False(manager.GraphicsOption.ViewFitToWindow);
		Assert.False(TestHost.Field<ToolStripMenuItem>(menu, "viewFitToWindow").Checked);
		Assert.True(TestHost.Field<ToolStripItem>(menu, "viewZoomIn").Enabled);
		Assert.True(TestHost.Field<ToolStripItem>(toolbar, "toolStripButtonZoomIn").Enabled);

		// In a window where the page fits at 100 %: Fit To Window redraws it at once, and Zoom 100 %
		// after Fit To Window on and off at 200 % gives the editor the panel's size again.
		form.Size = new Size(1250, 1000);
		Application.DoEvents();
		LabelEditor editor = TestHost.Editor(manager);
		bool redrawn = false;
		editor.Invalidated += delegate { redrawn = true; };
		Click(menu, "viewFitToWindow");
		Assert.True(redrawn);
		Assert.False(TestHost.Field<ToolStripItem>(menu, "viewZoomIn").Enabled);
		Click(menu, "viewFitToWindow");
		// Ten steps in from 100 gives 200 %.
		for (int i = 0; i < 10; i++)
			Click(menu, "viewZoomIn");
		Click(menu, "viewFitToWindow");
		Click(menu, "viewFitToWindow");
		Assert.True(TestHost.Field<ToolStripItem>(menu, "viewNormal100").Enabled);
		Click(menu, "viewNormal100");
		Assert.Equal(DockStyle.Fill, editor.Dock);
		Assert.Equal(editor.Parent.ClientSize, editor.Size);
	}

	[Fact]
	public void AMalformedDocumentIsReportedAndNoTabOpens()
	{
		string bad = Path.Combine(dir, "bad.lbl");
		// An element that is never closed, so parsing fails.
		File.WriteAllText(bad, "<label><not closed");
		List<string> shown = AnswerMessageBox(DialogResult.OK);
		form.OpenLabelFile(bad);
		Assert.Single(shown);
		Assert.StartsWith(Settings.Default.MsgOpenFailed, shown[0]);
		// Only the starting tab is left.
		Assert.Equal(1, ws.TabCount);
	}

	[Fact]
	public void NewIsRefusedOnceTheOpenFilesLimitIsReached()
	{
		string file = SavedDocument("many.lbl");
		while (ws.TabCount < Settings.Default.ValueMaxOpenFiles)
			form.OpenLabelFile(file);
		List<string> shown = AnswerMessageBox(DialogResult.OK);
		// New is refused with MsgMaxOpenFiles, and the tab count stays the same.
		Click(toolbar, "toolStripButtonNew");
		Assert.Equal(new[] { Settings.Default.MsgMaxOpenFiles }, shown);
		Assert.Equal(Settings.Default.ValueMaxOpenFiles, ws.TabCount);
	}

	[Fact]
	public void DrawingIsRefusedOnceTheLabelHoldsTheShapesLimit()
	{
		LabelManager manager = TestHost.NewDocument(form);
		// Fills the label to the limit with small rectangles, so the next drawing should be
		// refused.
		for (int i = 0; i < Settings.Default.ValueMaxNumberOfShapes; i++)
			TestHost.AddRectangle(manager, new RectangleF(-1, -1, 0.1f, 0.1f));
		LabelEditor editor = TestHost.Editor(manager);
		Click(TestHost.Field<ShapeToolbar>(form, "shapeToolbarStrip"), "toolShapeEllipse");
		List<string> shown = AnswerMessageBox(DialogResult.OK);
		Point p = editor.ToPixel(0.5f, 0.5f);
		Drag(editor, p, new Point(p.X + 20, p.Y + 20));
		Assert.Equal(new[] { Settings.Default.MsgExceedMaxShapes }, shown);
		Assert.Equal(Settings.Default.ValueMaxNumberOfShapes, Shapes(manager).Count);
	}

	[Fact]
	public void CustomizeTemplatesOpensThePickedTemplateInTheDesignerAndDisposesBothForms()
	{
		// Only the call's effect is needed; the returned path is not used.
		TestHost.ShippedTemplate();
		TemplateOpenDialog picker = null;
		TemplateForm designer = null;
		int labels = 0;
		timers.Add(TestHost.WhenShown<TemplateOpenDialog>(f =>
		{
			picker = f;
			TestHost.Field<ComboBox>(f, "modelName").SelectedItem = "CompuLabel Std.plt";
			// The open handler is private, so it is invoked through reflection after the template
			// is chosen.
			f.GetType().GetMethod("openTemplate_Click", Hidden).Invoke(f, new object[] { null, EventArgs.Empty });
		}));
		timers.Add(TestHost.WhenShown<TemplateForm>(f =>
		{
			designer = f;
			// The count is read before Close; the shipped template has three labels.
			labels = TestHost.Field<TemplateEditor>(f, "templateEditor").EditDocument.Count;
			f.Close();
		}));
		// The menu item shows the picker, and its choice opens the designer; both timers answer
		// their forms in turn.
		Click(menu, "fileEditTemplate");
		Assert.Equal(3, labels);
		Assert.True(picker.IsDisposed);
		Assert.True(designer.IsDisposed);
	}
}
