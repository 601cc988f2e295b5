/* Stand-in for the Windows API on Linux: the shared device tree and last error of the stand-ins
 * for Setupapi, kernel32, user32 and Storprop (see devices.c). */
#include <stdint.h>
#include <string.h>

typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;
typedef struct { uint32_t cbSize; GUID ClassGuid; uint32_t DevInst; void *Reserved; } SP_DEVINFO_DATA;
typedef struct { uint32_t cbSize; GUID InterfaceClassGuid; uint32_t Flags; void *Reserved; } SP_DEVICE_INTERFACE_DATA;

typedef struct {
    GUID class_guid, interface_guid;
    char class_name[64], class_description[64], name[128], path[200], kind[16], data[64];
    int present, removed, playback, locked;
} device;

/* A file handle from CreateFile is the device's index plus HANDLE_BASE. */
#define HANDLE_BASE 0x100

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_FUNCTION 1
#define ERROR_INVALID_PARAMETER 87
#define ERROR_NOT_READY 21
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_NOT_LOCKED 158
#define ERROR_NO_MORE_ITEMS 259
#define ERROR_ACCESS_DENIED 5
#define ERROR_CLASS_ALREADY_EXISTS 1410
#define ERROR_INVALID_USER_BUFFER 1784
#define ERROR_INVALID_CLASS 0xE0000209u

extern device devices[];
int device_count(void);
void set_last_error(uint32_t code);
int parse_guid(const char *text, GUID *guid);
device *device_by_path(const char *path);
device *device_of(const SP_DEVINFO_DATA *data);
