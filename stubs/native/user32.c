/* Stand-in for the Windows user32.dll window functions that the parts call through P/Invoke and
 * Mono lacks. Built by native.targets into libuser32.so; a part maps "user32.dll" to it with a
 * <dllmap> in its <assembly>.dll.config.
 *
 * The windows are those of this process, all served by its UI thread. The stand-in keeps which of
 * them is in front and which show state each was given; the window system itself is left alone.
 * GetWindowThreadProcessId gives the calling thread's id for a window, 0 for no window.
 * DestroyIcon frees an icon handle from Bitmap.GetHicon, which under Mono is a libgdiplus image. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdint.h>
#include <string.h>
#include <sys/syscall.h>
#include <unistd.h>

#define MAX_WINDOWS 64

typedef struct { int32_t length, flags, showCmd, minX, minY, maxX, maxY, left, top, right, bottom; } WINDOWPLACEMENT;

static void *foreground;
static void *windows[MAX_WINDOWS];
static int32_t showStates[MAX_WINDOWS];

static int slot(void *window)
{
    int i;
    for (i = 0; i < MAX_WINDOWS; i++) if (windows[i] == window) return i;
    for (i = 0; i < MAX_WINDOWS; i++) if (!windows[i]) { windows[i] = window; showStates[i] = 1; return i; }
    return 0;
}

intptr_t GetWindowThreadProcessId(void *window, uint32_t *processId)
{
    if (!window) return 0;
    if (processId) *processId = (uint32_t)getpid();
    return (intptr_t)syscall(SYS_gettid);
}

void *GetForegroundWindow(void)
{
    return foreground;
}

int SetForegroundWindow(void *window)
{
    if (!window) return 0;
    foreground = window;
    return 1;
}

int AttachThreadInput(intptr_t attach, intptr_t attachTo, int doAttach)
{
    return attach != 0 && attachTo != 0;
}

int GetWindowPlacement(void *window, WINDOWPLACEMENT *placement)
{
    if (!window) return 0;
    memset(placement, 0, sizeof *placement);
    placement->length = sizeof *placement;
    placement->showCmd = showStates[slot(window)];
    return 1;
}

int ShowWindow(void *window, int command)
{
    int i, wasVisible;
    if (!window) return 0;
    i = slot(window);
    wasVisible = showStates[i] != 0;
    showStates[i] = command;
    return wasVisible;
}

int DestroyIcon(void *icon)
{
    void *gdiplus = dlopen("libgdiplus.so.0", RTLD_LAZY | RTLD_NOLOAD);
    int (*disposeImage)(void *) = gdiplus ? (int (*)(void *))dlsym(gdiplus, "GdipDisposeImage") : 0;
    int done = icon && disposeImage && disposeImage(icon) == 0;
    if (gdiplus) dlclose(gdiplus);
    return done;
}
