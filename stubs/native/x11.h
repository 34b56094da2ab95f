/*
 * Shared by the user32 and gdi32 stand-ins: the X11 and GDI+ pieces they work with, loaded when
 * first needed (libX11 and libgdiplus are what Mono's Windows Forms and System.Drawing already
 * use), so the build needs neither. A window handle here is an X11 window id, which is what
 * Mono's Control.Handle is; a bitmap handle (HBITMAP) is a GDI+ bitmap, which is what Mono's
 * Bitmap.GetHbitmap gives and Image.FromHbitmap takes. A device context is a struct wdc: a
 * window's (GetWindowDC) or a memory one (CreateCompatibleDC) holding the bitmap selected in.
 */
#include <dlfcn.h>
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct _XDisplay Display;
typedef unsigned long XID;

/* the leading fields of Xlib's XImage */
typedef struct {
    int width, height, xoffset, format;
    char *data;
    int byte_order, bitmap_unit, bitmap_bit_order, bitmap_pad, depth, bytes_per_line, bits_per_pixel;
} XImageHead;

typedef int (*XErrorHandler)(Display *, void *);

#define WDC_MAGIC 0x43445757u   /* "WWDC" */

struct wdc {
    uint32_t magic;
    int is_window;
    XID window;
    void *bitmap;               /* the GDI+ bitmap selected into a memory DC */
};

static inline struct wdc *as_wdc(void *hdc)
{
    struct wdc *dc = hdc;
    return dc && dc->magic == WDC_MAGIC ? dc : NULL;
}

static pthread_mutex_t x_lock = PTHREAD_MUTEX_INITIALIZER;
static int x_failed;

static struct {
    int tried;
    Display *dpy;
    XID (*DefaultRootWindow)(Display *);
    int (*GetGeometry)(Display *, XID, XID *, int *, int *, unsigned *, unsigned *, unsigned *, unsigned *);
    int (*TranslateCoordinates)(Display *, XID, XID, int, int, int *, int *, XID *);
    XImageHead *(*GetImage)(Display *, XID, int, int, unsigned, unsigned, unsigned long, int);
    int (*DestroyImage)(XImageHead *);
    int (*QueryTree)(Display *, XID, XID *, XID *, XID **, unsigned *);
    int (*FetchName)(Display *, XID, char **);
    int (*Free)(void *);
    int (*MapRaised)(Display *, XID);
    int (*UnmapWindow)(Display *, XID);
    int (*RaiseWindow)(Display *, XID);
    int (*SetInputFocus)(Display *, XID, int, unsigned long);
    int (*Sync)(Display *, int);
    XErrorHandler (*SetErrorHandler)(XErrorHandler);
} x;

static int x_error(Display *dpy, void *event)
{
    (void)dpy;
    (void)event;
    x_failed = 1;
    return 0;
}

/* Takes the lock and the display (NULL without one); X errors until x_end only set x_failed. */
static inline Display *x_begin(XErrorHandler *old)
{
    pthread_mutex_lock(&x_lock);
    if (!x.tried) {
        void *lib = dlopen("libX11.so.6", RTLD_LAZY);
        Display *(*open_display)(const char *) = lib ? dlsym(lib, "XOpenDisplay") : NULL;
        x.tried = 1;
        if (open_display) {
            x.DefaultRootWindow = dlsym(lib, "XDefaultRootWindow");
            x.GetGeometry = dlsym(lib, "XGetGeometry");
            x.TranslateCoordinates = dlsym(lib, "XTranslateCoordinates");
            x.GetImage = dlsym(lib, "XGetImage");
            x.DestroyImage = dlsym(lib, "XDestroyImage");
            x.QueryTree = dlsym(lib, "XQueryTree");
            x.FetchName = dlsym(lib, "XFetchName");
            x.Free = dlsym(lib, "XFree");
            x.MapRaised = dlsym(lib, "XMapRaised");
            x.UnmapWindow = dlsym(lib, "XUnmapWindow");
            x.RaiseWindow = dlsym(lib, "XRaiseWindow");
            x.SetInputFocus = dlsym(lib, "XSetInputFocus");
            x.Sync = dlsym(lib, "XSync");
            x.SetErrorHandler = dlsym(lib, "XSetErrorHandler");
            x.dpy = open_display(NULL);
        }
    }
    if (!x.dpy) {
        pthread_mutex_unlock(&x_lock);
        return NULL;
    }
    x_failed = 0;
    *old = x.SetErrorHandler(x_error);
    return x.dpy;
}

/* Waits for the requests made, gives the error handler back and the lock; 0 if one failed. */
static inline int x_end(XErrorHandler old)
{
    int ok;
    x.Sync(x.dpy, 0);
    ok = !x_failed;
    x.SetErrorHandler(old);
    pthread_mutex_unlock(&x_lock);
    return ok;
}

/* Window position on the screen and size; 0 if there is no such window. */
static inline int x_window_rect(Display *dpy, XID w, int *left, int *top, unsigned *width, unsigned *height)
{
    XID root, child;
    int gx, gy;
    unsigned border, depth;
    if (!x.GetGeometry(dpy, w, &root, &gx, &gy, width, height, &border, &depth))
        return 0;
    return x.TranslateCoordinates(dpy, w, root, 0, 0, left, top, &child);
}

/* GDI+ (libgdiplus), for the bitmaps */
#define PixelFormat32bppRGB 0x00022009
#define ImageLockModeRead 1
#define ImageLockModeWrite 2

typedef struct { int x, y, width, height; } GpRect;
/* GDI+'s BitmapData; libgdiplus writes some fields of its own after these */
typedef struct { unsigned width, height; int stride, pixel_format; void *scan0; uintptr_t reserved; char rest[128]; } GpBitmapData;

static struct {
    int tried;
    int (*CreateBitmapFromScan0)(int, int, int, int, void *, void **);
    int (*DisposeImage)(void *);
    int (*GetImageWidth)(void *, unsigned *);
    int (*GetImageHeight)(void *, unsigned *);
    int (*BitmapLockBits)(void *, const GpRect *, unsigned, int, GpBitmapData *);
    int (*BitmapUnlockBits)(void *, GpBitmapData *);
} gdip;

static inline int gdip_load(void)
{
    pthread_mutex_lock(&x_lock);
    if (!gdip.tried) {
        void *lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
        if (!lib)
            lib = dlopen("libgdiplus.so", RTLD_LAZY);
        gdip.tried = 1;
        if (lib) {
            gdip.CreateBitmapFromScan0 = dlsym(lib, "GdipCreateBitmapFromScan0");
            gdip.DisposeImage = dlsym(lib, "GdipDisposeImage");
            gdip.GetImageWidth = dlsym(lib, "GdipGetImageWidth");
            gdip.GetImageHeight = dlsym(lib, "GdipGetImageHeight");
            gdip.BitmapLockBits = dlsym(lib, "GdipBitmapLockBits");
            gdip.BitmapUnlockBits = dlsym(lib, "GdipBitmapUnlockBits");
        }
    }
    pthread_mutex_unlock(&x_lock);
    return gdip.CreateBitmapFromScan0 != NULL;
}
