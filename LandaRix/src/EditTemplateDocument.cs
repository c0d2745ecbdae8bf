using System.Windows.Forms;

namespace LandaRix
{
    /// <summary>
    /// This class contains the label sheet template designer stuffs
    /// </summary>
    public class EditTemplateDocument : TemplateDocument
    {
        #region const member variables
        /// <summary>
        /// Maximum number of labels allowed in a page
        /// </summary>
        public static int MAX_LABEL_COUNT = 100;
        #endregion

        float nextOffsetLeft;
        float nextOffsetTop;

        /// <summary>
        /// Constructor
        /// </summary>
        public EditTemplateDocument()
        {
            //template edit need not fire the doc event since there's no label printing capability
        }

        /// <summary>
        /// Left empty on purpose, so no editing action raises document events.
        /// </summary>
        public override void FireTemplateEvent(eDocAction action)
        {
        }


        #region label manipulation

        /// <summary>
        /// Add a round label node
        /// </summary>
        /// <param name="labelX">label top left x relative to DocumentWorkspace.sbAbsolute (inch)</param>
        /// <param name="labelY">label top left y relative to DocumentWorkspace.sbAbsolute (inch)</param>
        public void AddRoundLabel(float labelX, float labelY, float width)
        {
            // When the limit is reached the user is told and nothing is added. No exception is
            // thrown.
            if (Count >= MAX_LABEL_COUNT)
            {
                MessageBox.Show(LandaRix.Properties.Settings.Default.MsgMaxLabelAllowed,
                                LandaRix.Properties.Settings.Default.AppTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            LabelNode templateNode = new LabelNode();
            templateNode.Left = labelX;
            templateNode.Top = labelY;
            templateNode.Width = width;
            // Round labels are square in their bounds, with the diameter used for both width and
            // height.
            templateNode.Height = width;
            // Widths under 4 get the smaller centre hole, e.g. width 3 gives 0.6 and width 4 gives
            // 1.6.
            if (width < 4)
            {
                templateNode.CenterHoleDiameter = 0.6f;
            }
            else
            {
                templateNode.CenterHoleDiameter = 1.6f;
            }
            templateNode.LabelGeometry = eLabelGeometry.Round;
            templateNode.PrintEnabled = true;

            // add a deviation to the new label rectangle so that new label will 
            // not overlay with the old ones
            templateNode.Left += NextOffsetLeft;
            templateNode.Top += NextOffsetTop;
            // The Id is assigned before Add, and NextLabelId scans the list without the new node,
            // so the new Id is greater than every existing one.
            templateNode.Id = NextLabelId();
            Add(templateNode);
            // Makes the new label current. It is found by the Id just assigned.
            MoveTo(templateNode.Id);
        }

        /// <summary>
        /// Create a new label at the given location
        /// </summary>
        /// <param name="labelX">label top left x relative to DocumentWorkspace.sbAbsolute (inch)</param>
        /// <param name="labelY">label top left y relative to DocumentWorkspace.sbAbsolute (inch)</param>
        public void AddRectLabel(float labelX, float labelY)
        {
            if (Count >= MAX_LABEL_COUNT)
            {
                MessageBox.Show(LandaRix.Properties.Settings.Default.MsgMaxLabelAllowed,
                                LandaRix.Properties.Settings.Default.AppTitle,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Information);
                return;
            }

            LabelNode sourceNode=null;

            // find out if there's an existing rectangle label node. 
            foreach(LabelNode node in this)
            {
                if( node.LabelGeometry == eLabelGeometry.Rectangle)
                {
                    sourceNode = node;
                    break;
                }
            }

            LabelNode templateNode=null;
            if (sourceNode == null)
            {
                templateNode = new LabelNode();
                templateNode.Left = labelX;
                templateNode.Top = labelY;
                templateNode.Width = 1.25f;
                templateNode.Height = 2;
                templateNode.CenterHoleDiameter = 0;
                templateNode.LabelGeometry = eLabelGeometry.Rectangle;
                templateNode.PrintEnabled = true;
            }
            else
            {
                // Clone copies the node, and CloneAttributes then copies the source's attributes
                // onto the copy.
                templateNode = (LabelNode)sourceNode.Clone();
                sourceNode.CloneAttributes(templateNode);
                templateNode.Left = labelX;
                templateNode.Top = labelY;
            }

            // add a Delta to the Next label rectangle so that new label will 
            // not overlay with the old ones
            templateNode.Left += NextOffsetLeft;
            templateNode.Top += NextOffsetTop;
            templateNode.Id = NextLabelId();
            Add(templateNode);
            MoveTo(templateNode.Id);
        }


        /// <summary>
        /// The horizontal offset for the next inserted label node, so that
        /// it doesn't overlay with older ones.
        /// A negative value indicates a move towards left.
        /// Successive calls cycle through .2, -.2 and 0.
        /// </summary>
        float NextOffsetLeft
        {
            get {
                // The value moves through a cycle of three: 0 becomes 0.2, a positive value
                // becomes -0.2, and a negative value becomes 0. Reading the property changes its
                // state.
                if(nextOffsetLeft == 0.0f)
                    nextOffsetLeft = 0.2f;
                else if(nextOffsetLeft <0.0f)
                    nextOffsetLeft = 0;
                else
                    nextOffsetLeft = -.2f;
                return nextOffsetLeft;
            }
        }

        /// <summary>
        /// The vertical offset for the next label node
        /// A negative value indicate to track upward
        /// See also NextOffsetLeft
        /// </summary>
        float NextOffsetTop
        {
            get
            {
                // Follows the same three-step cycle as NextOffsetLeft. Both fields start at 0 and
                // are read once per added label, so they stay in step.
                if(nextOffsetTop == 0.0f)
                    nextOffsetTop = 0.2f;
                else if(nextOffsetTop < 0)
                    nextOffsetTop = 0;
                else
                    nextOffsetTop = -.2f;
                return nextOffsetTop;
            }
        }

        /// <summary>
        /// Search the maximum label id and allocate next id for a new label
        /// </summary>
        /// <returns></returns>
        int NextLabelId()
        {
            // An empty sheet gets Id 1. Otherwise the new Id is the largest existing Id plus one,
            // e.g. Ids 1, 4, 2 give 5. Gaps are never reused.
            int idMax = -1;
            foreach(LabelNode node in this)
            {
                if(idMax < node.Id)
                    idMax = node.Id;
            }
            
            if (idMax < 0)
            {
                idMax = 1;
            }
            else
            {
                ++idMax;
            }
            return idMax;
        }
        #endregion

    } //end of class EditTemplateDocument  
  
}
