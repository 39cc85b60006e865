/* Stand-in for the platform's libcapi-system-system-settings (the TV's settings by key number):
 * the values live in this process's memory. A value set is read back and calls the key's changed
 * callback; a key never set answers SYSTEM_SETTINGS_ERROR_NOT_SUPPORTED (value 0, false or
 * NULL), a key set with another type SYSTEM_SETTINGS_ERROR_INVALID_PARAMETER. TV_SYSTEM_SETTINGS
 * presets keys (below). */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define SYSTEM_SETTINGS_ERROR_NONE 0
#define SYSTEM_SETTINGS_ERROR_INVALID_PARAMETER -22
#define SYSTEM_SETTINGS_ERROR_NOT_SUPPORTED -1073741822

enum { SS_INT = 1, SS_BOOL, SS_STRING };

typedef void (*system_settings_changed_cb)(int key, void *user_data);

struct ss_key {
    int key;
    int type;
    int i;
    char *s;
    system_settings_changed_cb cb;
    void *user_data;
    struct ss_key *next;
};

static pthread_mutex_t ss_lock = PTHREAD_MUTEX_INITIALIZER;
static struct ss_key *ss_keys;

static struct ss_key *ss_get(int key, int create)
{
    struct ss_key *k;
    for (k = ss_keys; k; k = k->next)
        if (k->key == key)
            return k;
    if (!create)
        return NULL;
    k = calloc(1, sizeof(*k));
    k->key = key;
    k->next = ss_keys;
    ss_keys = k;
    return k;
}

static int ss_set(int key, int type, int i, const char *s)
{
    struct ss_key *k;
    system_settings_changed_cb cb;
    void *user_data;
    if (type == SS_STRING && !s)
        return SYSTEM_SETTINGS_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&ss_lock);
    k = ss_get(key, 1);
    free(k->s);
    k->s = type == SS_STRING ? strdup(s) : NULL;
    k->type = type;
    k->i = i;
    cb = k->cb;
    user_data = k->user_data;
    pthread_mutex_unlock(&ss_lock);
    if (cb)
        cb(key, user_data);
    return SYSTEM_SETTINGS_ERROR_NONE;
}

static int ss_read(int key, int type, int *i, char **s)
{
    struct ss_key *k;
    int ret;
    pthread_mutex_lock(&ss_lock);
    k = ss_get(key, 0);
    if (!k || !k->type)
        ret = SYSTEM_SETTINGS_ERROR_NOT_SUPPORTED;
    else if (k->type != type)
        ret = SYSTEM_SETTINGS_ERROR_INVALID_PARAMETER;
    else {
        if (i)
            *i = k->i;
        if (s)
            *s = strdup(k->s);
        ret = SYSTEM_SETTINGS_ERROR_NONE;
    }
    pthread_mutex_unlock(&ss_lock);
    return ret;
}

int system_settings_set_value_int(int key, int value) { return ss_set(key, SS_INT, value, NULL); }
int system_settings_set_value_bool(int key, int value) { return ss_set(key, SS_BOOL, value ? 1 : 0, NULL); }
int system_settings_set_value_string(int key, const char *value) { return ss_set(key, SS_STRING, 0, value); }

int system_settings_get_value_int(int key, int *value)
{
    *value = 0;
    return ss_read(key, SS_INT, value, NULL);
}

int system_settings_get_value_bool(int key, int *value)
{
    *value = 0;
    return ss_read(key, SS_BOOL, value, NULL);
}

/* The string is a copy the caller frees. */
int system_settings_get_value_string(int key, char **value)
{
    *value = NULL;
    return ss_read(key, SS_STRING, NULL, value);
}

/* One callback per key: a second registration replaces the first. */
int system_settings_set_changed_cb(int key, system_settings_changed_cb callback, void *user_data)
{
    struct ss_key *k;
    if (!callback)
        return SYSTEM_SETTINGS_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&ss_lock);
    k = ss_get(key, 1);
    k->cb = callback;
    k->user_data = user_data;
    pthread_mutex_unlock(&ss_lock);
    return SYSTEM_SETTINGS_ERROR_NONE;
}

int system_settings_unset_changed_cb(int key)
{
    struct ss_key *k;
    pthread_mutex_lock(&ss_lock);
    k = ss_get(key, 0);
    if (k) {
        k->cb = NULL;
        k->user_data = NULL;
    }
    pthread_mutex_unlock(&ss_lock);
    return SYSTEM_SETTINGS_ERROR_NONE;
}

/* Keys that the TV holds before any app runs can be given in TV_SYSTEM_SETTINGS, stored when the
 * library is loaded: "number=b:1;number=i:3;number=s:text" (the key's number, then bool, int or string). */
__attribute__((constructor)) static void ss_seed(void)
{
    const char *set = getenv("TV_SYSTEM_SETTINGS");
    char *copy, *item, *save = NULL;
    if (!set || !*set)
        return;
    copy = strdup(set);
    for (item = strtok_r(copy, ";", &save); item; item = strtok_r(NULL, ";", &save)) {
        char *eq = strchr(item, '=');
        if (!eq || !eq[1] || eq[2] != ':')
            continue;
        switch (eq[1]) {
        case 'b': ss_set(atoi(item), SS_BOOL, atoi(eq + 3) ? 1 : 0, NULL); break;
        case 'i': ss_set(atoi(item), SS_INT, atoi(eq + 3), NULL); break;
        case 's': ss_set(atoi(item), SS_STRING, 0, eq + 3); break;
        }
    }
    free(copy);
}
