using System.Drawing;
using System.Drawing.Imaging;

namespace SybeVia
{
    /// <summary>
    /// A request or notice between windows, in the form of a window message: two numbers in, a
    /// result out.
    /// </summary>
    public delegate int MessageCallback(int wParam, int lParam);

    public delegate void ImageFrameCallback(int channel, Bitmap image);

    /// <summary>
    /// Saves a captured image to the path in the format given.
    /// </summary>
    public delegate void MediaSaveCallback(Image image, string path, ImageFormat format);
}
