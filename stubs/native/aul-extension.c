/* Stand-in for the TV's libaul-extension (app context, app control, app manager and app info
 * extensions): keeps the virtual geometries, UI type and listeners the jobs set, and calls the
 * registered callbacks when a request changes them. Knows no other running app but the full-screen
 * one that a run sets (TV_FULLSCREEN_APP, the "fullscreen <appid>" input line); the installed apps
 * are those of the application registry (applications.json). */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdbool.h>

char *tvnative_strdup(const char *s);

#define AULX_MAX_GEOMETRY 32
#define AULX_EINVAL (-22)
#define AULX_ENOENT (-2)

typedef void (*aulx_geometry_requested_cb)(int type, const char *appid, int x, int y, int w, int h, void *data);
typedef void (*aulx_reply_cb)(void *request, void *reply, int result, void *data);
typedef void (*aulx_ui_type_cb)(const char *appid, int type, void *data);
typedef void (*aulx_fullscreen_cb)(const char *appid, void *data);
typedef void (*aulx_status_cb)(int pid, int status, void *data);

static struct { char *appid; int x, y, w, h; } aulx_geometry[AULX_MAX_GEOMETRY];
static aulx_geometry_requested_cb aulx_requested_cb[4];
static void *aulx_requested_data[4];
static aulx_reply_cb aulx_result_cb;
static int aulx_ui_type = -1;
static aulx_ui_type_cb aulx_ui_cb;
static void *aulx_ui_data;
static aulx_fullscreen_cb aulx_fs_cb;
static void *aulx_fs_data;
static char *aulx_fullscreen;
static aulx_status_cb aulx_st_cb;
static int aulx_st_sid;

static int aulx_find_geometry(const char *appid)
{
    for (int i = 0; i < AULX_MAX_GEOMETRY; i++)
        if (aulx_geometry[i].appid && strcmp(aulx_geometry[i].appid, appid) == 0)
            return i;
    return -1;
}

static void aulx_requested(int type, const char *appid, int x, int y, int w, int h)
{
    if (aulx_requested_cb[type])
        aulx_requested_cb[type](type, appid, x, y, w, h, aulx_requested_data[type]);
}

int app_control_extension_set_virtual_geometry(const char *appid, int x, int y, int w, int h)
{
    if (!appid || !*appid)
        return AULX_EINVAL;
    int i = aulx_find_geometry(appid);
    for (int j = 0; i < 0 && j < AULX_MAX_GEOMETRY; j++)
        if (!aulx_geometry[j].appid)
            i = j;
    if (i < 0)
        return -12;
    aulx_requested(0, appid, x, y, w, h);
    if (!aulx_geometry[i].appid)
        aulx_geometry[i].appid = strdup(appid);
    aulx_geometry[i].x = x; aulx_geometry[i].y = y; aulx_geometry[i].w = w; aulx_geometry[i].h = h;
    aulx_requested(1, appid, x, y, w, h);
    return 0;
}

int app_control_extension_unset_virtual_geometry(const char *appid)
{
    if (!appid || !*appid)
        return AULX_EINVAL;
    int i = aulx_find_geometry(appid);
    if (i < 0)
        return AULX_ENOENT;
    aulx_requested(2, appid, aulx_geometry[i].x, aulx_geometry[i].y, aulx_geometry[i].w, aulx_geometry[i].h);
    free(aulx_geometry[i].appid);
    aulx_geometry[i].appid = NULL;
    aulx_requested(3, appid, 0, 0, 0, 0);
    return 0;
}

int app_control_extension_register_virtual_geometry_result_callback(aulx_reply_cb cb, void *data)
{
    if (!cb)
        return AULX_EINVAL;
    aulx_result_cb = cb;
    return 0;
}

void app_control_extension_deregister_virtual_geometry_result_callback(void)
{
    aulx_result_cb = NULL;
}

int app_control_extension_register_virtual_geometry_requested_callback(int type, aulx_geometry_requested_cb cb, void *data)
{
    if (type < 0 || type > 3 || !cb)
        return AULX_EINVAL;
    aulx_requested_cb[type] = cb;
    aulx_requested_data[type] = data;
    return 0;
}

int app_control_extension_deregister_virtual_geometry_requested_callback(int type, aulx_geometry_requested_cb cb)
{
    if (type < 0 || type > 3)
        return AULX_EINVAL;
    aulx_requested_cb[type] = NULL;
    return 0;
}

int appmanager_extension_get_geometry(const char *appid, int *x, int *y, int *w, int *h)
{
    int i = appid ? aulx_find_geometry(appid) : -1;
    if (i < 0)
        return AULX_ENOENT;
    *x = aulx_geometry[i].x; *y = aulx_geometry[i].y; *w = aulx_geometry[i].w; *h = aulx_geometry[i].h;
    return 0;
}

int app_context_extension_set_ui_type(int type)
{
    if (type < 0 || type > 4)
        return AULX_EINVAL;
    aulx_ui_type = type;
    if (aulx_ui_cb)
        aulx_ui_cb(NULL, type, aulx_ui_data);
    return 0;
}

int app_context_extension_get_ui_type_by_appid(const char *appid)
{
    return -1;
}

int app_context_extension_register_ui_type_changed_cb(aulx_ui_type_cb cb, void *data)
{
    aulx_ui_cb = cb;
    aulx_ui_data = data;
    return 0;
}

int app_context_extension_unregister_ui_type_changed_cb(aulx_ui_type_cb cb)
{
    aulx_ui_cb = NULL;
    return 0;
}

/* The full-screen app: the one the host's "fullscreen <appid>" input line set last, else the one
 * TV_FULLSCREEN_APP names; none when neither is set. */
char *app_context_extension_get_current_fullscreen_appid(void)
{
    const char *appid = aulx_fullscreen ? aulx_fullscreen : getenv("TV_FULLSCREEN_APP");
    return appid && *appid ? strdup(appid) : NULL;
}

/* Another app comes to full screen (the host's "fullscreen <appid>" line): the listener hears of it. */
void aulx_set_current_fullscreen_appid(const char *appid)
{
    free(aulx_fullscreen);
    aulx_fullscreen = strdup(appid ? appid : "");
    if (aulx_fs_cb)
        aulx_fs_cb(aulx_fullscreen, aulx_fs_data);
}

int app_context_extension_register_current_fullscreen_appid_cb(aulx_fullscreen_cb cb, void *data)
{
    aulx_fs_cb = cb;
    aulx_fs_data = data;
    return 0;
}

int app_context_extension_unregister_current_fullscreen_appid_cb(aulx_fullscreen_cb cb)
{
    aulx_fs_cb = NULL;
    return 0;
}

int appmanager_extension_listen_app_status(aulx_status_cb cb, void *data)
{
    aulx_st_cb = cb;
    return ++aulx_st_sid;
}

void appmanager_extension_stop_listening_app_status(int sid)
{
    if (sid == aulx_st_sid)
        aulx_st_cb = NULL;
}

/* The focused app: the full-screen one (overlays here take no focus); none when none is set. */
char *appmanager_extension_get_focused_appid(void)
{
    return app_context_extension_get_current_fullscreen_appid();
}

/* The application registry (as Tizen.Applications.ApplicationRegistry reads it): the file
 * TV_APPLICATIONS names, else applications.json beside this library. True if it lists appid. */
static bool aulx_registry_lists(const char *appid)
{
    char path[4096];
    const char *env = getenv("TV_APPLICATIONS");
    if (env && *env) {
        snprintf(path, sizeof(path), "%s", env);
    } else {
        Dl_info info;
        if (!dladdr((void *)aulx_registry_lists, &info) || !info.dli_fname)
            return false;
        snprintf(path, sizeof(path), "%s", info.dli_fname);
        char *slash = strrchr(path, '/');
        snprintf(slash ? slash + 1 : path, sizeof(path) - (slash ? (size_t)(slash + 1 - path) : 0), "applications.json");
    }
    FILE *f = fopen(path, "r");
    if (!f)
        return false;
    char line[4096];
    char spaced[1100], packed[1100];
    snprintf(spaced, sizeof(spaced), "\"id\": \"%s\"", appid);
    snprintf(packed, sizeof(packed), "\"id\":\"%s\"", appid);
    bool found = false;
    while (!found && fgets(line, sizeof(line), f))
        found = strstr(line, spaced) || strstr(line, packed);
    fclose(f);
    return found;
}

int aul_extension_application_is_installed(const char *appid, bool *installed)
{
    *installed = appid && strlen(appid) < 1000 && aulx_registry_lists(appid);
    return 0;
}

int aul_extension_app_group_relocate_below_base_appid(const char *base, const char *below)
{
    return AULX_ENOENT;
}

char *aul_extension_app_get_original_caller_appid(const char *appid)
{
    return NULL;
}

int appinfo_extension_get_appid_by_runtitle(const char *runtitle, char **appid)
{
    *appid = NULL;
    return AULX_ENOENT;
}
