/* Stand-in for the Windows API on Linux: the kernel32.dll functions the library calls. Modules are
 * shared libraries (Storprop.dll is this library itself), messages come from the table below,
 * and CreateFile/DeviceIoControl work on the device paths of devices.txt. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <strings.h>
#include "stubs.h"

#define FSCTL_LOCK_VOLUME 0x90018
#define FSCTL_UNLOCK_VOLUME 0x9001C
#define FSCTL_DISMOUNT_VOLUME 0x90020

void *LoadLibrary(const char *name) {
    Dl_info info;
    void *module;
    if (name && strcasecmp(name, "Storprop.dll") == 0 && dladdr((void *) LoadLibrary, &info)) name = info.dli_fname;
    module = dlopen(name, RTLD_NOW);
    set_last_error(module ? 0 : ERROR_FILE_NOT_FOUND);
    return module;
}
void *LoadLibraryW(const char *name) { return LoadLibrary(name); }
void *LoadLibraryA(const char *name) { return LoadLibrary(name); }

void *GetProcAddress(void *module, const char *name) {
    void *function = module ? dlsym(module, name) : NULL;
    set_last_error(function ? 0 : ERROR_INVALID_PARAMETER);
    return function;
}

int FreeLibrary(void *module) { return module && dlclose(module) == 0; }

void *GetModuleHandle(const char *name) { return dlopen(name, RTLD_NOW | RTLD_NOLOAD); }
void *GetModuleHandleW(const char *name) { return GetModuleHandle(name); }

static const struct { uint32_t code; const char *text; } messages[] = {
    { 0, "The operation completed successfully." },
    { ERROR_INVALID_FUNCTION, "Incorrect function." },
    { ERROR_FILE_NOT_FOUND, "The system cannot find the file specified." },
    { ERROR_ACCESS_DENIED, "Access is denied." },
    { ERROR_INVALID_HANDLE, "The handle is invalid." },
    { ERROR_NOT_READY, "The device is not ready." },
    { ERROR_INVALID_PARAMETER, "The parameter is incorrect." },
    { ERROR_INSUFFICIENT_BUFFER, "The data area passed to a system call is too small." },
    { ERROR_NOT_LOCKED, "The segment is already unlocked." },
    { ERROR_NO_MORE_ITEMS, "No more data is available." },
    { ERROR_CLASS_ALREADY_EXISTS, "Class already exists." },
    { ERROR_INVALID_USER_BUFFER, "The supplied user buffer is not valid for the requested operation." },
    { ERROR_INVALID_CLASS, "The class is invalid." },
    { 0xE0000211u, "There is no selected device." },
};

/* Only FORMAT_MESSAGE_ALLOCATE_BUFFER from the system table: the text goes to a new buffer whose
 * address is stored in *buffer; the result is its length, 0 for an unknown code. */
uint32_t FormatMessage(uint32_t flags, void *source, uint32_t code, uint32_t language, char **buffer, uint32_t size, void *arguments) {
    for (size_t i = 0; i < sizeof messages / sizeof messages[0]; i++)
        if (messages[i].code == code) {
            *buffer = strdup(messages[i].text);
            return (uint32_t) strlen(*buffer);
        }
    *buffer = NULL;
    return 0;
}
void SetLastError(uint32_t code) { set_last_error(code); }

/* Frees a buffer that FormatMessage allocated. */
void *LocalFree(void *memory) { free(memory); return NULL; }

uint32_t FormatMessageW(uint32_t f, void *s, uint32_t c, uint32_t l, char **b, uint32_t n, void *a) { return FormatMessage(f, s, c, l, b, n, a); }

intptr_t CreateFile(const char *path, uint32_t access, uint32_t share, void *security, uint32_t disposition, uint32_t attributes, void *template_file) {
    device *d = device_by_path(path);
    if (!d) { set_last_error(ERROR_FILE_NOT_FOUND); return -1; }
    set_last_error(0);
    return HANDLE_BASE + (d - devices);
}
intptr_t CreateFileW(const char *p, uint32_t a, uint32_t s, void *y, uint32_t d, uint32_t f, void *t) { return CreateFile(p, a, s, y, d, f, t); }

static device *device_of_handle(intptr_t handle) {
    intptr_t index = handle - HANDLE_BASE;
    if (index < 0 || index >= device_count() || devices[index].removed) return NULL;
    return &devices[index];
}

int CloseHandle(intptr_t handle) {
    device *d = device_of_handle(handle);
    if (!d) { set_last_error(ERROR_INVALID_HANDLE); return 0; }
    d->locked = 0;
    set_last_error(0);
    return 1;
}

/* Volumes take the lock, unlock and dismount codes; a second lock is denied, an unlock without a
 * lock fails as not locked. Other devices and codes are an incorrect function. */
int DeviceIoControl(intptr_t handle, uint32_t code, void *in, uint32_t in_size, void *out, uint32_t out_size, uint32_t *returned, void *overlapped) {
    device *d = device_of_handle(handle);
    uint32_t error = 0;
    if (!d) error = ERROR_INVALID_HANDLE;
    else if (strcmp(d->kind, "volume")) error = ERROR_INVALID_FUNCTION;
    else if (code == FSCTL_LOCK_VOLUME) { if (d->locked) error = ERROR_ACCESS_DENIED; else d->locked = 1; }
    else if (code == FSCTL_UNLOCK_VOLUME) { if (!d->locked) error = ERROR_NOT_LOCKED; else d->locked = 0; }
    else if (code != FSCTL_DISMOUNT_VOLUME) error = ERROR_INVALID_FUNCTION;
    if (returned) *returned = 0;
    set_last_error(error);
    return !error;
}
