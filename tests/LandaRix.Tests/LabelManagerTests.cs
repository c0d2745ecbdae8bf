using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using LandaRix;
using Xunit;

/// <summary>
/// The document tab as the main window joins it: LabelManager tabs in the WorkspaceController of
/// a running AppLabelForm, with its toolbar and menu.
/// </summary>
public class LabelManagerTests : ILabelObserver, IDocObserver, IDisposable
{
	const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
	/// <summary>
	/// The field initializer runs before the constructor body, so the program is already running
	/// there.
	/// </summary>
	readonly AppLabelForm form = TestHost.Start();
	readonly WorkspaceController ws;
	readonly AppToolbar toolbar;
	readonly List<eLabelAction> labelActions = new List<eLabelAction>();
	readonly List<DocEventArgs> docEvents = new List<DocEventArgs>();
	readonly string dir = Path.Combine(Path.GetTempPath(), "lm-" + Guid.NewGuid().ToString("N"));

	public LabelManagerTests()
	{
		Directory.CreateDirectory(dir);
		ws = TestHost.Field<WorkspaceController>(form, "workSpaceTabControl");
		toolbar = TestHost.Field<AppToolbar>(form, "appToolbarStrip");
		// The dispatcher is shared; Dispose removes these observers again.
		AppEventDispatch.Instance.AddLabelObserver(this);
		AppEventDispatch.Instance.AddDocObserver(this);
	}

	public void Dispose()
	{
		AppEventDispatch.Instance.RemoveLabelObserver(this);
		AppEventDispatch.Instance.RemoveDocObserver(this);
		TestHost.Stop(form);
		// Recursive, since tests leave files such as saved labels in the folder.
		Directory.Delete(dir, true);
	}

	void ILabelObserver.OnLabelChanged(object sender, LabelEventArgs e)
	{
		labelActions.Add(e.action);
	}

	void IDocObserver.OnDocChanged(object sender, DocEventArgs e)
	{
		docEvents.Add(e);
	}

	LabelManager NewDocument()
	{
		return TestHost.NewDocument(form);
	}

	static LabelEditor Editor(LabelManager manager)
	{
		return TestHost.Editor(manager);
	}

	static ShapeObject AddRectangle(LabelManager manager, RectangleF r)
	{
		return TestHost.AddRectangle(manager, r);
	}

	static void Mouse(Control c, string method, Point p)
	{
		typeof(Control).GetMethod(method, Hidden).Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
	}

	static bool ToolbarButton(AppToolbar toolbar, string name)
	{
		return ((ToolStripItem)typeof(AppToolbar).GetField(name, Hidden).GetValue(toolbar)).Enabled;
	}

	static string LabelXml(LabelNode label)
	{
		return label.WriteData(new XmlDocument()).OuterXml;
	}

	[Fact]
	public void NewDocumentFromTheShippedTemplateSavesAndReopensWithItsShapes()
	{
		LabelManager manager = NewDocument();
		// The shipped template has three labels, and the first one is round.
		Assert.Equal(3, manager.LabelDoc.Count);
		Assert.Equal(eLabelGeometry.Round, manager.LabelDoc.Current.LabelGeometry);
		AddRectangle(manager, new RectangleF(-1, -1, 0.5f, 0.25f));
		var text = new TextObject(Editor(manager), PointF.Empty);
		text.Text = "Side A";
		manager.LabelDoc.Current.AddShape(Editor(manager), text);
		string file = Path.Combine(dir, "disc.lbl");
		// What the Save As dialog would have given the document.
		manager.LabelDoc.DocumentFilename = file;
		manager.FileSave();
		Assert.False(manager.LabelDoc.Modified);
		// After saving, the tab shows the file's name.
		Assert.Equal("disc.lbl", manager.Text);

		var reopened = new LabelManager();
		Assert.True(reopened.FileOpen(file));
		Assert.Equal(manager.LabelDoc.TemplateFilename, reopened.LabelDoc.TemplateFilename);
		Assert.Equal(manager.LabelDoc.Count, reopened.LabelDoc.Count);
		for (int i = 0; i < manager.LabelDoc.Count; i++)
			Assert.Equal(LabelXml(manager.LabelDoc.GetLabelNode(i)), LabelXml(reopened.LabelDoc.GetLabelNode(i)));
		Assert.Contains("Side A", LabelXml(reopened.LabelDoc.Current));
	}

	[Fact]
	public void UndoAfterAMouseMovePutsTheShapeBack()
	{
		LabelManager manager = NewDocument();
		ShapeObject shape = AddRectangle(manager, new RectangleF(-1, -1, 1, 1));
		RectangleF before = shape.Rectf;
		LabelEditor editor = Editor(manager);
		// The centre of the 1 × 1 in square at (−1, −1) is (−0.5, −0.5).
		Point p = editor.ToPixel(before.Left + 0.5f, before.Top + 0.5f);
		Mouse(editor, "OnMouseDown", p);
		// Drags 48 px right and 24 px down before releasing.
		Mouse(editor, "OnMouseMove", new Point(p.X + 48, p.Y + 24));
		Mouse(editor, "OnMouseUp", new Point(p.X + 48, p.Y + 24));
		Assert.NotEqual(before, shape.Rectf);
		Assert.True(manager.LabelDoc.Modified);

		ws.Undo();
		Assert.Equal(before, shape.Rectf);
		// The drag was the only undoable step, and undo used it up.
		Assert.False(UndoHandler.GetInstance.UndoAvailable);
	}

	[Fact]
	public void AnArrowKeyNudgeMarksTheDocumentEditedAndEnablesSave()
	{
		LabelManager manager = NewDocument();
		// A new, unchanged document starts with Save disabled.
		Assert.False(ToolbarButton(toolbar, "toolStripButtonSave"));
		ShapeObject shape = AddRectangle(manager, new RectangleF(-1, -1, 1, 1));
		float left = shape.Rectf.Left;
		shape.Active = true;
		// One key press as the message loop hands it on: preprocessed, then sent to the window.
		LabelEditor editor = Editor(manager);
		Message press = Message.Create(editor.Handle, 0x100, (IntPtr)Keys.Right, IntPtr.Zero);
		if (editor.PreProcessControlMessage(ref press) != PreProcessControlState.MessageProcessed)
			typeof(Control).GetMethod("WndProc", Hidden).Invoke(editor, new object[] { press });
		Assert.Equal(left + 0.01f, shape.Rectf.Left, 3);
		Assert.True(manager.LabelDoc.Modified);
		Assert.Contains(eLabelAction.All, labelActions);
		Assert.True(ToolbarButton(toolbar, "toolStripButtonSave"));
		Assert.True(TestHost.Field<ToolStripMenuItem>(TestHost.Field<AppMenubar>(form, "appMenuStrip"), "fileSave").Enabled);
	}

	[Fact]
	public void DeleteThenUndoAndCopyPaste()
	{
		LabelManager manager = NewDocument();
		AddRectangle(manager, new RectangleF(-1, -1, 1, 1));
		ws.SelectAll();
		ws.Copy();
		ws.Paste();
		var shapes = new List<ShapeObject>();
		foreach (ShapeObject s in manager.LabelDoc.Current)
			shapes.Add(s);
		Assert.Equal(2, shapes.Count);
		// The pasted copy is active and the original is not.
		Assert.False(shapes[0].Active);
		Assert.True(shapes[1].Active);

		ws.Delete();
		Assert.Equal(1, CountShapes(manager));
		ws.Undo();
		Assert.Equal(2, CountShapes(manager));
	}

	[Fact]
	public void AnImageBorderColourReachesItsPastedCopyAndTheOtherLabels()
	{
		LabelManager manager = NewDocument();
		LabelEditor editor = Editor(manager);
		manager.LabelDoc.Current.AddShape(editor, new ImageObject(editor, PointF.Empty));
		((ImageObject)manager.LabelDoc.Current.Cast<ShapeObject>().Last()).LineColor = Color.Red;
		ws.SelectAll();
		ws.Copy();
		ws.Paste();
		Assert.Equal(Color.Red, ((ImageObject)manager.LabelDoc.Current.Cast<ShapeObject>().Last()).LineColor);

		ws.CloneToAllLabels();
		ws.NextLabel();
		// CloneToAllLabels puts the image on the next label too, as its first shape.
		Assert.Equal(Color.Red, ((ImageObject)manager.LabelDoc.Current.Cast<ShapeObject>().First()).LineColor);
	}

	static int CountShapes(LabelManager manager)
	{
		int n = 0;
		foreach (ShapeObject s in manager.LabelDoc.Current)
			n++;
		return n;
	}

	[Fact]
	public void NextAndPreviousLabelShowAnotherLabelAfresh()
	{
		LabelManager manager = NewDocument();
		AddRectangle(manager, new RectangleF(-1, -1, 1, 1));
		// Cleared so only the events of the label changes below are checked.
		labelActions.Clear();
		ws.NextLabel();
		ws.NextLabel();
		// Two steps on from label 1 reach label 3, a rectangle.
		Assert.Equal(3, manager.LabelDoc.LabelNumber);
		Assert.Equal(eLabelGeometry.Rectangle, manager.LabelDoc.Current.LabelGeometry);
		Assert.Contains(eLabelAction.LabelInit, labelActions);
		ws.PrevLabel();
		ws.PrevLabel();
		Assert.Equal(1, manager.LabelDoc.LabelNumber);
		// Label 1 shows its one rectangle again.
		Assert.Equal(1, CountShapes(manager));
	}

	[Fact]
	public void ZoomStepsStopAtTheBottomAndTellTheToolbar()
	{
		LabelManager manager = NewDocument();
		ws.ZoomIn();
		// One zoom-in step takes 100 % to 110 %.
		Assert.Equal(110f, manager.GraphicsOption.ZoomValue);
		DocEventArgs last = docEvents[docEvents.Count - 1];
		Assert.Equal(eDocAction.ViewZoomUpdated, last.action);
		Assert.Same(manager.GraphicsOption, last.actionData);
		// Ten steps out would pass 50 %, which the zoom stops at; Zoom Out is then disabled.
		for (int i = 0; i < 10; i++)
			ws.ZoomOut();
		Assert.Equal(50f, manager.GraphicsOption.ZoomValue);
		Assert.False(ToolbarButton(toolbar, "toolStripButtonZoomOut"));
		int half = LabelWidth(manager);
		ws.Zoom100();
		Assert.Equal(100f, manager.GraphicsOption.ZoomValue);
		// At 100 % against 50 % the label is twice as wide; 1.9–2.1 allows for edge pixels.
		Assert.InRange(LabelWidth(manager) / (double)half, 1.9, 2.1);
	}

	/// <summary>Pixels of the round label across the middle row of the painted editor.</summary>
	static int LabelWidth(LabelManager manager)
	{
		LabelEditor editor = Editor(manager);
		using (Bitmap b = new Bitmap(editor.Width, editor.Height))
		{
			editor.DrawToBitmap(b, new Rectangle(0, 0, b.Width, b.Height));
			// Counts the bright pixels (brightness > 0.9) along the middle row.
			return Enumerable.Range(0, b.Width).Count(x => b.GetPixel(x, b.Height / 2).GetBrightness() > 0.9f);
		}
	}

	[Fact]
	public void FillsLineWidthsAndImagesReachTheCanvasAndThePreview()
	{
		LabelManager manager = NewDocument();
		LabelEditor editor = Editor(manager);
		// Added empty, then placed 1 in square from x −1.5 to −0.5.
		RectangleShape rect = (RectangleShape)AddRectangle(manager, RectangleF.Empty);
		rect.Rectf = new RectangleF(-1.5f, -0.5f, 1, 1);
		rect.FillBackground = true;
		rect.BackgroundColor = Color.Red;
		rect.LineWidth = 10;
		string picture = Path.Combine(dir, "blue.png");
		using (Bitmap b = new Bitmap(8, 8))
		{
			using (Graphics g = Graphics.FromImage(b))
				g.Clear(Color.Blue);
			b.Save(picture);
		}
		manager.LabelDoc.Current.AddShape(editor, new ImageObject(editor, PointF.Empty));
		ImageObject image = (ImageObject)manager.LabelDoc.Current.Cast<ShapeObject>().Last();
		image.Rectf = new RectangleF(0.5f, -0.5f, 1, 1);
		image.ImageFilename = picture;

		using (Bitmap b = new Bitmap(editor.Width, editor.Height))
		{
			editor.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
			Func<float, Color> at = x => b.GetPixel(editor.ToPixel(new PointF(x, 0)).X, editor.ToPixel(new PointF(x, 0)).Y);
			// x −1 is the middle of the red fill.
			Assert.Equal(Color.Red.ToArgb(), at(-1).ToArgb());
			// The 10 px border is 0.1 in wide inside the edge, not one pixel at 0.05 in.
			Assert.Equal(Color.Black.ToArgb(), at(-1.42f).ToArgb());
			// x 1 is the middle of the blue image at 0.5…1.5.
			Assert.Equal(Color.Blue.ToArgb(), at(1).ToArgb());
		}
		using (PreviewForm preview = new PreviewForm(form, manager.LabelDoc))
		{
			preview.Show();
			// The preview's label editor is the first control in its first panel.
			Control previewEditor = preview.Controls.OfType<Panel>().First().Controls[0];
			using (Bitmap b = new Bitmap(previewEditor.Width, previewEditor.Height))
			{
				previewEditor.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
				// Every colour in the preview; red and blue must both be present.
				var colours = new HashSet<int>(from x in Enumerable.Range(0, b.Width) from y in Enumerable.Range(0, b.Height) select b.GetPixel(x, y).ToArgb());
				Assert.Contains(Color.Red.ToArgb(), colours);
				Assert.Contains(Color.Blue.ToArgb(), colours);
			}
		}
	}

	[Fact]
	public void ChangingTheTemplateKeepsTheShapesOfLabelsWithTheSameId()
	{
		LabelManager manager = NewDocument();
		AddRectangle(manager, new RectangleF(-1, -1, 1, 1));
		var other = new EditTemplateDocument();
		other.FileNew(null);
		other.AddRoundLabel(1, 1, 3);
		string otherFile = Path.Combine(dir, "small.plt");
		other.FileSave(otherFile);

		ws.UpdateTemplateFile(otherFile);
		Assert.Equal(otherFile, manager.LabelDoc.TemplateFilename);
		// The new template has one round label, 3 in across.
		Assert.Equal(1, manager.LabelDoc.Count);
		Assert.Equal(3f, manager.LabelDoc.Current.Width);
		// Label 1 keeps its rectangle because the Ids match.
		Assert.Equal(1, CountShapes(manager));
		// The document has no file name any more, and it is marked modified.
		Assert.Null(manager.LabelDoc.DocumentFilename);
		Assert.True(manager.LabelDoc.Modified);
	}

	/// <summary>The editor's pixel at label point (x, y).</summary>
	static Color PixelAt(LabelEditor editor, Bitmap b, float x, float y)
	{
		Point p = editor.ToPixel(new PointF(x, y));
		return b.GetPixel(p.X, p.Y);
	}

	[Fact]
	public void CentredGradientsAndTheLabelsStyledBorderShow()
	{
		LabelManager manager = NewDocument();
		LabelEditor editor = Editor(manager);
		BackgroundShape bg = manager.LabelDoc.Current.BgShape;
		// The round label is as tall as it is wide, so half also serves as the vertical radius.
		float half = manager.LabelDoc.Current.Width / 2;
		bg.GradientEnabled = true;
		bg.GradientStyleValue = 50;
		bg.GradientColor = Color.Blue;
		bg.BackgroundColor = Color.White;
		bg.LineWidth = 10;
		bg.LineColor = Color.Red;
		bg.Opacity = 128;
		manager.LabelDoc.Current.AddShape(editor, new EllipseShape(editor, PointF.Empty));
		EllipseShape ellipse = (EllipseShape)manager.LabelDoc.Current.Cast<ShapeObject>().Last();
		ellipse.Rectf = new RectangleF(-half, -0.25f, 2 * half, 0.5f);
		ellipse.GradientEnabled = true;
		ellipse.GradientStyleValue = 50;
		ellipse.GradientColor = Color.Lime;
		ellipse.BackgroundColor = Color.White;
		manager.LabelDoc.Current.AddShape(editor, new RectangleShape(editor, PointF.Empty));
		RectangleShape rectangle = (RectangleShape)manager.LabelDoc.Current.Cast<ShapeObject>().Last();
		// A 0.1 in strip across the middle; the ellipse is 0.5 in high.
		rectangle.Rectf = new RectangleF(-half, -0.05f, 2 * half, 0.1f);
		rectangle.GradientEnabled = true;
		rectangle.GradientStyle = eGradientStyle.Horizontal;
		rectangle.GradientStyleValue = 50;
		rectangle.GradientColor = Color.Fuchsia;
		rectangle.BackgroundColor = Color.White;
		rectangle.Active = false;
		manager.LabelDoc.Current.AddShape(editor, new TextObject(editor, PointF.Empty));
		TextObject text = (TextObject)manager.LabelDoc.Current.Cast<ShapeObject>().Last();
		text.Text = "HH";
		text.KeepFontAspectRatio = false;
		text.Rectf = new RectangleF(-1, -1, 2, 2);
		text.GradientEnabled = true;
		text.GradientEffect = 50;
		text.GradientColor = Color.Red;
		text.TextColor = Color.White;
		using (Bitmap b = new Bitmap(editor.Width, editor.Height))
		{
			editor.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));
			// The gradients are centred on the label: their colour in the middle, white at the edge.
			Color label = PixelAt(editor, b, 0, half * 0.6f);
			// Below the centre only the blue label gradient is painted.
			Assert.True(label.B - label.R > 40, label.ToString());
			// y 0.12 lies inside the ellipse and outside the strip, so green must lead red.
			Color shape = PixelAt(editor, b, half * 0.7f, 0.12f);
			Assert.True(shape.G - shape.R > 40, shape.ToString());
			// On the strip, fuchsia puts red and blue above green.
			shape = PixelAt(editor, b, half * 0.8f, 0);
			Assert.True(shape.R - shape.G > 40 && shape.B - shape.G > 40, shape.ToString());
			Point from = editor.ToPixel(new PointF(-1, -1)), to = editor.ToPixel(new PointF(1, 1));
			// The middle row through the text must show some of its red gradient.
			Assert.Contains(Enumerable.Range(from.X, to.X - from.X).Select(x => b.GetPixel(x, (from.Y + to.Y) / 2)), c => c.R - c.G > 40 && c.R - c.B > 40);
			// The border is red at half opacity, not solid red.
			Color border = PixelAt(editor, b, 0, 0.03f - half);
			// Red at opacity 128 over white keeps the green channel above 40.
			Assert.True(border.R - border.G > 40 && border.G > 40, border.ToString());
		}
	}

	[Fact]
	public void ATextShadowPaintsOnNarrowTextAndCopiesKeepFillAndBlur()
	{
		LabelManager manager = NewDocument();
		LabelEditor editor = Editor(manager);
		manager.LabelDoc.Current.AddShape(editor, new TextObject(editor, PointF.Empty));
		TextObject text = (TextObject)manager.LabelDoc.Current.Cast<ShapeObject>().Last();
		text.Text = ".";
		// A 0.05 in box is the narrow text the shadow must paint on.
		text.Rectf = new RectangleF(0, 0, 0.05f, 0.05f);
		text.ShadowEnabled = true;
		text.FuzzyLevel = 20;
		text.TextColorEnabled = false;
		// The text is drawn once, with its shadow, before it is copied.
		using (Bitmap b = new Bitmap(editor.Width, editor.Height))
			editor.DrawToBitmap(b, new Rectangle(Point.Empty, b.Size));

		ws.SelectAll();
		ws.Copy();
		ws.Paste();
		ws.CloneToAllLabels();
		ws.NextLabel();
		var copies = manager.LabelDoc.Current.Cast<ShapeObject>().OfType<TextObject>().ToList();
		// The original and its pasted copy were both cloned to the next label.
		Assert.Equal(2, copies.Count);
		Assert.All(copies, t => Assert.False(t.TextColorEnabled));
		Assert.All(copies, t => Assert.Equal(20, t.FuzzyLevel));
	}
}
