/*
 * Stand-in for the three user32.dll calls of SyncMood's WindowMessagingHelper, for Mono on X11.
 * Built into libuser32.so beside SyncMood.exe, where Mono looks when a DllImport names user32.dll.
 *
 * RegisterWindowMessage: the same name gives the same id (0xC000-0xFFFF) in every process.
 * FindWindow: the X window whose WM_NAME is the title; its handle is the window's first child,
 *   the client window, as Mono's X11 driver hands out window handles.
 * PostMessage: an X ClientMessage of type _SWF_PostMessageAtom, which Mono's X11 driver takes as a
 *   message posted to the window's message loop.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <X11/Xlib.h>

intptr_t RegisterWindowMessage(const char *name)
{
    uint32_t hash = 2166136261u; /* FNV-1a */
    for (; *name; name++)
        hash = (hash ^ (unsigned char)*name) * 16777619u;
    return 0xC000 + (hash % 0x4000);
}

static Window find_named(Display *display, Window window, const char *title)
{
    Window root, parent, *children = NULL, found = 0;
    unsigned int count;
    char *name = NULL;

    if (XFetchName(display, window, &name) && name) {
        int match = strcmp(name, title) == 0;
        XFree(name);
        if (match) {
            if (XQueryTree(display, window, &root, &parent, &children, &count) && count > 0)
                found = children[0];
            if (children)
                XFree(children);
            return found ? found : window;
        }
    }
    if (!XQueryTree(display, window, &root, &parent, &children, &count))
        return 0;
    /* Children come bottom first: search from the top, the newest window. */
    while (!found && count > 0)
        found = find_named(display, children[--count], title);
    if (children)
        XFree(children);
    return found;
}

intptr_t FindWindow(const char *class_name, const char *title)
{
    Display *display = XOpenDisplay(NULL);
    Window found;

    if (!display || !title)
        return 0;
    found = find_named(display, DefaultRootWindow(display), title);
    XCloseDisplay(display);
    return (intptr_t)found;
}

intptr_t PostMessage(intptr_t hwnd, intptr_t msg, int wparam, int lparam)
{
    Display *display = XOpenDisplay(NULL);
    XEvent event;
    Status sent;

    if (!display)
        return 0;
    memset(&event, 0, sizeof(event));
    event.xclient.type = ClientMessage;
    event.xclient.window = (Window)hwnd;
    event.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    event.xclient.format = 32;
    event.xclient.data.l[0] = hwnd;
    event.xclient.data.l[1] = msg;
    event.xclient.data.l[2] = wparam;
    event.xclient.data.l[3] = lparam;
    sent = XSendEvent(display, (Window)hwnd, False, NoEventMask, &event);
    XCloseDisplay(display);
    return sent != 0;
}
