/*
 * A file-name text box that sends its text to filter observers, tagged TextboxItem, when Return is
 * pressed and again when it loses focus, so pressing Return and then leaving sends the same text
 * twice. As a file-list observer it shows only the name part of a selected path. Firing does
 * nothing when no one has subscribed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace LandaRix
{
	/// <summary>
	/// Summary description for TextBoxEdit.
	/// </summary>
	public class TextBoxEdit : TextBox, IFileListObserver
	{
		private delegate void TextBoxHandler(object sender, FileFilterEventArgs e);
		private event TextBoxHandler eventTextBox;

		public TextBoxEdit()
		{
			Font = SystemFonts.MessageBoxFont;
			KeyDown += new KeyEventHandler(TextBoxEdit_KeyDown);

			
		}

		private void TextBoxEdit_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
				FireEventObserver(new FileFilterEventArgs(this.Text, eFilterFormat.TextboxItem));	
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			FireEventObserver(new FileFilterEventArgs(this.Text, eFilterFormat.TextboxItem));		
		}

		public bool ValidFilename()
		{
			// Checks only that the text is not empty; a name made of spaces passes.
			if (Text == null || Text.Length == 0)
				return false;
			return (true);
		}


		public void AddTextBoxObserver(IFileTypeFilterObserver observer)
		{
			eventTextBox += new TextBoxHandler(observer.OnFilterChanged);
		}

		public void FireEventObserver(FileFilterEventArgs e)
		{
			if (eventTextBox != null)
				eventTextBox(this, e);		
		}

		public void OnFileListSelected(object sender, FileListEventArgs e)
		{
			this.Text = Path.GetFileName(e.filePath);
		}
	}
}
