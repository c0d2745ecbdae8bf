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
			Application.DoEvents();
			panel.ProgressBar.PerformStep();
			Assert.Same(status, panel.ProgressBar.Parent);
			Assert.True(panel.ProgressBar.Left >= text.Width && panel.ProgressBar.Width > 0);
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
	public void StepsPassABoundOnceThenStopAtIt()
	{
		var bar = new ColorProgressBar();
		bar.Value = 95;
		bar.PerformStep();
		Assert.Equal(105, bar.Value);
		bar.Increment(5);
		Assert.Equal(100, bar.Value);
		bar.Value = 5;
		bar.Decrement(10);
		Assert.Equal(-5, bar.Value);
		bar.PerformStepBack();
		Assert.Equal(0, bar.Value);
	}

	[Fact]
	public void NarrowingTheRangeDragsValueAndOtherBoundAlong()
	{
		var bar = new ColorProgressBar();
		bar.Value = 50;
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
		return bm.GetPixel(3, 1);
	}

	[Fact]
	public void TextOnlyDrawsNoBar()
	{
		var bar = new ColorProgressBar();
		Color empty = LeftEdge(bar);
		bar.Value = 50;
		Assert.NotEqual(empty, LeftEdge(bar));
		bar.BarStyle = ProgressStyle.TextOnly;
		Assert.Equal(empty, LeftEdge(bar));
	}
}
