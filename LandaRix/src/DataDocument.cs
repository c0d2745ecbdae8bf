/*
 * Adds per-label data to the label layout it inherits and keeps that data in XML files. FileOpen
 * reads a data file with DataParser, opens the template file named inside it, and then copies each
 * data node into the label with the same Id. FileSave writes the template filename plus each
 * label's data under a LabelData root. UpdateTemplateFile swaps the template by saving to a
 * temporary file and reopening that file. Each open or save fires a document event through
 * AppEventDispatch, so listeners see the new state.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Drawing.Drawing2D;

namespace LandaRix
{
    /// <summary>
    /// Summary description for DataDocument.
    /// </summary>
    public class DataDocument : TemplateDocument
    {
        /// <summary>
        /// Suffix of the temporary file UpdateTemplateFile writes; it is joined to a tick count to
        /// form the name.
        /// </summary>
        public static String TMP_WORKING_FILE = "vlabel_tmp_donotsave";

        private DataParser dataParser = null;

        public DataDocument()
        {

        }

        public void SetShapeUIHost(IRectTrackerHost host)
        {
            foreach (LabelNode label in this)
            {
                label.SetShapeUIHost(host);
            }
        }

        public void UpdateTemplateFile(String templateFilename)
        {
            String activeDocFilename = DocumentFilename;
            // DateTime.Today is midnight of the current day, so its Ticks, and so this path, stay
            // the same all day.
            String tmpDocFilename = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DateTime.Today.Ticks.ToString() + TMP_WORKING_FILE);
            TemplateFilename = templateFilename;
            // The save records the new TemplateFilename, so the reopen builds labels from the new
            // template and reapplies the saved data by Id; data whose Id has no label there is
            // dropped.
            FileSave(tmpDocFilename);
            FileOpen(tmpDocFilename);
            // FileOpen set DocumentFilename to the temporary path, so the user's filename is put
            // back.
            DocumentFilename = activeDocFilename;
            AppEventDispatch.Instance.FireDocEvent(this, eDocAction.FileOpened);
            // Set after the reopen cleared it, because the document no longer matches its file on
            // disk.
            Modified = true;
            File.Delete(tmpDocFilename);
        }

        public override void FileNew(String filename)
        {
            // The given file is opened as a template, not as a data file, so every label starts
            // with template content and the document has no data filename.
            base.FileOpen(filename);
            IsTemplateDocument = false;
            IsNewDocument = true;
            Modified = false;
            AppEventDispatch.Instance.FireDocEvent(this, eDocAction.FileNewOpened);
        }

        public override void FileOpen(String filename)
        {
            dataParser = new DataParser();
            dataParser.Load(filename);
            base.FileOpen(dataParser.TemplateFilename);
            // Every data node is compared with every label; labels without a matching Id keep
            // their template content, and each label sharing a matched Id reads the node.
            foreach (LabelDataNode node in dataParser)
            {
                foreach (LabelNode label in this)
                {
                    if (label.Id == node.Id)
                    {
                        label.ReadData(node);
                    }
                }
            }
            DocumentFilename = filename;
            IsTemplateDocument = false;
            Modified = false;
            AppEventDispatch.Instance.FireDocEvent(this, eDocAction.FileOpened);
        }

        public override void FileSave(String filename)
        {
            // Checked before any XML is built, so a null name leaves the document and its Modified
            // state untouched.
            if (filename == null)
            {
                throw new Exception("Unable to save label data due to unspecified filename");
            }
            XmlDocument doc = new XmlDocument();
            XmlNode declNode = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            doc.AppendChild(declNode);
            XmlNode rootNode = doc.CreateElement("LabelData");
            XmlNode node = doc.CreateElement("TemplateFilename");
            node.InnerText = TemplateFilename;
            rootNode.AppendChild(node);
            foreach (LabelNode label in this)
            {
                rootNode.AppendChild(label.WriteData(doc));
            }
            doc.AppendChild(rootNode);
            doc.Save(filename);
            // State changes only after doc.Save returns, so a failed write leaves Modified and the
            // filename as they were.
            Modified = false;
            IsNewDocument = false;
            DocumentFilename = filename;
            AppEventDispatch.Instance.FireDocEvent(this, eDocAction.FileSaved);
        }

        /// <summary>
        /// Copies the current label onto every other label of the same geometry; labels of other
        /// geometries are left alone.
        /// </summary>
        public void CloneToAllLabels()
        {
            LabelNode template = Current;
            for (int i = 0; i < labelNodes.Count; i++)
            {
                LabelNode label = (LabelNode)labelNodes[i];
                if ((label != template) && (label.LabelGeometry == template.LabelGeometry))
                {
                    // The Id is kept and restored after cloning so each label still matches its
                    // own data node on the next FileOpen.
                    int id = label.Id;
                    label.CleanUp();
                    template.CloneTo(label);
                    label.Id = id;
                }
            }
            Reset();
        }
    }
}
