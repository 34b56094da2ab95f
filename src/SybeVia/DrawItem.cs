namespace SybeVia
{
    /// <summary>
    /// The drawing tools as the measuring window's toolbar numbers them (ToolbarSelect highlights
    /// a tool's button by its value).
    /// </summary>
    public enum DrawItem
    {
        NONE = 0,
        LINE = 1,
        ELLIPSE = 2,
        RECTANGLE = 3,
        ANGLE = 4,
        TEXT = 5,
        PEN = 6
    }
}
