/*
 * Exercises ColorProgressBar and ProgressBarPanel: Value range checks, clamping of steps, how a
 * new Minimum or Maximum drags the value and the other bound along, drawing measured from Minimum,
 * the text-only style, and where a panel's bar sits on its status bar. Drawing is compared through
 * DrawToBitmap pixels, not fixed colours.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using EvvaVia.CustomUI;
using Xunit;

public class ColorProgressBarTests
{
	[Fact]
	public void ProgressBarPanelShowsItsBarOverThePanel()
	{
		using (var form = new Form())
		{
			var status = new StatusBar();
			var text = new StatusBarPanel();
			var panel = new ProgressBarPanel();
			status.ShowPanels = true;
			status.Panels.AddRange(new StatusBarPanel[] {text, panel});
			status.DrawItem += new StatusBarDrawItemEventHandler(panel.ParentDrawItemHandler);
			form.Controls.Add(status);
			form.Show();
			// DoEvents lets the shown status bar paint, so its DrawItem reaches the panel's
			// handler before the bar is checked.
			Application.DoEvents();
			panel.ProgressBar.PerformStep();
			Assert.Same(status, panel.ProgressBar.Parent);
			Assert.True(panel.ProgressBar.Left >= text.Width && panel.ProgressBar.Width > 0);
			// One PerformStep from the starting value gives 10.
			Assert.Equal(10, panel.ProgressBar.Value);
		}
	}

	[Fact]
	public void ValueOutsideRangeIsRefused()
	{
		var bar = new ColorProgressBar();
		Assert.Throws<ArgumentException>(() => bar.Value = bar.Minimum - 1);
		Assert.Throws<ArgumentException>(() => bar.Value = bar.Maximum + 1);
	}

	[Fact]
	public void StepsStopAtTheBounds()
	{
		var bar = new ColorProgressBar();
		// 95 plus a step of 10 stops at the Maximum of 100, not 105; 5 minus 10 stops at the
		// Minimum of 0, whether by Decrement or PerformStepBack.
		bar.Value = 95;
		bar.PerformStep();
		Assert.Equal(100, bar.Value);
		bar.Value = 95;
		bar.Increment(10);
		Assert.Equal(100, bar.Value);
		bar.Value = 5;
		bar.Decrement(10);
		Assert.Equal(0, bar.Value);
		bar.Value = 5;
		bar.PerformStepBack();
		Assert.Equal(0, bar.Value);
	}

	[Fact]
	public void NarrowingTheRangeDragsValueAndOtherBoundAlong()
	{
		var bar = new ColorProgressBar();
		bar.Value = 50;
		// A Maximum of 30 below the Value of 50 pulls Value down to 30; a Minimum of 40 then lifts
		// both Maximum and Value to 40.
		bar.Maximum = 30;
		Assert.Equal(30, bar.Value);
		bar.Minimum = 40;
		Assert.Equal(40, bar.Maximum);
		Assert.Equal(40, bar.Value);
	}

	static Color LeftEdge(ColorProgressBar bar)
	{
		var bm = new Bitmap(bar.Width, bar.Height);
		bar.DrawToBitmap(bm, bar.ClientRectangle);
		// Pixel (3, 1) is near the left edge: the bar at Value 50 covers it, and an empty bar
		// leaves it in the empty colour.
		return bm.GetPixel(3, 1);
	}

	static string Drawn(ColorProgressBar bar)
	{
		// Every pixel's ARGB, column by column, is joined into one string, so two bars compare
		// equal only when they draw alike.
		var bm = new Bitmap(bar.Width, bar.Height);
		bar.DrawToBitmap(bm, bar.ClientRectangle);
		var s = new System.Text.StringBuilder();
		for (int x = 0; x < bm.Width; x++)
			for (int y = 0; y < bm.Height; y++)
				s.Append(bm.GetPixel(x, y).ToArgb()).Append(',');
		return s.ToString();
	}

	[Fact]
	public void BarAndPercentCountFromMinimum()
	{
		// Range 50 to 100 at 75 and range -50 to 50 at 0 are both half way, as 50 is in 0 to 100.
		var plain = new ColorProgressBar();
		plain.Value = 50;
		var raised = new ColorProgressBar();
		raised.Minimum = 50;
		raised.Value = 75;
		Assert.Equal(Drawn(plain), Drawn(raised));
		var lowered = new ColorProgressBar();
		lowered.Minimum = -50;
		lowered.Maximum = 50;
		lowered.Value = 0;
		Assert.Equal(Drawn(plain), Drawn(lowered));
	}

	[Fact]
	public void TextOnlyDrawsNoBar()
	{
		var bar = new ColorProgressBar();
		Color empty = LeftEdge(bar);
		bar.Value = 50;
		Assert.NotEqual(empty, LeftEdge(bar));
		bar.BarStyle = ProgressStyle.TextOnly;
		// TextOnly brings back the empty colour even though Value is still 50.
		Assert.Equal(empty, LeftEdge(bar));
	}
}
