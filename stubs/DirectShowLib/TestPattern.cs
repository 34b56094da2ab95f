// Stand-in for DirectShowLib (and Windows DirectShow behind it): the picture the virtual camera
// takes. Eight colour bars move left by 4 pixels a frame; the frame number stands in white digits
// on a black box at the top left. Rows are bottom-up as in a DIB, pixels B, G, R (and X at 32 bits).
using System;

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

        public static void Draw(byte[] image, VideoFormat f, long frame)
        {
            int bpp = f.BitCount / 8, stride = f.Stride;
            byte[] row = new byte[stride];
            int shift = (int)(frame * 4 % f.Width);
            for (int x = 0; x < f.Width; x++)
            {
                int c = Bars[(x + shift) % f.Width * Bars.Length / f.Width];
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
