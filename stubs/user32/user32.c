/* Stand-in for Windows' user32.dll under Mono on Linux: only the members the library imports. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/XKBlib.h>
#include <X11/keysym.h>

#define LVM_SETCOLUMNORDERARRAY 0x103A
#define LVM_GETCOLUMNORDERARRAY 0x103B

/* GetKeyState: 0x8000 while the key is down on $DISPLAY; low bit while Caps or Num Lock is on. */
short GetKeyState(int vk)
{
    KeySym sym;
    int indicator = -1;
    switch (vk) {
    case 0x10: sym = XK_Shift_L; break;
    case 0x11: sym = XK_Control_L; break;
    case 0x12: sym = XK_Alt_L; break;
    case 0x14: sym = XK_Caps_Lock; indicator = 0; break;
    case 0x90: sym = XK_Num_Lock; indicator = 1; break;
    default: sym = (KeySym)vk; break;
    }

    /* Kept open: Xvfb resets the keyboard's state when its last client leaves. */
    static Display *display = NULL;
    if (display == NULL)
        display = XOpenDisplay(NULL);
    if (display == NULL)
        return 0;

    short state = 0;
    char keys[32];
    KeyCode code = XKeysymToKeycode(display, sym);
    XQueryKeymap(display, keys);
    if (code != 0 && (keys[code / 8] & (1 << (code % 8))))
        state |= (short)0x8000;

    unsigned int indicators = 0;
    if (indicator >= 0 && XkbGetIndicatorState(display, XkbUseCoreKbd, &indicators) == Success
        && (indicators & (1u << indicator)))
        state |= 1;
    return state;
}

static void *focused = NULL;

void *GetFocus(void)
{
    return focused;
}

void *SetFocus(void *hWnd)
{
    void *previous = focused;
    focused = hWnd;
    return previous;
}

/* The column order kept for each list view window. */
struct column_order {
    void *hWnd;
    int count;
    int *order;
    struct column_order *next;
};

static struct column_order *orders = NULL;

static struct column_order *find_order(void *hWnd)
{
    struct column_order *entry;
    for (entry = orders; entry != NULL; entry = entry->next)
        if (entry->hWnd == hWnd)
            return entry;
    return NULL;
}

intptr_t SendMessageA(void *hWnd, int msg, int wParam, int *lParam)
{
    struct column_order *entry = find_order(hWnd);
    int i;

    if (msg == LVM_SETCOLUMNORDERARRAY) {
        if (entry == NULL) {
            entry = calloc(1, sizeof *entry);
            entry->hWnd = hWnd;
            entry->next = orders;
            orders = entry;
        }
        free(entry->order);
        entry->order = malloc(sizeof(int) * (wParam > 0 ? wParam : 1));
        memcpy(entry->order, lParam, sizeof(int) * wParam);
        entry->count = wParam;
        return 1;
    }
    if (msg == LVM_GETCOLUMNORDERARRAY) {
        for (i = 0; i < wParam; i++)
            lParam[i] = (entry != NULL && i < entry->count) ? entry->order[i] : i;
        return 1;
    }
    return 0;
}
