/* Stand-in for the TV's web app service manager (libwas_manager_api): installs and uninstalls
 * web apps into the database stand-in (was_db_api.c) and reports each step to the caller's
 * notice callback as it goes, with the caller's user data; syncs by listing what the database
 * holds. Debug info tells the database's app count and sync state; the rest is unknown (""). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

char *tvnative_strdup(const char *s);
int tvnative_was_db_add(const char *id, const char *path);
int tvnative_was_db_remove(const char *id);
int tvnative_was_db_count(void);
void tvnative_was_db_set_sync_status(int status);
int was_db_get_tv_sync_status(int *status);

typedef void (*was_app_notify_cb)(const char *app_id, unsigned int type, int progress, int result, void *user_data);
typedef void (*was_app_list_cb)(void *user_data, int result, void *apps, unsigned int count);

typedef struct {
    const char *id;
    unsigned int type; /* store id or run title: both name the app here */
} was_app_id_s;

#define WAS_EVENT_INSTALL_START 100
#define WAS_EVENT_INSTALL_PROGRESS 109
#define WAS_EVENT_INSTALL_SUCCESS 110
#define WAS_EVENT_INSTALL_FALIED 111
#define WAS_EVENT_UNINSTALL_START 120
#define WAS_EVENT_UNINSTALL_SUCCESS 122
#define WAS_EVENT_UNINSTALL_FAILED 123
#define WAS_EVENT_APP_SYNC_COMPLETED 300
#define ERR_APP_VERSION_NOT_CHANGED 117
#define ERR_APP_IS_NOT_INSTALLED 132
#define WAS_TV_SYNC_SETUP_SUCCESSFUL 2

int was_install_web_app(was_app_id_s id, const char *pkg_path, const char *install_path, was_app_notify_cb cb, void *user_data)
{
    if (!id.id || !*id.id || !cb)
        return -1;
    cb(id.id, WAS_EVENT_INSTALL_START, 0, 0, user_data);
    if (tvnative_was_db_add(id.id, install_path)) {
        cb(id.id, WAS_EVENT_INSTALL_PROGRESS, 100, 0, user_data);
        cb(id.id, WAS_EVENT_INSTALL_SUCCESS, 100, 0, user_data);
    } else {
        cb(id.id, WAS_EVENT_INSTALL_FALIED, 0, ERR_APP_VERSION_NOT_CHANGED, user_data);
    }
    return 0;
}

static int was_uninstall(was_app_id_s id, was_app_notify_cb cb, void *user_data)
{
    if (!id.id || !*id.id || !cb)
        return -1;
    cb(id.id, WAS_EVENT_UNINSTALL_START, 0, 0, user_data);
    if (tvnative_was_db_remove(id.id))
        cb(id.id, WAS_EVENT_UNINSTALL_SUCCESS, 100, 0, user_data);
    else
        cb(id.id, WAS_EVENT_UNINSTALL_FAILED, 0, ERR_APP_IS_NOT_INSTALLED, user_data);
    return 0;
}

int was_uninstall_web_app(was_app_id_s id, was_app_notify_cb cb, void *user_data)
{
    return was_uninstall(id, cb, user_data);
}

int was_force_uninstall_web_app(was_app_id_s id, was_app_notify_cb cb, void *user_data)
{
    return was_uninstall(id, cb, user_data);
}

/* A sync lists no server apps (there is no server here), then completes. */
int was_app_sync(was_app_list_cb list_cb, was_app_notify_cb result_cb, void *user_data)
{
    if (!list_cb || !result_cb)
        return -1;
    list_cb(user_data, 0, NULL, 0);
    tvnative_was_db_set_sync_status(WAS_TV_SYNC_SETUP_SUCCESSFUL);
    result_cb(NULL, WAS_EVENT_APP_SYNC_COMPLETED, 100, 0, user_data);
    return 0;
}

typedef struct {
    char *s[20]; /* apps_db_status, networks_status, hubsite_status, sync_status, ... */
} was_debug_info_s;

int was_get_debug_info(was_debug_info_s *info)
{
    char buf[16];
    int status = 0;
    if (!info)
        return -1;
    for (int i = 0; i < 20; i++)
        info->s[i] = tvnative_strdup("");
    snprintf(buf, sizeof(buf), "%d", tvnative_was_db_count());
    free(info->s[0]);
    info->s[0] = tvnative_strdup(buf);
    was_db_get_tv_sync_status(&status);
    snprintf(buf, sizeof(buf), "%d", status);
    free(info->s[3]);
    info->s[3] = tvnative_strdup(buf);
    return 0;
}
