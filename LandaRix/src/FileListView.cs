/*
 * Shows the files of one folder in a three-column details list (name, type, size) and lets the
 * user pick one. A folder tree calls OnFolderSelected and a filter control calls OnFilterChanged.
 * Both update the shared folderPath, filterText and filterFormat fields and then call
 * RefreshFiles, which rebuilds every item and passes each name through FileFilterIn. When an item
 * is selected, observers registered through AddFileListObserver get the file's full path. Clicking
 * a column header sorts with FileListComparer, which reads the sort direction back from the list
 * view.
 */
using System;
using System.IO;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Belvimex.Windows.Forms;
namespace LandaRix
{
	#region Event Arguments
	/// <summary>
	/// Carries the full path of the selected file, built in FireFileSelect as folder path,
	/// directory separator, then item text.
	/// </summary>
	public class FileListEventArgs : System.EventArgs
	{
		public string  filePath;
		
		public FileListEventArgs(string  path)
		{
			this.filePath = path;
		}
	}
		
	#endregion
	
	public class FileListView : System.Windows.Forms.ListView, IFolderTreeObserver, IFileTypeFilterObserver
	{
		#region Class Level Variables
		/// <summary>
		/// Stays null until OnFolderSelected runs, and RefreshFiles does nothing while it is null.
		/// </summary>
		string folderPath;
		/// <summary>
		/// Always stored lowercased by OnFilterChanged; null means no filter, so every file passes.
		/// </summary>
		string filterText;
		eFilterFormat filterFormat;
		
		#endregion
		#region Constructor
		public FileListView() : base()
		{
			// Details View Mode

			this.LabelEdit = false;
			this.FullRowSelect = true;
			this.GridLines = false;
			this.MultiSelect = false;

			// Details view is what shows the columns added below, and their order Name, Type, Size
			// must match the subitems added in RefreshFiles and the indexes FileListComparer
			// switches on.
			this.View = View.Details;

			// Resize font to standard size
			base.Font = SystemFonts.MessageBoxFont;

			// Set the columns
			this.Columns.Add("Name", 150, HorizontalAlignment.Left);
			this.Columns.Add("Type", 50, HorizontalAlignment.Left);
			this.Columns.Add("Size", 70, HorizontalAlignment.Right);

			// Columns events
			this.ColumnClick += new ColumnClickEventHandler(FileListView_ColumnClick);
			this.ColumnWidthChanged += new ColumnWidthChangedEventHandler(FileListView_ColumnWidthChanged);
			
		}
		#endregion
		#region Events
		private void FileListView_ColumnWidthChanged(object sender, System.Windows.Forms.ColumnWidthChangedEventArgs e)
		{
			// Runs after the resize, so a column dragged narrower than 50 snaps back to 50.
			if (this.Columns[e.ColumnIndex].Width < 50)
				this.Columns[e.ColumnIndex].Width = 50;
		}

		private void FileListView_ColumnWidthChanging(object sender, System.Windows.Forms.ColumnWidthChangingEventArgs e)
		{
			if (e.NewWidth < 30)
			{
				e.Cancel = true;
			}
		}

		protected override void OnItemSelectionChanged(ListViewItemSelectionChangedEventArgs e)
		{
			base.OnItemSelectionChanged(e);
			// With MultiSelect off, choosing a new item also deselects the old one; that
			// deselection arrives here with IsSelected false and raises no event.
			if (e.IsSelected)
				FireFileSelect(e);
		}
		
		private void FileListView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			// The direction flips on every click, even on a different column, and must be set
			// before Sort because the comparer reads Sorting from the list view.
			Sorting = (Sorting == SortOrder.Descending) ? 
				SortOrder.Ascending : SortOrder.Descending;
			this.ListViewItemSorter = new FileListComparer(e.Column);
			Sort();
		}

		#endregion
		#region Delegate
		// Delegate
		private delegate void FileListHandler(object sender, FileListEventArgs e);
		#endregion
		#region FireEvents
		// FireEvents
		private event FileListHandler eventFileSelect;
		private void FireFileSelect(ListViewItemSelectionChangedEventArgs e)
		{
			if (eventFileSelect != null)
			{
				// For example, folder "docs" and item "a.txt" give "docs\a.txt" on Windows.
				eventFileSelect(this, 
					new FileListEventArgs(folderPath + System.IO.Path.DirectorySeparatorChar + e.Item.Text));
			}
		}
		#endregion
		#region IFileListObservable
		public void AddFileListObserver(IFileListObserver observer)
		{
			// Each call adds another handler, so registering the same observer twice delivers
			// every selection twice.
			eventFileSelect += new FileListHandler(observer.OnFileListSelected);
		}
		#endregion
		#region refresh file list window
		public void RefreshFiles()
		{
			// A missing folder leaves the current items on screen untouched.
			if (folderPath == null || ! Directory.Exists(folderPath))
				return;

			this.BeginUpdate();
			this.Items.Clear();

			try
			{
				DirectoryInfo dInfo = new DirectoryInfo(folderPath);
				FileInfo[] fInfos = dInfo.GetFiles();

				foreach (FileInfo fInfo in  fInfos)
				{
					ListViewItem item = new ListViewItem(fInfo.Name);
					
					// The name is lowercased because filterText is stored lowercase, which makes
					// matching case-insensitive.
					if (!FileFilterIn(fInfo.Name.ToLower()))
					{
						continue;
					}

					// Extension
					string extension = System.IO.Path.GetExtension(fInfo.Name);
					// For example, "Photo.JPG" becomes "jpg", and "README" has no extension and
					// shows "unknown" after ToLower.
					if (extension.Length == 0)
						extension = "Unknown";
					else
						extension = extension.Remove(0,1);
					item.SubItems.Add(extension.ToLower());

					// Size
					long size = (fInfo.Length/1024);
					item.SubItems.Add(size.ToString("#,###,###,##0") + "KB");
					
					this.Items.Add(item);
				}
			}
			catch (System.Exception)
			{}
			
			this.EndUpdate();
		}
	
		public void SetFilename(string filename)
		{
			// Takes the first exact, case-sensitive name match; selecting it raises the
			// file-select event through OnItemSelectionChanged. No match leaves the selection as
			// it was.
			foreach (ListViewItem item in Items)
			{
				if (item.Text == filename)
				{
					item.Selected = true;
					this.Refresh();
					return;
				}
			}
		}

		#endregion
		#region Filter
		private bool FileFilterIn(string  filename)
		{
			if (filterText == null)
			{
                return true;
			}

			string f = filterText;
			string ext = Path.GetExtension(filename);

			// Every star is removed, not only a leading one, so "a*c" searches for "ac".
			f = f.Replace("*", "");

			if (filterFormat == eFilterFormat.TextboxItem)
			{
				// Filter by filename
				int i = filename.IndexOf(f);

				// A leading star allows a match anywhere: "*rep" keeps "myreport.txt". Otherwise
				// the name must start with the text: "rep*" keeps "report.txt" but not
				// "myreport.txt".
				if (filterText.IndexOf("*")==0)
				{
					return (i >= 0);
				}
				else
				{
					return (i == 0);
				}

			}
			else if (filterFormat == eFilterFormat.ComboItem)
			{
				// Filter by extension
				if (filterText.IndexOf("all") >= 0)
				{
					return true;
				}

				// Looks for the dotted extension inside the filter text, e.g. ".png" in
				// "*.png;*.jpg". A name with no extension gives "", which IndexOf finds at 0, so
				// such files always pass.
				return (filterText.IndexOf(ext) >= 0);
			}

			return true;
		}
		#endregion
		#region Observer
		public void OnFolderSelected(object sender)
		{
			// The sender must be a FolderTreeView, otherwise this cast throws.
			FolderTreeView folderTree = (FolderTreeView)sender;

			folderPath = folderTree.GetSelectedNodePath();
			RefreshFiles();
		}

		public void OnFilterChanged(object sender, FileFilterEventArgs e)
		{
			// Textbox text without a star is ignored and the previous filter stays in force; combo
			// selections are always applied.
			if (e.format == eFilterFormat.TextboxItem)
			{
				if (e.text.IndexOf("*") < 0)
				{
					return;
				}
			}

			filterFormat = e.format;
			filterText = e.text.ToLower();
			RefreshFiles();
		}
		#endregion
	}
	#region Comparer
	// Implements the manual sorting of items by columns. 
	internal sealed class FileListComparer : IComparer 
	{
		int sortCol;

		public FileListComparer(int col)
		{
			sortCol=col;
		}

		public int Compare(Object item1, Object item2)
		{ 
			ListViewItem lItem1 = (ListViewItem) item1;
			ListViewItem lItem2 = (ListViewItem) item2;

			try
			{
				switch (sortCol)
				{
					case 0:
						//name
						if (lItem1.ListView.Sorting == SortOrder.Ascending)
					{
						return string.Compare(lItem1.SubItems[sortCol].Text.ToLower(),
							lItem2.SubItems[sortCol].Text.ToLower());
					}
					else
					{
						return string.Compare(lItem2.SubItems[sortCol].Text.ToLower(),
							lItem1.SubItems[sortCol].Text.ToLower());
					}
					case 1:
						//type
						if (lItem1.ListView.Sorting == SortOrder.Ascending)
					{
						return string.Compare(lItem1.SubItems[sortCol].Text.ToLower(),
							lItem2.SubItems[sortCol].Text.ToLower());
					}
					else
					{
						return string.Compare(lItem2.SubItems[sortCol].Text.ToLower(),
							lItem1.SubItems[sortCol].Text.ToLower());
					}
					case 2:
						//size
						long size1 = Int32.Parse(lItem1.SubItems[sortCol].Text.Replace("KB", ""), NumberStyles.AllowThousands);
						long size2 = Int32.Parse(lItem2.SubItems[sortCol].Text.Replace("KB", ""), NumberStyles.AllowThousands);

						if (lItem1.ListView.Sorting == SortOrder.Ascending)
						{
							return decimal.Compare(size1, size2);
						}
						else
						{
							return decimal.Compare(size2, size1);
						}
				}
			}
			catch (System.Exception)
			{
			}
			
			return 0;
		}
	}
	#endregion
}
