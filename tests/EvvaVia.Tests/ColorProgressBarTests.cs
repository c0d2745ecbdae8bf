using System;
using EvvaVia.CustomUI;
using Xunit;

public class ColorProgressBarTests
{
	[Fact]
	public void ValueOutsideRangeIsRefused()
	{
		var bar = new ColorProgressBar();
		Assert.ThrowsAny<Exception>(() => bar.Value = bar.Maximum + 1);
	}
}
