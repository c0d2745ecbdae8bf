/*
 * Holds the label sheet's paper size and label count for a property grid and notifies observers
 * whenever a new sheet size is set. Observers join through the PaperSizeChanged event or
 * AddObserver; both write to the same handler list. FirePaperSizeChangedEvent calls every
 * registered handler with this object unless SuspendEvent is true.
 */
using System.ComponentModel;
using System.Drawing.Printing;
using System.Drawing.Design;

namespace LandaRix
{
    [TypeConverter(typeof(PropertySorter))]
    public class PaperSizeProperty : IObjectProperty
    {
        #region Shape property
        protected const string PAPER_CAT = "Paper Size";
        protected const string INFO_CAT = "Label Information";

        #region Event Defined
        public delegate void PaperSizeChangedHandler(object sender);
       
        event PaperSizeChangedHandler paperSizeChangedHandler;

        public PaperSizeProperty()
        {
        }

        /// <summary>
        /// Event from paper designer.
        /// </summary>
        public event PaperSizeChangedHandler PaperSizeChanged
        {
            // Adding and removing take a lock on this instance so concurrent subscribers do not
            // lose each other's changes to the delegate list.
            add { lock (this) { paperSizeChangedHandler += value; } }
            remove { lock (this) { paperSizeChangedHandler -= value; } }
        }

        public void AddObserver(IPaperSizeObserver observer)
        {
            paperSizeChangedHandler += new PaperSizeChangedHandler(observer.OnPaperSizeChanged);
        }

        public void RemoveObserver(IPaperSizeObserver observer)
        {
            // Removal works with a fresh delegate because delegates compare equal when their
            // target and method match.
            paperSizeChangedHandler -= new PaperSizeChangedHandler(observer.OnPaperSizeChanged);
        }

        public void FirePaperSizeChangedEvent()
        {
            // While SuspendEvent is true, no notification is sent, and changes made meanwhile are
            // not replayed when it is cleared.
            if (!SuspendEvent && paperSizeChangedHandler != null)
                paperSizeChangedHandler(this);
        }

        #endregion 

        private PaperSize paperSize;
        private int labelCount = 0;
        private bool suspendEvent;

        [Category(PAPER_CAT)]
        [PropertyOrder(10)]
        [Editor(typeof(PropertyPaperSizeEditor), typeof(UITypeEditor))]
        public PaperSize LabelSheetSize
        {
            get
            {
                return paperSize;
            }
            set
            {
                // Null is ignored. Every non-null assignment fires the event, even when the same
                // PaperSize is set again.
                if (value != null)
                {
                    paperSize = value;
                    FirePaperSizeChangedEvent();
                }
            }
        }

        [ReadOnly(true)]
        [Category(INFO_CAT)]
        [PropertyOrder(10)]
        public int LabelCount
        {
            get { return labelCount; }
            set { labelCount = value; }
        }
        #endregion

        [Browsable(false)]
        public bool SuspendEvent
        {
            get { return suspendEvent; }
            set { suspendEvent = value; }

        }

        [Browsable(false)]
        public string PropertyName
        {
            // Returns the "Paper Size" category text as this property set's name.
            get { return PAPER_CAT; }
        }
    }
}
