/*
 * Stand-in for user32's GetWindowDC and ReleaseDC, the two calls GListBox makes to draw its
 * border, for Mono on X11 (Windows has the real user32). Built as libuser32.dll.so, which Mono
 * finds for "user32.dll" beside the assemblies.
 *
 * GetWindowDC hands back the GDI+ graphics that libgdiplus makes for the window on a display
 * opened here; Mono's Graphics.FromHdc accepts it as a device context. ReleaseDC deletes it and
 * flushes. Mono's handle for a control is its client X window, a child of the X window that
 * holds the border; a window DC covers the border too, so it is made for that parent.
 * Mono paints that border just before it sends WM_NCPAINT, through System.Drawing's own X
 * connection, and leaves it unflushed; that connection is synced first, or Mono's border would
 * land on the server after ours and cover it.
 */
#include <X11/Xlib.h>
#include <stddef.h>

typedef void GpGraphics;
extern int GdipCreateFromXDrawable_linux(Drawable drawable, Display *display, GpGraphics **graphics);
extern int GdipDeleteGraphics(GpGraphics *graphics);

/* Mono's embedding API, which the mono executable exports. */
extern void *mono_domain_get(void);
extern void *mono_image_loaded(const char *name);
extern void *mono_class_from_name(void *image, const char *name_space, const char *name);
extern void *mono_class_get_field_from_name(void *klass, const char *name);
extern void *mono_class_vtable(void *domain, void *klass);
extern void mono_field_static_get_value(void *vtable, void *field, void *value);

static Display *display;

/* System.Drawing.GDIPlus.Display: the connection Mono's Graphics.FromHwnd draws with. */
static Display *mono_drawing_display(void)
{
    Display *drawing = NULL;
    void *image = mono_image_loaded("System.Drawing");
    void *klass = image == NULL ? NULL : mono_class_from_name(image, "System.Drawing", "GDIPlus");
    void *field = klass == NULL ? NULL : mono_class_get_field_from_name(klass, "Display");
    if (field != NULL)
        mono_field_static_get_value(mono_class_vtable(mono_domain_get(), klass), field, &drawing);
    return drawing;
}

void *GetWindowDC(void *hwnd)
{
    GpGraphics *graphics = NULL;
    Window root, parent, *children;
    unsigned int count;
    Display *drawing = mono_drawing_display();
    if (drawing != NULL)
        XSync(drawing, False);
    if (display == NULL)
        display = XOpenDisplay(NULL);
    if (display == NULL || !XQueryTree(display, (Window)hwnd, &root, &parent, &children, &count))
        return NULL;
    if (children != NULL)
        XFree(children);
    if (GdipCreateFromXDrawable_linux(parent, display, &graphics) != 0)
        return NULL;
    return graphics;
}

int ReleaseDC(void *hwnd, void *hdc)
{
    if (hdc == NULL)
        return 0;
    GdipDeleteGraphics(hdc);
    XFlush(display);
    return 1;
}
