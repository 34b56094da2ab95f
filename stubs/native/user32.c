/*
 * Stand-in for the user32.dll entry points the program calls, for Linux/Mono, over X11 (see
 * x11.h: a window handle is an X11 window id).
 * - GetDesktopWindow, GetWindowRect, GetClientRect: the root window, a window's place on the
 *   screen and its size.
 * - GetWindowDC / ReleaseDC: a device context on a window, which gdi32's BitBlt copies from.
 * - FindWindow: the window with that title (WM_NAME); the class name is not looked at.
 * - ShowWindowAsync, SetForegroundWindow: map (or, for SW_HIDE, unmap) and raise a window.
 * - SendMessage: window messages reach no window here (Mono's windows take no messages from
 *   outside), so every message answers 0.
 * - GetSystemMenu, AppendMenu, InsertMenu: X11 windows have no system menu; the menu handle is
 *   the window's own and items are accepted, so the window's WM_SYSCOMMAND handling stays as it
 *   is but nothing shows them.
 * - RegisterDeviceNotification / UnregisterDeviceNotification: a registration handle; no
 *   WM_DEVICECHANGE is sent here.
 * Without an X display every call answers 0 (failure).
 */
#include "x11.h"

typedef struct { int left, top, right, bottom; } RECT;

void *GetDesktopWindow(void)
{
    XErrorHandler old;
    Display *dpy = x_begin(&old);
    XID root;
    if (!dpy)
        return NULL;
    root = x.DefaultRootWindow(dpy);
    x_end(old);
    return (void *)root;
}

int GetWindowRect(void *hwnd, RECT *rect)
{
    XErrorHandler old;
    Display *dpy = x_begin(&old);
    int left = 0, top = 0, found;
    unsigned width = 0, height = 0;
    if (!dpy)
        return 0;
    found = x_window_rect(dpy, (XID)hwnd, &left, &top, &width, &height);
    if (!x_end(old) || !found)
        return 0;
    rect->left = left;
    rect->top = top;
    rect->right = left + (int)width;
    rect->bottom = top + (int)height;
    return 1;
}

int GetClientRect(void *hwnd, RECT *rect)
{
    RECT r;
    if (!GetWindowRect(hwnd, &r))
        return 0;
    rect->left = rect->top = 0;
    rect->right = r.right - r.left;
    rect->bottom = r.bottom - r.top;
    return 1;
}

/* GetWindowDC(NULL) is the whole screen, as on Windows. */
void *GetWindowDC(void *hwnd)
{
    struct wdc *dc;
    XID w = (XID)hwnd ? (XID)hwnd : (XID)GetDesktopWindow();
    if (!w || !(dc = calloc(1, sizeof *dc)))
        return NULL;
    dc->magic = WDC_MAGIC;
    dc->is_window = 1;
    dc->window = w;
    return dc;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    struct wdc *dc = as_wdc(hdc);
    (void)hwnd;
    if (!dc || !dc->is_window)
        return 0;
    dc->magic = 0;
    free(dc);
    return 1;
}

static XID find_titled(Display *dpy, XID w, const char *title)
{
    XID root, parent, *children = NULL, found = 0;
    unsigned n = 0, i;
    char *name = NULL;
    if (x.FetchName(dpy, w, &name) && name) {
        if (strcmp(name, title) == 0)
            found = w;
        x.Free(name);
    }
    if (!found && x.QueryTree(dpy, w, &root, &parent, &children, &n)) {
        for (i = 0; i < n && !found; i++)
            found = find_titled(dpy, children[i], title);
        if (children)
            x.Free(children);
    }
    return found;
}

void *FindWindow(const char *class_name, const char *title)
{
    XErrorHandler old;
    Display *dpy;
    XID found;
    (void)class_name;
    if (!title || !(dpy = x_begin(&old)))
        return NULL;
    found = find_titled(dpy, x.DefaultRootWindow(dpy), title);
    x_end(old);
    return (void *)found;
}

int ShowWindowAsync(void *hwnd, int cmd)
{
    XErrorHandler old;
    Display *dpy = x_begin(&old);
    if (!dpy)
        return 0;
    if (cmd == 0)
        x.UnmapWindow(dpy, (XID)hwnd);
    else
        x.MapRaised(dpy, (XID)hwnd);
    return x_end(old);
}

int SetForegroundWindow(void *hwnd)
{
    XErrorHandler old;
    Display *dpy = x_begin(&old);
    if (!dpy)
        return 0;
    x.RaiseWindow(dpy, (XID)hwnd);
    x.SetInputFocus(dpy, (XID)hwnd, 2 /* RevertToParent */, 0 /* CurrentTime */);
    return x_end(old);
}

intptr_t SendMessage(void *hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd;
    (void)msg;
    (void)wparam;
    (void)lparam;
    return 0;
}

void *GetSystemMenu(void *hwnd, int revert)
{
    (void)revert;
    return hwnd;
}

int AppendMenu(void *menu, int flags, int id, const char *item)
{
    (void)flags; (void)id; (void)item;
    return menu != NULL;
}

int InsertMenu(void *menu, int position, int flags, int id, const char *item)
{
    (void)position; (void)flags; (void)id; (void)item;
    return menu != NULL;
}

void *RegisterDeviceNotification(void *recipient, void *filter, int flags)
{
    (void)filter; (void)flags;
    return recipient;
}

int UnregisterDeviceNotification(void *handle)
{
    return handle != NULL;
}
