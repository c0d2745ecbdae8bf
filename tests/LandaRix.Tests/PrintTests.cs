using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LandaRix;
using LandaRix.Properties;
using LandaRix.ui;
using Xunit;

/// <summary>
/// Printing to the CUPS PDF queue that setup-host.sh makes the default printer; each job lands
/// as a PDF in $HOME/PDF.
/// </summary>
public class PrintTests : IDisposable
{
	readonly AppLabelForm form = TestHost.Start();
	static readonly string pdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
	readonly DateTime begun = DateTime.Now.AddSeconds(-1);
	// The files of jobs done before this test, which can fall in the second before it began.
	readonly string[] earlier = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf") : new string[0];

	public void Dispose()
	{
		TestHost.Stop(form);
		// The next test looks for its own PDF: this job is written out first.
		for (int i = 0; i < 100 && Run("lpstat", "-o").Length > 0; i++)
			Thread.Sleep(200);
	}

	/// <summary>Asks for the given copies in the print dialog once it is shown, and presses OK.</summary>
	static void PressPrint(int copies)
	{
		TestHost.WhenShown<Form>(f =>
		{
			TestHost.Find<NumericUpDown>(f).Value = copies;
			f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
		}, f => f.Text == "Print" && f.Controls.OfType<Button>().Any(b => b.Text == "OK"));
	}

	[Fact]
	public void PrintFromThePreviewLeavesAPdfWithTheLabelOnePagePerCopy()
	{
		LabelManager manager = TestHost.NewDocument(form);
		TestHost.AddRectangle(manager, new RectangleF(-1, -1, 2, 1));
		TestHost.WhenShown<PreviewForm>(f => ((ToolStrip)f.Controls["toolStrip"]).Items["toolStripButtonPrint"].PerformClick());
		PressPrint(2);
		form.PrintPreview();
		string pdf = AssertPdfWithMarks();
		Assert.Contains("Pages:           2", Run("pdfinfo", pdf));
		Assert.Equal("PDF", Settings.Default.DefaultPrinter);
	}

	[Fact]
	public void PrintSetupOpensItsDialog()
	{
		string shown = null;
		TestHost.WhenShown<Form>(f =>
		{
			shown = f.Text;
			f.Close();
		}, f => !(f is AppLabelForm));
		TestHost.Field<ToolStripMenuItem>(TestHost.Field<AppMenubar>(form, "appMenuStrip"), "filePrintSetup").PerformClick();
		Assert.Equal("Page Setup", shown);
	}

	[Fact]
	public void PrintFollowsTheOrientationChosenInPrintSetup()
	{
		LabelManager manager = TestHost.NewDocument(form);
		TestHost.AddRectangle(manager, new RectangleF(-1, -1, 2, 1));
		TestHost.WhenShown<Form>(f =>
		{
			((RadioButton)f.Controls.Find("radio_landscape", true)[0]).Checked = true;
			((Button)f.Controls["button_ok"]).PerformClick();
		}, f => f.Text == "Page Setup");
		TestHost.Field<ToolStripMenuItem>(TestHost.Field<AppMenubar>(form, "appMenuStrip"), "filePrintSetup").PerformClick();
		PressPrint(1);
		form.PrintLabel();
		// The setting lasts for the program's run; the other tests print upright.
		UnitConverter.printDoc.DefaultPageSettings.Landscape = false;
		string[] size = Run("pdfinfo", AssertPdfWithMarks()).Split('\n').First(l => l.StartsWith("Page size:")).Split(' ').Where(w => w.Length > 0).ToArray();
		Assert.True(double.Parse(size[2]) > double.Parse(size[4]));
	}

	[Fact]
	public void PrintLayoutFromTheTemplateDesignerLeavesAPdfWithTheWholeSheet()
	{
		// An 11 x 17 in sheet, larger than the printer's default paper.
		new PopulatePaperSize().AsynchRun();
		EditTemplateDocument sheet = new EditTemplateDocument();
		sheet.FileNew(null);
		sheet.AddRoundLabel(1, 1, 3);
		sheet.SheetSize = PaperSizeComboBox.Find("", 1100, 1700);
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".plt");
		sheet.FileSave(file);
		TemplateForm designer = new TemplateForm(file);
		TemplateToolStrip strip = (TemplateToolStrip)designer.Controls["templateToolStrip"];
		designer.Show();
		PressPrint(1);
		strip.FireMenuEvent(strip, eTemplateMenuAction.PrintTemplate);
		designer.Dispose();
		string pdf = AssertPdfWithMarks();

		// The light grey grid spans the whole sheet past the ruler (16.5 in of its 17 in side), not
		// the default paper or the sheet less its margins.
		string prefix = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
		Run("pdftoppm", "-r 10 -gray -aa no -aaVector no -singlefile \"" + pdf + "\" " + prefix);
		byte[] pgm = File.ReadAllBytes(prefix + ".pgm");
		string[] size = Encoding.ASCII.GetString(pgm, 0, 20).Split('\n')[1].Split(' ');
		int width = int.Parse(size[0]), height = int.Parse(size[1]);
		List<int> along = Enumerable.Range(0, width * height).Where(i => pgm[pgm.Length - width * height + i] == Color.LightGray.R)
			.Select(i => width > height ? i % width : i / width).ToList();
		Assert.Equal(170, Math.Max(width, height));
		Assert.InRange(along.Max() - along.Min(), 160, 170);
	}

	static string Run(string command, string arguments)
	{
		Process run = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
		string output = run.StandardOutput.ReadToEnd();
		run.WaitForExit();
		return output;
	}

	/// <summary>Waits for the job's PDF and checks that its page is not blank.</summary>
	string AssertPdfWithMarks()
	{
		string pdf = null;
		for (int i = 0; i < 100 && pdf == null; i++)
		{
			Thread.Sleep(200);
			pdf = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf").FirstOrDefault(p => File.GetLastWriteTime(p) >= begun && !earlier.Contains(p)) : null;
		}
		Assert.NotNull(pdf);
		Thread.Sleep(500);
		string page = Run("pdftoppm", "-r 20 -gray -singlefile \"" + pdf + "\"");
		Assert.Contains(page.Substring(page.IndexOf("255\n") + 4), c => c < 128);
		return pdf;
	}
}
