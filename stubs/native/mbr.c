/* Stand-in for the platform's libmbr (the TV's universal remote, "MBR": activities that tie an
 * input source to an external device). Activities set are kept in this process (five slots)
 * and read back as the JSON text the library hands out (malloc'd, freed by the caller); setting
 * or removing one calls the registered event callbacks with a MessageActivityModified event.
 * MBR counts as supported while an activity is set. No IR blaster is attached: sending a key,
 * channel or IR code fails, except a key index while the setting TV_MBR_KEY_LOG names a file: it
 * is added there as a line "<key index> <device type>"; no key map or virtual remote layout is known.
 * Activities set before any app runs can be given in TV_MBR_ACTIVITIES ("source=device;...": the
 * TV service's source number and the MbrDeviceType, e.g. "13=0"), stored when the library is
 * loaded; the first one is the current activity. */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MBR_MAX_ACTIVITY 5
#define MBR_MAX_CALLBACK 256
#define MBR_KEY_MAP_LEN 80
#define MBR_EVENT_ACTIVITY_MODIFIED 4097
#define MBR_MODIFY_ADD 0
#define MBR_MODIFY_DELETE 1

typedef void (*mbr_event_cb)(void *user_data, const char *event_data);

struct mbr_activity {
    int used;
    int source;
    int device;
    char name[128];
    char codeset[16];
};

static pthread_mutex_t mbr_lock = PTHREAD_MUTEX_INITIALIZER;
static struct mbr_activity mbr_acts[MBR_MAX_ACTIVITY];
static int mbr_current = -2; /* none held: MbrActivityIndex's invalid index (-1 names the current one) */
static int mbr_last_stb = -1;
static mbr_event_cb mbr_cbs[MBR_MAX_CALLBACK];
static void *mbr_cb_data[MBR_MAX_CALLBACK];

/* MbrDeviceType -> MbrActivityMode */
static int mbr_mode_of(int device)
{
    switch (device) {
    case 0: case 3: return 0;  /* STB */
    case 1: return 2;          /* HTS out */
    case 2: return 1;          /* BD */
    case 4: return 6;          /* OTT */
    default: return -1;
    }
}

static int mbr_is_stb(int device)
{
    return device == 0 || device == 3;
}

static void mbr_notify(int modify, int index, int source)
{
    char ev[160];
    mbr_event_cb cbs[MBR_MAX_CALLBACK];
    void *data[MBR_MAX_CALLBACK];
    int i;
    snprintf(ev, sizeof ev, "{\"EventType\":%d,\"ModifyType\":%d,\"ActivityIndex\":%d,\"SourceType\":%d}",
             MBR_EVENT_ACTIVITY_MODIFIED, modify, index, source);
    pthread_mutex_lock(&mbr_lock);
    memcpy(cbs, mbr_cbs, sizeof cbs);
    memcpy(data, mbr_cb_data, sizeof data);
    pthread_mutex_unlock(&mbr_lock);
    for (i = 0; i < MBR_MAX_CALLBACK; i++)
        if (cbs[i])
            cbs[i](data[i], ev);
}

static void mbr_json_str(char **p, const char *s)
{
    *(*p)++ = '"';
    for (; *s; s++) {
        if (*s == '"' || *s == '\\')
            *(*p)++ = '\\';
        if ((unsigned char)*s >= 0x20)
            *(*p)++ = *s;
    }
    *(*p)++ = '"';
}

/* One entry of "ActivityNum Index"; the caller holds mbr_lock. */
static void mbr_json_activity(char **p, int index)
{
    const struct mbr_activity *a = &mbr_acts[index];
    int second, i;
    *p += sprintf(*p, "{\"activityindex\":%d,\"ActivityMode\":%d,\"VideoSource\":%d,"
                  "\"First Device Type\":%d,\"Second Device Type\":-2,"
                  "\"First MBR Setting Method\":0,\"Second MBR Setting Method\":0,\"Activity Name\":",
                  index, mbr_mode_of(a->device), a->source, a->device);
    mbr_json_str(p, a->name);
    *p += sprintf(*p, ",\"First Brand\":");
    mbr_json_str(p, a->name);
    *p += sprintf(*p, ",\"Second Brand\":\"\",\"Codeset For First\":");
    mbr_json_str(p, a->codeset);
    *p += sprintf(*p, ",\"Codeset For Second\":\"\"");
    for (second = 0; second < 2; second++) {
        const char *tag = second ? "Second" : "First";
        *p += sprintf(*p, ",\"Supported Key Map For %s Index\":[", tag);
        for (i = 0; i < MBR_KEY_MAP_LEN; i++)
            *p += sprintf(*p, "%s{\"Supported Key Map For %s\":false}", i ? "," : "", tag);
        *(*p)++ = ']';
    }
    *(*p)++ = '}';
}

/* {"Activity Number":n,"ActivityNum Index":[...]} of the activities whose bit is set in mask;
 * NULL when none is. */
static char *mbr_json(unsigned mask)
{
    char *buf, *p;
    int i, n = 0;
    pthread_mutex_lock(&mbr_lock);
    for (i = 0; i < MBR_MAX_ACTIVITY; i++)
        if (!mbr_acts[i].used)
            mask &= ~(1u << i);
    if (!mask) {
        pthread_mutex_unlock(&mbr_lock);
        return NULL;
    }
    buf = malloc(MBR_MAX_ACTIVITY * 8192 + 64);
    p = buf + sprintf(buf, "{\"Activity Number\":%d,\"ActivityNum Index\":[", __builtin_popcount(mask));
    for (i = 0; i < MBR_MAX_ACTIVITY; i++) {
        if (mask & (1u << i)) {
            if (n++)
                *p++ = ',';
            mbr_json_activity(&p, i);
        }
    }
    strcpy(p, "]}");
    pthread_mutex_unlock(&mbr_lock);
    return buf;
}

static unsigned mbr_by_source(int source, int stb_only)
{
    unsigned mask = 0;
    int i;
    pthread_mutex_lock(&mbr_lock);
    for (i = 0; i < MBR_MAX_ACTIVITY; i++)
        if (mbr_acts[i].used && mbr_acts[i].source == source && (!stb_only || mbr_is_stb(mbr_acts[i].device)))
            mask |= 1u << i;
    pthread_mutex_unlock(&mbr_lock);
    return mask;
}

int mbr_is_supported(void)
{
    int i, any = 0;
    pthread_mutex_lock(&mbr_lock);
    for (i = 0; i < MBR_MAX_ACTIVITY; i++)
        any |= mbr_acts[i].used;
    pthread_mutex_unlock(&mbr_lock);
    return any;
}

int mbr_get_activity_index(void)
{
    return mbr_current;
}

int mbr_set_activity_index(int index)
{
    int ok;
    pthread_mutex_lock(&mbr_lock);
    ok = index >= 0 && index < MBR_MAX_ACTIVITY && mbr_acts[index].used;
    if (ok)
        mbr_current = index;
    pthread_mutex_unlock(&mbr_lock);
    return ok;
}

char *CS_mbr_get_activity_info(void) { return mbr_json(0x1f); }
char *CS_mbr_get_current_activity_info(void) { return mbr_current < 0 ? NULL : mbr_json(1u << mbr_current); }
char *CS_mbr_get_activity_info_by_source(int source) { return mbr_json(mbr_by_source(source, 0)); }
char *CS_mbr_get_activity_info_by_source_for_stb(int source) { return mbr_json(mbr_by_source(source, 1)); }
char *CS_mbr_get_all_activity_info_by_source(int source) { return mbr_json(mbr_by_source(source, 0)); }
char *CS_mbr_get_activity_info_for_last_stb(void) { return mbr_last_stb < 0 ? NULL : mbr_json(1u << mbr_last_stb); }
char *CS_mbr_get_virtual_remote_info(void) { return NULL; }

int mbr_set_activity(int source, int device, const char *name, const char *codeset, int online, int set_type)
{
    int i, slot = -1;
    pthread_mutex_lock(&mbr_lock);
    for (i = 0; i < MBR_MAX_ACTIVITY && slot < 0; i++)
        if (mbr_acts[i].used && mbr_acts[i].source == source)
            slot = i;
    for (i = 0; i < MBR_MAX_ACTIVITY && slot < 0; i++)
        if (!mbr_acts[i].used)
            slot = i;
    if (slot >= 0) {
        struct mbr_activity *a = &mbr_acts[slot];
        a->used = 1;
        a->source = source;
        a->device = device;
        snprintf(a->name, sizeof a->name, "%s", name ? name : "");
        snprintf(a->codeset, sizeof a->codeset, "%s", codeset ? codeset : "");
        if (mbr_is_stb(device))
            mbr_last_stb = slot;
    }
    pthread_mutex_unlock(&mbr_lock);
    if (slot < 0)
        return 0;
    mbr_notify(MBR_MODIFY_ADD, slot, source);
    return 1;
}

void mbr_remove_activity(int index)
{
    int source;
    pthread_mutex_lock(&mbr_lock);
    if (index == -1)
        index = mbr_current;
    if (index < 0 || index >= MBR_MAX_ACTIVITY || !mbr_acts[index].used) {
        pthread_mutex_unlock(&mbr_lock);
        return;
    }
    source = mbr_acts[index].source;
    memset(&mbr_acts[index], 0, sizeof mbr_acts[index]);
    if (mbr_current == index)
        mbr_current = -2;
    if (mbr_last_stb == index)
        mbr_last_stb = -1;
    pthread_mutex_unlock(&mbr_lock);
    mbr_notify(MBR_MODIFY_DELETE, index, source);
}

int CS_mbr_register_event_callback(mbr_event_cb cb, void *user_data, int receive_type)
{
    int i;
    pthread_mutex_lock(&mbr_lock);
    for (i = 0; i < MBR_MAX_CALLBACK && mbr_cbs[i]; i++)
        ;
    if (cb && i < MBR_MAX_CALLBACK) {
        mbr_cbs[i] = cb;
        mbr_cb_data[i] = user_data;
    }
    pthread_mutex_unlock(&mbr_lock);
    return cb && i < MBR_MAX_CALLBACK;
}

int CS_mbr_unregister_event_callback(mbr_event_cb cb, void *user_data)
{
    int i, found = 0;
    pthread_mutex_lock(&mbr_lock);
    for (i = 0; i < MBR_MAX_CALLBACK; i++) {
        if (mbr_cbs[i] == cb && mbr_cb_data[i] == user_data) {
            mbr_cbs[i] = NULL;
            mbr_cb_data[i] = NULL;
            found = 1;
        }
    }
    pthread_mutex_unlock(&mbr_lock);
    return found;
}

int mbr_is_supported_keycode(int key_code) { return 0; }
void mbr_powersync(int source) { }
int mbr_send_channel_number(int major, int minor) { return 0; }
int mbr_send_channel_number_with_source_type(int major, int minor, int source) { return 0; }
int mbr_send_channel_number_with_source_type_no_change_source(int major, int minor, int source) { return 0; }
int mbr_send_key_index(int key_index, int device_type, int from_ir)
{
    const char *log = getenv("TV_MBR_KEY_LOG");
    FILE *f = log && *log ? fopen(log, "a") : NULL;
    if (f) {
        fprintf(f, "%d %d\n", key_index, device_type);
        fclose(f);
    }
    return f != NULL;
}

__attribute__((constructor)) static void mbr_seed(void)
{
    const char *set = getenv("TV_MBR_ACTIVITIES");
    char *copy, *item, *save = NULL;
    if (!set || !*set)
        return;
    copy = strdup(set);
    for (item = strtok_r(copy, ";", &save); item; item = strtok_r(NULL, ";", &save)) {
        char *eq = strchr(item, '=');
        if (eq)
            mbr_set_activity(atoi(item), atoi(eq + 1), "", "", 1, 0);
    }
    free(copy);
    mbr_set_activity_index(0);
}
int mbr_update_current_device_from_online(void) { return 0; }
