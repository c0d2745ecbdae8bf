using System.Collections;

namespace LandaRix
{
    /// <summary>
    /// Holds a single level of undo: only the shapes selected at the last SaveUndo, with the
    /// command that produced them. Saving again replaces the previous contents.
    /// </summary>
    public class UndoHandler : IEnumerable
    {
        private UndoHandler()
        {
        }

        private ArrayList undoData = new ArrayList();
        private bool enableUndo = true;
        private bool autoClear = true;
        private eUndoCommand undoCommand = eUndoCommand.None;

        public bool EnableUndo
        {
            get { return enableUndo; }
            set { enableUndo = value; }
        }

        public bool AutoClear
        {
            get { return autoClear; }
            set { autoClear = value; }
        }

        public bool UndoAvailable
        {
            get { return undoData.Count > 0; }
        }

        public eUndoCommand UndoCommand
        {
            get { return undoCommand; }
            set { undoCommand = value; }
        }

        // singleton handler for single-undo requests
        public static UndoHandler GetInstance = new UndoHandler(); 

        /// <summary>
        /// Storing the position i of each active shape among all shapes of the label lets undo put
        /// clones back in their original drawing order. With shapes A,B,C and only C selected, C is
        /// stored with index 2.
        /// </summary>
        public void SaveUndo(LabelNode label, eUndoCommand action)
        {
            // undo is disabled - escape
            if (!EnableUndo) return;

            // ready undo buffer
            Clear();
            // assign undo command
            UndoCommand = action;
            // save selected shapes for undo
            int i = 0;
            foreach(ShapeObject s in label)
            {
                if(s.Active)
                {
                    // the order in which a shape is stored is important when executing an undo action.
                    undoData.Add(new UndoObject(s.Clone(), s, i));
                }
                i++;
            }

            // activate undo command
            AppEventDispatch.Instance.FireLabelEvent(this, eLabelAction.EnableUndo);
        }

        /// <summary>
        /// Enumerating consumes the buffer: once every entry has been yielded the data is cleared
        /// and subscribers are told undo is gone, so the undo can be replayed only once.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < undoData.Count; i++)
                yield return undoData[i];

            Clear();
        }

        /// <summary>
        /// Also turns EnableUndo back on, so a SaveUndo made while undo was disabled is skipped
        /// only until the next Clear.
        /// </summary>
        public void Clear()
        {
            undoData.Clear();

            EnableUndo = true;

            // inform subscribers to disable undo
            AppEventDispatch.Instance.FireLabelEvent(this, eLabelAction.ClearUndo);
        }
    }

    public class UndoObject
    {
        public UndoObject(object clonedObj, object objAddress, int orderIndex)
        {
            clonedObject = clonedObj;
            originalAddress = objAddress;
            index = orderIndex;
        }

        public object clonedObject;
        public object originalAddress;
        public int index;   // index for selected shape array from label
    }
}
