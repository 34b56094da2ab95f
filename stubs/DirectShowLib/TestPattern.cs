// Stand-in for DirectShowLib (and Windows DirectShow behind it): the picture the virtual camera
// takes. Eight colour bars move left by 4 pixels a frame; the frame number stands in white digits
// on a black box at the top left. A temperature scope (VALMELIN_SCOPE_MODE 5, the scope mode the
// extension-unit device stand-in reports) shows a pale moving gradient instead of the bars and its
// reading, "36.5 °C" in black on a white box at the top right. Rows are bottom-up as in a DIB, pixels B, G, R (and X at 32 bits).
using System;
using System.Drawing;
using System.Drawing.Text;

namespace DirectShowLib
{
    internal static class TestPattern
    {
        private static readonly int[] Bars = { 0xC0C0C0, 0xC0C000, 0x00C0C0, 0x00C000, 0xC000C0, 0xC00000, 0x0000C0, 0x101010 };

        // 3x5 digit glyphs, rows top to bottom
        private static readonly string[] Glyphs =
        {
            "111101101101111", "010110010010111", "111001111100111", "111001111001111", "101101111001001",
            "111100111001111", "111100111101111", "111001001001001", "111101111101111", "111101111001111"
        };

        private const string TEMP_READING = "36.5 °C";
        private static int[,] reading;     // the reading's box, rows top to bottom, for one picture height
        private static int readingHeight;

        public static void Draw(byte[] image, VideoFormat f, long frame)
        {
            int bpp = f.BitCount / 8, stride = f.Stride;
            byte[] row = new byte[stride];
            int shift = (int)(frame * 4 % f.Width);
            bool thermal = Environment.GetEnvironmentVariable("VALMELIN_SCOPE_MODE") == "5";
            for (int x = 0; x < f.Width; x++)
            {
                int c = Bars[(x + shift) % f.Width * Bars.Length / f.Width];
                if (thermal)
                {
                    int v = (x + shift) % f.Width * 255 / f.Width;
                    c = (200 + v / 5) << 16 | 200 << 8 | (255 - v / 5);
                }
                row[x * bpp] = (byte)c;
                row[x * bpp + 1] = (byte)(c >> 8);
                row[x * bpp + 2] = (byte)(c >> 16);
            }
            for (int y = 0; y < f.Height; y++)
            {
                Buffer.BlockCopy(row, 0, image, y * stride, stride);
            }

            string digits = frame.ToString("D6");
            int s = Math.Max(2, f.Height / 60);
            Fill(image, f, s, s, (digits.Length * 4 + 1) * s, 7 * s, 0x000000);
            for (int d = 0; d < digits.Length; d++)
            {
                string glyph = Glyphs[digits[d] - '0'];
                for (int i = 0; i < glyph.Length; i++)
                {
                    if (glyph[i] == '1')
                    {
                        Fill(image, f, s + (d * 4 + 1 + i % 3) * s, s + (1 + i / 3) * s, s, s, 0xFFFFFF);
                    }
                }
            }

            if (thermal)
            {
                int[,] box = Reading(f.Height);
                int left = f.Width - box.GetLength(1) - s;
                for (int y = 0; y < box.GetLength(0) && s + y < f.Height; y++)
                {
                    int at = (f.Height - 1 - s - y) * stride;
                    for (int x = Math.Max(0, -left); x < box.GetLength(1); x++)
                    {
                        image[at + (left + x) * bpp] = (byte)box[y, x];
                        image[at + (left + x) * bpp + 1] = (byte)(box[y, x] >> 8);
                        image[at + (left + x) * bpp + 2] = (byte)(box[y, x] >> 16);
                    }
                }
            }
        }

        /// <summary>The temperature reading drawn once for a picture height (text 1/18 of it).</summary>
        private static int[,] Reading(int height)
        {
            lock (Glyphs)
            {
                if (reading == null || readingHeight != height)
                {
                    using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(16, height / 18), GraphicsUnit.Pixel))
                    using (Bitmap measure = new Bitmap(1, 1))
                    {
                        Size size;
                        using (Graphics g = Graphics.FromImage(measure))
                        {
                            size = g.MeasureString(TEMP_READING, font).ToSize();
                        }
                        using (Bitmap box = new Bitmap(size.Width + font.Height, size.Height + font.Height))
                        {
                            using (Graphics g = Graphics.FromImage(box))
                            {
                                g.Clear(Color.White);
                                g.TextRenderingHint = TextRenderingHint.AntiAlias;
                                g.DrawString(TEMP_READING, font, Brushes.Black, font.Height / 2, font.Height / 2);
                            }
                            reading = new int[box.Height, box.Width];
                            for (int y = 0; y < box.Height; y++)
                            {
                                for (int x = 0; x < box.Width; x++)
                                {
                                    reading[y, x] = box.GetPixel(x, y).ToArgb() & 0xFFFFFF;
                                }
                            }
                        }
                    }
                    readingHeight = height;
                }
                return reading;
            }
        }

        /// <summary>Fills a rectangle given from the top left of the picture.</summary>
        private static void Fill(byte[] image, VideoFormat f, int left, int top, int width, int height, int color)
        {
            int bpp = f.BitCount / 8;
            for (int y = top; y < Math.Min(f.Height, top + height); y++)
            {
                int at = (f.Height - 1 - y) * f.Stride;
                for (int x = left; x < Math.Min(f.Width, left + width); x++)
                {
                    image[at + x * bpp] = (byte)color;
                    image[at + x * bpp + 1] = (byte)(color >> 8);
                    image[at + x * bpp + 2] = (byte)(color >> 16);
                }
            }
        }
    }
}
