/* Stand-in for the Windows API on Linux: the Storprop.dll CD-ROM digital playback functions,
 * keeping each CD-ROM device's playback state of devices.txt for the process. They return the
 * Win32 error code (0 on success) and set it as the last error. The state of a detached drive
 * can be read but not changed: there is no drive to configure. */
#include "stubs.h"

static device *cdrom(const SP_DEVINFO_DATA *data) {
    device *d = device_of(data);
    uint32_t error = (d && strcmp(d->kind, "cdrom") == 0) ? 0 : ERROR_INVALID_PARAMETER;
    set_last_error(error);
    return error ? NULL : d;
}

int32_t CdromEnableDigitalPlayback(void *set, SP_DEVINFO_DATA *data, int force_unknown) {
    device *d = cdrom(data);
    if (!d) return ERROR_INVALID_PARAMETER;
    if (!d->present) { set_last_error(ERROR_NOT_READY); return ERROR_NOT_READY; }
    d->playback = 1;
    return 0;
}

int32_t CdromDisableDigitalPlayback(void *set, SP_DEVINFO_DATA *data) {
    device *d = cdrom(data);
    if (!d) return ERROR_INVALID_PARAMETER;
    if (!d->present) { set_last_error(ERROR_NOT_READY); return ERROR_NOT_READY; }
    d->playback = 0;
    return 0;
}

int32_t CdromIsDigitalPlaybackEnabled(void *set, SP_DEVINFO_DATA *data, int *enabled) {
    device *d = cdrom(data);
    *enabled = d ? d->playback : 0;
    return d ? 0 : ERROR_INVALID_PARAMETER;
}
