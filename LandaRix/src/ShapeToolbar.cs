/*
 * Lets the user pick the active drawing tool from six image buttons stacked down the left edge of
 * the host. A click on a button goes through its handler into the SelectedShape setter. The setter
 * stores the chosen eShapeEnum value, then walks every item, checking the button whose Text
 * matches that value's name and unchecking the rest. A label being initialised goes through the
 * same setter, so the pressed buttons are refreshed on every change made through it. The
 * activeShape field is the only state the getter reads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace LandaRix
{
    /// <summary>
    /// Vertical strip of tool buttons; it tracks which drawing tool is active and resets to the
    /// pointer when a label is initialised.
    /// </summary>
    public class ShapeToolbar : ToolStrip, ILabelObserver
    {
        #region Variables

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripButton toolShapePointer;
        private System.Windows.Forms.ToolStripButton toolShapeText;
        private System.Windows.Forms.ToolStripButton toolShapeImage;
        private System.Windows.Forms.ToolStripButton toolShapeLine;
        private System.Windows.Forms.ToolStripButton toolShapeRect;
        private System.Windows.Forms.ToolStripButton toolShapeEllipse;

        /// <summary>
        /// Holds the enum's default value until SelectedShape is first set. No button is checked
        /// before then, because only the setter changes Checked.
        /// </summary>
        private eShapeEnum activeShape;

        #endregion

        #region Initialize Designer

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// CheckOnClick stays false on every button because SelectedShape sets Checked itself;
        /// letting the button toggle as well would fight that.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolShapePointer = new System.Windows.Forms.ToolStripButton();
            this.toolShapeText = new System.Windows.Forms.ToolStripButton();
            this.toolShapeImage = new System.Windows.Forms.ToolStripButton();
            this.toolShapeLine = new System.Windows.Forms.ToolStripButton();
            this.toolShapeRect = new System.Windows.Forms.ToolStripButton();
            this.toolShapeEllipse = new System.Windows.Forms.ToolStripButton();
     
            // 
            // toolShapeStrip
            // 
            this.Dock = System.Windows.Forms.DockStyle.Left;
            this.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
            this.Location = new System.Drawing.Point(0, 79);
            this.Name = "toolShapeStrip";
            this.Size = new System.Drawing.Size(37, 324);
            this.TabIndex = 3;
            this.Text = "toolShapeStrip";
            this.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { toolShapePointer, toolShapeText, toolShapeImage, toolShapeLine, toolShapeRect, toolShapeEllipse });
            // 
            // toolShapePointer
            // 
            this.toolShapePointer.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolShapePointer.Image = Properties.Resources.Pointer;
            this.toolShapePointer.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolShapePointer.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolShapePointer.Name = "toolShapePointer";
            this.toolShapePointer.Size = new System.Drawing.Size(34, 36);
            this.toolShapePointer.Text = "Pointer";
            this.toolShapePointer.CheckOnClick = false;
            this.toolShapePointer.ToolTipText = "Tool for object manipulations";
            
            // 
            // toolShapeText
            // 
            this.toolShapeText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolShapeText.Image = Properties.Resources.Text;
            this.toolShapeText.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolShapeText.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolShapeText.Name = "toolShapeText";
            this.toolShapeText.Size = new System.Drawing.Size(34, 36);
            this.toolShapeText.Text = "Text";
            this.toolShapeText.CheckOnClick = false;
            this.toolShapeText.ToolTipText = "Create a text object";
            // 
            // toolShapeImage
            // 
            this.toolShapeImage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolShapeImage.Image = Properties.Resources.Image;
            this.toolShapeImage.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolShapeImage.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolShapeImage.Name = "toolShapeImage";
            this.toolShapeImage.Size = new System.Drawing.Size(34, 36);
            this.toolShapeImage.Text = "Image";
            this.toolShapeImage.CheckOnClick = false;
            this.toolShapeImage.ToolTipText = "Create an image object";
            // 
            // toolShapeLine
            // 
            this.toolShapeLine.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolShapeLine.Image = Properties.Resources.Line;
            this.toolShapeLine.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolShapeLine.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolShapeLine.Name = "toolShapeLine";
            this.toolShapeLine.Size = new System.Drawing.Size(34, 36);
            this.toolShapeLine.Text = "Line";
            this.toolShapeLine.CheckOnClick = false;
            this.toolShapeLine.ToolTipText = "Create a line object";
            // 
            // toolShapeRect
            // 
            this.toolShapeRect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolShapeRect.Image = Properties.Resources.Rectangle;
            this.toolShapeRect.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolShapeRect.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolShapeRect.Name = "toolShapeRect";
            this.toolShapeRect.Size = new System.Drawing.Size(34, 36);
            this.toolShapeRect.Text = "Rectangle";
            this.toolShapeRect.CheckOnClick = false;
            this.toolShapeRect.ToolTipText = "Create a rectangle object";
            // 
            // toolShapeEllipse
            // 
            this.toolShapeEllipse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolShapeEllipse.Image = Properties.Resources.Ellipse;
            this.toolShapeEllipse.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolShapeEllipse.ImageTransparentColor = System.Drawing.Color.Teal;
            this.toolShapeEllipse.Name = "toolShapeEllipse";
            this.toolShapeEllipse.Size = new System.Drawing.Size(34, 36);
            this.toolShapeEllipse.Text = "Ellipse";
            this.toolShapeEllipse.CheckOnClick = false;
            this.toolShapeEllipse.ToolTipText = "Create an ellipse object";
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Events are wired only after InitializeComponent, since the buttons do not exist before
        /// it runs.
        /// </summary>
        public ShapeToolbar()
            : base()
        {
            InitializeComponent();
            InitEvents();
        }

        private void InitEvents()
        {
            // Each handler only assigns SelectedShape. Clicking the active button again leaves it
            // checked instead of toggling it off, because the setter sets Checked to true for the
            // matching button.
            this.toolShapePointer.Click += new EventHandler(toolShapePointer_Click);
            this.toolShapeText.Click += new EventHandler(toolShapeText_Click);
            this.toolShapeImage.Click += new EventHandler(toolShapeImage_Click);
            this.toolShapeLine.Click += new EventHandler(toolShapeLine_Click);
            this.toolShapeRect.Click += new EventHandler(toolShapeRect_Click);
            this.toolShapeEllipse.Click += new EventHandler(toolShapeEllipse_Click);
        }

        private void toolShapeEllipse_Click(object sender, EventArgs e)
        {
            SelectedShape = eShapeEnum.Ellipse;
        }

        private void toolShapeRect_Click(object sender, EventArgs e)
        {
            SelectedShape = eShapeEnum.Rectangle;
        }

        private void toolShapeLine_Click(object sender, EventArgs e)
        {
            SelectedShape = eShapeEnum.Line;
        }

        private void toolShapeImage_Click(object sender, EventArgs e)
        {
            SelectedShape = eShapeEnum.Image;
        }

        private void toolShapeText_Click(object sender, EventArgs e)
        {
            SelectedShape = eShapeEnum.Text;
        }

        private void toolShapePointer_Click(object sender, EventArgs e)
        {
            SelectedShape = eShapeEnum.Pointer;
        }

        #endregion

        #region Properties

        public eShapeEnum SelectedShape
        {
            get
            {
                return activeShape;
            }
            set
            {
                // The loop below casts every item to ToolStripButton. Adding any other kind of
                // ToolStripItem to this strip, such as a separator, would make this setter throw.
                activeShape = value;

                // Display pressed button
                foreach (ToolStripButton button in this.Items)
                {
                    // A button is checked only when its Text equals the enum name, so "Pointer",
                    // "Text", "Image", "Line", "Rectangle" and "Ellipse" must stay spelled like
                    // the eShapeEnum members or no button will show as pressed.
                    if (button.Text == Enum.GetName(typeof(eShapeEnum), activeShape))
                    {
                        button.Checked = true;
                    }
                    else
                    {
                        button.Checked = false;
                    }
                }
            }
        }

        #endregion

        public void OnLabelChanged(object sender, LabelEventArgs e)
        {
            // Only LabelInit resets the tool; other label changes keep the user's current choice.
            if (e.action == eLabelAction.LabelInit)
            {
                // Assigning through the property rather than the field also refreshes which button
                // is shown pressed.
                SelectedShape = eShapeEnum.Pointer;
            }
        }
    }
}
