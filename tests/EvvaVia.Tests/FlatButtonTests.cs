/*
 * Tests FlatButton as a checkbox and as a push button. Control's protected mouse handlers are
 * called through reflection in the order a click produces them: down, up, click. A checkbox
 * toggles Checked on each full click, keeps its state when the pointer leaves before release, and
 * gets taller and narrower when its text moves below the image. A push button never checks, and a
 * press leaves its Raised border as set.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Custom.Utilities;
using EvvaVia.CustomUI;
using Xunit;

public class FlatButtonTests
{
	/// <summary>
	/// A left press at (2, 2), inside any button of at least 3 by 3 pixels.
	/// </summary>
	static readonly MouseEventArgs Inside = new MouseEventArgs(MouseButtons.Left, 1, 2, 2, 0);

	// Calls the control's own protected handler, as the window procedure does for a mouse message.
	static void Raise(Control c, string handler, EventArgs e)
	{
		typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new object[] {e});
	}

	static void Click(Control c)
	{
		Raise(c, "OnMouseDown", Inside);
		Raise(c, "OnMouseUp", Inside);
		Raise(c, "OnClick", Inside);
	}

	static FlatButton IconCheckbox()
	{
		// The icon comes from this test assembly, so AppType is pointed at it first.
		AppResource.AppType = typeof(FlatButtonTests);
		var box = new FlatButton();
		box.ButtonType = eButtonType.Checkbox;
		box.SetImages("Check", AppResource.LoadIcon("blank.ico"), null, 16);
		return box;
	}

	[Fact]
	public void CheckboxTogglesOnEachClick()
	{
		var box = IconCheckbox();
		box.LayoutStyle = eLayoutStyle.TextBottom;
		Click(box);
		Assert.True(box.Checked);
		// Drawing in the checked state must not throw before the second click unchecks the box.
		box.DrawToBitmap(new Bitmap(box.Width, box.Height), box.ClientRectangle);
		Click(box);
		Assert.False(box.Checked);
	}

	[Fact]
	public void CheckboxPressedAndDraggedOutKeepsItsState()
	{
		var box = IconCheckbox();
		// Capture is held as in a real press; the pointer then moves out past the right edge at
		// Width + 5 and no mouse-up follows.
		box.Capture = true;
		Raise(box, "OnMouseDown", Inside);
		Raise(box, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, box.Width + 5, 2, 0));
		Assert.False(box.Checked);
	}

	[Fact]
	public void TextBottomStacksTheImageOverTheText()
	{
		var box = IconCheckbox();
		Size right = box.Size;
		box.LayoutStyle = eLayoutStyle.TextBottom;
		// The size is compared with the default layout taken just before.
		Assert.True(box.Height > right.Height && box.Width < right.Width);
	}

	[Fact]
	public void PushButtonClickNeitherChecksNorKeepsThePressedBorder()
	{
		AppResource.AppType = typeof(FlatButtonTests);
		var button = new FlatButton();
		button.SetImages("Push", AppResource.LoadBitmap("blank.png"), AppResource.LoadBitmap("blank.png"));
		button.BorderStyle = Border3DStyle.Raised;
		// The press is drawn while the button is still down, then checked for a changed border.
		Raise(button, "OnMouseDown", Inside);
		button.DrawToBitmap(new Bitmap(button.Width, button.Height), button.ClientRectangle);
		Assert.Equal(Border3DStyle.Raised, button.BorderStyle);
		Click(button);
		Assert.False(button.Checked);
	}
}
