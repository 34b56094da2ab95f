namespace SybeVia
{
    /// <summary>
    /// The drawing tools as the measuring window's toolbar numbers them (ToolbarSelect compares
    /// them with the literals 0 to 6).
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
