/* Stand-in for the three user32.dll calls of the Connection Manager (ConnectionManager.cs,
   CareSuiteSplashScreen.cs), built into libuser32.so, which Mono loads for
   [DllImport("user32.dll")]. A window handle of Mono's Windows Forms is an X11 window: the
   calls act on its top-level window through libX11, loaded at run time. */
#include <dlfcn.h>

typedef int (*ErrorHandler)(void *, void *);
typedef struct /* XWindowAttributes */
{
    int x, y, width, height, border_width, depth;
    void *visual;
    unsigned long root;
    int class_, bit_gravity, win_gravity, backing_store;
    unsigned long backing_planes, backing_pixel;
    int save_under;
    unsigned long colormap;
    int map_installed, map_state;
    long all_event_masks, your_event_mask, do_not_propagate_mask;
    int override_redirect;
    void *screen;
} WindowAttributes;

static void *X(const char *name)
{
    static void *lib;
    if (lib == 0) lib = dlopen("libX11.so.6", RTLD_LAZY);
    return lib ? dlsym(lib, name) : 0;
}

static int IgnoreError(void *display, void *event) { return 0; }

static void *Display(void)
{
    static void *display;
    if (display == 0 && X("XOpenDisplay")) display = ((void *(*)(const char *))X("XOpenDisplay"))(0);
    return display;
}

/* The window's ancestor that is a child of the root window (0 when the window is unknown). */
static unsigned long TopLevel(void *display, unsigned long window)
{
    unsigned long root, parent, *children;
    unsigned int count;
    int (*queryTree)(void *, unsigned long, unsigned long *, unsigned long *, unsigned long **, unsigned int *) = X("XQueryTree");
    while (window && queryTree(display, window, &root, &parent, &children, &count))
    {
        if (children) ((int (*)(void *))X("XFree"))(children);
        if (parent == root) return window;
        window = parent;
    }
    return 0;
}

/* Runs one action on the top-level window of hWnd with X errors ignored; returns its result. */
static int OnTopLevel(void *hWnd, int (*action)(void *, unsigned long))
{
    void *display = Display();
    if (display == 0) return 0;
    ErrorHandler (*setHandler)(ErrorHandler) = X("XSetErrorHandler");
    ErrorHandler previous = setHandler(IgnoreError);
    unsigned long window = TopLevel(display, (unsigned long)hWnd);
    int result = window ? action(display, window) : 0;
    ((int (*)(void *, int))X("XSync"))(display, 0);
    setHandler(previous);
    return result;
}

static int Iconic(void *display, unsigned long window)
{
    WindowAttributes attributes;
    int (*get)(void *, unsigned long, WindowAttributes *) = X("XGetWindowAttributes");
    return get(display, window, &attributes) && attributes.map_state == 0 /* IsUnmapped */;
}

static int MapRaised(void *display, unsigned long window)
{
    ((int (*)(void *, unsigned long))X("XMapRaised"))(display, window);
    return 1;
}

static int RaiseAndFocus(void *display, unsigned long window)
{
    ((int (*)(void *, unsigned long))X("XRaiseWindow"))(display, window);
    ((int (*)(void *, unsigned long, int, unsigned long))X("XSetInputFocus"))(display, window, 2 /* RevertToParent */, 0 /* CurrentTime */);
    return 1;
}

int IsIconic(void *hWnd) { return OnTopLevel(hWnd, Iconic); }

int ShowWindowAsync(void *hWnd, int nCmdShow) { return nCmdShow != 0 && OnTopLevel(hWnd, MapRaised); }

int SetForegroundWindow(void *hWnd) { return OnTopLevel(hWnd, RaiseAndFocus); }
