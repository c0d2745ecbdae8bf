/*
 * Runs the main AppLabelForm as the program starts it and checks what lasts between runs. A first
 * start shows the start page and creates the registry key the registration check uses. The
 * window's place and size survive a restart through Settings, an ended trial raises
 * RegistrationForm and its Cancel ends the program, and the toolbar's icon size choice is kept.
 * Settings.Default.Reload rereads what was stored, so each check sees what the previous run saved.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LandaRix;
using LandaRix.Properties;
using LandaRix.ui;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The main window as Program starts it, on the tests' own registry store.
/// </summary>
public class AppLabelFormTests
{
	static T Field<T>(object o, string name)
	{
		return TestHost.Field<T>(o, name);
	}

	static AppLabelForm Start()
	{
		AppLabelForm form = new AppLabelForm(new string[0]);
		form.Show();
		Application.DoEvents();
		return form;
	}

	static void Exit(AppLabelForm form)
	{
		form.Close();
		TestHost.Stop(form);
	}

	[Fact]
	public void StartShowsStartPageAndKeepsWindowPlace()
	{
		// Deleting the key makes this a first start; false keeps DeleteSubKeyTree from throwing
		// when the key is missing.
		Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft", true).DeleteSubKeyTree("DirectPlay", false);
		AppLabelForm form = Start();
		Assert.False(form.IsDisposed);
		WorkspaceController ws = Field<WorkspaceController>(form, "workSpaceTabControl");
		Assert.IsType<StartPage>(ws.SelectedTab);
		Assert.NotNull(Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\DirectPlay"));

		form.Location = new Point(30, 40);
		form.Size = new Size(700, 500);
		Exit(form);
		// Reload makes the next start read the place saved on exit, not the values still in
		// memory.
		Settings.Default.Reload();

		form = Start();
		Assert.Equal(new Point(30, 40), form.Location);
		Assert.Equal(new Size(700, 500), form.Size);
		Exit(form);
	}

	[Fact]
	public void EndedTrialShowsRegistrationAndCancelClosesProgram()
	{
		// With the "ed" value set to yesterday's ticks, the start-up check finds the trial over.
		new RegistrationManager().RegisterRentelinLabel();
		using (RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\DirectPlay", true))
			key.SetValue("ed", DateTime.Now.AddDays(-1).Ticks.ToString());
		bool shown = false;
		// The timer answers the modal registration dialog with Cancel, because nothing else would
		// close it.
		Timer timer = TestHost.WhenShown<RegistrationForm>(f =>
		{
			shown = true;
			f.DialogResult = DialogResult.Cancel;
		});
		AppLabelForm form = Start();
		// After the timer stops, DoEvents pumps what the cancelled start left queued before the
		// form is checked.
		timer.Stop();
		Application.DoEvents();
		Assert.True(shown);
		Assert.True(form.IsDisposed);
		TestHost.Stop(form);
		// The key is removed so later tests do not start with the ended trial.
		Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft", true).DeleteSubKeyTree("DirectPlay", false);
	}

	[Fact]
	public void ToolbarIconChoiceIsKept()
	{
		AppToolbar toolbar = new AppToolbar();
		toolbar.LoadDisplayOption();
		// The click stores the choice; Reload proves it reached the saved settings, and a new
		// toolbar's LoadDisplayOption shows it checked.
		Field<ToolStripMenuItem>(toolbar, "smallIconItem").PerformClick();
		Settings.Default.Reload();
		Assert.True(Settings.Default.TBSmallIcon);
		Assert.False(Settings.Default.TBLargeIcon);

		AppToolbar next = new AppToolbar();
		next.LoadDisplayOption();
		Assert.True(Field<ToolStripMenuItem>(next, "smallIconItem").Checked);
		Field<ToolStripMenuItem>(next, "largeIconItem").PerformClick();
		Settings.Default.Reload();
		Assert.True(Settings.Default.TBLargeIcon);
	}
}
