using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace LandaRix
{
    // Moved from RectTracker.cs - must be within the namespace of
    // LandaRix!
    /// <summary>
    /// eSelectMode - enum used to determine the rect tracker's behaviour
    /// </summary>
    public enum eSelectMode
    {
        /// <summary>
        /// The explicit values keep each mode's number fixed regardless of where new modes are
        /// added.
        /// </summary>
        Size = 0,
        Move = 1,
        None = 2,
        ShapeSelection = 3
    };

    // tracker handle numbers, as RectTracker.GetHandlePoint counts them
    public enum eSelectHandle
    {
        TopLeft = 0,
        MidTop,
        TopRight,
        MidRight,
        BottomRight,
        MidBottom,
        BottomLeft,
        MidLeft
    };
}
