namespace SybeVia.Controller
{
    /// <summary>
    /// What the controller tells its observers: a tool was picked (Line to Text_10), the drawings
    /// changed (Invalidate, Command), or the drawing was reset (New, FileLoad, FileSave, Select).
    /// </summary>
    public enum ObserverAction
    {
        Invalidate,
        Ellipse,
        Line,
        Pencil,
        Rectangle,
        Angle,
        Text_1,
        Text_2,
        Text_3,
        Text_4,
        Text_5,
        Text_6,
        Text_7,
        Text_8,
        Text_9,
        Text_10,
        Select,
        FileLoad,
        New,
        Command,
        FileSave
    }

    /// <summary>
    /// The tool the DrawBox draws with. Text_1 to Text_10 are the ten text slots
    /// (CommonClass.strDrawText_1 to _10).
    /// </summary>
    public enum DrawObjectType
    {
        Select,
        Rectangle,
        Line,
        Angle,
        Text_1,
        Text_2,
        Text_3,
        Text_4,
        Text_5,
        Text_6,
        Text_7,
        Text_8,
        Text_9,
        Text_10,
        Ellipse,
        Pencil
    }
}
