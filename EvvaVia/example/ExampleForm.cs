/*
 * Builds a small window that exercises the EvvaVia controls. The constructor sets
 * AppResource.AppType first, ahead of every LoadIcon and LoadBitmap call. It then configures a
 * push button, a checkbox-type button, a standalone dashed bar, and a status bar whose second
 * panel carries its own ColorProgressBar, and adds all four controls. StepClick advances both bars
 * together, and EnableClick copies the checkbox state onto the push button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Custom.Utilities;
using EvvaVia.CustomUI;

namespace EvvaViaExample
{
	/// <summary>
	/// Example of the EvvaVia controls: the push FlatButton steps both ColorProgressBars, the checkbox
	/// FlatButton enables the push button, and the StatusBar shows one bar in a ProgressBarPanel.
	/// </summary>
	public class ExampleForm : Form
	{
		private FlatButton mStepButton = new FlatButton ();
		private FlatButton mEnableBox = new FlatButton ();
		private ColorProgressBar mBar = new ColorProgressBar ();
		private StatusBar mStatusBar = new StatusBar ();
		private StatusBarPanel mTextPanel = new StatusBarPanel ();
		private ProgressBarPanel mProgressPanel = new ProgressBarPanel ();

		public ExampleForm ()
		{
			// The images are blank placeholders embedded in this assembly.
			AppResource.AppType = typeof (ExampleForm);
			Text = "EvvaVia example";
			Icon = AppResource.LoadIcon ("blank.ico");
			ClientSize = new Size (360, 160);

			mStepButton.SetImages ("Step", AppResource.LoadBitmap ("blank.png"), AppResource.LoadBitmap ("blank.png"));
			mStepButton.SetGradientColor (Color.LightSteelBlue, Color.White);
			mStepButton.BorderStyle = Border3DStyle.Raised;
			mStepButton.Location = new Point (20, 20);
			mStepButton.Click += new EventHandler (StepClick);

			mEnableBox.ButtonType = eButtonType.Checkbox;
			// Starting checked matches the push button, which starts enabled, so the two agree
			// before the first click.
			mEnableBox.Checked = true;
			mEnableBox.SetImages ("Enabled", AppResource.LoadIcon ("blank.ico"), null, 16);
			mEnableBox.LayoutStyle = eLayoutStyle.TextBottom;
			mEnableBox.Location = new Point (120, 20);
			mEnableBox.Click += new EventHandler (EnableClick);

			mBar.FillStyle = FillStyles.Dashed;
			mBar.Bounds = new Rectangle (20, 80, 320, 20);

			mTextPanel.AutoSize = StatusBarPanelAutoSize.Spring;
			mProgressPanel.Width = 150;
			mProgressPanel.ProgressBar.ProgressFillStyle = BarFillStyle.UpperGradient;
			mStatusBar.ShowPanels = true;
			mStatusBar.Panels.AddRange (new StatusBarPanel[] {mTextPanel, mProgressPanel});
			mStatusBar.DrawItem += new StatusBarDrawItemEventHandler (mProgressPanel.ParentDrawItemHandler);

			Controls.AddRange (new Control[] {mStepButton, mEnableBox, mBar, mStatusBar});
		}

		private void StepClick (object sender, EventArgs e)
		{
			// A bar already at its Maximum is reset to Minimum instead of stepped, so repeated
			// clicks cycle each bar. The text shows only mBar's value, which can drift from the
			// panel bar's if their ranges or steps differ.
			foreach (ColorProgressBar bar in new ColorProgressBar[] {mBar, mProgressPanel.ProgressBar})
			{
				if (bar.Value >= bar.Maximum)
					bar.Value = bar.Minimum;
				else
					bar.PerformStep ();
			}
			mTextPanel.Text = "Value " + mBar.Value;
		}

		private void EnableClick (object sender, EventArgs e)
		{
			mStepButton.Enabled = mEnableBox.Checked;
			mTextPanel.Text = mEnableBox.Checked ? "Step enabled" : "Step disabled";
		}

		[STAThread]
		static void Main ()
		{
			Application.Run (new ExampleForm ());
		}
	}
}
