using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace LandaRix
{
	#region class TemplateDocument

    /// <summary>
    /// Enumerator object to retrieve labelnodes
    /// </summary>
    public class TemplateDocument : IEnumerable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public TemplateDocument()
        {
            sheetSize = PaperSizeComboBox.DefaultPaperSize();
        }

        public string DocumentFilename
        {
            get { return documentFilename; }
            set { documentFilename = value; }
        }

        public string TemplateFilename
        {
            get { return templateFilename; }
            set { templateFilename = value; }
        }

        public bool IsNewDocument
        {
            get { return isNewDocument; }
            set { isNewDocument = value; }
        }

        public bool IsTemplateDocument
        {
            get { return isTemplateDocument; }
            set { isTemplateDocument = value; }
        }

        public string LabelName
        {
            get { return name; }
        }

        public string LabelModel
        {
            get { return labelModel; }
        }

        public eTemplateType TemplateType
        {
            get { return templateType; }
            set { templateType = value; }
        }

        public bool Modified
        {
            get { return modified; }
            set { modified = value; }
        }

        public ArrayList LabelNodes
        {
            get { return labelNodes; }
        }

        /// <summary>
        /// If the template document is current document,
        /// when any node changes, it will fire the event
        /// </summary>
        public bool EnableFireEvent
        {
            get { return enableFireEvent; }
            set { enableFireEvent = value; }
        }

        public PaperSize SheetSize
        {
            get { return sheetSize; }
            set { sheetSize = value; }
        }

        /// <summary>
        /// Firing template event
        /// </summary>
        public virtual void FireTemplateEvent(eDocAction action)
        {
            if (EnableFireEvent)
            {
                AppEventDispatch.Instance.FireDocEvent(this, action);
            }
        }

        /// <summary>
        /// Create a new document
        /// </summary>
        /// <param name="filename">Label sheet layout template filename</param>
        public virtual void FileNew(string filename)
        {
            IsNewDocument = true;
            IsTemplateDocument = true;
            TemplateType = eTemplateType.UserTemplate;
            TemplateFilename = "New Label Template";
        }

        /// <summary>
        /// Open the label sheet template
        /// </summary>
        /// <param name="filename"></param>
        public virtual void FileOpen(string filename)
        {
            FileInfo fileInfo = new FileInfo(filename);
            if (!fileInfo.Exists)
            {
                string msg = string.Format("Unable to open template file({0}) for the document", filename);
                throw new Exception(msg);
            }

            FilePathParser fileParser = new FilePathParser(filename);
            
            // The node list is replaced before the file is parsed, so if parsing throws part way,
            // the document is left with an empty or partly filled list.
            labelNodes = new ArrayList();
            XmlDocument doc = new XmlDocument();
            // Leaving the resolver null stops the loader from fetching external DTDs or entities
            // named in the template file.
            doc.XmlResolver = null;
            doc.Load(filename);

            TemplateFilename = filename;

            XmlElement root = doc.DocumentElement;
            // Only these five root attributes are read. Unknown attributes are ignored, and a
            // missing one leaves the earlier value in place, such as the default paper size set in
            // the constructor.
            foreach (XmlAttribute attr in root.Attributes)
            {
                if (attr.Name == "Name")
                {
                    name = root.Attributes.GetNamedItem(attr.Name).Value;
                }
                else if (attr.Name == "Model")
                {
                    labelModel = root.Attributes.GetNamedItem(attr.Name).Value;
                }
                else if (attr.Name == "PaperName")
                {
                    sheetSize.PaperName = root.Attributes.GetNamedItem(attr.Name).Value;
                }
                else if (attr.Name == "PaperWidth")
                {
                    // Width and height must be whole numbers; a value such as "8.5" makes
                    // int.Parse throw.
                    sheetSize.Width = int.Parse(root.Attributes.GetNamedItem(attr.Name).Value);
                }
                else if (attr.Name == "PaperHeight")
                {
                    sheetSize.Height = int.Parse(root.Attributes.GetNamedItem(attr.Name).Value);
                }
            }

            // Unlike the attributes above, "Type" is required. If it is missing, GetNamedItem
            // gives null and reading Value throws; an unknown name makes Enum.Parse throw.
            TemplateType = (eTemplateType) Enum.Parse(typeof(eTemplateType),
                 root.Attributes.GetNamedItem("Type").Value);

            // Every child of the root must be a Label element. Any other child node, including a
            // comment or whitespace node if the loader keeps them, rejects the whole file.
            for (int i=0; i<root.ChildNodes.Count; i++)
            {
                if (root.ChildNodes[i].Name != "Label")
                {
                    throw new Exception("Invalid format found in the template: " + filename);
                }
                LabelNode labelNode = new LabelNode(root.ChildNodes[i]);
                //if loaded from External template document
                //use the filename to indicate the template name
                labelNode.TemplateName = fileParser.Filename;
                labelNodes.Add(labelNode);
            }

            // Reset comes last so the current label points at the first loaded node, or at none if
            // the file held no labels.
            IsTemplateDocument = true;
            IsNewDocument = false;
            Reset();
        }

        public virtual void FileSave(string filename)
        {
            XmlDocument doc = new XmlDocument();
            XmlNode docNode = doc.CreateXmlDeclaration("1.0","UTF-8",null);
            doc.AppendChild(docNode);

            // The attribute names written here must match the ones FileOpen reads back, so a saved
            // sheet can be opened again.
            XmlNode root= doc.CreateElement("LabelSheet");
            XmlAttribute attr = doc.CreateAttribute("Name");
            attr.Value = name;
            root.Attributes.Append(attr);

            attr = doc.CreateAttribute("Model");
            attr.Value = labelModel;
            root.Attributes.Append(attr);

            attr = doc.CreateAttribute("PaperName");
            attr.Value = sheetSize.PaperName;
            root.Attributes.Append(attr);

            attr = doc.CreateAttribute("PaperWidth");
            attr.Value = sheetSize.Width.ToString();
            root.Attributes.Append(attr);

            attr = doc.CreateAttribute("PaperHeight");
            attr.Value = sheetSize.Height.ToString();
            root.Attributes.Append(attr);

            attr = doc.CreateAttribute("Type");
            // Stored as the enum member name, which is the form Enum.Parse expects when the file
            // is loaded.
            attr.Value = Enum.GetName(typeof(eTemplateType), TemplateType);
            root.Attributes.Append(attr);

            doc.AppendChild(root);

            for (int i=0; i<labelNodes.Count; i++)
            {
                LabelNode node = (LabelNode)labelNodes[i];
                root.AppendChild(node.CreateTemplateNode(doc));
            }
            doc.Save(filename);
            // The event is raised only after the file is written, so listeners do not see a save
            // that then failed.
            FireTemplateEvent(eDocAction.FileSaved);
        }

        #region LabelNode movement
        /// <summary>
        /// Yields nodes from last to first, e.g. with three labels it yields indexes 2, 1, 0. It
        /// reads the live list, so changing the list while enumerating changes what is returned.
        /// </summary>
        public IEnumerator ReverseEnumerator()
        {
            for(int i = labelNodes.Count -1; i>=0; i--)
                yield return labelNodes[i];
        }

        public IEnumerator GetEnumerator()
        {
            for(int i=0; i<labelNodes.Count; i++)
                yield return labelNodes[i];
        }

        public void MoveNext()
        {
            // Moving past the last label wraps to the first, e.g. with 3 labels position 2 becomes
            // 0. On an empty list the position becomes -1, the "no current" value.
            ++position;
            if (position >= labelNodes.Count)
            {
                position = labelNodes.Count > 0 ? 0 : -1;
            }
            FireTemplateEvent(eDocAction.LabelUpdated);
        }

        public void MovePrev()
        {

            // Moving before the first label wraps to the last. On an empty list this gives -1, the
            // "no current" value.
            --position;
            if (position < 0)
            {
                position = labelNodes.Count - 1;
            }
            FireTemplateEvent(eDocAction.LabelUpdated);
        }

        public LabelNode Current
        {
            get
            {
                // Returns null rather than throwing when there is no current label.
                if (position < 0 || position >= labelNodes.Count)
                {
                    return null;
                }
                return (LabelNode)labelNodes[position];
            }
            set
            {
                // The label is looked up by its Id, not by its place in the list. A label whose Id
                // falls outside 1..Count is ignored.
                if (value.Id < 1 || value.Id > labelNodes.Count)
                    return;
                MoveTo(value.Id);
            }
        }

        public bool HasCurrent
        {
            get
            {
                // Only checks for -1; a removal or Clear never leaves the position past the end.
                return position >= 0;
            }
        }

        public void SetNoCurrent()
        {
            position = -1;
        }

        public void Reset()
        {
            // An empty list gets position -1, so HasCurrent is false and LabelNumber is 0.
            if (labelNodes.Count > 0)
            {
                position = 0;
            }
            else
            {
                SetNoCurrent();
            }
            FireTemplateEvent(eDocAction.LabelUpdated);
        }
        #endregion


        #region general label manipulation

        /// <summary>
        /// Clear all label items
        /// </summary>
        public void Clear()
        {
            labelNodes.Clear();
            SetNoCurrent();
            Modified = true;
        }

        /// <summary>
        /// Add New Label
        /// </summary>
        /// <param name="node"></param>
        public void Add(LabelNode node)
        {
            labelNodes.Add(node);
        }

        /// <summary>
        /// The number of labels on the page
        /// </summary>
        public int Count
        {
            get { return labelNodes.Count;}
        }

        /// <summary>
        /// The sequence number of the current label
        /// Starting from 1
        /// </summary>
        public int LabelNumber
        {
            // Converts the zero-based position to a one-based number, e.g. position 0 shows as
            // label 1, and -1 shows as 0.
            get { return position + 1; }
        }

        /// <summary>
        /// Get the LabelNode reference at the given index
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public LabelNode GetLabelNode(int index)
        {
            if (index < 0 || index >= labelNodes.Count)
            {
                return null;
            }
            return (LabelNode)labelNodes[index];
        }

        /// <summary>
        /// Move the current pointer to the given id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public LabelNode MoveTo(int id)
        {
            // Searches by Id, which is separate from list index. If no label has the Id, the
            // position stays as it was and no event is raised.
            for (int i = 0; i < Count; ++i)
            {
                LabelNode node = (LabelNode)labelNodes[i];
                if (node.Id == id)
                {
                    position = i;
                    FireTemplateEvent(eDocAction.LabelUpdated);
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Remove the selected labels
        /// </summary>
        public void RemoveSelectedLabels()
        {
            LabelNode node;
            int i = 0;
            // The index only moves forward when nothing is removed, because RemoveAt shifts the
            // next node into slot i.
            while (i < labelNodes.Count)
            {
                node = (LabelNode)labelNodes[i];
                if (node.Selected)
                {
                    labelNodes.RemoveAt(i);
                    node = null;
                }
                else
                {
                    i++;
                }
            }
            if (position >= labelNodes.Count)
                position = labelNodes.Count - 1;

            //Re-generate every label's id after removal
            for (i = 0; i < labelNodes.Count; ++i)
            {
                node = (LabelNode)labelNodes[i];
                node.Id = i+1;
            }
            Modified = true;
        }

        /// <summary>
        /// Remove label by the given label id
        /// </summary>
        /// <param name="labelId"></param>
        public void RemoveById(int labelId)
        {
            // MoveTo sets the position to the label being removed; RemoveCurrent depends on that.
            if (MoveTo(labelId) != null)
            {
                RemoveCurrent();
            }
        }

        /// <summary>
        /// Remove the node at the current pointer 
        /// </summary>
        public void RemoveCurrent()
        {
            if (position < 0 || position >= labelNodes.Count)
            {
                throw new InvalidOperationException();
            }
            // The position now points at the label that followed; after the last label it moves
            // back to the new last one, or to -1 when the list is empty.
            labelNodes.RemoveAt(position);
            if (position >= labelNodes.Count)
                position = labelNodes.Count - 1;
            Modified = true;
        }

        /// <summary>
        /// Swap two label's id 
        /// </summary>
        /// <param name="oldId"></param>
        /// <param name="newId"></param>
        public void SwapLabel(int oldId, int newId)
        {
            int idxNew = -1;
            int idxOld = -1;
            LabelNode label;
            // Finds where each Id sits in the list. If both Ids are equal, only idxNew is set and
            // the swap does nothing.
            for (int i = 0; i < labelNodes.Count; ++i)
            {
                label = (LabelNode)labelNodes[i];
                if (label.Id == newId)
                {
                    idxNew = i;
                }
                else if (label.Id == oldId)
                {
                    idxOld = i;
                }
            }
            if (idxNew < 0 || idxOld < 0)
            {
                //the swap target does not exist
                return;
            }
            //swap reference
            label = (LabelNode)labelNodes[idxNew];
            labelNodes[idxNew] = labelNodes[idxOld];
            labelNodes[idxOld] = label;

            //replace the label id, since the construtor bound the label id
            label = (LabelNode)labelNodes[idxNew];
            label.Id = newId;
            label = (LabelNode)labelNodes[idxOld];
            label.Id = oldId;
        }

        /// <summary>
        /// The current label has active shape drawn
        /// </summary>
        /// <returns></returns>
        public bool HasActiveShape()
        {
            // Throws if there is no current label, because Current returns null then.
            return Current.HasActiveShape();
        }

        /// <summary>
        /// How many active shapes in the current label?
        /// </summary>
        /// <returns></returns>
        public int ActiveShapeCount()
        {
            return Current.ActiveShapeCount();
        }

        /// <summary>
        /// Test if at the last label node
        /// </summary>
        /// <returns></returns>
        public bool HasNextLabel()
        {
            // With no current label, position -1 makes this true whenever the list is not empty.
            return (position + 1) < labelNodes.Count;
        }

        /// <summary>
        /// Test if at the first label
        /// </summary>
        /// <returns></returns>
        public bool HasPrevLabel()
        {
            return position > 0;
        }

        #endregion
        #region member variables
        private string documentFilename;
        private string templateFilename;
        
        bool isTemplateDocument = true;
        private string name;
        private string labelModel;
        private eTemplateType templateType;
        private bool modified;
        protected ArrayList labelNodes = new ArrayList();
        /// <summary>
        /// -1 means no current label. Every navigation method and Current treat this value as
        /// "none".
        /// </summary>
        int position = -1;
        bool isNewDocument = true;
        bool enableFireEvent = true;
        private PaperSize sheetSize;
        #endregion
    } //end of class TemplateDocument

    #endregion // class TemplateDocument
}
