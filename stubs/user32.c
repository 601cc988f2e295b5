/* Stand-in for the Windows API on Linux: the user32.dll functions the library calls. Windows are
 * handles of registered classes that Mono's Windows Forms serves once a NativeWindow is assigned
 * to them; messages reach them through the sender that the managed side sets with
 * StubSetMessageSender. StubDeviceChange, called by the example and tests only, broadcasts a
 * WM_DEVICECHANGE with a DEV_BROADCAST_* structure built from a device of devices.txt to every
 * window registered for device notifications. */
#include <stdio.h>
#include <stdlib.h>
#include "stubs.h"

#define WM_DEVICECHANGE 0x219
#define BROADCAST_QUERY_DENY 0x424D5144
#define ERROR_CANNOT_FIND_WND_CLASS 1407
#define HWND_BASE 0x7F000000
#define NOTIFY_BASE 0x4E00

typedef intptr_t (*message_sender)(intptr_t hwnd, uint32_t msg, intptr_t wparam, void *lparam);
typedef struct { uint32_t style; void *proc; int cbClsExtra, cbWndExtra; void *instance, *icon, *cursor, *background; const uint16_t *menu_name, *class_name; } WNDCLASS;

static uint16_t classes[8][64];
static int class_count, window_count;
static intptr_t registered[32];
static message_sender sender;

static int find_class(const uint16_t *name) {
    for (int i = 0; name && i < class_count; i++) {
        int k = 0;
        while (k < 63 && classes[i][k] == name[k] && name[k]) k++;
        if (classes[i][k] == name[k]) return i;
    }
    return -1;
}

uint16_t RegisterClass(const WNDCLASS *wndclass) {
    int k = 0;
    if (!wndclass->class_name || !wndclass->proc) { set_last_error(ERROR_INVALID_PARAMETER); return 0; }
    if (find_class(wndclass->class_name) >= 0 || class_count == 8) { set_last_error(ERROR_CLASS_ALREADY_EXISTS); return 0; }
    for (; k < 63 && wndclass->class_name[k]; k++) classes[class_count][k] = wndclass->class_name[k];
    set_last_error(0);
    return (uint16_t) (0xC000 + class_count++);
}
uint16_t RegisterClassW(const WNDCLASS *w) { return RegisterClass(w); }

intptr_t CreateWindowEx(uint32_t ex_style, const uint16_t *class_name, const uint16_t *window_name, uint32_t style,
                        int x, int y, int width, int height, void *parent, void *menu, void *instance, void *param) {
    if (find_class(class_name) < 0) { set_last_error(ERROR_CANNOT_FIND_WND_CLASS); return 0; }
    set_last_error(0);
    return HWND_BASE + ++window_count;
}
intptr_t CreateWindowExW(uint32_t e, const uint16_t *c, const uint16_t *n, uint32_t s, int x, int y, int w, int h,
                         void *p, void *m, void *i, void *a) { return CreateWindowEx(e, c, n, s, x, y, w, h, p, m, i, a); }

intptr_t DefWindowProc(intptr_t hwnd, uint32_t msg, intptr_t wparam, intptr_t lparam) { return 0; }
intptr_t DefWindowProcW(intptr_t h, uint32_t m, intptr_t w, intptr_t l) { return 0; }

/* The filter is not kept: every registered window receives every broadcast. */
intptr_t RegisterDeviceNotification(intptr_t hwnd, const void *filter, uint32_t flags) {
    for (int i = 0; i < 32; i++)
        if (!registered[i]) { registered[i] = hwnd; set_last_error(0); return NOTIFY_BASE + i; }
    set_last_error(ERROR_INVALID_PARAMETER);
    return 0;
}
intptr_t RegisterDeviceNotificationW(intptr_t h, const void *f, uint32_t l) { return RegisterDeviceNotification(h, f, l); }

int UnregisterDeviceNotification(intptr_t handle) {
    intptr_t i = handle - NOTIFY_BASE;
    if (i < 0 || i >= 32 || !registered[i]) { set_last_error(ERROR_INVALID_HANDLE); return 0; }
    registered[i] = 0;
    set_last_error(0);
    return 1;
}

void StubSetMessageSender(message_sender send) { sender = send; }

/* Broadcasts the event for the device at path as the given DBT_DEVTYP_ type (volume 2, port 3,
 * interface 5, handle 6). Returns BROADCAST_QUERY_DENY when any window denied, else the last
 * window's answer, 0 when none received it, -1 for an unknown device. */
intptr_t StubDeviceChange(uint32_t event, const char *path, uint32_t type) {
    const device *d = device_by_path(path);
    intptr_t result = 0;
    uint8_t buffer[1024] = { 0 };
    uint32_t *header = (uint32_t *) buffer;
    unsigned mask = 0, flags = 0;
    if (!d || !sender) return -1;
    header[1] = type;
    if (type == 2) { /* DEV_BROADCAST_VOLUME: unit mask and flags */
        sscanf(d->data, "%x:%u", &mask, &flags);
        header[0] = 18; header[3] = mask; *(uint16_t *) (buffer + 16) = (uint16_t) flags;
    } else if (type == 3) { /* DEV_BROADCAST_PORT: the port name */
        header[0] = 12 + (uint32_t) strlen(d->data) + 1; strcpy((char *) buffer + 12, d->data);
    } else if (type == 5) { /* DEV_BROADCAST_DEVICEINTERFACE: interface class and device path */
        header[0] = 28 + (uint32_t) strlen(d->path) + 1; memcpy(buffer + 12, &d->interface_guid, sizeof(GUID));
        strcpy((char *) buffer + 28, d->path);
    } else if (type == 6) { /* DEV_BROADCAST_HANDLE: the device's file handle; the registration is set per window */
        header[0] = 56; *(intptr_t *) (buffer + 16) = HANDLE_BASE + (d - devices);
    }
    for (int i = 0; i < 32; i++) {
        if (!registered[i]) continue;
        if (type == 6) *(intptr_t *) (buffer + 24) = NOTIFY_BASE + i;
        intptr_t answer = sender(registered[i], WM_DEVICECHANGE, event, buffer);
        if (result != BROADCAST_QUERY_DENY) result = answer;
    }
    return result;
}
