/* Stand-in for the TV's virtual key input device: a device is opened by name and takes the
 * keys sent through it (key down 0, key up 1); the last key and action are kept, and each key sent
 * is added as a line "<key> <action>" to the file the setting TV_VIRTUAL_KEY_LOG names, when set. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { char *name; unsigned int last_key; int last_action; int sent; } virtual_key_device;

void *virtual_key_create(const char *name)
{
    if (!name || !*name)
        return NULL;
    virtual_key_device *dev = calloc(1, sizeof(virtual_key_device));
    dev->name = strdup(name);
    return dev;
}

int virtual_key_send(void *handle, unsigned int key, int action)
{
    virtual_key_device *dev = handle;
    if (!dev || action < 0 || action > 1)
        return -22;
    dev->last_key = key;
    dev->last_action = action;
    dev->sent++;
    const char *log = getenv("TV_VIRTUAL_KEY_LOG");
    FILE *f = log && *log ? fopen(log, "a") : NULL;
    if (f) {
        fprintf(f, "%u %d\n", key, action);
        fclose(f);
    }
    return 0;
}

void virtual_key_destroy(void *handle)
{
    virtual_key_device *dev = handle;
    if (!dev)
        return;
    free(dev->name);
    free(dev);
}
