// Stand-in for DirectShowLib: the DVD namespace. SybeVia's MainForm imports it and uses none of
// its types, so it holds nothing the program calls.
namespace DirectShowLib.Dvd
{
    internal static class DvdNamespace
    {
    }
}
