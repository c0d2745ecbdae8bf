/*
 * Checks AppResource loading: with AppType null, icon and bitmap loads both give null. Once
 * AppType names a type, the 16 by 16 resources embedded in that type's assembly load. AppType is
 * static, so the tests share it.
 */
using System.Drawing;
using Custom.Utilities;
using Xunit;

public class AppResourceTests
{
	[Fact]
	public void LoadsNothingBeforeAppTypeIsSet()
	{
		AppResource.AppType = null;
		Assert.Null(AppResource.LoadIcon("blank.ico"));
		Assert.Null(AppResource.LoadBitmap("blank.png"));
	}

	[Fact]
	public void LoadsIconAndBitmapEmbeddedInTheAssemblyOfAppType()
	{
		AppResource.AppType = typeof(AppResourceTests);
		Assert.Equal(new Size(16, 16), AppResource.LoadIcon("blank.ico").Size);
		Assert.Equal(new Size(16, 16), AppResource.LoadBitmap("blank.png").Size);
	}
}
