/*
 * Drives the running program through its editors, using reflection on private fields and protected
 * handlers. Grid rows are pressed as their buttons would be: drop-down picks are posted to the
 * grid view's message queue, and modal dialogs are answered by TestHost timers. A shared temporary
 * folder of three pictures and a text file, made once in the static constructor, feeds the picture
 * browser tests. Dispose stops any main form and resets the single PictureForm. Other tests cover
 * the template designer's rules, the template open dialog and NumberUtility.ParseInch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using LandaRix;
using LandaRix.Properties;
using LandaRix.ui;
using Xunit;

/// <summary>
/// The property panel's editors, the picture browser, the Help menu and the template designer's
/// rules, as the running program joins them. The grid's rows are edited the way a click on a
/// row's button does it: Mono's grid view hands itself, as the editor service, to the row's editor.
/// </summary>
public class EditorsAndBrowserTests : IDisposable
{
	/// <summary>
	/// Flags for the private and protected instance members reached by reflection below.
	/// </summary>
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
	// One folder for the class: the browser's folder tree keeps the folders it has read.
	static readonly string dir = Path.Combine(Path.GetTempPath(), "pictures-" + Guid.NewGuid().ToString("N"));
	/// <summary>
	/// The main window a test started, if any; Dispose stops it.
	/// </summary>
	AppLabelForm form;

	static EditorsAndBrowserTests()
	{
		Directory.CreateDirectory(dir);
		// Three pictures of different kinds and sizes plus a text file: the 1200 by 300 b.bmp is
		// the wide one for the preview check, and notes.txt shows only under All Files.
		Picture("a.png", 20, 20, ImageFormat.Png);
		Picture("b.bmp", 1200, 300, ImageFormat.Bmp);
		Picture("c.jpg", 40, 40, ImageFormat.Jpeg);
		File.WriteAllText(Path.Combine(dir, "notes.txt"), "not a picture");
	}

	public void Dispose()
	{
		if (form != null)
			TestHost.Stop(form);
		// The browser is one for the whole program: it goes back to the image filter.
		PictureForm.Instance.Hide();
		TestHost.Field<FileTypeFilter>(PictureForm.Instance, "fileFilterList").SelectedIndex = 0;
		TestHost.Field<FileTypeFilter>(PictureForm.Instance, "fileFilterList").FireEventObserver(null);
	}

	static void Picture(string name, int w, int h, ImageFormat format)
	{
		using (Bitmap bitmap = new Bitmap(w, h))
		{
			// Each picture is solid red, so a preview can be checked by colour.
			using (Graphics g = Graphics.FromImage(bitmap))
				g.Clear(Color.Red);
			bitmap.Save(Path.Combine(dir, name), format);
		}
	}

	static void Invoke(object target, Type declaring, string method, object arg)
	{
		// With no argument the method is called as an event handler with the target as sender and
		// EventArgs.Empty; otherwise the one argument is passed, as On... handlers take it.
		declaring.GetMethod(method, Hidden).Invoke(target, arg == null ? new object[] { target, EventArgs.Empty } : new object[] { arg });
	}

	static void Click(LabelEditor editor, PointF inch)
	{
		// ToPixel turns an inch position on the label into editor pixels, and a press and release
		// there selects what lies under it.
		Point p = editor.ToPixel(inch);
		MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0);
		Invoke(editor, typeof(Control), "OnMouseDown", e);
		Invoke(editor, typeof(Control), "OnMouseUp", e);
	}

	static Control GridView(PropertyGrid grid)
	{
		// The view is searched among the grid's children, then one level down; it is matched by
		// type name, and null comes back if neither level holds it.
		foreach (Control c in grid.Controls)
			if (c.GetType().Name == "PropertyGridView")
				return c;
		foreach (Control c in grid.Controls)
			foreach (Control inner in c.Controls)
				if (inner.GetType().Name == "PropertyGridView")
					return inner;
		return null;
	}

	static GridItem Row(GridItem item, string name)
	{
		// Depth-first search by property name: the first match wins, and rows without a
		// descriptor, such as categories, are only descended.
		if (item.PropertyDescriptor != null && item.PropertyDescriptor.Name == name)
			return item;
		foreach (GridItem child in item.GridItems)
		{
			GridItem found = Row(child, name);
			if (found != null)
				return found;
		}
		return null;
	}

	/// <summary>
	/// Selects the row and presses its button ("..." or the drop-down arrow); a drop-down's control
	/// is handed to pick, and the drop-down is then closed as a click elsewhere closes it.
	/// </summary>
	static void PressRowButton(PropertyGrid grid, string name, Action<Control> pick = null)
	{
		// Messages still queued for the window would close a drop-down at once.
		Application.DoEvents();
		GridItem root = grid.SelectedGridItem;
		// The search climbs to the root so that any row can be found, not only the selected row's
		// siblings; a grid must already have a selected item.
		while (root.Parent != null)
			root = root.Parent;
		GridItem row = Row(root, name);
		grid.SelectedGridItem = row;
		UITypeEditor editor = (UITypeEditor)row.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
		Control view = GridView(grid);
		// The pick is scheduled before the press, because the press does not return until the
		// drop-down closes.
		if (pick != null)
			WhenDroppedDown(view, pick);
		// A Modal editor is opened through the "..." button's handler; any other style goes
		// through the drop-down arrow's handler.
		Invoke(view, view.GetType(), editor.GetEditStyle() == UITypeEditorEditStyle.Modal ? "DialogButtonClicked" : "DropDownButtonClicked", null);
	}

	// Mono's drop-down loop runs no timers, so the pick is posted to the grid's message queue,
	// which that loop reads once the drop-down shows.
	static void WhenDroppedDown(Control view, Action<Control> pick)
	{
		view.BeginInvoke((MethodInvoker)delegate
		{
			// The view's private dropdown_form holds the editor's control as its first child.
			Form dropDown = (Form)view.GetType().GetField("dropdown_form", Hidden).GetValue(view);
			pick(dropDown.Controls[0]);
			((IWindowsFormsEditorService)view).CloseDropDown();
		});
	}

	/// <summary>Closes the next message box and gives its text.</summary>
	static Func<string> WhenMessage()
	{
		List<string> texts = new List<string>();
		// The returned function also stops the timer, and gives null when no message box appeared.
		Timer timer = TestHost.AnswerMessage(DialogResult.OK, texts);
		return () => { timer.Stop(); return texts.FirstOrDefault(); };
	}

	LabelManager NewDocument(out PropertyGrid grid)
	{
		// The form is kept in the field so Dispose stops it even when an assertion fails.
		form = TestHost.Start();
		LabelManager manager = TestHost.NewDocument(form);
		grid = TestHost.Find<PropertyGrid>(TestHost.Field<AppProperty>(form, "propertyContainer"));
		return manager;
	}

	[Fact]
	public void ColourPickedInThePanelLandsInTheShapeAndRedrawsTheModifiedLabel()
	{
		PropertyGrid grid;
		LabelManager manager = NewDocument(out grid);
		LabelEditor editor = TestHost.Editor(manager);
		// The rectangle spans x -1 to 0 and y -1 to -0.5 inches, so the click at (-0.5, -0.75)
		// hits its centre.
		RectangleShape shape = (RectangleShape)TestHost.AddRectangle(manager, new RectangleF(-1, -1, 1, 0.5f));
		Click(editor, new PointF(-0.5f, -0.75f));
		Assert.Same(shape, grid.SelectedObject);
		// Modified is cleared so the assertions below see only what the colour pick did.
		manager.LabelDoc.Modified = false;
		int redrawn = 0;
		editor.Invalidated += delegate { redrawn++; };

		// The colour dialog runs inside a form named DialogForm whose owner field is the
		// ColorDialog; the colour is set and its private OK button clicked.
		Timer timer = TestHost.WhenShown<Form>(f =>
		{
			ColorDialog dialog = TestHost.Field<ColorDialog>(f, "owner");
			dialog.Color = Color.SeaGreen;
			((Button)typeof(ColorDialog).GetField("okButton", Hidden).GetValue(dialog)).PerformClick();
		}, f => f.GetType().Name == "DialogForm");
		PressRowButton(grid, "LineColor");
		timer.Stop();

		// ARGB values are compared because Color equality also compares names, and a named
		// SeaGreen would not equal the same colour read back by value.
		Assert.Equal(Color.SeaGreen.ToArgb(), shape.LineColor.ToArgb());
		Assert.True(manager.LabelDoc.Modified);
		Assert.True(redrawn > 0);
	}

	[Fact]
	public void WarpAndAlignmentPickedFromDropDownsLandInTheText()
	{
		PropertyGrid grid;
		LabelManager manager = NewDocument(out grid);
		LabelEditor editor = TestHost.Editor(manager);
		TextObject text = new TextObject(editor, PointF.Empty);
		text.Text = "Side A";
		// The text spans x -1 to 1 and y -1 to -0.5, so the later click at (0, -0.75) hits its
		// middle.
		text.Rectf = new RectangleF(-1, -1, 2, 0.5f);
		manager.LabelDoc.Current.AddShape(editor, text);
		manager.LabelDoc.Current.SelectAll(false);
		// text is set to the last shape the label holds, so the assertions compare with the object
		// inside the document.
		foreach (ShapeObject added in manager.LabelDoc.Current)
			text = (TextObject)added;
		Click(editor, new PointF(0, -0.75f));
		Assert.Same(text, grid.SelectedObject);
		manager.LabelDoc.Modified = false;

		// The pick sets the style on the WarpEffectCombo the drop-down shows.
		PressRowButton(grid, "WarpStyle", c => ((WarpEffectCombo)c).SelectedStyle = eTextWrapStyle.Bulge);
		Assert.Equal(eTextWrapStyle.Bulge, text.WarpStyle);
		Assert.True(manager.LabelDoc.Modified);

		// Mono's grid leaves out the "Text" category, so the alignment editor is driven with the
		// grid's own editor service as a row's button would hand it.
		ServiceContainer services = new ServiceContainer();
		services.AddService(typeof(IWindowsFormsEditorService), GridView(grid));
		WhenDroppedDown(GridView(grid), c => ((TextAlignCombo)c).SelectedStyle = eTextAlignment.Right);
		// The selected grid item serves as the descriptor context, as the grid hands it to an
		// editor.
		object picked = new PropertyTextAlignEditor().EditValue((System.ComponentModel.ITypeDescriptorContext)grid.SelectedGridItem, services, text.TextAlignment);
		Assert.Equal(eTextAlignment.Right, picked);
	}

	[Fact]
	public void ImageFileEditorOpensThePictureBrowserAndOpenSetsTheLabelImage()
	{
		PropertyGrid grid;
		LabelManager manager = NewDocument(out grid);
		LabelEditor editor = TestHost.Editor(manager);
		// A click at x -1.5 inches, away from any shape added here, selects the label's
		// background.
		Click(editor, new PointF(-1.5f, 0));
		BackgroundShape label = (BackgroundShape)grid.SelectedObject;
		manager.LabelDoc.Modified = false;
		string png = Path.Combine(dir, "a.png");

		// The browser opened by the row's editor is taken to the folder, a.png is selected, and
		// Open is clicked.
		TestHost.WhenShown<PictureForm>(f =>
		{
			TestHost.Field<Belvimex.Windows.Forms.FolderTreeView>(f, "folderView").DrillToFolder(dir);
			foreach (ListViewItem item in TestHost.Field<FileListView>(f, "fileView").Items)
				item.Selected = item.Text == "a.png";
			Invoke(TestHost.Field<Control>(f, "openButton"), typeof(Control), "OnClick", EventArgs.Empty);
		});
		PressRowButton(grid, "ImageFilename");

		// The browser closes with OK, and the label gets the picture's full path.
		Assert.Equal(DialogResult.OK, PictureForm.Instance.DialogResult);
		Assert.Equal(png, label.ImageFilename);
		Assert.True(manager.LabelDoc.Modified);
	}

	[Fact]
	public void PaperSizePickedForTheSheetResizesTheTemplate()
	{
		// The paper sizes are filled first so paperSizes has names to choose from.
		new PopulatePaperSize().AsynchRun();
		TemplateForm designer = new TemplateForm(TestHost.ShippedTemplate());
		designer.Show();
		TemplateEditor editor = TestHost.Field<TemplateEditor>(designer, "templateEditor");
		PropertyGrid grid = TestHost.Find<PropertyGrid>(TestHost.Field<TemplateProperty>(designer, "templateProperty"));
		Assert.IsType<PaperSizeProperty>(grid.SelectedObject);
		string other = null;
		// other is the first listed name that differs from the current sheet, so at least two
		// sizes must be listed.
		foreach (string name in PaperSizeComboBox.paperSizes.Keys)
			if (other == null && name != editor.SheetSize.PaperName)
				other = name;

		PressRowButton(grid, "LabelSheetSize", c => ((ComboBox)c).SelectedItem = other);

		Assert.Equal(other, editor.SheetSize.PaperName);
		// The size must reach both the editor and the document being edited.
		Assert.Equal(other, editor.EditDocument.SheetSize.PaperName);
		Assert.True(editor.EditDocument.Modified);
		editor.EditDocument.Modified = false;
		designer.Dispose();
	}

	[Fact]
	public void PictureBrowserListsSortsFiltersAndPreviewsFiles()
	{
		PictureForm browser = PictureForm.Instance;
		FileListView files = TestHost.Field<FileListView>(browser, "fileView");
		FileTypeFilter types = TestHost.Field<FileTypeFilter>(browser, "fileFilterList");
		TextBoxEdit name = TestHost.Field<TextBoxEdit>(browser, "filenameEdit");
		PictureControl preview = TestHost.Field<PictureControl>(browser, "pictureView");
		Func<string> listed = () =>
		{
			string s = "";
			foreach (ListViewItem item in files.Items)
				s += item.Text + " ";
			return s.Trim();
		};
		browser.Show();
		TestHost.Field<Belvimex.Windows.Forms.FolderTreeView>(browser, "folderView").DrillToFolder(dir);

		Invoke(files, typeof(ListView), "OnColumnClick", new ColumnClickEventArgs(0));
		// After the first click on column 0 the names are in reverse order.
		Assert.Equal("c.jpg b.bmp a.png", listed());
		Invoke(files, typeof(ListView), "OnColumnClick", new ColumnClickEventArgs(2));
		// After a click on column 2, b.bmp is third of the three pictures.
		Assert.Equal("b.bmp", files.Items[2].Text);

		// A picked file is previewed; a deselection reaches the list's subscribers and leaves the
		// preview, and the next pick frees the previous picture.
		int changes = 0;
		files.ItemSelectionChanged += delegate { changes++; };
		files.FindItemWithText("a.png").Selected = true;
		Image first = preview.PictureImage;
		files.FindItemWithText("a.png").Selected = false;
		// One event for the select and one for the deselect.
		Assert.Equal(2, changes);
		Assert.Same(first, preview.PictureImage);
		files.FindItemWithText("c.jpg").Selected = true;
		// Reading Width from a disposed Image throws ArgumentException, which shows the first
		// picture was freed.
		Assert.Throws<ArgumentException>(() => first.Width);

		types.SelectedItem = "Bitmap (*.bmp)";
		// The Bitmap filter keeps only b.bmp; All Files brings in notes.txt for four items; "c*"
		// with Return keeps only c.jpg.
		Assert.Equal("b.bmp", listed());
		types.SelectedItem = "All Files (*.*)";
		Assert.Equal(4, files.Items.Count);
		name.Text = "c*";
		Invoke(name, typeof(Control), "OnKeyDown", new KeyEventArgs(Keys.Return));
		Assert.Equal("c.jpg", listed());

		// The wide picture (a bitmap without a resolution) kept in proportion lies across the
		// middle of the preview under a grey band; stretched, it fills the preview.
		browser.ImageFilePath = Path.Combine(dir, "b.bmp");
		Assert.Equal(Path.Combine(dir, "b.bmp"), browser.ImageFilePath);
		Func<int, int> colourAt = y =>
		{
			using (Bitmap shot = new Bitmap(preview.Width, preview.Height))
			{
				preview.DrawToBitmap(shot, new Rectangle(Point.Empty, shot.Size));
				return shot.GetPixel(shot.Width / 2, y < 0 ? shot.Height / 2 : y).ToArgb();
			}
		};
		// colourAt(-1) samples the centre. Row 10 lies above the band of the 4:1 picture kept in
		// proportion, and the press at (5, 5) makes it fill that row too.
		Assert.Equal(Color.LightGray.ToArgb(), colourAt(10));
		Assert.Equal(Color.Red.ToArgb(), colourAt(-1));
		Invoke(preview, typeof(Control), "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
		Assert.Equal(Color.Red.ToArgb(), colourAt(10));
	}

	[Fact]
	public void HelpMenuOpensAboutAndRegistrationAndNamesTheHelpPage()
	{
		form = TestHost.Start();
		AppMenubar menu = TestHost.Field<AppMenubar>(form, "appMenuStrip");
		string version = null;
		// A label such as "Version 1.2.0" passes, while "Version 1" does not.
		TestHost.WhenShown<AboutForm>(f => { version = f.Controls["versionLabel"].Text; f.Close(); });
		TestHost.Field<ToolStripMenuItem>(menu, "helpAbout").PerformClick();
		Assert.Matches(@"^Version \d+(\.\d+)+$", version);

		string serial = null;
		// The dialog opened from Help shows the same serial as a new manager, and its OK must
		// leave the main window open.
		TestHost.WhenShown<RegistrationForm>(f =>
		{
			serial = f.Controls["serialNumber"].Text;
			((Button)f.Controls["okButton"]).PerformClick();
		});
		TestHost.Field<ToolStripMenuItem>(menu, "helpRegistration").PerformClick();
		Assert.Equal(new RegistrationManager().GetSerialNum(), serial);
		Assert.False(form.IsDisposed);

		// Help > Help starts the page's viewer from TemplateReposity's help folder beside the
		// program; under the test host the program's folder stands in for the host's.
		TestHost.Field<ToolStripMenuItem>(menu, "helpHelp").PerformClick();
		// The path is built with a backslash, and the program's start-up folder is swapped for the
		// folder of the assembly under test.
		string page = TemplateReposity.GetInstance.GetHelpPath() + "\\index.html";
		string exeFolder = Path.GetDirectoryName(new Uri(typeof(AppLabelForm).Assembly.CodeBase).LocalPath);
		Assert.True(File.Exists(page.Replace(Application.StartupPath, exeFolder)));
	}

	[Fact]
	public void TemplateRefusesLabelsPastTheLimitPerSheet()
	{
		EditTemplateDocument doc = new EditTemplateDocument();
		doc.FileNew(null);
		// The document is filled with 0.5 by 0.5 inch rectangles up to the limit; one more label
		// must be refused with MsgMaxLabelAllowed and leave the count as it was.
		while (doc.Count < EditTemplateDocument.MAX_LABEL_COUNT)
			doc.AddRectLabel(0.5f, 0.5f);
		Func<string> message = WhenMessage();
		doc.AddRoundLabel(1, 1, 3);
		Assert.Equal(Settings.Default.MsgMaxLabelAllowed, message());
		Assert.Equal(EditTemplateDocument.MAX_LABEL_COUNT, doc.Count);
	}

	[Fact]
	public void AnArrowKeyInTheDesignerMovesTheSelectedLabelOneStep()
	{
		TemplateForm designer = new TemplateForm(TestHost.ShippedTemplate());
		designer.Show();
		TemplateEditor editor = TestHost.Field<TemplateEditor>(designer, "templateEditor");
		LabelNode label = editor.EditDocument.Cast<LabelNode>().First();
		label.Selected = true;
		float left = label.Left;
		// One key press as the message loop hands it on: preprocessed, then sent to the window.
		Message press = Message.Create(editor.Handle, 0x100, (IntPtr)Keys.Right, IntPtr.Zero);
		// If preprocessing does not use the message, it goes to WndProc as the loop would send it
		// on.
		if (editor.PreProcessControlMessage(ref press) != PreProcessControlState.MessageProcessed)
			typeof(Control).GetMethod("WndProc", Hidden).Invoke(editor, new object[] { press });
		// One Right press moves the label 0.01 inch, compared to three decimal places.
		Assert.Equal(left + 0.01f, label.Left, 3);
		editor.EditDocument.Modified = false;
		designer.Dispose();
	}

	[Fact]
	public void DeletingASelectedLabelInTheDesignerLeavesTheTemplateModified()
	{
		TemplateForm designer = new TemplateForm(TestHost.ShippedTemplate());
		designer.Show();
		TemplateEditor editor = TestHost.Field<TemplateEditor>(designer, "templateEditor");
		// One selected label is deleted, so the count drops by exactly one.
		int count = editor.EditDocument.Count;
		editor.EditDocument.Cast<LabelNode>().First().Selected = true;
		editor.DeleteSelLabels();
		Assert.Equal(count - 1, editor.EditDocument.Count);
		Assert.True(editor.EditDocument.Modified);
		editor.EditDocument.Modified = false;
		designer.Dispose();
	}

	[Fact]
	public void GroupSpacingPastThePaperEdgeIsReportedAndTooWideSpacingRefused()
	{
		TemplateForm designer = new TemplateForm(TestHost.ShippedTemplate());
		designer.Show();
		TemplateToolStrip strip = (TemplateToolStrip)designer.Controls["templateToolStrip"];
		TemplateEditor editor = TestHost.Field<TemplateEditor>(designer, "templateEditor");
		strip.FireMenuEvent(strip, eTemplateMenuAction.SelectAll);
		GroupLabelProperty group = (GroupLabelProperty)editor.GetActiveProperty();

		string before = group.SpaceAcross;
		// "9" is refused and the old spacing stays.
		group.SpaceAcross = "9";
		Assert.Equal(before, group.SpaceAcross);
		// "4" is taken, but three columns at that spacing run past the paper edge, which is
		// reported with MsgSpacingError.
		group.SpaceAcross = "4";
		Func<string> message = WhenMessage();
		group.NumberOfColumns = "3";
		Assert.Equal(Settings.Default.MsgSpacingError, message());
		editor.EditDocument.Modified = false;
		designer.Dispose();
	}

	[Fact]
	public void GroupMovedToThePaperEdgeHasNoGapRightAndBelow()
	{
		TemplateForm designer = new TemplateForm(TestHost.ShippedTemplate());
		designer.Show();
		TemplateToolStrip strip = (TemplateToolStrip)designer.Controls["templateToolStrip"];
		TemplateEditor editor = TestHost.Field<TemplateEditor>(designer, "templateEditor");
		strip.FireMenuEvent(strip, eTemplateMenuAction.SelectAll);
		GroupLabelProperty group = (GroupLabelProperty)editor.GetActiveProperty();

		// A left offset of paper width minus group width puts the group's right edge on the
		// paper's edge, so RightOffset is 0; the top offset does the same for BottomOffset.
		group.LeftOffset = group.PaperSize.Width - group.GroupWidth;
		group.TopOffset = group.PaperSize.Height - group.GroupHeight;
		Assert.Equal(0f, group.RightOffset);
		Assert.Equal(0f, group.BottomOffset);
		editor.EditDocument.Modified = false;
		designer.Dispose();
	}

	[Fact]
	public void TemplateDialogListsAndPreviewsTheTemplatesOfAChangedDirectory()
	{
		// Called only for its setup; the returned path is not used.
		TestHost.ShippedTemplate();
		string other = Path.Combine(dir, "templates");
		Directory.CreateDirectory(other);
		File.Copy(TemplateReposity.GetInstance.GetDefaultLabelTemplate(), Path.Combine(other, "Other.plt"), true);
		TemplateOpenDialog dialog = new TemplateOpenDialog();
		dialog.Show();

		// The file dialog runs inside a form named DialogForm; the path to Other.plt is typed into
		// its name box and Open is clicked.
		TestHost.WhenShown<Form>(f =>
		{
			object files = TestHost.Field<FileDialog>(f, "owner");
			((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Hidden).GetValue(files)).Text = Path.Combine(other, "Other.plt");
			((Button)typeof(FileDialog).GetField("openSaveButton", Hidden).GetValue(files)).PerformClick();
		}, f => f.GetType().Name == "DialogForm");
		Func<string> message = WhenMessage();
		Invoke(dialog, typeof(TemplateOpenDialog), "changeDirectory_Click", null);

		// No message appears, the model list holds only Other.plt, and the viewer shows that file.
		Assert.Null(message());
		Assert.Equal(new object[] { "Other.plt" }, TestHost.Field<ComboBox>(dialog, "modelName").Items.Cast<object>());
		// Backslashes are turned into slashes before comparing, so either separator matches.
		Assert.Equal(Path.Combine(other, "Other.plt"), TestHost.Field<TemplateViewer>(dialog, "labelViewer").TemplateFile.Replace('\\', '/'));
		dialog.Dispose();
	}

	[Fact]
	public void ParseInchTakesWholeDecimalFractionAndMixedInchesAndRefusesOtherText()
	{
		// Whole and decimal inches parse as written; "3/8" gives 0.375, and "2 1/4" gives 2 + 0.25
		// = 2.25.
		Assert.Equal(2f, NumberUtility.ParseInch("2"));
		Assert.Equal(1.5f, NumberUtility.ParseInch("1.5"));
		Assert.Equal(0.375f, NumberUtility.ParseInch("3/8"));
		Assert.Equal(2.25f, NumberUtility.ParseInch("2 1/4"));
		// "1/3" gives exactly 0.333f, so the result is kept to three decimal places; text with a
		// unit such as "2 in" throws FormatException.
		Assert.Equal(0.333f, NumberUtility.ParseInch("1/3"));
		Assert.Throws<FormatException>(() => NumberUtility.ParseInch("2 in"));
	}
}
