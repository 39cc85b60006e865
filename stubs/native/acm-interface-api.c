/* Stand-in for the TV's libacm-interface-api (network and multiroom speakers). It knows the speaker
 * groups the network has announced (none at start: acm_standin_announce_list is the network's
 * side) and passes the speaker manager's notifications (acm_standin_notify) to the subscribers. */
#include <stdlib.h>
#include <string.h>

#define ACM_MAX_LISTS 20
#define ACM_LIST_NODE_SIZE 1066
#define ACM_SPEAKER_SIZE 183
#define ACM_MAX_SUBSCRIBERS 8

typedef void (*acm_nam_cb)(int event, void *data, int data_len);

static unsigned char acm_lists[ACM_MAX_LISTS][ACM_LIST_NODE_SIZE];
static int acm_list_count;
static int acm_last_connected = -1;
static int acm_ui_mode;
static struct { char name[32]; acm_nam_cb cb; } acm_subscribers[ACM_MAX_SUBSCRIBERS];

static int acm_int(const unsigned char *node, int offset)
{
    int v;
    memcpy(&v, node + offset, sizeof(v));
    return v;
}

static void acm_text(unsigned char *dst, const char *src, size_t size)
{
    if (src)
        strncpy((char *)dst, src, size - 1);
}

/* The network's side: a speaker group of one speaker appears (packed layout of spk_list_info_s). */
int acm_standin_announce_list(int id, int selected, const char *list_name, int type, const char *speaker_type,
                              const unsigned char *mac, const char *name, const char *model, const char *icon)
{
    unsigned char *node;
    int one = 1;
    if (acm_list_count == ACM_MAX_LISTS)
        return -1;
    node = acm_lists[acm_list_count++];
    memset(node, 0, ACM_LIST_NODE_SIZE);
    memcpy(node, &id, 4);
    memcpy(node + 4, &selected, 4);
    acm_text(node + 12, list_name, 128);
    memcpy(node + 140, &type, 4);
    acm_text(node + 144, speaker_type, 23);
    memcpy(node + 167, &one, 4);
    if (mac)
        memcpy(node + 171, mac, 6);
    acm_text(node + 171 + 12, name, 65);
    acm_text(node + 171 + 77, model, 33);
    acm_text(node + 171 + 110, icon, 73);
    return 0;
}

/* The speaker manager's side: a notification goes to every subscriber. */
void acm_standin_notify(int event, int data_len)
{
    int i;
    for (i = 0; i < ACM_MAX_SUBSCRIBERS; i++)
        if (acm_subscribers[i].cb)
            acm_subscribers[i].cb(event, NULL, data_len);
}

void SubscribeNamServiceCallback(const char *subscriber, acm_nam_cb callback)
{
    int i, free_slot = -1;
    if (!subscriber || !callback)
        return;
    for (i = 0; i < ACM_MAX_SUBSCRIBERS; i++) {
        if (acm_subscribers[i].cb && strcmp(acm_subscribers[i].name, subscriber) == 0) {
            acm_subscribers[i].cb = callback;
            return;
        }
        if (!acm_subscribers[i].cb && free_slot < 0)
            free_slot = i;
    }
    if (free_slot >= 0) {
        strncpy(acm_subscribers[free_slot].name, subscriber, sizeof(acm_subscribers[free_slot].name) - 1);
        acm_subscribers[free_slot].cb = callback;
    }
}

void UnsubscribeNamServiceCallback(const char *subscriber)
{
    int i;
    for (i = 0; subscriber && i < ACM_MAX_SUBSCRIBERS; i++)
        if (acm_subscribers[i].cb && strcmp(acm_subscribers[i].name, subscriber) == 0)
            memset(&acm_subscribers[i], 0, sizeof(acm_subscribers[i]));
}

int getNetSpkListInfo(void *spk_list)
{
    if (!spk_list)
        return -1;
    memcpy(spk_list, acm_lists, (size_t)acm_list_count * ACM_LIST_NODE_SIZE);
    return acm_list_count;
}

int GetNetSpkListInfoNumber(void)
{
    return acm_list_count;
}

int GetSpksConnectionTypeByID(int multiroom_id)
{
    int i;
    for (i = 0; i < acm_list_count; i++)
        if (acm_int(acm_lists[i], 0) == multiroom_id)
            return acm_int(acm_lists[i], 140);
    return -1;
}

int GetLastConnectSatIdx(void)
{
    return acm_last_connected;
}

int FlagEnableNetworkSpeaker(void)
{
    return acm_list_count > 0;
}

int CanEnterMultiroomLinkSettings(void)
{
    return acm_list_count > 0;
}

int CanCancelMultiroomLink(void)
{
    int i;
    for (i = 0; i < acm_list_count; i++)
        if (acm_int(acm_lists[i], 4))
            return 1;
    return 0;
}

int GetMultiroomLinkUIMode(void)
{
    return acm_ui_mode;
}

int SetMultiroomLinkUIMode(int mode)
{
    acm_ui_mode = mode;
    return 0;
}
