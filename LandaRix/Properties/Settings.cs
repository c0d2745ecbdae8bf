namespace LandaRix.Properties
{
	// Mono's settings provider saves a setting that was never set as an empty value, where Windows
	// leaves it out; so an unset DefaultPrinter is read back as null here, as on Windows.
	internal sealed partial class Settings
	{
		protected override void OnSettingsLoaded(object sender, System.Configuration.SettingsLoadedEventArgs e)
		{
			base.OnSettingsLoaded(sender, e);
			if ((string)this["DefaultPrinter"] == "")
			{
				this["DefaultPrinter"] = null;
			}
		}
	}
}
