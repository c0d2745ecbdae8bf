/*
 * Exercises the trial rules of RegistrationManager and the answers of RegistrationForm against a
 * registry store of the tests' own. The constructor wipes the trial key, so each test starts as a
 * first run. Tests then move the stored trial times with SetTrialTime to reach expiry, and PressOk
 * clicks OK while a timer records and closes any box that comes up.
 */
using System;
using System.Windows.Forms;
using LandaRix;
using LandaRix.ui;
using Microsoft.Win32;
using Xunit;

/// <summary>
/// The trial rules on the tests' own registry store (MONO_REGISTRY_PATH); each test begins at the
/// first start. The trial end and the last check are plain tick values that a test sets itself.
/// </summary>
public class RegistrationTests
{
	/// <summary>
	/// The trial values are kept under this key of LocalMachine; the constructor and SetTrialTime
	/// both work on it.
	/// </summary>
	const string TrialKey = @"SOFTWARE\Microsoft\DirectPlay";

	public RegistrationTests()
	{
		string store = Environment.GetEnvironmentVariable("MONO_REGISTRY_PATH");
		// Guards against deleting the trial key in the machine-wide Mono registry.
		Assert.False(string.IsNullOrEmpty(store) || store.TrimEnd('/') == "/etc/mono/registry",
			"MONO_REGISTRY_PATH must name the tests' own registry store");
		// The false argument makes deleting quiet when the key does not exist yet, as on the very
		// first test.
		Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft", true).DeleteSubKeyTree("DirectPlay", false);
	}

	static void SetTrialTime(string name, DateTime time)
	{
		// Values are written as tick counts in string form; the key must already exist, so a test
		// calls RegisterRentelinLabel first.
		using (RegistryKey key = Registry.LocalMachine.OpenSubKey(TrialKey, true))
			key.SetValue(name, time.Ticks.ToString());
	}

	// Presses OK and closes the message box that may come up.
	static string PressOk(RegistrationForm form)
	{
		string message = null;
		System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
		timer.Interval = 200;
		// The click's message box runs a modal loop on this same thread, and that loop keeps
		// firing this Windows Forms timer; the first other visible form has its title kept and is
		// closed, which lets the click return.
		timer.Tick += delegate
		{
			foreach (Form f in Application.OpenForms)
			{
				if (f != form && f.Visible)
				{
					message = f.Text;
					f.Close();
					return;
				}
			}
		};
		timer.Start();
		((Button)form.Controls["okButton"]).PerformClick();
		// Null is returned when no other form appeared within the click.
		timer.Stop();
		return message;
	}

	[Fact]
	public void FirstStartBeginsTrial()
	{
		RegistrationManager manager = new RegistrationManager();
		Assert.True(manager.RegisterRentelinLabel());
		Assert.NotNull(manager.GetSerialNum());
		Assert.True(manager.GetExpiredDate() > DateTime.Now);
		Assert.False(manager.HasValidKey());
	}

	[Fact]
	public void TrialPastItsEndIsExpired()
	{
		RegistrationManager manager = new RegistrationManager();
		manager.RegisterRentelinLabel();
		SetTrialTime("ed", DateTime.Now.AddDays(-1));   // trial end
		Assert.False(manager.RegisterRentelinLabel());
	}

	[Fact]
	public void ClockSetBackBeforeLastCheckIsExpired()
	{
		RegistrationManager manager = new RegistrationManager();
		manager.RegisterRentelinLabel();
		SetTrialTime("ld", DateTime.Now.AddDays(1));    // last check
		// With the last check a day ahead, the present time looks earlier than it, which
		// RegisterRentelinLabel answers as expired.
		Assert.False(manager.RegisterRentelinLabel());
	}

	[Fact]
	public void RegistrationFormRefusesWrongKey()
	{
		RegistrationManager manager = new RegistrationManager();
		manager.RegisterRentelinLabel();
		string storedKey = manager.GetRegistrationKey();
		RegistrationForm form = new RegistrationForm();
		form.RegManager = manager;
		form.Show();
		form.Controls["keyText"].Text = "1234-5678-WRONG";

		// A non-null title means an error box was shown; the form then stays open and the stored
		// key does not change.
		Assert.NotNull(PressOk(form));
		Assert.True(form.Visible);
		Assert.Equal(storedKey, manager.GetRegistrationKey());
		Assert.False(manager.HasValidKey());
		form.Close();
	}

	[Fact]
	public void RegistrationFormAnswersCancelOnEndedTrial()
	{
		RegistrationManager manager = new RegistrationManager();
		manager.RegisterRentelinLabel();
		SetTrialTime("ed", DateTime.Now.AddDays(-1));
		RegistrationForm form = new RegistrationForm();
		form.RegManager = manager;
		form.Show();

		// No box comes up here; the form only closes with Cancel.
		Assert.Null(PressOk(form));
		Assert.Equal(DialogResult.Cancel, form.DialogResult);
	}
}
