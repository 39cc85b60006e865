/* Stand-in for the signage player's settings library (libep-common-setting): keeps the default
 * content path that is set; no schedule runs, no storage path, channel or channel map is known,
 * so those answer empty or failure. */
#include <stdlib.h>
#include <string.h>

#define EP_SETTING_PATH_CAPACITY 256

static char ep_default_content[EP_SETTING_PATH_CAPACITY];

static void ep_copy(char *out, const char *text)
{
    strncpy(out, text, EP_SETTING_PATH_CAPACITY - 1);
    out[EP_SETTING_PATH_CAPACITY - 1] = '\0';
}

void ep_setting_get_running_network_schedule(char *path) { ep_copy(path, ""); }
void ep_setting_get_default_storage_path(char *path) { ep_copy(path, ""); }

int ep_setting_get_default_content(char *path)
{
    ep_copy(path, ep_default_content);
    return ep_default_content[0] != '\0';
}

void ep_setting_set_default_content(const char *path)
{
    ep_copy(ep_default_content, path ? path : "");
}

int ep_setting_get_last_local_channel_no_size(void) { return 0; }

int ep_setting_get_last_local_channel_no_entry(char *media, int *channel, int index)
{
    media[0] = '\0';
    return -1;
}

int ep_setting_get_channel_count(int *count) { return 0; }
int ep_setting_get_last_network_channel_no(int *channel) { return 0; }
