using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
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
	readonly string pdfDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "PDF");
	readonly DateTime begun = DateTime.Now.AddSeconds(-1);

	public void Dispose()
	{
		TestHost.Stop(form);
	}

	/// <summary>Presses OK in the print dialog once it is shown.</summary>
	static void PressPrint()
	{
		TestHost.WhenShown<Form>(f => f.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick(),
			f => f.Text == "Print" && f.Controls.OfType<Button>().Any(b => b.Text == "OK"));
	}

	[Fact]
	public void PrintFromThePreviewLeavesAPdfWithTheLabel()
	{
		LabelManager manager = TestHost.NewDocument(form);
		TestHost.AddRectangle(manager, new RectangleF(-1, -1, 2, 1));
		TestHost.WhenShown<PreviewForm>(f => ((ToolStrip)f.Controls["toolStrip"]).Items["toolStripButtonPrint"].PerformClick());
		PressPrint();
		form.PrintPreview();
		AssertPdfWithMarks();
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
	public void PrintLayoutFromTheTemplateDesignerLeavesAPdfWithTheSheet()
	{
		TemplateForm designer = new TemplateForm(TestHost.ShippedTemplate());
		TemplateToolStrip strip = (TemplateToolStrip)designer.Controls["templateToolStrip"];
		designer.Show();
		PressPrint();
		strip.FireMenuEvent(strip, eTemplateMenuAction.PrintTemplate);
		designer.Dispose();
		AssertPdfWithMarks();
	}

	/// <summary>Waits for the job's PDF and checks that its page is not blank.</summary>
	void AssertPdfWithMarks()
	{
		string pdf = null;
		for (int i = 0; i < 100 && pdf == null; i++)
		{
			Thread.Sleep(200);
			pdf = Directory.Exists(pdfDir) ? Directory.GetFiles(pdfDir, "*.pdf").FirstOrDefault(p => File.GetLastWriteTime(p) >= begun) : null;
		}
		Assert.NotNull(pdf);
		Thread.Sleep(500);
		Process render = Process.Start(new ProcessStartInfo("pdftoppm", "-r 20 -gray \"" + pdf + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
		string page = render.StandardOutput.ReadToEnd();
		render.WaitForExit();
		Assert.Contains(page.Substring(page.IndexOf("255\n") + 4), c => c < 128);
	}
}
