using System;
using System.IO;
using System.Windows.Forms;
using LandaRix.Properties;

namespace LandaRix
{
	/// <summary>
	/// The document tab: a LabelEditor in a scrolling panel over the DataDocument it edits. Every
	/// edit marks the document modified and fires eLabelAction.All, so Save follows.
	/// </summary>
	public class LabelManager : TabPage, ILabelPage
	{
		private DataDocument labelDoc = new DataDocument();
		private LabelEditor editor = new LabelEditor();
		private Panel scrollPanel = new Panel();

		public LabelManager()
		{
			scrollPanel.Dock = DockStyle.Fill;
			scrollPanel.AutoScroll = true;
			scrollPanel.Controls.Add(editor);
			Controls.Add(scrollPanel);
			editor.ParentSized(scrollPanel);
			// The workspace image list holds the application icon at 0.
			ImageIndex = 0;
		}

		public DataDocument LabelDoc
		{
			get { return labelDoc; }
		}

		#region File

		public bool FileNew()
		{
			TemplateOpenDialog dlg = new TemplateOpenDialog();
			if (dlg.ShowDialog() != DialogResult.OK)
			{
				return false;
			}
			return LoadDocument(dlg.SelectedTemplateFile, true);
		}

		/// <summary>
		/// A null filename asks for the file in the documents folder, which is then remembered.
		/// </summary>
		public bool FileOpen(string filename)
		{
			if (filename == null)
			{
				OpenFileDialog dlg = new OpenFileDialog();
				dlg.InitialDirectory = TemplateReposity.GetInstance.GetDocDirectory();
				dlg.Filter = FileFilter;
				if (dlg.ShowDialog() != DialogResult.OK)
				{
					return false;
				}
				filename = dlg.FileName;
				TemplateReposity.GetInstance.SaveDocDirectory(Path.GetDirectoryName(filename));
			}
			return LoadDocument(filename, false);
		}

		public void FileSave()
		{
			FileSaveAs(false);
		}

		/// <summary>
		/// Without saveAs the document is saved under its own name; a document that has none yet
		/// asks for one either way.
		/// </summary>
		public void FileSaveAs(bool saveAs)
		{
			string filename = labelDoc.DocumentFilename;
			if (saveAs || filename == null)
			{
				SaveFileDialog dlg = new SaveFileDialog();
				dlg.InitialDirectory = TemplateReposity.GetInstance.GetDocDirectory();
				dlg.Filter = FileFilter;
				dlg.DefaultExt = Settings.Default.FileExtension;
				dlg.FileName = DocumentName;
				if (dlg.ShowDialog() != DialogResult.OK)
				{
					return;
				}
				filename = dlg.FileName;
				TemplateReposity.GetInstance.SaveDocDirectory(Path.GetDirectoryName(filename));
			}
			labelDoc.FileSave(filename);
			Text = DocumentName;
		}

		public void SaveChangedDoc()
		{
			if (!labelDoc.Modified)
			{
				return;
			}
			if (MessageBox.Show(Settings.Default.SaveChanges, Settings.Default.AppTitle + " - " + DocumentName,
				MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				FileSave();
			}
		}

		public void UpdateTemplateFile(string filename)
		{
			labelDoc.UpdateTemplateFile(filename);
			TabPageActivated();
		}

		private string FileFilter
		{
			get { return "Label Files (*" + Settings.Default.FileExtension + ")|*" + Settings.Default.FileExtension; }
		}

		private bool LoadDocument(string filename, bool newDoc)
		{
			try
			{
				if (newDoc)
				{
					labelDoc.FileNew(filename);
				}
				else
				{
					labelDoc.FileOpen(filename);
				}
				// After the template dialog, whose preview sets the shared DisplayMargin of its own.
				editor.SetData(labelDoc);
				Text = DocumentName;
				TabPageActivated();
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(Settings.Default.MsgOpenFailed + "\n" + ex.Message,
					Settings.Default.AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		#endregion

		#region View

		public void NextLabel()
		{
			labelDoc.MoveNext();
			ShowLabel();
		}

		public void PrevLabel()
		{
			labelDoc.MovePrev();
			ShowLabel();
		}

		/// <summary>
		/// Called after a shape is nudged or a property is edited.
		/// </summary>
		public void UpdateDisplay()
		{
			editor.SizeLabelUI();
			Edited();
		}

		/// <summary>
		/// Shapes loaded or pasted since the tab was last shown get this tab's editor as host.
		/// </summary>
		public void TabPageActivated()
		{
			labelDoc.SetShapeUIHost(editor);
			ShowLabel();
		}

		public void ZoomIn()
		{
			if (GraphicsOption.CanZoomIn())
			{
				Zoom(GraphicsOption.ZoomValue + ZOOM_STEP);
			}
		}

		public void ZoomOut()
		{
			if (GraphicsOption.CanZoomOut())
			{
				Zoom(GraphicsOption.ZoomValue - ZOOM_STEP);
			}
		}

		public void Zoom100()
		{
			Zoom(100);
		}

		private const float ZOOM_STEP = 10;

		private void Zoom(float percent)
		{
			GraphicsOption.ZoomValue = percent;
			editor.SizeLabelUI();
			editor.Invalidate();
			AppEventDispatch.Instance.FireDocEvent(labelDoc, eDocAction.ViewZoomUpdated, GraphicsOption);
		}

		/// <summary>
		/// The single undo level belongs to the label it was taken on, so it is dropped whenever a
		/// label is shown afresh.
		/// </summary>
		private void ShowLabel()
		{
			UndoHandler.GetInstance.Clear();
			AppEventDispatch.Instance.FireLabelEvent(this, eLabelAction.LabelInit);
			labelDoc.Current.SetDefaultProperty();
			editor.SizeLabelUI();
			editor.Invalidate();
		}

		#endregion

		#region Edit

		public void SaveUndo()
		{
			UndoHandler.GetInstance.SaveUndo(labelDoc.Current, eUndoCommand.Others);
		}

		public void Undo()
		{
			labelDoc.Current.Undo(editor);
			Edited();
		}

		public void Delete()
		{
			UndoHandler.GetInstance.SaveUndo(labelDoc.Current, eUndoCommand.Delete);
			labelDoc.Current.Delete();
			Edited();
		}

		public void SelectAll()
		{
			labelDoc.Current.SelectAll(true);
			editor.Invalidate();
		}

		public void Copy()
		{
			CopyHandler.Instance.CopyShapes(labelDoc.Current);
		}

		public void Paste()
		{
			labelDoc.Current.Paste(editor);
			labelDoc.Current.SetDefaultProperty();
			Edited();
		}

		public void ShapeToFront()
		{
			labelDoc.Current.ShapeToFront();
			Edited();
		}

		public void ShapeToBack()
		{
			labelDoc.Current.ShapeToBack();
			Edited();
		}

		public void ShapeAlign(eAppAction alignAction)
		{
			SaveUndo();
			labelDoc.Current.ShapeAlign(alignAction);
			Edited();
		}

		public void LabelPrintEnable()
		{
			labelDoc.Current.PrintEnabled = !labelDoc.Current.PrintEnabled;
			Edited();
			// The toolbar redraws the print toggle from the document.
			labelDoc.FireTemplateEvent(eDocAction.LabelUpdated);
		}

		public void CloneToAllLabels()
		{
			labelDoc.CloneToAllLabels();
			TabPageActivated();
			Edited();
		}

		/// <summary>
		/// A tracker moved or resized a shape: every active shape follows it.
		/// </summary>
		public void OnObjectFocusAction(RectTracker tracker)
		{
			labelDoc.Current.UpdateShapes(tracker);
			Edited();
		}

		private void Edited()
		{
			labelDoc.Modified = true;
			editor.Invalidate();
			AppEventDispatch.Instance.FireLabelEvent(this, eLabelAction.All);
		}

		#endregion

		#region ILabelPage Members

		public bool IsLabelPage()
		{
			return true;
		}

		public DisplayOption GraphicsOption
		{
			get { return editor.GraphicsOption; }
			set { editor.GraphicsOption = value; }
		}

		public object GetLabelDoc()
		{
			return labelDoc;
		}

		/// <summary>
		/// The file name without its folder; "New Label" until the document is saved.
		/// </summary>
		public string DocumentName
		{
			get
			{
				if (labelDoc.DocumentFilename == null)
				{
					return "New Label";
				}
				return Path.GetFileName(labelDoc.DocumentFilename);
			}
		}

		#endregion
	}
}
