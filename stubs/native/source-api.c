/* Stand-in for the TV's source (input) service library (libsource-api): the sources the TV has
 * detected, kept in memory. A source appears when its detected name and device type are set;
 * its edit name and device type are then read back, it can be connected to, and every change is
 * reported to the registered source-list callbacks. A source's setting method is Manual once its
 * name is edited, else AutoDetection, unless the setup wizard set it up (tvnative_source_set_up).
 * Unknown sources answer false / NULL / -1; no USB device is known. The list is JSON with the
 * names percent-escaped. TV_SOURCES gives the sources detected before any app runs. */
#include <ctype.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

char *tvnative_strdup(const char *s);

#define SOURCE_MAX 32
#define SOURCE_CB_MAX 256

typedef void (*sourcelist_changed_cb)(int event_type, void *user_data);

struct source_item {
    int source_type;
    int mbr_activity_index;
    char *detected_name;
    char *edit_name;
    int device_type;
    int setting_method; /* set by the setup wizard; 0: by the edit name */
};

static pthread_mutex_t source_lock = PTHREAD_MUTEX_INITIALIZER;
static struct source_item sources[SOURCE_MAX];
static int source_count;
static int source_current = -1;
static struct {
    sourcelist_changed_cb cb;
    void *user_data;
} source_listeners[SOURCE_CB_MAX];
static int source_listener_count;

/* -2 (the callers' default) matches the source of that type whatever its activity index. */
static int source_find(int type, int mbr_index)
{
    for (int i = 0; i < source_count; i++)
        if (sources[i].source_type == type && (mbr_index == -2 || sources[i].mbr_activity_index == mbr_index))
            return i;
    return -1;
}

static void source_changed(void)
{
    for (int i = 0; i < source_listener_count; i++)
        source_listeners[i].cb(0, source_listeners[i].user_data);
}

void register_sourcelist_changed_callback(sourcelist_changed_cb cb, void *user_data)
{
    if (cb && source_listener_count < SOURCE_CB_MAX) {
        source_listeners[source_listener_count].cb = cb;
        source_listeners[source_listener_count].user_data = user_data;
        source_listener_count++;
    }
}

void unregister_sourcelist_changed_callback(void *user_data)
{
    for (int i = 0; i < source_listener_count; i++) {
        if (source_listeners[i].user_data == user_data) {
            memmove(&source_listeners[i], &source_listeners[i + 1], (size_t)(source_listener_count - i - 1) * sizeof(source_listeners[0]));
            source_listener_count--;
            i--;
        }
    }
}

int set_source_detetedname_and_devicetype(int type, const char *detected_name, unsigned int device_type, int mbr_index)
{
    pthread_mutex_lock(&source_lock);
    int i = source_find(type, mbr_index);
    if (i < 0 && source_count < SOURCE_MAX) {
        i = source_count++;
        memset(&sources[i], 0, sizeof(sources[i]));
        sources[i].source_type = type;
        sources[i].mbr_activity_index = mbr_index;
        sources[i].edit_name = strdup("");
    }
    if (i >= 0) {
        free(sources[i].detected_name);
        sources[i].detected_name = strdup(detected_name ? detected_name : "");
        sources[i].device_type = (int)device_type;
    }
    pthread_mutex_unlock(&source_lock);
    if (i >= 0)
        source_changed();
    return i >= 0;
}

int set_edit_name(int type, const char *name, int mbr_index)
{
    pthread_mutex_lock(&source_lock);
    int i = source_find(type, mbr_index);
    if (i >= 0) {
        free(sources[i].edit_name);
        sources[i].edit_name = strdup(name ? name : "");
    }
    pthread_mutex_unlock(&source_lock);
    if (i >= 0)
        source_changed();
    return i >= 0;
}

int set_device_type(int type, int device_type, int mbr_index)
{
    pthread_mutex_lock(&source_lock);
    int i = source_find(type, mbr_index);
    if (i >= 0)
        sources[i].device_type = device_type;
    pthread_mutex_unlock(&source_lock);
    if (i >= 0)
        source_changed();
    return i >= 0;
}

/* The setup wizard's side: it sets the source up (e.g. as a tuner box or an HDMI device), which
 * the list then reports as the source's setting method. */
int tvnative_source_set_up(int type, int setting_method, int mbr_index)
{
    pthread_mutex_lock(&source_lock);
    int i = source_find(type, mbr_index);
    if (i >= 0)
        sources[i].setting_method = setting_method;
    pthread_mutex_unlock(&source_lock);
    if (i >= 0)
        source_changed();
    return i >= 0;
}

char *get_edit_name(int type, int mbr_index)
{
    pthread_mutex_lock(&source_lock);
    int i = source_find(type, mbr_index);
    char *name = i >= 0 ? tvnative_strdup(sources[i].edit_name) : NULL;
    pthread_mutex_unlock(&source_lock);
    return name;
}

int get_device_type(int type, int mbr_index)
{
    pthread_mutex_lock(&source_lock);
    int i = source_find(type, mbr_index);
    int device_type = i >= 0 ? sources[i].device_type : -1;
    pthread_mutex_unlock(&source_lock);
    return device_type;
}

/* The text the TV shows for the source: its edit name, else its detected name. */
char *get_source_osd_text(int type)
{
    pthread_mutex_lock(&source_lock);
    int i = source_find(type, -2);
    char *text = NULL;
    if (i >= 0)
        text = tvnative_strdup(*sources[i].edit_name ? sources[i].edit_name : sources[i].detected_name);
    pthread_mutex_unlock(&source_lock);
    return text;
}

int connect_source(int type)
{
    pthread_mutex_lock(&source_lock);
    int i = source_find(type, -2);
    if (i >= 0)
        source_current = i;
    pthread_mutex_unlock(&source_lock);
    return i >= 0;
}

int connect_source_with_uniquekey(int type, const char *unique_key)
{
    return 0; /* no source here has a unique key (those are USB and network devices) */
}

char *get_usb_data(const char *unique_key)
{
    return NULL;
}

static void source_escape(char *out, const char *in)
{
    for (; *in; in++) {
        unsigned char c = (unsigned char)*in;
        if (isalnum(c) || c == '-' || c == '_' || c == '.' || c == '~')
            *out++ = (char)c;
        else
            out += sprintf(out, "%%%02X", c);
    }
    *out = 0;
}

char *get_source_list(void)
{
    pthread_mutex_lock(&source_lock);
    size_t size = 3;
    for (int i = 0; i < source_count; i++)
        size += 3 * (strlen(sources[i].edit_name) + strlen(sources[i].detected_name)) + 320;
    char *json = malloc(size);
    char *p = json;
    p += sprintf(p, "[");
    for (int i = 0; i < source_count; i++) {
        char *edit = malloc(3 * strlen(sources[i].edit_name) + 1);
        char *detected = malloc(3 * strlen(sources[i].detected_name) + 1);
        source_escape(edit, sources[i].edit_name);
        source_escape(detected, sources[i].detected_name);
        p += sprintf(p, "%s{\"sourceType\":%d,\"editName\":\"%s\",\"detectedName\":\"%s\",\"iconPath\":\"\",\"uniqueKey\":\"\","
                     "\"connectionState\":true,\"powerState\":0,\"mbrActivityIndex\":%d,\"settingMethod\":%d}",
                     i ? "," : "", sources[i].source_type, edit, detected,
                     sources[i].mbr_activity_index, sources[i].setting_method ? sources[i].setting_method : *sources[i].edit_name ? 1 : 2);
        free(edit);
        free(detected);
    }
    sprintf(p, "]");
    pthread_mutex_unlock(&source_lock);
    return json;
}

/* The connected source's type, for the TV service's GetCurrentSourceInfo (tvs-api-lite.c); -1
 * when none is connected. */
int tvnative_source_current(void)
{
    pthread_mutex_lock(&source_lock);
    int type = source_current >= 0 ? sources[source_current].source_type : -1;
    pthread_mutex_unlock(&source_lock);
    return type;
}

/* Sources the TV has detected before any app runs can be given in TV_SOURCES, stored when the
 * library is loaded: "type=name;type=name" (the TV service's source numbers, e.g. "13=HDMI1");
 * the first one is connected. */
__attribute__((constructor)) static void source_seed(void)
{
    const char *set = getenv("TV_SOURCES");
    char *copy, *item, *save = NULL;
    int first = -1;
    if (!set || !*set)
        return;
    copy = strdup(set);
    for (item = strtok_r(copy, ";", &save); item; item = strtok_r(NULL, ";", &save)) {
        char *eq = strchr(item, '=');
        if (!eq)
            continue;
        *eq = '\0';
        set_source_detetedname_and_devicetype(atoi(item), eq + 1, 0, -1);
        if (first < 0)
            first = atoi(item);
    }
    free(copy);
    if (first >= 0)
        connect_source(first);
}
