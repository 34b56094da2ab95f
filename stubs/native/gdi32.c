/*
 * Stand-in for the gdi32.dll entry points the program calls, for Linux/Mono (see x11.h: a
 * bitmap handle is a GDI+ bitmap, a device context a struct wdc).
 * - CreateCompatibleDC / DeleteDC: a memory device context.
 * - CreateCompatibleBitmap / DeleteObject: a 32-bit GDI+ bitmap, which Image.FromHbitmap reads.
 * - SelectObject: puts a bitmap into a memory device context, answering the one before.
 * - BitBlt (SRCCOPY): copies pixels from a window's device context (the X11 window's picture)
 *   into the bitmap of a memory device context.
 */
#include "x11.h"

#define SRCCOPY 0x00CC0020

void *CreateCompatibleDC(void *hdc)
{
    struct wdc *dc = calloc(1, sizeof *dc);
    (void)hdc;
    if (dc)
        dc->magic = WDC_MAGIC;
    return dc;
}

int DeleteDC(void *hdc)
{
    struct wdc *dc = as_wdc(hdc);
    if (!dc || dc->is_window)
        return 0;
    dc->magic = 0;
    free(dc);
    return 1;
}

void *CreateCompatibleBitmap(void *hdc, int width, int height)
{
    void *bitmap = NULL;
    (void)hdc;
    if (width <= 0 || height <= 0 || !gdip_load())
        return NULL;
    if (gdip.CreateBitmapFromScan0(width, height, 0, PixelFormat32bppRGB, NULL, &bitmap) != 0)
        return NULL;
    return bitmap;
}

/* The only objects handed to DeleteObject here are bitmaps. */
int DeleteObject(void *object)
{
    if (!object || as_wdc(object) || !gdip_load())
        return 0;
    return gdip.DisposeImage(object) == 0;
}

void *SelectObject(void *hdc, void *object)
{
    struct wdc *dc = as_wdc(hdc);
    void *before;
    if (!dc || dc->is_window)
        return NULL;
    before = dc->bitmap;
    dc->bitmap = object;
    return before;
}

/* Narrows a copy of count pixels from..., to... to what lies on both sides. */
static int clip(int *from, int *to, int *count, int to_size, int from_size)
{
    int skip = 0;
    if (*to < 0)
        skip = -*to;
    if (*from + skip < 0)
        skip = -*from;
    *from += skip;
    *to += skip;
    *count -= skip;
    if (*to + *count > to_size)
        *count = to_size - *to;
    if (*from + *count > from_size)
        *count = from_size - *from;
    return *count > 0;
}

int BitBlt(void *hdc_dest, int x_dest, int y_dest, int width, int height, void *hdc_src, int x_src, int y_src, int rop)
{
    struct wdc *dst = as_wdc(hdc_dest), *src = as_wdc(hdc_src);
    XErrorHandler old;
    Display *dpy;
    XImageHead *img = NULL;
    GpBitmapData data;
    int left, top, y, ok;
    unsigned bw = 0, bh = 0, ww, wh;
    if (rop != SRCCOPY || !dst || dst->is_window || !dst->bitmap || !src || !src->is_window || !gdip_load())
        return 0;
    gdip.GetImageWidth(dst->bitmap, &bw);
    gdip.GetImageHeight(dst->bitmap, &bh);
    if (!(dpy = x_begin(&old)))
        return 0;
    ok = x_window_rect(dpy, src->window, &left, &top, &ww, &wh)
         && clip(&x_src, &x_dest, &width, (int)bw, (int)ww) && clip(&y_src, &y_dest, &height, (int)bh, (int)wh);
    if (ok)
        img = x.GetImage(dpy, src->window, x_src, y_src, (unsigned)width, (unsigned)height, ~0UL, 2 /* ZPixmap */);
    /* 32-bit pixels, least significant byte first: B, G, R, X as in the bitmap */
    ok = x_end(old) && img && img->bits_per_pixel == 32 && img->byte_order == 0;
    if (ok) {
        GpRect rect = { x_dest, y_dest, width, height };
        ok = gdip.BitmapLockBits(dst->bitmap, &rect, ImageLockModeRead | ImageLockModeWrite, PixelFormat32bppRGB, &data) == 0;
        if (ok) {
            for (y = 0; y < height; y++)
                memcpy((char *)data.scan0 + y * data.stride, img->data + y * img->bytes_per_line, (size_t)width * 4);
            gdip.BitmapUnlockBits(dst->bitmap, &data);
        }
    }
    if (img)
        x.DestroyImage(img);
    return ok;
}
