/*
 * A plain stand-in for Windows' user32.dll: Windows can't be had here. It keeps a table of the
 * windows that OpenWindow (a stand-in-only call, playing the part of the Unity player opening its
 * window) records, and answers the six calls that TELVOZO.Win32.Window declares from that table.
 * Class names arrive and leave as UTF-8 (CharSet.Auto on Linux), titles as UTF-16 (CharSet.Unicode).
 * Built as libuser32.dll.so, the file .NET loads for DllImport("user32.dll") on Linux.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int32_t left, top, right, bottom; } RECT;
typedef int (*EnumThreadProc)(void *hwnd, void *lParam);

typedef struct
{
    uint32_t thread;
    char *className;
    uint16_t *title;
    int titleLength;
    RECT rect;
    int visible;
} Window;

#define MAX_WINDOWS 1024
static Window windows[MAX_WINDOWS];
static int windowCount = 0;

/* Handles are table positions plus one, so 0 is never a window. */
static Window *find(void *hwnd)
{
    intptr_t index = (intptr_t)hwnd - 1;
    return index >= 0 && index < windowCount ? &windows[index] : NULL;
}

void *OpenWindow(uint32_t thread, const char *className, const uint16_t *title,
                 int32_t left, int32_t top, int32_t right, int32_t bottom, int visible)
{
    if (windowCount == MAX_WINDOWS)
        return NULL;
    Window *w = &windows[windowCount];
    w->thread = thread;
    w->className = strdup(className);
    w->titleLength = 0;
    while (title[w->titleLength] != 0)
        w->titleLength++;
    w->title = malloc((w->titleLength + 1) * sizeof(uint16_t));
    memcpy(w->title, title, (w->titleLength + 1) * sizeof(uint16_t));
    w->rect = (RECT){ left, top, right, bottom };
    w->visible = visible;
    return (void *)(intptr_t)++windowCount;
}

/* Calls back for each window of the thread until the callback returns false. */
int EnumThreadWindows(uint32_t thread, EnumThreadProc callback, void *lParam)
{
    for (int i = 0; i < windowCount; i++)
        if (windows[i].thread == thread && !callback((void *)(intptr_t)(i + 1), lParam))
            break;
    return 1;
}

int GetWindowRect(void *hwnd, RECT *rect)
{
    Window *w = find(hwnd);
    if (w == NULL)
        return 0;
    *rect = w->rect;
    return 1;
}

int IsWindowVisible(void *hwnd)
{
    Window *w = find(hwnd);
    return w != NULL && w->visible;
}

/* The text calls copy at most max - 1 characters and a terminator, and return the count copied. */
int GetClassName(void *hwnd, char *buffer, int max)
{
    Window *w = find(hwnd);
    if (w == NULL || max <= 0)
        return 0;
    int n = strlen(w->className);
    if (n > max - 1)
        n = max - 1;
    memcpy(buffer, w->className, n);
    buffer[n] = 0;
    return n;
}

int GetWindowTextLength(void *hwnd)
{
    Window *w = find(hwnd);
    return w == NULL ? 0 : w->titleLength;
}

int GetWindowText(void *hwnd, uint16_t *buffer, int max)
{
    Window *w = find(hwnd);
    if (w == NULL || max <= 0)
        return 0;
    int n = w->titleLength > max - 1 ? max - 1 : w->titleLength;
    memcpy(buffer, w->title, n * sizeof(uint16_t));
    buffer[n] = 0;
    return n;
}
