/* Stand-in for the platform's libcapi-system-usbdevice (the TV's connected USB devices). This
 * machine has no USB port of the TV, so the devices connected are read on each list request from
 * the environment variable USB_MASS_STORAGE: mass-storage devices separated by ';', each
 * "device name:mount folder" (unset or "": none). Only the mass-storage class has devices; a
 * device handle keeps its name and mount folder until it is freed. */
#include <stdlib.h>
#include <string.h>

#define USB_MASS_STORAGE_CLASS 8

struct usb_dev {
    char *devname;
    char *mountpath;
};

struct usb_list {
    int count;
    int pos;
    struct usb_dev **devs;
};

int usb_device_init(void)
{
    return 0;
}

int usb_device_fini(void)
{
    return 0;
}

/* Parses USB_MASS_STORAGE into list (when not NULL); returns the number of devices. */
static int usbdev_parse(unsigned int type, struct usb_list *list)
{
    const char *p = getenv("USB_MASS_STORAGE");
    int n = 0;
    if (type != USB_MASS_STORAGE_CLASS || !p)
        return 0;
    while (*p) {
        const char *end = strchr(p, ';');
        const char *colon;
        size_t len = end ? (size_t)(end - p) : strlen(p);
        colon = memchr(p, ':', len);
        if (colon && colon > p && (size_t)(colon - p) + 1 < len) {
            if (list) {
                struct usb_dev *d = calloc(1, sizeof(*d));
                d->devname = strndup(p, colon - p);
                d->mountpath = strndup(colon + 1, len - (colon - p) - 1);
                list->devs = realloc(list->devs, sizeof(*list->devs) * (n + 1));
                list->devs[n] = d;
            }
            n++;
        }
        p += len;
        if (*p == ';')
            p++;
    }
    if (list)
        list->count = n;
    return n;
}

int usb_get_connected_device_number(unsigned int type)
{
    return usbdev_parse(type, NULL);
}

int usb_device_get_device_list(unsigned int type, void **list)
{
    struct usb_list *l;
    if (!list)
        return -1;
    l = calloc(1, sizeof(*l));
    usbdev_parse(type, l);
    *list = l;
    return 0;
}

int usb_device_list_get_count(void *list)
{
    return list ? ((struct usb_list *)list)->count : 0;
}

/* Hands out a copy of the device at pos, which the caller frees with free_usb_device_h. */
static int usbdev_at(struct usb_list *l, int pos, void **device)
{
    struct usb_dev *d;
    if (!l || !device || pos < 0 || pos >= l->count)
        return -1;
    l->pos = pos;
    d = calloc(1, sizeof(*d));
    d->devname = strdup(l->devs[pos]->devname);
    d->mountpath = strdup(l->devs[pos]->mountpath);
    *device = d;
    return 0;
}

int usb_device_list_get_first(void *list, void **device)
{
    return usbdev_at(list, 0, device);
}

int usb_device_list_get_next(void *list, void **device)
{
    return list ? usbdev_at(list, ((struct usb_list *)list)->pos + 1, device) : -1;
}

int usb_device_free_device_list(void *list)
{
    struct usb_list *l = list;
    int i;
    if (!l)
        return -1;
    for (i = 0; i < l->count; i++) {
        free(l->devs[i]->devname);
        free(l->devs[i]->mountpath);
        free(l->devs[i]);
    }
    free(l->devs);
    free(l);
    return 0;
}

void free_usb_device_h(void *device)
{
    struct usb_dev *d = device;
    if (!d)
        return;
    free(d->devname);
    free(d->mountpath);
    free(d);
}

const char *usb_device_get_devname(void *device)
{
    return device ? ((struct usb_dev *)device)->devname : NULL;
}

const char *usb_device_get_mountpath(void *device)
{
    return device ? ((struct usb_dev *)device)->mountpath : NULL;
}

/* Connection events: this machine never plugs a USB device in, so a callback set here is kept and
 * never called. */
static void *usb_connected_cb;
static void *usb_connected_cb_data;

int usb_set_connected_cb(void *cb, void *user_data)
{
    usb_connected_cb = cb;
    usb_connected_cb_data = user_data;
    return 0;
}

int usb_unset_connected_cb(void)
{
    usb_connected_cb = NULL;
    usb_connected_cb_data = NULL;
    return 0;
}
