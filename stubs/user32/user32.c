/*
 * Stand-in for Windows' user32.dll (the window manager), which cannot be had under Mono on Linux.
 * FormBase and FormSkinBase call these functions; this library keeps the window styles set on
 * each handle, runs the move loop for a press on the caption (WM_NCLBUTTONDOWN with HTCAPTION) on
 * the X display that the window is on, and answers the rest harmlessly. OBMEVAN.dll.config maps
 * user32.dll to it.
 */
#include <stdint.h>
#include <unistd.h>
#include <X11/Xlib.h>

#define MAX_WINDOWS 256

struct window_longs { intptr_t hwnd; int index; int value; };

static struct window_longs longs[MAX_WINDOWS];
static int used;

static struct window_longs *find(intptr_t hwnd, int index, int create)
{
    for (int i = 0; i < used; i++)
        if (longs[i].hwnd == hwnd && longs[i].index == index)
            return &longs[i];
    if (!create)
        return 0;
    /* When the table is full the oldest entry is reused. */
    struct window_longs *w = &longs[used < MAX_WINDOWS ? used++ : 0];
    w->hwnd = hwnd; w->index = index; w->value = 0;
    return w;
}

int GetWindowLong(intptr_t hwnd, int index)
{
    struct window_longs *w = find(hwnd, index, 0);
    return w ? w->value : 0;
}

intptr_t SetWindowLong(intptr_t hwnd, int index, int value)
{
    struct window_longs *w = find(hwnd, index, 1);
    int old = w->value;
    w->value = value;
    return old;
}

int ReleaseCapture(void) { return 1; }

#define WM_NCLBUTTONDOWN 0xA1
#define HTCAPTION 2

static int ignore_error(Display *d, XErrorEvent *e) { return 0; }

/* The top-level window that holds w: the one whose parent is the root. */
static Window top_level(Display *d, Window w)
{
    Window root, parent, *children;
    unsigned int n;
    while (XQueryTree(d, w, &root, &parent, &children, &n)) {
        if (children) XFree(children);
        if (parent == root) return w;
        w = parent;
    }
    return 0;
}

/* The move loop: the window follows the pointer until the left button is released. */
static void move_loop(intptr_t hwnd)
{
    Display *d = XOpenDisplay(0);
    if (!d) return;
    XErrorHandler old = XSetErrorHandler(ignore_error);
    Window top = top_level(d, (Window)hwnd), root, child;
    XWindowAttributes a;
    int x0, y0, x, y, wx, wy;
    unsigned int mask = 0;
    if (top && XGetWindowAttributes(d, top, &a) && XQueryPointer(d, top, &root, &child, &x0, &y0, &wx, &wy, &mask)) {
        while ((mask & Button1Mask) && XQueryPointer(d, top, &root, &child, &x, &y, &wx, &wy, &mask)) {
            XMoveWindow(d, top, a.x + x - x0, a.y + y - y0);
            XFlush(d);
            usleep(10000);
        }
    }
    XSync(d, False);
    XSetErrorHandler(old);
    XCloseDisplay(d);
}

int SendMessage(intptr_t hwnd, int msg, intptr_t wparam, intptr_t lparam)
{
    if (msg == WM_NCLBUTTONDOWN && wparam == HTCAPTION)
        move_loop(hwnd);
    return 0;
}

intptr_t GetWindowDC(intptr_t hwnd) { return 0; }

int ReleaseDC(intptr_t hwnd, intptr_t hdc) { return 1; }

/* The names that CharSet.Auto may look up. */
int GetWindowLongA(intptr_t h, int i) { return GetWindowLong(h, i); }
int GetWindowLongW(intptr_t h, int i) { return GetWindowLong(h, i); }
intptr_t SetWindowLongA(intptr_t h, int i, int v) { return SetWindowLong(h, i, v); }
intptr_t SetWindowLongW(intptr_t h, int i, int v) { return SetWindowLong(h, i, v); }
