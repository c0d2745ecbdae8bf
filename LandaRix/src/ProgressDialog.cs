using System;
using System.Windows.Forms;
using EvvaVia.CustomUI;

namespace LandaRix
{
	/// <summary>
	/// Shows the progress of an AsynchTask (printing) from 0 to 100 and closes when the task
	/// completes or is cancelled.
	/// </summary>
	public class ProgressDialog : Form, IAsynchTaskObserver
	{
		private ColorProgressBar progressBar;
		private Button cancelButton;
		private AsynchTask asynchTask;

		// The callers' ShowDialog(owner) centres the dialog on the owner. It keeps no Owner of
		// its own: under Mono the finalizer of an undisposed dialog detaches it from its owner,
		// which fails at exit when the owner (TemplateForm) was not disposed either.
		public ProgressDialog(Form owner)
		{
			InitializeComponent();
			cancelButton.Click += new EventHandler(cancelButton_Click);
		}

		public void SetAsynchTask(AsynchTask task)
		{
			asynchTask = task;
		}

		// The task starts only once the dialog has its window handle: FireAsynchTask skips a
		// control without one.
		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (asynchTask != null)
				asynchTask.StartTask();
		}

		public void OnTaskUpdate(object sender, AsynchTaskEventArgs e)
		{
			if (e.action == eAsynchTaskAction.Progress)
				progressBar.Value = (int)e.data;
			else if (e.action == eAsynchTaskAction.Complete || e.action == eAsynchTaskAction.Cancel)
				Close();
		}

		// The task stops at its next check and then reports Complete, which closes the dialog.
		void cancelButton_Click(object sender, EventArgs e)
		{
			asynchTask.StopTask();
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.progressBar = new EvvaVia.CustomUI.ColorProgressBar();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(12, 15);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(290, 23);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(117, 50);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(80, 25);
			this.cancelButton.Text = "Cancel";
			// 
			// ProgressDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(314, 87);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "ProgressDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Printing";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
