/* Stand-in for the TV's IoT cloud data channel (libapp-data-channel): keeps the apps registered
 * with their callbacks. This machine has no cloud connection: the connection state reads false and
 * sending fails. The cloud's side (data arriving for an app, the connection coming and going) is
 * played through tvnative_datachannel_emit_*. */
#include <stdlib.h>
#include <string.h>

#define DATACHANNEL_MAX_APPS 16

typedef struct {
    const char *data;
} datachannel_data_s;

typedef int (*datachannel_received_cb)(const char *app_name, datachannel_data_s data, void *user_data);
typedef void (*datachannel_connection_cb)(int connected, void *user_data);

static struct {
    char *name;
    datachannel_received_cb received;
    datachannel_connection_cb connection;
    void *user_data;
} datachannel_apps[DATACHANNEL_MAX_APPS];

static int datachannel_find(const char *app_name)
{
    for (int i = 0; i < DATACHANNEL_MAX_APPS; i++)
        if (datachannel_apps[i].name && app_name && strcmp(datachannel_apps[i].name, app_name) == 0)
            return i;
    return -1;
}

int datachannel_register_app(const char *app_name, datachannel_received_cb received_cb, datachannel_connection_cb connection_cb, void *user_data)
{
    int i = datachannel_find(app_name);
    if (!app_name || !received_cb || !connection_cb)
        return -1;
    for (int j = 0; i < 0 && j < DATACHANNEL_MAX_APPS; j++)
        if (!datachannel_apps[j].name)
            i = j;
    if (i < 0)
        return -1;
    if (!datachannel_apps[i].name)
        datachannel_apps[i].name = strdup(app_name);
    datachannel_apps[i].received = received_cb;
    datachannel_apps[i].connection = connection_cb;
    datachannel_apps[i].user_data = user_data;
    return 0;
}

int datachannel_unregister_app(const char *app_name)
{
    int i = datachannel_find(app_name);
    if (i < 0)
        return -1;
    free(datachannel_apps[i].name);
    memset(&datachannel_apps[i], 0, sizeof(datachannel_apps[i]));
    return 0;
}

int datachannel_get_cloud_connection(int *is_connected)
{
    if (!is_connected)
        return -1;
    *is_connected = 0;
    return 0;
}

int datachannel_send(const char *app_name, datachannel_data_s data)
{
    /* registered or not, nothing can be sent without a cloud connection */
    return -1;
}

/* The cloud sends data to a registered app: its callback's answer, or -1 when the app is not there. */
int tvnative_datachannel_emit_received(const char *app_name, const char *data)
{
    int i = datachannel_find(app_name);
    datachannel_data_s d = { data };
    if (i < 0)
        return -1;
    return datachannel_apps[i].received(app_name, d, datachannel_apps[i].user_data) ? 1 : 0;
}

/* The cloud connection changes: every registered app is told; answers how many were. */
int tvnative_datachannel_emit_connection(int connected)
{
    int n = 0;
    for (int i = 0; i < DATACHANNEL_MAX_APPS; i++)
        if (datachannel_apps[i].name) {
            datachannel_apps[i].connection(connected, datachannel_apps[i].user_data);
            n++;
        }
    return n;
}
