/* Stand-in for the TV's smart-home client agent library (libsmartthings-client). Connecting
 * succeeds and is reported to the connection callback from the agent's own thread, as the agent
 * does; no account is signed in here, so the client state is "signed out", there is no user or
 * token, and the device, group, scene and accessory lists are empty. The agent keeps the app launch
 * conditions added to it (app id, device, resource, property name/type/value and bundle) and
 * answers whether one is added. It keeps the connection, sign-in, group list and file callbacks set last;
 * the agent's side of them (a status change, a sign-in change, a deleted group, files arriving whose
 * details it can't hand over) is played through tvnative_smartthings_emit_*. */
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

char *tvnative_strdup(const char *s);

#define ST_ERROR_NONE 0
#define ST_ERROR_INVALID_PARAMETER -22
#define ST_ERROR_NO_DATA -61
#define ST_CONNECTED 0
#define ST_CLIENT_STATE_SIGNED_OUT 1
#define ST_CONDITION_FIELDS 7 /* app id, device id, resource uri, property name/type/value, bundle */
#define ST_MAX_CONDITIONS 64

typedef void (*st_connection_cb)(int result, int connection_state, void *user_data);
typedef void (*st_sign_in_cb)(int is_signed_in, void *user_data);
typedef void (*st_group_list_cb)(int noti_type, int group_type, void *group, int size, const char *group_id, void *user_data);
typedef void (*st_file_cb)(int result, void *file, int files_count, const char *ocf_error, void *user_data);

struct st_condition {
    char *field[ST_CONDITION_FIELDS];
};

static pthread_mutex_t st_lock = PTHREAD_MUTEX_INITIALIZER;
static int st_handle_token;
static struct st_condition *st_added[ST_MAX_CONDITIONS];
static int st_added_count;
static st_connection_cb st_connection;
static void *st_connection_data;
static st_sign_in_cb st_sign_in;
static void *st_sign_in_data;
static st_group_list_cb st_group_list;
static void *st_group_list_data;
static st_file_cb st_file;
static void *st_file_data;
static int st_file_token;
static int st_files_held;

struct st_connect_call {
    st_connection_cb cb;
    void *user_data;
};

static void *st_report_connected(void *arg)
{
    struct st_connect_call *call = arg;
    usleep(10000);
    call->cb(ST_ERROR_NONE, ST_CONNECTED, call->user_data);
    free(call);
    return NULL;
}

int smartthings_client_connect(void **handle, st_connection_cb cb, void *user_data)
{
    if (!handle || !cb)
        return ST_ERROR_INVALID_PARAMETER;
    *handle = &st_handle_token;
    st_connection = cb;
    st_connection_data = user_data;
    struct st_connect_call *call = malloc(sizeof(*call));
    call->cb = cb;
    call->user_data = user_data;
    pthread_t thread;
    pthread_create(&thread, NULL, st_report_connected, call);
    pthread_detach(thread);
    return ST_ERROR_NONE;
}

int smartthings_client_disconnect(void *handle)
{
    return handle == &st_handle_token ? ST_ERROR_NONE : ST_ERROR_INVALID_PARAMETER;
}

/* Callbacks of changes that come here only when played through tvnative_smartthings_emit_*. */
int smartthings_client_set_sign_in_state_changed_cb(void *handle, st_sign_in_cb cb, void *user_data)
{
    if (!handle || !cb)
        return ST_ERROR_INVALID_PARAMETER;
    st_sign_in = cb;
    st_sign_in_data = user_data;
    return ST_ERROR_NONE;
}

int smartthings_client_unset_sign_in_state_changed_cb(void *handle)
{
    st_sign_in = NULL;
    return handle ? ST_ERROR_NONE : ST_ERROR_INVALID_PARAMETER;
}

int smartthings_client_set_group_list_updated_cb(void *handle, st_group_list_cb cb, void *user_data)
{
    if (!handle || !cb)
        return ST_ERROR_INVALID_PARAMETER;
    st_group_list = cb;
    st_group_list_data = user_data;
    return ST_ERROR_NONE;
}

int smartthings_client_unset_group_list_updated_cb(void *handle)
{
    st_group_list = NULL;
    return handle ? ST_ERROR_NONE : ST_ERROR_INVALID_PARAMETER;
}

int smartthings_client_set_device_detail_list_updated_cb(void *handle, void *cb, void *user_data) { return handle ? ST_ERROR_NONE : ST_ERROR_INVALID_PARAMETER; }
int smartthings_client_unset_device_detail_list_updated_cb(void *handle) { return handle ? ST_ERROR_NONE : ST_ERROR_INVALID_PARAMETER; }
int smartthings_client_set_scene_list_updated_cb(void *handle, void *cb, void *user_data) { return handle ? ST_ERROR_NONE : ST_ERROR_INVALID_PARAMETER; }
int smartthings_client_unset_scene_list_updated_cb(void *handle) { return handle ? ST_ERROR_NONE : ST_ERROR_INVALID_PARAMETER; }

/* A request for a device's files is taken; the files arrive through tvnative_smartthings_emit_files. */
int smartthings_client_get_files(void *handle, const char *device_id, const char *res_uri, const char *query_id, st_file_cb cb, void *user_data)
{
    if (!handle || !cb)
        return ST_ERROR_INVALID_PARAMETER;
    st_file = cb;
    st_file_data = user_data;
    return ST_ERROR_NONE;
}

/* The files handed over here have no details the agent can give. */
int smartthings_client_file_get_details(void *file, char **file_name, void **file_data, int *file_size)
{
    if (file_name)
        *file_name = NULL;
    if (file_data)
        *file_data = NULL;
    if (file_size)
        *file_size = 0;
    return file && file_name && file_data && file_size ? ST_ERROR_NO_DATA : ST_ERROR_INVALID_PARAMETER;
}

int smartthings_client_file_destroy(void *file)
{
    if (file != &st_file_token)
        return ST_ERROR_INVALID_PARAMETER;
    st_files_held--;
    return ST_ERROR_NONE;
}

/* The connection changes to state: -1 when nothing has connected. */
int tvnative_smartthings_emit_connection(int state)
{
    if (!st_connection)
        return -1;
    st_connection(ST_ERROR_NONE, state, st_connection_data);
    return 0;
}

/* The account signs in or out: 1 when a sign-in callback was set and told, else 0. */
int tvnative_smartthings_emit_sign_in(int signed_in)
{
    if (!st_sign_in)
        return 0;
    st_sign_in(signed_in, st_sign_in_data);
    return 1;
}

/* A group is deleted (notification type 3, group type 1): 1 when a group list callback was set and told, else 0. */
int tvnative_smartthings_emit_group_deleted(const char *group_id)
{
    if (!st_group_list)
        return 0;
    st_group_list(3, 1, NULL, 0, group_id, st_group_list_data);
    return 1;
}

/* The last file request is answered with result and, when it is 0, a file handle holding count files:
 * answers how many handles the callback left undestroyed, or -1 when no request was made. */
int tvnative_smartthings_emit_files(int result, int count)
{
    if (!st_file)
        return -1;
    if (result == ST_ERROR_NONE)
        st_files_held++;
    st_file(result, result == ST_ERROR_NONE ? &st_file_token : NULL, count, "", st_file_data);
    return st_files_held;
}

int smartthings_client_is_signed_in(void *handle, int *is_signed_in)
{
    if (!handle || !is_signed_in)
        return ST_ERROR_INVALID_PARAMETER;
    *is_signed_in = 0;
    return ST_ERROR_NONE;
}

int smartthings_client_get_state(void *handle, int *state)
{
    if (!handle || !state)
        return ST_ERROR_INVALID_PARAMETER;
    *state = ST_CLIENT_STATE_SIGNED_OUT;
    return ST_ERROR_NONE;
}

int smartthings_client_get_connected_user_id(void *handle, char **user_id)
{
    if (user_id)
        *user_id = NULL;
    return handle && user_id ? ST_ERROR_NO_DATA : ST_ERROR_INVALID_PARAMETER;
}

static int st_empty_list(void *handle, void **list, int *size)
{
    if (!handle || !list || !size)
        return ST_ERROR_INVALID_PARAMETER;
    *list = NULL;
    *size = 0;
    return ST_ERROR_NONE;
}

int smartthings_client_get_device_detail_list(void *handle, void **list, int *size) { return st_empty_list(handle, list, size); }
int smartthings_client_get_group_list(void *handle, int group_type, void **list, int *size) { return st_empty_list(handle, list, size); }
int smartthings_client_get_scene_list(void *handle, void **list, int *size) { return st_empty_list(handle, list, size); }

/* No device, group or scene is known while no account is signed in. */
static int st_no_item(void *handle, const char *id, void **item)
{
    if (item)
        *item = NULL;
    return handle && id && item ? ST_ERROR_NO_DATA : ST_ERROR_INVALID_PARAMETER;
}

int smartthings_client_get_device_detail(void *handle, const char *device_id, void **detail) { return st_no_item(handle, device_id, detail); }
int smartthings_client_get_group(void *handle, const char *group_id, void **group) { return st_no_item(handle, group_id, group); }
int smartthings_client_get_scene(void *handle, const char *scene_id, void **scene) { return st_no_item(handle, scene_id, scene); }

/* Subscribing to a device's resources fails the same way: the device is not known. */
int smartthings_client_subscribe(void *handle, const char *device_id, const char *uris, const char *plugin_cb_name, void *cb, void *user_data)
{
    return handle && device_id && uris && cb ? ST_ERROR_NO_DATA : ST_ERROR_INVALID_PARAMETER;
}

int smartthings_client_get_ui_metadata(void *handle, const char *vid, char **ui_metadata)
{
    if (ui_metadata)
        *ui_metadata = NULL;
    return handle && vid && ui_metadata ? ST_ERROR_NO_DATA : ST_ERROR_INVALID_PARAMETER;
}

typedef void (*st_accessory_list_cb)(int result, const char *accessory_list, void *user_data);

int smartthings_client_get_accessory_list(void *handle, st_accessory_list_cb cb, void *user_data)
{
    if (!handle || !cb)
        return ST_ERROR_INVALID_PARAMETER;
    cb(ST_ERROR_NONE, "", user_data);
    return ST_ERROR_NONE;
}

int smartthings_client_app_launch_condition_create(struct st_condition **condition)
{
    if (!condition)
        return ST_ERROR_INVALID_PARAMETER;
    *condition = calloc(1, sizeof(struct st_condition));
    return ST_ERROR_NONE;
}

int smartthings_client_app_launch_condition_destroy(struct st_condition *condition)
{
    if (!condition)
        return ST_ERROR_INVALID_PARAMETER;
    for (int i = 0; i < ST_CONDITION_FIELDS; i++)
        free(condition->field[i]);
    free(condition);
    return ST_ERROR_NONE;
}

int smartthings_client_app_launch_condition_set_string(struct st_condition *condition, int property, const char *value)
{
    if (!condition || property < 0 || property >= ST_CONDITION_FIELDS || !value)
        return ST_ERROR_INVALID_PARAMETER;
    free(condition->field[property]);
    condition->field[property] = strdup(value);
    return ST_ERROR_NONE;
}

int smartthings_client_app_launch_condition_get_string(struct st_condition *condition, int property, char **value)
{
    if (!condition || property < 0 || property >= ST_CONDITION_FIELDS || !value)
        return ST_ERROR_INVALID_PARAMETER;
    *value = tvnative_strdup(condition->field[property] ? condition->field[property] : "");
    return ST_ERROR_NONE;
}

/* Two conditions are the same when all but the bundle match. */
static int st_same(const struct st_condition *a, const struct st_condition *b)
{
    for (int i = 0; i < ST_CONDITION_FIELDS - 1; i++)
        if (strcmp(a->field[i] ? a->field[i] : "", b->field[i] ? b->field[i] : "") != 0)
            return 0;
    return 1;
}

static int st_find(const struct st_condition *condition)
{
    for (int i = 0; i < st_added_count; i++)
        if (st_same(st_added[i], condition))
            return i;
    return -1;
}

int smartthings_client_add_app_launch_condition(void *handle, struct st_condition *condition)
{
    if (!handle || !condition || !condition->field[0] || !*condition->field[0])
        return ST_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&st_lock);
    int i = st_find(condition);
    if (i < 0 && st_added_count < ST_MAX_CONDITIONS) {
        struct st_condition *copy = calloc(1, sizeof(*copy));
        for (int f = 0; f < ST_CONDITION_FIELDS; f++)
            copy->field[f] = condition->field[f] ? strdup(condition->field[f]) : NULL;
        st_added[st_added_count++] = copy;
    }
    pthread_mutex_unlock(&st_lock);
    return ST_ERROR_NONE;
}

int smartthings_client_remove_app_launch_condition(void *handle, struct st_condition *condition)
{
    if (!handle || !condition)
        return ST_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&st_lock);
    int i = st_find(condition);
    if (i >= 0) {
        smartthings_client_app_launch_condition_destroy(st_added[i]);
        st_added[i] = st_added[--st_added_count];
    }
    pthread_mutex_unlock(&st_lock);
    return i >= 0 ? ST_ERROR_NONE : ST_ERROR_NO_DATA;
}

int smartthings_client_is_app_launch_condition_added(void *handle, struct st_condition *condition, int *is_added)
{
    if (!handle || !condition || !is_added)
        return ST_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&st_lock);
    *is_added = st_find(condition) >= 0;
    pthread_mutex_unlock(&st_lock);
    return ST_ERROR_NONE;
}
