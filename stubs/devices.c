/* Stand-in for the Windows API on Linux: reads the fake device tree from devices.txt (beside this
 * library, or the file named by DEVICEMANAGEMENT_DEVICES) and keeps the thread's last error, which
 * both kernel32's GetLastError and Mono's Marshal.GetLastWin32Error (errno) see. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdio.h>
#include <stdlib.h>
#include <strings.h>
#include "stubs.h"

device devices[32];
static int count = -1;
__thread uint32_t last_error;

void set_last_error(uint32_t code) { last_error = code; errno = (int) code; }

uint32_t GetLastError(void) { return last_error; }

int parse_guid(const char *t, GUID *g) {
    unsigned a, b, c, d[8];
    if (sscanf(t, "%8x-%4x-%4x-%2x%2x-%2x%2x%2x%2x%2x%2x", &a, &b, &c, &d[0], &d[1], &d[2], &d[3], &d[4], &d[5], &d[6], &d[7]) != 11)
        return 0;
    g->d1 = a; g->d2 = (uint16_t) b; g->d3 = (uint16_t) c;
    for (int i = 0; i < 8; i++) g->d4[i] = (uint8_t) d[i];
    return 1;
}

static void load(void) {
    char file[512], line[1024];
    const char *env = getenv("DEVICEMANAGEMENT_DEVICES");
    Dl_info info;
    count = 0;
    if (env) snprintf(file, sizeof file, "%s", env);
    else {
        dladdr((void *) load, &info);
        snprintf(file, sizeof file, "%s", info.dli_fname);
        char *slash = strrchr(file, '/');
        strcpy(slash ? slash + 1 : file, "devices.txt");
    }
    FILE *f = fopen(file, "r");
    if (!f) return;
    while (count < 32 && fgets(line, sizeof line, f)) {
        if (line[0] == '#' || line[0] == '\n') continue;
        line[strcspn(line, "\r\n")] = 0;
        char *field[9], *p = line;
        int n = 0;
        for (; n < 9 && p; n++) { field[n] = p; p = strchr(p, '|'); if (p) *p++ = 0; }
        if (n < 9) continue;
        device *d = &devices[count];
        memset(d, 0, sizeof *d);
        if (!parse_guid(field[0], &d->class_guid) || !parse_guid(field[5], &d->interface_guid)) continue;
        snprintf(d->class_name, sizeof d->class_name, "%s", field[1]);
        snprintf(d->class_description, sizeof d->class_description, "%s", field[2]);
        d->present = atoi(field[3]);
        snprintf(d->name, sizeof d->name, "%s", field[4]);
        snprintf(d->path, sizeof d->path, "%s", field[6]);
        snprintf(d->kind, sizeof d->kind, "%s", field[7]);
        snprintf(d->data, sizeof d->data, "%s", field[8]);
        d->playback = atoi(field[8]);
        count++;
    }
    fclose(f);
}

int device_count(void) { if (count < 0) load(); return count; }

device *device_by_path(const char *path) {
    for (int i = 0; path && i < device_count(); i++)
        if (!devices[i].removed && strcasecmp(devices[i].path, path) == 0) return &devices[i];
    return NULL;
}

device *device_of(const SP_DEVINFO_DATA *data) {
    if (!data || data->DevInst >= (uint32_t) device_count() || devices[data->DevInst].removed) return NULL;
    return &devices[data->DevInst];
}
