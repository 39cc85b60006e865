/* Stand-in for the TV's device detector (libdevice-detector-api): the devices on the HDMI ports are
 * the ones DEVICE_DETECTOR lists, "PORT=TYPE,NAME,PROVIDER,CODESET;..." (PORT the detector's port
 * index: 0 for HDMI 1 ... 5 for HDMI 6; TYPE its device type number; the rest may be left out).
 * A port not listed has no device. The scan only keeps whether it runs. */
#include <stdlib.h>
#include <string.h>

static int device_detector_scanning;
static int device_detector_mbr_download_finished;

/* The listed field (0: type, 1: name, 2: provider, 3: codeset) of the port, copied into out (at most
 * size bytes); 0 when the port is listed, -1 when not. */
static int device_detector_field(int port, int field, char *out, size_t size)
{
    const char *set = getenv("DEVICE_DETECTOR");
    if (out && size)
        out[0] = '\0';
    for (const char *p = set; p && *p; p = strchr(p, ';') ? strchr(p, ';') + 1 : NULL) {
        char *end;
        long n = strtol(p, &end, 10);
        if (end == p || *end != '=' || n != port)
            continue;
        const char *v = end + 1;
        for (int i = 0; i < field && v; i++) {
            v = strpbrk(v, ",;");
            v = (v && *v == ',') ? v + 1 : NULL;
        }
        if (v && out && size) {
            size_t len = strcspn(v, ",;");
            len = len < size - 1 ? len : size - 1;
            memcpy(out, v, len);
            out[len] = '\0';
        }
        return 0;
    }
    return -1;
}

void device_detector_oobe_scan_start(void) { device_detector_scanning = 1; }
void device_detector_oobe_scan_stop(void) { device_detector_scanning = 0; }
void device_detector_set_MBR_download_finished(void) { device_detector_mbr_download_finished = 1; }

/* The port's device type and its name and provider (the callers' buffers hold 101 bytes). */
int device_detector_get_device_info(int port, int *device_type, char *name, char *provider)
{
    char type[16];
    if (device_detector_field(port, 0, type, sizeof type) != 0) {
        *device_type = 0;
        return -1;
    }
    *device_type = atoi(type);
    device_detector_field(port, 1, name, 101);
    device_detector_field(port, 2, provider, 101);
    return 0;
}

/* Whether the port's device has a codeset, and which (the callers' buffer holds 11 bytes). */
int device_detector_get_codeset_info(int port, int *exist, char *codeset)
{
    int ret = device_detector_field(port, 3, codeset, 11);
    *exist = ret == 0 && codeset[0] != '\0';
    return ret;
}

/* No device (0), complete without a codeset (2) or with one (3). */
int device_detector_get_oobe_scan_state(int port, int *state)
{
    char codeset[11];
    int exist = 0;
    if (device_detector_get_codeset_info(port, &exist, codeset) != 0) {
        *state = 0;
        return -1;
    }
    *state = exist ? 3 : 2;
    return 0;
}
