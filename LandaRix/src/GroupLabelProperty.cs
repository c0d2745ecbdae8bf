/*
 * Holds the position, size and spacing settings for a group of labels on a page, in inches, for
 * editing in a property grid. Paper size and group width and height are set in code, are hidden
 * from the grid, and raise no event. The offset and spacing setters check new values against them,
 * so they should be set first. Label size, column count and spacing are edited as strings, parsed
 * by NumberUtility and stored as numbers, with NumberUtility's invalid markers for unset values.
 * Each accepted change notifies the subscribers of PropertyChanged unless SuspendEvent is set, and
 * the right and bottom offsets are computed when read.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using Preview;

using CustomControls;

namespace LandaRix
{
    [TypeConverter(typeof(PropertySorter))]
    public class GroupLabelProperty
    {
        /// <summary>
        /// Paper size and group dimensions act as bounds for the offset and spacing setters;
        /// ResetProperties leaves them as they are.
        /// </summary>
        private System.Drawing.SizeF paperSize = new SizeF(0.0F, 0.0F);
        private float leftOffset = 0.0F;
        private float topOffset = 0.0F;
        private float labelWidth = 0.0F;
        private float labelHeight = 0.0F;
        private float groupWidth = 0.0F;
        private float groupHeight = 0.0F;
        private int numberOfColumns = 0;
        private float spaceAcross = 0.0F;
        private float spaceDown = 0.0F;
        /// <summary>
        /// When true, FireGroupPropertyEvent returns early, so a batch of setter calls can run
        /// without notifying once per change.
        /// </summary>
        private bool suspendEvent = false;

        /// <summary>
        /// Category names shared by the Category attributes below, which group the properties in
        /// the grid.
        /// </summary>
        protected const string MEASUREMENT_CAT = "Measurement System";
        protected const string COORDINATE_CAT = "Upper Corner Offset";
        protected const string SPACING_CAT = "Alignment/Spacing";
        protected const string SIZING_CAT = "Uniform Sizing";

        public GroupLabelProperty()
        {
            // Starts with both offsets at zero and the label size, column count and spacing at
            // NumberUtility's invalid markers.
            ResetProperties();
        }

        #region Event
        public delegate void GroupPropertyHandler(object sender);
        private GroupLabelProperty.GroupPropertyHandler propertyChangedHandler;

        public event GroupPropertyHandler PropertyChanged
        {
            // Synchronized add and remove lock on this instance, so concurrent subscribe and
            // unsubscribe calls cannot lose a handler.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                propertyChangedHandler += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                propertyChangedHandler -= value;
            }
        }

        public void AddObserver(IGroupPropertyObserver observer)
        {
            // Adding the same observer twice makes it run twice per change.
            propertyChangedHandler += new GroupPropertyHandler(observer.OnGroupPropertyChanged);
        }

        public void RemoveObserver(IGroupPropertyObserver observer)
        {
            // A new delegate for the same target and method compares equal, so this removes one
            // earlier subscription of the observer.
            propertyChangedHandler -= new GroupPropertyHandler(observer.OnGroupPropertyChanged);
        }
        
        public  void FireGroupPropertyEvent()
        {
            if (SuspendEvent) return;
            if (propertyChangedHandler != null)        
            propertyChangedHandler(this);
        }
        #endregion

        #region Public Method
        public void ResetProperties()
        {
            leftOffset = 0.0F;
            topOffset = 0.0F;
            numberOfColumns = NumberUtility.INVALID_NUMBER_INT;
            spaceAcross = NumberUtility.INVALID_NUMBER_FLOAT;
            spaceDown = NumberUtility.INVALID_NUMBER_FLOAT;
            labelWidth = NumberUtility.INVALID_NUMBER_FLOAT;
            labelHeight = NumberUtility.INVALID_NUMBER_FLOAT;
        }
      
        #endregion

        [Browsable(false)]
        public bool SuspendEvent
        {
            get { return suspendEvent; }
            set
            {
                suspendEvent = value;
            }
        }

        [Browsable(false)]
        public SizeF PaperSize
        {
            get { return paperSize; }
            set
            {
                paperSize = value;
            }
        }

        [Browsable(false)]
        public float GroupWidth
        {
            get { return groupWidth; }
            set 
            { 
                groupWidth = value;
            }
        }

        [Browsable(false)]
        public float GroupHeight
        {
            get { return groupHeight; }
            set 
            { 
                groupHeight = value;
            }
        }

        [PropertyOrder(10)]
        [Category(COORDINATE_CAT), Description("Input format (e.g. 1.25, 1 1/4)"), TypeConverter(typeof(PropertyFloatParser))]
        public float LeftOffset
        {
            get { return leftOffset; }
            set 
            {
                // Accepts a value only if it is not negative and the group still fits across the
                // paper. Example: paper width 8.5 and group width 6 accept 2.5 but reject 3, since
                // 3 + 6 is more than 8.5. A rejected value leaves the stored offset unchanged and
                // raises no event.
                if (value >= 0.0F && value + groupWidth <= PaperSize.Width)
                {
                    leftOffset = value;
                    FireGroupPropertyEvent();
                }
                else 
                {
                    value = -1.0F;
                } 
                
            }
        }

        [PropertyOrder(15)]
        [Category(COORDINATE_CAT), Description("Input format (e.g. 1.25, 1 1/4)"), TypeConverter(typeof(PropertyFloatParser))]
        public float TopOffset
        {
            get { return topOffset; }
            set 
            {
                // Same check as LeftOffset, using the group height and the paper height.
                if (value >= 0.0F && value + groupHeight <= this.PaperSize.Height)
                {
                    topOffset = value;
                    FireGroupPropertyEvent();
                }
                else 
                {
                    value = -1.0F;
                }
                
                
            }
        }

        [PropertyOrder(20)]
        [Category(COORDINATE_CAT), ReadOnly(true)]
        public float RightOffset
        {
            get 
            {
                // Width left to the right of the group, rounded to UnitConverter.PRECISION_POINT
                // digits. Example: paper 8.5, left offset 1, group 6 gives 1.5.
                float rOffset = (float)Math.Round((this.paperSize.Width - (this.leftOffset + this.GroupWidth)), UnitConverter.PRECISION_POINT);
                if (rOffset < 0.0F)
                {
                    // If the group overflows the paper, returns the group's right edge instead of
                    // a negative number. For example, left offset 1 and group width 9 on 8.5 paper
                    // give 10, not -1.5.
                    rOffset = this.leftOffset + this.GroupWidth;
                }

                return rOffset;
            }
        }

        [PropertyOrder(25)]
        [Category(COORDINATE_CAT), ReadOnly(true)]
        public float BottomOffset
        {
            get 
            {
                // Same as RightOffset, using the paper height, the top offset and the group
                // height.
                float bOffset = (float)Math.Round((this.paperSize.Height - (this.topOffset + this.GroupHeight)), UnitConverter.PRECISION_POINT);
                if (bOffset < 0.0F)
                {
                    bOffset = this.topOffset + this.GroupHeight;
                }

                return bOffset;
            }
        }

        [PropertyOrder(10)]
        [Category(SIZING_CAT), Description("Value range: 0.25 inch to 7 inch")]
        public string LabelWidth
        {
            get { return NumberUtility.FloatToString(labelWidth); }
            set 
            {
                float inches = NumberUtility.StringToFloat(value);
                // The upper bound is exclusive: 0.25 is accepted, but 7.0 is rejected. Text that
                // is out of range or does not parse leaves the old width and raises no event.
                if ( inches >= 0.25F && inches < 7.0F)
                {
                    labelWidth = inches;
                    FireGroupPropertyEvent();
                }
            }
        }

        [PropertyOrder(10)]
        [Category(SIZING_CAT), Description("Value range: 0.25 inch to 7 inch")]
        public string LabelHeight
        {
            get { return NumberUtility.FloatToString(labelHeight); }
            set 
            {
                float inches = NumberUtility.StringToFloat(value);
                if (inches >= 0.25F && inches < 7.0F)
                {
                    labelHeight = inches;
                    FireGroupPropertyEvent();
                }
            }
        }

        [PropertyOrder(10)]
        [Category(SPACING_CAT), Description("Input range: 1 to 5")]
        public string NumberOfColumns
        {
            get { return NumberUtility.IntToString(numberOfColumns); }
            set 
            { 
                // The parsed value is stored before the check. A number above 5 becomes the
                // invalid marker, and the event fires whether or not the input was accepted.
                numberOfColumns = NumberUtility.StringToInt(value);
                if(numberOfColumns != NumberUtility.INVALID_NUMBER_INT && numberOfColumns > 5)
                {
                numberOfColumns = NumberUtility.INVALID_NUMBER_INT;
                }
                FireGroupPropertyEvent();
            }
        }

        [PropertyOrder(15)]
        [Category(SPACING_CAT), Description("Input format (e.g. 1.25, 1 1/4)")]
        public string SpaceAcross
        {
            get { return NumberUtility.FloatToString(spaceAcross); }
            set 
            { 
                float inches = NumberUtility.StringToFloat(value);
                // Allows 0 up to, but not including, the paper width. While the paper width is
                // still 0, every value is rejected.
                if (inches >= 0.0F && inches < this.PaperSize.Width)
                {
                    spaceAcross = inches;
                    FireGroupPropertyEvent();
                } 
                
            }
        }

        [PropertyOrder(20)]
        [Category(SPACING_CAT), Description("Input format (e.g. 1.25, 1 1/4)")]
        public string SpaceDown
        {
            get { return NumberUtility.FloatToString(spaceDown); }
            set 
            { 
                float inches = NumberUtility.StringToFloat(value);
                // Allows 0 up to, but not including, the paper height. As with SpaceAcross, the
                // paper size must be set first.
                if (inches >= 0.0F && inches < this.PaperSize.Height)
                {
                    spaceDown = inches;
                    FireGroupPropertyEvent();
                }
            }
        }  

        [PropertyOrder(10)]
        [Category(MEASUREMENT_CAT), ReadOnly(true)]
        public string MeasureSystem
        {
            // Fixed and read-only; every length in this class is read as inches.
            get { return "Inch";} 
        }
    }
}
