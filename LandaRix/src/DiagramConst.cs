using System.Windows.Forms;
using System.Drawing;

namespace LandaRix
{
    /// <summary>
    /// The handler signature for shape edit events.
    /// </summary>
    public delegate void ShapeEventHandler(object sender, ShapeEventArgs e);

    // possible shapes editing event
    public enum eShapeAction
    {
        Move = 0,
        Create,
        Order, 
        Align,
        Remove,
        Activate,
        Deactivate,
        /// <summary>
        /// The Size values name the compass handle being dragged; the corner values resize along
        /// both axes.
        /// </summary>
        SizeN,
        SizeS,
        SizeE,
        SizeW,
        SizeNW,
        SizeNE,
        SizeSW, 
        SizeSE,
        None
    };

    // possible label events
    public enum eLabelAction
    {
        ShapeCreated = 0, 
        UpdateDisplay,
        ShapeObjectChanged,
        ShapeActivated,
        ShapeDeactivated,
        PreShapeChanged,
        EnableUndo, 
        ClearUndo, 
        /// <summary>
        /// Raised when the background image path changes.
        /// </summary>
        BgActivated,
        None,
        All,        // the label document was edited
        LabelInit   // a label is shown afresh: new or opened document, next or previous label
    };

    // possible drawing mode
    public enum eDrawMode
    {
        /// <summary>
        /// Screen mode adds the editing guides and the screen image; printer mode omits both.
        /// </summary>
        DrawOnScreen = 0,
        DrawOnPrinter
    }

    // measurement system
    public enum eMeasureSystem
    {
        Inch = 0,
        cm,
        mm
    }

    // possible shapes
    public enum eShapeEnum
    {
        Pointer = 0,
        Text,
        Image,
        Line,
        Rectangle,
        Ellipse
    };

    public enum eLabelGeometry
    {
        /// <summary>
        /// Values fixed at 0 and 1; Round draws ellipses and any other value draws rectangles.
        /// </summary>
        Round = 0,
        Rectangle = 1,
    };

    // shape object types
    public enum eShapeType
    {
        Text = 0,
        Image,
        Rectangle,
        Line,
        Ellipse,
        /// <summary>
        /// The background shape's type, set by both BackgroundShape constructors.
        /// </summary>
        Background
    };

    // flip direction
    public enum eFlipStyle
    {
        Vertical = 0,
        Horizontal
    };

    // gradient direction
    public enum eGradientStyle
    {
        /// <summary>
        /// Vertical varies the colour along x and Horizontal along y, as BackgroundShape draws
        /// them.
        /// </summary>
        Vertical = 0,
        Horizontal
    };

    // picture display mode
    public enum ePictureDisplayMode
    {
        ProportionalView = 0,
        StretchView
    };

    // ruler orientation
    public enum eRulerOrientation
    {
        Vertical = 0,
        Horizontal
    };

    // text alignment
    public enum eTextAlignment
    {
        Left = 0,
        Center,
        Right
    };

    // text wrapping style
    public enum eTextWrapStyle
    {
        Arc = 0,
        ArcLeft,
        ArcRight,
        ArcUpperLower,
        Bulge,
        Concave,
        Pinch,
        None
    };

    // undo command type
    public enum eUndoCommand
    {
        Delete = 0,
        Others,
        None
    };

}
