using System;
using System.IO;
using System.Windows.Forms;

namespace Belvimex.Windows.Forms
{
	/// <summary>
	/// A tree of folders from the file system root and the home folder; a node's folders are
	/// read when it is first expanded. Observers hear of every selected folder.
	/// </summary>
	public class FolderTreeView : TreeView
	{
		private delegate void FolderTreeEventHandler(object sender);
		private event FolderTreeEventHandler folderSelected;

		public void InitFolderTreeView()
		{
			string home = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			Nodes.Clear();
			Nodes.Add(CreateFolderNode(Path.GetPathRoot(home), Path.GetPathRoot(home)));
			Nodes.Add(CreateFolderNode(home, home));
		}

		public void AddFolderTreeObserver(IFolderTreeObserver observer)
		{
			folderSelected += new FolderTreeEventHandler(observer.OnFolderSelected);
		}

		public string GetSelectedNodePath()
		{
			return SelectedNode == null ? null : (string)SelectedNode.Tag;
		}

		/// <summary>
		/// Expands the tree down to the folder and selects it (observers are told at once). It
		/// stops at the deepest folder shown when a part of the path is not in the tree.
		/// </summary>
		public void DrillToFolder(string folder)
		{
			TreeNode node = null;
			foreach (TreeNode top in Nodes)
			{
				string path = (string)top.Tag;
				if ((folder == path || folder.StartsWith(path.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar))
					&& (node == null || path.Length > ((string)node.Tag).Length))
					node = top;
			}
			if (node == null)
				return;

			string[] names = folder.Substring(((string)node.Tag).Length).Split(
				new char[] { Path.DirectorySeparatorChar }, StringSplitOptions.RemoveEmptyEntries);
			foreach (string name in names)
			{
				FillFolderNode(node);
				node.Expand();
				TreeNode child = null;
				foreach (TreeNode n in node.Nodes)
					if (n.Text == name)
						child = n;
				if (child == null)
					break;
				node = child;
			}
			SelectedNode = node;
			// A tree without a window handle raises AfterSelect only once it is shown.
			if (!IsHandleCreated && folderSelected != null)
				folderSelected(this);
		}

		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			FillFolderNode(e.Node);
			base.OnBeforeExpand(e);
		}

		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			base.OnAfterSelect(e);
			if (folderSelected != null)
				folderSelected(this);
		}

		// A new node holds one empty placeholder, so it shows as expandable until it is filled.
		private TreeNode CreateFolderNode(string text, string path)
		{
			TreeNode node = new TreeNode(text);
			node.Tag = path;
			node.Nodes.Add(new TreeNode());
			return node;
		}

		private void FillFolderNode(TreeNode node)
		{
			if (node.Nodes.Count != 1 || node.Nodes[0].Tag != null)
				return;
			node.Nodes.Clear();
			try
			{
				string[] folders = Directory.GetDirectories((string)node.Tag);
				Array.Sort(folders, StringComparer.Ordinal);
				foreach (string folder in folders)
				{
					if ((new DirectoryInfo(folder).Attributes & FileAttributes.Hidden) == 0)
						node.Nodes.Add(CreateFolderNode(Path.GetFileName(folder), folder));
				}
			}
			catch (Exception)
			{
				// An unreadable folder shows no subfolders.
			}
		}
	}
}
