/* Stand-in for the platform's libusb-interface-api (the TV's USB sound devices). The devices
 * connected are read on each call from the environment variable USBSOUND_DEVICES: entries
 * separated by ';', each "type:connect status:volume:product:manufacturer:selected(0/1)"
 * (unset or "": none, as this machine has no USB speaker). At most five entries are written
 * into the caller's buffer, in the library's packed 327-byte layout. A callback registered is
 * kept per subscriber name until it is unregistered; no device event reaches it here. */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define USBSOUND_TYPE 14
#define USBSOUND_STATUS 20
#define USBSOUND_NAME 128
#define USBSOUND_RESERVE 32
#define USBSOUND_ENTRY (1 + USBSOUND_TYPE + USBSOUND_STATUS + 4 + USBSOUND_NAME + USBSOUND_NAME + USBSOUND_RESERVE)
#define USBSOUND_MAX_DEVICES 5
#define USBSOUND_MAX_SUBSCRIBERS 8

typedef void (*usb_service_cb)(int event, void *data, int data_len, void *user_data);

static pthread_mutex_t usbsound_lock = PTHREAD_MUTEX_INITIALIZER;
static char usbsound_names[USBSOUND_MAX_SUBSCRIBERS][32];
static usb_service_cb usbsound_cbs[USBSOUND_MAX_SUBSCRIBERS];
static void *usbsound_data[USBSOUND_MAX_SUBSCRIBERS];

/* Copies the next ':'-separated field of *p (up to end) into dst[size], zero-padded. */
static void usbsound_field(const char **p, const char *end, char *dst, size_t size)
{
    const char *q = *p;
    size_t n;
    while (q < end && *q != ':')
        q++;
    n = (size_t)(q - *p);
    memset(dst, 0, size);
    memcpy(dst, *p, n < size ? n : size);
    *p = q < end ? q + 1 : end;
}

int UsbSoundServicegetDeviceListInfo(unsigned char **list)
{
    const char *p = getenv("USBSOUND_DEVICES");
    int count = 0;
    if (!list || !*list)
        return -1;
    while (p && *p && count < USBSOUND_MAX_DEVICES) {
        const char *end = strchr(p, ';');
        unsigned char *e = *list + count * USBSOUND_ENTRY;
        char num[12];
        int volume;
        if (!end)
            end = p + strlen(p);
        usbsound_field(&p, end, (char *)e + 1, USBSOUND_TYPE);
        usbsound_field(&p, end, (char *)e + 15, USBSOUND_STATUS);
        usbsound_field(&p, end, num, sizeof num - 1);
        num[sizeof num - 1] = 0;
        volume = atoi(num);
        memcpy(e + 35, &volume, 4);
        usbsound_field(&p, end, (char *)e + 39, USBSOUND_NAME);
        usbsound_field(&p, end, (char *)e + 167, USBSOUND_NAME);
        memset(e + 295, 0, USBSOUND_RESERVE);
        usbsound_field(&p, end, num, sizeof num - 1);
        e[0] = num[0] == '1';
        count++;
        p = *end ? end + 1 : end;
    }
    return count;
}

void UsbSoundServiceRegisterCallBack(const char *subscriber, usb_service_cb cb, void *user_data)
{
    int i, slot = -1;
    if (!subscriber || !cb)
        return;
    pthread_mutex_lock(&usbsound_lock);
    for (i = 0; i < USBSOUND_MAX_SUBSCRIBERS; i++) {
        if (usbsound_cbs[i] && strncmp(usbsound_names[i], subscriber, sizeof usbsound_names[i] - 1) == 0)
            slot = i;
        else if (!usbsound_cbs[i] && slot < 0)
            slot = i;
    }
    if (slot >= 0) {
        strncpy(usbsound_names[slot], subscriber, sizeof usbsound_names[slot] - 1);
        usbsound_cbs[slot] = cb;
        usbsound_data[slot] = user_data;
    }
    pthread_mutex_unlock(&usbsound_lock);
}

void UsbSoundServiceUnregisterCallBack(const char *subscriber)
{
    int i;
    if (!subscriber)
        return;
    pthread_mutex_lock(&usbsound_lock);
    for (i = 0; i < USBSOUND_MAX_SUBSCRIBERS; i++) {
        if (usbsound_cbs[i] && strncmp(usbsound_names[i], subscriber, sizeof usbsound_names[i] - 1) == 0) {
            usbsound_cbs[i] = NULL;
            usbsound_data[i] = NULL;
            usbsound_names[i][0] = 0;
        }
    }
    pthread_mutex_unlock(&usbsound_lock);
}
