/* Stand-in for the TV's settings menu library (libsettings-api): keeps the menu items that apps
 * disable (with the app that did it) and the item values set; an item is enabled and visible
 * unless disabled (or listed in TV_SETTINGS_DISABLED). Disabling or enabling an item calls the blocked-menu callbacks subscribed to
 * it with status 0 (disable) or 1 (enable) and {"menuIDList":["id"]}. No item has a data list. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SETTINGS_MAX_SUBSCRIBERS 16
#define SETTINGS_LIST_CAPACITY 512

typedef void (*settings_blocked_cb)(int status, const char *json);
typedef void (*settings_async_cb)(int result, const char *menu_id);

struct settings_item {
    char *menu_id;
    char *app_name;  /* of a disabled item */
    char *value;     /* of a set item */
    struct settings_item *next;
};

static struct settings_item *settings_disabled;
static struct settings_item *settings_values;
static struct {
    settings_blocked_cb cb;
    char **menu_ids;
    int size;
} settings_subscribers[SETTINGS_MAX_SUBSCRIBERS];

static int settings_is_disabled(const char *menu_id)
{
    /* A run can start with items disabled: TV_SETTINGS_DISABLED="id;id;...". */
    const char *set = getenv("TV_SETTINGS_DISABLED");
    size_t len = menu_id ? strlen(menu_id) : 0;
    for (const char *p = set; p && len && (p = strstr(p, menu_id)); p += len)
        if ((p == set || p[-1] == ';') && (p[len] == '\0' || p[len] == ';'))
            return 1;
    for (struct settings_item *i = settings_disabled; i; i = i->next)
        if (menu_id && strcmp(i->menu_id, menu_id) == 0)
            return 1;
    return 0;
}

static void settings_notify(const char *menu_id, int status)
{
    char json[512];
    snprintf(json, sizeof(json), "{\"menuIDList\":[\"%s\"]}", menu_id);
    for (int s = 0; s < SETTINGS_MAX_SUBSCRIBERS; s++)
        for (int i = 0; settings_subscribers[s].cb && i < settings_subscribers[s].size; i++)
            if (strcmp(settings_subscribers[s].menu_ids[i], menu_id) == 0) {
                settings_subscribers[s].cb(status, json);
                break;
            }
}

int CSharpSubscribeBlockedMenuListCallback(const char **menu_ids, int size, settings_blocked_cb cb, void *data)
{
    if (!cb || size < 0)
        return -1;
    for (int s = 0; s < SETTINGS_MAX_SUBSCRIBERS; s++)
        if (!settings_subscribers[s].cb) {
            settings_subscribers[s].cb = cb;
            settings_subscribers[s].size = size;
            settings_subscribers[s].menu_ids = calloc(size ? size : 1, sizeof(char *));
            for (int i = 0; i < size; i++)
                settings_subscribers[s].menu_ids[i] = strdup(menu_ids[i] ? menu_ids[i] : "");
            return 0;
        }
    return -1;
}

int CSharpUnsubscribeBlockedMenuListCallback(settings_blocked_cb cb)
{
    for (int s = 0; s < SETTINGS_MAX_SUBSCRIBERS; s++)
        if (cb && settings_subscribers[s].cb == cb) {
            for (int i = 0; i < settings_subscribers[s].size; i++)
                free(settings_subscribers[s].menu_ids[i]);
            free(settings_subscribers[s].menu_ids);
            memset(&settings_subscribers[s], 0, sizeof(settings_subscribers[s]));
            return 0;
        }
    return -1;
}

void CSharpDisableItem(const char *menu_id, const char *app_name)
{
    if (!menu_id)
        return;
    int was_disabled = settings_is_disabled(menu_id);
    struct settings_item *i = calloc(1, sizeof(*i));
    i->menu_id = strdup(menu_id);
    i->app_name = strdup(app_name ? app_name : "");
    i->next = settings_disabled;
    settings_disabled = i;
    if (!was_disabled)
        settings_notify(menu_id, 0);
}

/* Drops the disables that match the menu id and/or the app name (NULL matches any). */
static void settings_enable(const char *menu_id, const char *app_name)
{
    struct settings_item **p = &settings_disabled;
    while (*p) {
        struct settings_item *i = *p;
        if ((!menu_id || strcmp(i->menu_id, menu_id) == 0) && (!app_name || strcmp(i->app_name, app_name) == 0)) {
            *p = i->next;
            if (!settings_is_disabled(i->menu_id))
                settings_notify(i->menu_id, 1);
            free(i->menu_id);
            free(i->app_name);
            free(i);
        } else {
            p = &i->next;
        }
    }
}

void CSharpEnableItem(const char *menu_id, const char *app_name)
{
    if (menu_id)
        settings_enable(menu_id, app_name);
}

void CSharpDisableItemsByList(const char **menu_ids, int length, const char *app_name)
{
    for (int i = 0; menu_ids && i < length; i++)
        CSharpDisableItem(menu_ids[i], app_name);
}

void CSharpRemoveDisabledItemsByAppname(const char *app_name)
{
    if (app_name)
        settings_enable(NULL, app_name);
}

/* Each disabled menu id once, each followed by ';'. */
void CSharpGetDisabledItemsList(char *list)
{
    size_t used = 0;
    list[0] = '\0';
    for (struct settings_item *i = settings_disabled; i; i = i->next) {
        int seen = 0;
        for (struct settings_item *j = settings_disabled; j != i; j = j->next)
            if (strcmp(j->menu_id, i->menu_id) == 0)
                seen = 1;
        size_t len = strlen(i->menu_id) + 1;
        if (seen || used + len >= SETTINGS_LIST_CAPACITY)
            continue;
        memcpy(list + used, i->menu_id, len - 1);
        list[used + len - 1] = ';';
        used += len;
        list[used] = '\0';
    }
}

int CSharpIsItemEnabled(const char *menu_id) { return !settings_is_disabled(menu_id); }

int CSharpGetItemEnable(const char *menu_id, int *enable)
{
    *enable = !settings_is_disabled(menu_id);
    return 1;
}

int CSharpGetItemPathEnable(const char *menu_id, int *enable) { return CSharpGetItemEnable(menu_id, enable); }

int CSharpGetItemVisible(const char *menu_id, int *visible)
{
    *visible = 1;
    return 1;
}

int CSharpGetItemPathVisible(const char *menu_id, int *visible) { return CSharpGetItemVisible(menu_id, visible); }

int CSharpGetItemVisibleAsync(const char *menu_id, settings_async_cb cb, void *data)
{
    if (!cb)
        return 0;
    cb(1, menu_id);
    return 1;
}

int CSharpGetItemPathEnableAsync(const char *menu_id, settings_async_cb cb, void *data)
{
    if (!cb)
        return 0;
    cb(!settings_is_disabled(menu_id), menu_id);
    return 1;
}

int CSharpGetItemDataList(const char *menu_id, char *list)
{
    list[0] = '\0';
    return 0;
}

int CSharpGetItemDataListEnable(const char *menu_id, const char *value, int *enable)
{
    *enable = 0;
    return 0;
}

int CSharpGetItemDataListVisible(const char *menu_id, const char *value, int *visible)
{
    *visible = 0;
    return 0;
}

int CSharpSetItemValue(const char *menu_id, const char *value)
{
    if (!menu_id || !value)
        return 0;
    struct settings_item *i;
    for (i = settings_values; i && strcmp(i->menu_id, menu_id) != 0; i = i->next)
        ;
    if (!i) {
        i = calloc(1, sizeof(*i));
        i->menu_id = strdup(menu_id);
        i->next = settings_values;
        settings_values = i;
    }
    free(i->value);
    i->value = strdup(value);
    return 1;
}

/* The strings are the caller's to free; the value's name is the value itself. */
int CSharpGetItemValue(const char *menu_id, char **value_name, char **value)
{
    *value_name = NULL;
    *value = NULL;
    for (struct settings_item *i = settings_values; i && menu_id; i = i->next)
        if (strcmp(i->menu_id, menu_id) == 0) {
            *value_name = strdup(i->value);
            *value = strdup(i->value);
            return 1;
        }
    return 0;
}

int CSharpFlagServiceReady(void) { return 1; }
