/* Stand-in for the Windows API on Linux: the Setupapi.dll functions the library calls, working on
 * the fake device tree of devices.txt. A device information set is a list of device indexes. */
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include "stubs.h"

#define DIGCF_PRESENT 0x2
#define DIGCF_ALLCLASSES 0x4
#define DIGCF_DEVICEINTERFACE 0x10
#define DIF_REMOVE 5
#define PKEY_FRIENDLYNAME 14
#define PKEY_CLASSGUID 10
#define PKEY_HARDWAREIDS 3
#define PKEY_CAPABILITIES 17
#define PKEY_CATEGORY "a45c254e-df1c-4efd-8020-67d146a850e0"
#define DICLASSPROP_INTERFACE 0x2

typedef struct { GUID fmtid; uint32_t pid; } DEVPROPKEY;

typedef struct { int used, count; int index[32]; } device_set;
static device_set sets[64];

/* A set handle is valid from SetupDiGetClassDevs until SetupDiDestroyDeviceInfoList. */
static int valid(const device_set *set) {
    if (set >= sets && set < sets + 64 && set->used) return 1;
    set_last_error(ERROR_INVALID_HANDLE);
    return 0;
}

/* The first device of a setup class, or with interface set of an interface class. */
static const device *class_device(const GUID *guid, int interface) {
    for (int i = 0; guid && i < device_count(); i++)
        if (memcmp(interface ? &devices[i].interface_guid : &devices[i].class_guid, guid, sizeof(GUID)) == 0) return &devices[i];
    set_last_error(ERROR_INVALID_CLASS);
    return NULL;
}

void *SetupDiGetClassDevsW(const GUID *guid, void *enumerator, void *hwnd, uint32_t flags) {
    device_set *set = sets;
    while (set < sets + 64 && set->used) set++;
    if (set == sets + 64) { set_last_error(ERROR_INVALID_PARAMETER); return (void *) -1; }
    memset(set, 0, sizeof *set);
    set->used = 1;
    for (int i = 0; i < device_count(); i++) {
        const device *d = &devices[i];
        if (d->removed || ((flags & DIGCF_PRESENT) && !d->present)) continue;
        if (!(flags & DIGCF_ALLCLASSES) &&
            (!guid || memcmp(guid, (flags & DIGCF_DEVICEINTERFACE) ? &d->interface_guid : &d->class_guid, sizeof(GUID))))
            continue;
        set->index[set->count++] = i;
    }
    set_last_error(0);
    return set;
}
void *SetupDiGetClassDevs(const GUID *g, void *e, void *h, uint32_t f) { return SetupDiGetClassDevsW(g, e, h, f); }

int SetupDiDestroyDeviceInfoList(device_set *set) {
    if (!valid(set)) return 0;
    set->used = 0;
    set_last_error(0);
    return 1;
}

int SetupDiEnumDeviceInfo(device_set *set, uint32_t index, SP_DEVINFO_DATA *data) {
    if (!valid(set)) return 0;
    if (data->cbSize != sizeof *data) { set_last_error(ERROR_INVALID_USER_BUFFER); return 0; }
    while (index < (uint32_t) set->count && devices[set->index[index]].removed) index++;
    if (index >= (uint32_t) set->count) { set_last_error(ERROR_NO_MORE_ITEMS); return 0; }
    data->ClassGuid = devices[set->index[index]].class_guid;
    data->DevInst = (uint32_t) set->index[index];
    set_last_error(0);
    return 1;
}

int SetupDiEnumDeviceInterfaces(device_set *set, SP_DEVINFO_DATA *data, const GUID *guid, uint32_t index,
                                SP_DEVICE_INTERFACE_DATA *interface) {
    const device *d = device_of(data);
    if (!valid(set)) return 0;
    if (!d || index > 0 || memcmp(guid, &d->interface_guid, sizeof(GUID))) { set_last_error(ERROR_NO_MORE_ITEMS); return 0; }
    interface->InterfaceClassGuid = d->interface_guid;
    interface->Flags = 1; /* SPINT_ACTIVE */
    interface->Reserved = (void *) (intptr_t) data->DevInst;
    set_last_error(0);
    return 1;
}

/* The detail structure is a DWORD cbSize followed by the path, in the library's char set (UTF-8 under Mono). */
int SetupDiGetDeviceInterfaceDetail(device_set *set, SP_DEVICE_INTERFACE_DATA *interface, uint8_t *detail,
                                    uint32_t size, uint32_t *required, SP_DEVINFO_DATA *data) {
    intptr_t index = (intptr_t) interface->Reserved;
    if (index < 0 || index >= device_count()) { set_last_error(ERROR_INVALID_PARAMETER); return 0; }
    uint32_t need = 4 + (uint32_t) strlen(devices[index].path) + 1;
    if (required) *required = need;
    if (!detail || size < need) { set_last_error(ERROR_INSUFFICIENT_BUFFER); return 0; }
    if (*(uint32_t *) detail != (sizeof(void *) == 8 ? 8 : 6)) { set_last_error(ERROR_INVALID_USER_BUFFER); return 0; }
    strcpy((char *) detail + 4, devices[index].path);
    set_last_error(0);
    return 1;
}

/* Class name and description go to UTF-16 buffers, sizes in characters with the terminating NUL. */
static int class_text(const GUID *guid, const char *(*pick)(const device *), uint16_t *buffer, uint32_t size, uint32_t *required) {
    const device *d = class_device(guid, 0);
    if (!d) return 0;
    const char *text = pick(d);
    uint32_t need = (uint32_t) strlen(text) + 1;
    if (required) *required = need;
    if (!buffer || size < need) { set_last_error(ERROR_INSUFFICIENT_BUFFER); return 0; }
    for (uint32_t i = 0; i < need; i++) buffer[i] = (uint8_t) text[i];
    set_last_error(0);
    return 1;
}
static const char *name_of(const device *d) { return d->class_name; }
static const char *description_of(const device *d) { return d->class_description; }

int SetupDiClassNameFromGuidW(const GUID *g, uint16_t *b, uint32_t s, uint32_t *r) { return class_text(g, name_of, b, s, r); }
int SetupDiClassNameFromGuid(const GUID *g, uint16_t *b, uint32_t s, uint32_t *r) { return class_text(g, name_of, b, s, r); }
int SetupDiGetClassDescriptionW(const GUID *g, uint16_t *b, uint32_t s, uint32_t *r) { return class_text(g, description_of, b, s, r); }
int SetupDiGetClassDescription(const GUID *g, uint16_t *b, uint32_t s, uint32_t *r) { return class_text(g, description_of, b, s, r); }

/* Icons are blank 16x16 images made by libgdiplus, whose HICON is the image itself. */
static void *blank_icon(void) {
    static void *gdiplus;
    static uintptr_t token;
    struct { uint32_t version; void *callback; int suppress, external; } input = { 1, 0, 0, 0 };
    void *bitmap = NULL, *icon = NULL;
    if (!gdiplus && !(gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW)) && !(gdiplus = dlopen("libgdiplus.so", RTLD_NOW))) return NULL;
    int (*startup)(uintptr_t *, void *, void *) = dlsym(gdiplus, "GdiplusStartup");
    int (*create)(int, int, int, int, void *, void **) = dlsym(gdiplus, "GdipCreateBitmapFromScan0");
    int (*to_icon)(void *, void **) = dlsym(gdiplus, "GdipCreateHICONFromBitmap");
    if (!token) startup(&token, &input, NULL);
    if (create(16, 16, 0, 0x26200A, NULL, &bitmap) == 0) to_icon(bitmap, &icon);
    return icon;
}

int SetupDiLoadClassIcon(const GUID *guid, void **large, int *mini) {
    const device *d = class_device(guid, 0);
    if (!d) { if (large) *large = NULL; return 0; }
    if (large) *large = blank_icon();
    if (mini) *mini = (int) (d - devices);
    set_last_error(0);
    return 1;
}

typedef struct { uint32_t cbSize; void *ImageList; uintptr_t Reserved; } SP_CLASSIMAGELIST_DATA;
int SetupDiGetClassImageList(SP_CLASSIMAGELIST_DATA *data) { data->ImageList = (void *) 1; set_last_error(0); return 1; }
int SetupDiGetClassImageIndex(SP_CLASSIMAGELIST_DATA *data, const GUID *guid, int *index) {
    const device *d = class_device(guid, 0);
    if (!d) return 0;
    *index = (int) (d - devices);
    set_last_error(0);
    return 1;
}

/* The class property keys are the four device properties below. With DICLASSPROP_INTERFACE the
 * GUID names an interface class of the tree, else a setup class. */
int SetupDiGetClassPropertyKeys(const GUID *guid, DEVPROPKEY *keys, uint32_t count, uint32_t *required, uint32_t flags) {
    static const uint32_t pids[] = { PKEY_FRIENDLYNAME, PKEY_CLASSGUID, PKEY_HARDWAREIDS, PKEY_CAPABILITIES };
    if (!class_device(guid, flags & DICLASSPROP_INTERFACE)) return 0;
    if (required) *required = 4;
    if (!keys || count < 4) { set_last_error(ERROR_INSUFFICIENT_BUFFER); return 0; }
    for (int i = 0; i < 4; i++) { parse_guid(PKEY_CATEGORY, &keys[i].fmtid); keys[i].pid = pids[i]; }
    set_last_error(0);
    return 1;
}

int SetupDiGetDevicePropertyW(device_set *set, SP_DEVINFO_DATA *data, const DEVPROPKEY *key, uint32_t *type,
                              uint8_t *buffer, uint32_t size, uint32_t *required, uint32_t flags) {
    const device *d = device_of(data);
    uint8_t value[300];
    uint32_t need;
    GUID device_category;
    parse_guid(PKEY_CATEGORY, &device_category);
    if (!d || memcmp(&key->fmtid, &device_category, sizeof(GUID))) { set_last_error(ERROR_INVALID_PARAMETER); return 0; }
    switch (key->pid) {
    case PKEY_FRIENDLYNAME: *type = 0x12; need = (uint32_t) strlen(d->name) + 1; memcpy(value, d->name, need); break;
    case PKEY_CLASSGUID: *type = 0xD; need = sizeof(GUID); memcpy(value, &d->class_guid, need); break;
    case PKEY_HARDWAREIDS: /* a NUL-separated list ending in two NULs */
        *type = 0x2012;
        need = (uint32_t) snprintf((char *) value, 200, "%s|%s", d->class_name, d->kind) + 2;
        *strchr((char *) value, '|') = 0;
        value[need - 1] = 0;
        break;
    case PKEY_CAPABILITIES: *type = 7; need = 4; *(uint32_t *) value = strcmp(d->kind, "volume") ? 0x4 : 0x5; break;
    default: set_last_error(ERROR_INVALID_PARAMETER); return 0;
    }
    if (required) *required = need;
    if (!buffer || size < need) { set_last_error(ERROR_INSUFFICIENT_BUFFER); return 0; }
    memcpy(buffer, value, need);
    set_last_error(0);
    return 1;
}
int SetupDiGetDeviceProperty(device_set *s, SP_DEVINFO_DATA *d, const DEVPROPKEY *k, uint32_t *t, uint8_t *b,
                             uint32_t n, uint32_t *r, uint32_t f) { return SetupDiGetDevicePropertyW(s, d, k, t, b, n, r, f); }

/* No device is ever selected in a stand-in set. */
int SetupDiGetSelectedDevice(device_set *set, SP_DEVINFO_DATA *data) { set_last_error(0xE0000211u); return 0; }

int SetupDiRemoveDevice(device_set *set, SP_DEVINFO_DATA *data) {
    device *d = device_of(data);
    if (!d) { set_last_error(ERROR_INVALID_PARAMETER); return 0; }
    d->removed = 1;
    set_last_error(0);
    return 1;
}

int SetupDiCallClassInstaller(uint32_t function, device_set *set, SP_DEVINFO_DATA *data) {
    if (function == DIF_REMOVE) return SetupDiRemoveDevice(set, data);
    set_last_error(ERROR_INVALID_PARAMETER);
    return 0;
}
