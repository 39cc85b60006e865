/* Stand-in for the TV's web app service database (libwas_db_api): the downloadable apps installed
 * in this process, kept in memory. The manager stand-in (was_manager_api.c) installs and removes
 * them; the database answers from what it holds: an app it doesn't hold is an error (-1), a list
 * of nothing is empty. The app record has the layout of the callers' AppInfoData: 23 strings, 2
 * unsigned and 32 int fields, in that order. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

char *tvnative_strdup(const char *s);

#define WAS_DB_OK 0
#define WAS_DB_ERROR -1
#define WAS_DB_MAX_APPS 64

typedef struct {
    char *strings[23];  /* app_id, app_tizen_id, app_version, app_title, app_runtitle, ... */
    unsigned int app_size;
    unsigned int use_count;
    int ints[32];       /* app_index, app_featured, app_type, installState, is_hidden, ... */
} was_app_info_s;

enum { S_APP_ID, S_TIZEN_ID, S_VERSION, S_TITLE, S_RUNTITLE, S_PACKAGE_NAME, S_INSTALLED_PATH, S_FIRSTSCREEN_ICON_DIR = 16 };
enum { I_APP_INDEX, I_FEATURED, I_APP_TYPE, I_INSTALL_STATE, I_IS_HIDDEN, I_IS_LOCK = 11, I_RATING = 12 };

typedef struct {
    int app_featured;
    unsigned short is_premium_game;
    unsigned short app_type;
} was_app_filter_s;

static pthread_mutex_t was_db_lock = PTHREAD_MUTEX_INITIALIZER;
static was_app_info_s was_db_apps[WAS_DB_MAX_APPS];
static int was_db_count;
static int was_db_sync_status; /* WAS_TV_SYNC_SETUP_NOT_START until an app sync completes */

static int was_db_find(const char *id)
{
    for (int i = 0; id && i < was_db_count; i++)
        if (strcmp(was_db_apps[i].strings[S_APP_ID], id) == 0)
            return i;
    return -1;
}

static void was_db_copy(was_app_info_s *dst, const was_app_info_s *src)
{
    *dst = *src;
    for (int i = 0; i < 23; i++)
        dst->strings[i] = tvnative_strdup(src->strings[i] ? src->strings[i] : "");
}

/* Installs (adds) an app: called by the manager stand-in. Answers 1 when it was new. */
int tvnative_was_db_add(const char *id, const char *path)
{
    int added = 0;
    pthread_mutex_lock(&was_db_lock);
    if (was_db_find(id) < 0 && was_db_count < WAS_DB_MAX_APPS) {
        was_app_info_s *app = &was_db_apps[was_db_count];
        memset(app, 0, sizeof(*app));
        app->strings[S_APP_ID] = strdup(id);
        app->strings[S_TIZEN_ID] = strdup(id);
        app->strings[S_TITLE] = strdup(id);
        app->strings[S_RUNTITLE] = strdup(id);
        app->strings[S_PACKAGE_NAME] = strdup(id);
        app->strings[S_INSTALLED_PATH] = strdup(path ? path : "");
        app->ints[I_APP_INDEX] = was_db_count;
        app->ints[I_FEATURED] = 1;  /* my apps */
        app->ints[I_APP_TYPE] = 2;  /* web app */
        was_db_count++;
        added = 1;
    }
    pthread_mutex_unlock(&was_db_lock);
    return added;
}

/* Uninstalls (removes) an app: answers 1 when it was there. */
int tvnative_was_db_remove(const char *id)
{
    pthread_mutex_lock(&was_db_lock);
    int i = was_db_find(id);
    if (i >= 0) {
        for (int s = 0; s < 23; s++)
            free(was_db_apps[i].strings[s]);
        memmove(&was_db_apps[i], &was_db_apps[i + 1], (size_t)(was_db_count - i - 1) * sizeof(was_app_info_s));
        was_db_count--;
    }
    pthread_mutex_unlock(&was_db_lock);
    return i >= 0;
}

/* Web apps that the TV holds before any app runs can be given in TV_WAS_APPS ("id;id"), added when
 * the library is loaded. Their first-screen icon folder is apps/<id>/ beside this library (an app's
 * platform folders lie under the build output). */
__attribute__((constructor)) static void was_db_seed(void)
{
    const char *set = getenv("TV_WAS_APPS");
    char *copy, *item, *save = NULL, dir[4096] = "", icons[4200];
    Dl_info info;
    if (!set || !*set)
        return;
    if (dladdr((void *)was_db_seed, &info) && info.dli_fname && strrchr(info.dli_fname, '/'))
        snprintf(dir, sizeof(dir), "%.*s", (int)(strrchr(info.dli_fname, '/') + 1 - info.dli_fname), info.dli_fname);
    copy = strdup(set);
    for (item = strtok_r(copy, ";", &save); item; item = strtok_r(NULL, ";", &save)) {
        if (tvnative_was_db_add(item, "")) {
            snprintf(icons, sizeof(icons), "%sapps/%s/", dir, item);
            was_db_apps[was_db_count - 1].strings[S_FIRSTSCREEN_ICON_DIR] = strdup(icons);
        }
    }
    free(copy);
}

int tvnative_was_db_count(void)
{
    return was_db_count;
}

void tvnative_was_db_set_sync_status(int status)
{
    was_db_sync_status = status;
}

int was_db_get_tv_sync_status(int *status)
{
    if (!status)
        return WAS_DB_ERROR;
    *status = was_db_sync_status;
    return WAS_DB_OK;
}

int was_db_get_app_info(const char *id, was_app_info_s *info)
{
    if (!info)
        return WAS_DB_ERROR;
    pthread_mutex_lock(&was_db_lock);
    int i = was_db_find(id);
    if (i >= 0)
        was_db_copy(info, &was_db_apps[i]);
    pthread_mutex_unlock(&was_db_lock);
    return i >= 0 ? WAS_DB_OK : WAS_DB_ERROR;
}

static int was_db_by_title(const void *a, const void *b)
{
    return strcmp(((const was_app_info_s *)a)->strings[S_TITLE], ((const was_app_info_s *)b)->strings[S_TITLE]);
}

/* Lists the apps whose featured bits meet the filter's, in install order, or sorted by title for
 * the A to Z (3) and Z to A (4) view modes. */
static int was_db_list(int featured, int viewmode, was_app_info_s **list, int *count)
{
    if (!list || !count)
        return WAS_DB_ERROR;
    pthread_mutex_lock(&was_db_lock);
    was_app_info_s *apps = calloc((size_t)was_db_count + 1, sizeof(was_app_info_s));
    int n = 0;
    for (int i = 0; i < was_db_count; i++)
        if (was_db_apps[i].ints[I_FEATURED] & featured)
            apps[n++] = was_db_apps[i];
    if (viewmode == 3 || viewmode == 4)
        qsort(apps, (size_t)n, sizeof(was_app_info_s), was_db_by_title);
    for (int i = 0; viewmode == 4 && i < n / 2; i++) {
        was_app_info_s t = apps[i];
        apps[i] = apps[n - 1 - i];
        apps[n - 1 - i] = t;
    }
    for (int i = 0; i < n; i++)
        was_db_copy(&apps[i], &apps[i]);
    pthread_mutex_unlock(&was_db_lock);
    *list = apps;
    *count = n;
    return WAS_DB_OK;
}

int was_db_get_app_list(was_app_filter_s filter, int viewmode, int offset, int limit, was_app_info_s **list, int *count)
{
    return was_db_list(filter.app_featured, viewmode, list, count);
}

int was_db_get_all_app_list(was_app_info_s **list, int *count)
{
    return was_db_list(0xFFFF, 1, list, count);
}

/* The app as JSON: {"app_info":[{"app_id":..,"title":..,"is_hidden":..,"is_lock":..}]}. */
int was_db_get_app_info_json(const char *id, char **json)
{
    if (!json)
        return WAS_DB_ERROR;
    *json = NULL;
    pthread_mutex_lock(&was_db_lock);
    int i = was_db_find(id);
    if (i >= 0) {
        const was_app_info_s *app = &was_db_apps[i];
        size_t len = strlen(app->strings[S_APP_ID]) + strlen(app->strings[S_TITLE]) + strlen(app->strings[S_TIZEN_ID]) + 160;
        *json = malloc(len);
        snprintf(*json, len, "{\"app_info\":[{\"app_id\":\"%s\",\"app_tizen_id\":\"%s\",\"title\":\"%s\",\"is_hidden\":%d,\"is_lock\":%d}]}",
                 app->strings[S_APP_ID], app->strings[S_TIZEN_ID], app->strings[S_TITLE], app->ints[I_IS_HIDDEN], app->ints[I_IS_LOCK]);
    }
    pthread_mutex_unlock(&was_db_lock);
    return i >= 0 ? WAS_DB_OK : WAS_DB_ERROR;
}

/* The web app service's inner config: it holds no entry here, so the key is not found (-1) and the
 * value is empty. */
int was_inner_config_db_api(const char *key, char **value)
{
    if (value)
        *value = tvnative_strdup("");
    return WAS_DB_ERROR;
}
