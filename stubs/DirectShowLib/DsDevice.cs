// Stand-in for the DirectShowLib library (and Windows DirectShow behind it): the types and
// members the program calls, as plain C# classes.
namespace DirectShowLib
{
    public enum PhysicalConnectorType
    {
    }

    public class DsDevice
    {
    }
}
