/*
 * A combo box offering fixed image file-type filters that tells registered observers which entry
 * was chosen. The constructor fills the list and selects the first entry before it hooks
 * SelectedIndexChanged, so that initial selection raises no notification. Observers receive
 * FileFilterEventArgs tagged ComboItem, either when the selection changes or when
 * FireEventObserver is called directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LandaRix
{
	public class FileTypeFilter : ComboBox
	{
		private delegate void FileTypeFilterHandler(object sender, FileFilterEventArgs e);
		private event FileTypeFilterHandler eventFileTypeFilter;
		
		private string[] filterItems = {"Image files (*.bmp,*.jpg,*.png,*.tiff,*.exif,*.gif)",
									   "Bitmap (*.bmp)",
									   "Joint Photographic Experts Group (*.jpg)",
									   "Portable Network Graphics (*.png)",
									   "Tag Image File Format (*.tiff)",
									   "Exchangeable Image File (*.exif)",
									   "All Files (*.*)"
									   };

		public FileTypeFilter()
		{
			Items.AddRange(filterItems);
			Font  = SystemFonts.MessageBoxFont;
			SelectedIndex = 0;
			SelectedIndexChanged += new EventHandler(FileTypeFilter_SelectedIndexChanged);

		}

		private void FileTypeFilter_SelectedIndexChanged(object sender, EventArgs e)
		{
			FireEventObserver(new FileFilterEventArgs(SelectedItem.ToString(), eFilterFormat.ComboItem));	
		}

		public void AddFileTypeFilterObserver(IFileTypeFilterObserver observer)
		{
			eventFileTypeFilter += new FileTypeFilterHandler(observer.OnFilterChanged);

		
		}

		public void FireEventObserver(FileFilterEventArgs e)
		{
			if (eventFileTypeFilter != null)
			{
				// A null argument means "report the current selection", so callers can push the
				// present filter without building arguments.
				if (e == null)
					e = new FileFilterEventArgs(SelectedItem.ToString(), eFilterFormat.ComboItem);
				eventFileTypeFilter(this, e);
			}
		}
	}
}
