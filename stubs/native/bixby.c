/* Stand-in for the TV's voice assistant client library (libbixby): keeps the app's state request
 * callback and its action callbacks by action id while initialized. Requests are opaque handles
 * (small numbers); an app completes one with its answer, which the stand-in keeps for the asker.
 * The assistant's side: bixby_standin_request_action(_with parameters) / bixby_standin_request_app_state ask the
 * app (the callback runs at once) and hand back the answer it completed with, or NULL. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

char *tvnative_strdup(const char *s);

#define BIXBY_ERROR_NONE 0
#define BIXBY_ERROR_INVALID_STATE ((int)0x80000001)
#define BIXBY_ERROR_INVALID_PARAMETER ((int)0x80000002)
#define BIXBY_MAX_ACTIONS 32
#define BIXBY_MAX_REQUESTS 64

typedef void (*bixby_action_execution_cb)(void *action_handle, void *parameters, void *user_data);
typedef void (*bixby_app_state_request_cb)(void *app_state_handle, void *user_data);

static int bixby_initialized;
static bixby_app_state_request_cb bixby_state_cb;
static void *bixby_state_user_data;
static struct {
    char *action_id;
    bixby_action_execution_cb cb;
    void *user_data;
} bixby_actions[BIXBY_MAX_ACTIONS];
static int bixby_action_count;
static struct {
    char *action_id; /* NULL for an app state request */
    char *answer;
    int pending;
} bixby_requests[BIXBY_MAX_REQUESTS];
static int bixby_next_request;

int bixby_initialize(void)
{
    bixby_initialized = 1;
    return BIXBY_ERROR_NONE;
}

int bixby_deinitialize(void)
{
    if (!bixby_initialized)
        return BIXBY_ERROR_INVALID_STATE;
    for (int i = 0; i < bixby_action_count; i++)
        free(bixby_actions[i].action_id);
    bixby_action_count = 0;
    bixby_state_cb = NULL;
    bixby_initialized = 0;
    return BIXBY_ERROR_NONE;
}

int bixby_set_app_state_request_cb(bixby_app_state_request_cb cb, void *user_data)
{
    if (!bixby_initialized)
        return BIXBY_ERROR_INVALID_STATE;
    if (!cb)
        return BIXBY_ERROR_INVALID_PARAMETER;
    bixby_state_cb = cb;
    bixby_state_user_data = user_data;
    return BIXBY_ERROR_NONE;
}

int bixby_unset_app_state_request_cb(void)
{
    if (!bixby_initialized)
        return BIXBY_ERROR_INVALID_STATE;
    bixby_state_cb = NULL;
    return BIXBY_ERROR_NONE;
}

static int bixby_find_action(const char *action_id)
{
    for (int i = 0; action_id && i < bixby_action_count; i++)
        if (strcmp(bixby_actions[i].action_id, action_id) == 0)
            return i;
    return -1;
}

int bixby_set_action_execution_cb(const char *action_id, bixby_action_execution_cb cb, void *user_data)
{
    if (!bixby_initialized)
        return BIXBY_ERROR_INVALID_STATE;
    if (!action_id || !*action_id || !cb)
        return BIXBY_ERROR_INVALID_PARAMETER;
    int i = bixby_find_action(action_id);
    if (i < 0) {
        if (bixby_action_count == BIXBY_MAX_ACTIONS)
            return BIXBY_ERROR_INVALID_STATE;
        i = bixby_action_count++;
        bixby_actions[i].action_id = strdup(action_id);
    }
    bixby_actions[i].cb = cb;
    bixby_actions[i].user_data = user_data;
    return BIXBY_ERROR_NONE;
}

int bixby_unset_action_execution_cb(const char *action_id)
{
    int i = bixby_find_action(action_id);
    if (i < 0)
        return BIXBY_ERROR_INVALID_PARAMETER;
    free(bixby_actions[i].action_id);
    bixby_actions[i] = bixby_actions[--bixby_action_count];
    return BIXBY_ERROR_NONE;
}

/* Handles are request numbers 1..BIXBY_MAX_REQUESTS. */
static int bixby_request_index(void *handle)
{
    intptr_t n = (intptr_t)handle;
    return n >= 1 && n <= BIXBY_MAX_REQUESTS && bixby_requests[n - 1].pending ? (int)n - 1 : -1;
}

static int bixby_complete(void *handle, const char *answer, int is_action)
{
    int i = bixby_request_index(handle);
    if (i < 0 || !answer || (bixby_requests[i].action_id != NULL) != is_action)
        return BIXBY_ERROR_INVALID_PARAMETER;
    bixby_requests[i].answer = strdup(answer);
    bixby_requests[i].pending = 0;
    return BIXBY_ERROR_NONE;
}

int bixby_complete_app_state_request(void *handle, const char *app_state)
{
    return bixby_complete(handle, app_state, 0);
}

int bixby_complete_action_execution(void *handle, const char *result)
{
    return bixby_complete(handle, result, 1);
}

int bixby_get_action_name(void *handle, char **action_id)
{
    int i = bixby_request_index(handle);
    if (!action_id || i < 0 || !bixby_requests[i].action_id)
        return BIXBY_ERROR_INVALID_PARAMETER;
    *action_id = tvnative_strdup(bixby_requests[i].action_id);
    return BIXBY_ERROR_NONE;
}

static int bixby_new_request(const char *action_id)
{
    int i = bixby_next_request;
    bixby_next_request = (bixby_next_request + 1) % BIXBY_MAX_REQUESTS;
    free(bixby_requests[i].action_id);
    free(bixby_requests[i].answer);
    bixby_requests[i].action_id = action_id ? strdup(action_id) : NULL;
    bixby_requests[i].answer = NULL;
    bixby_requests[i].pending = 1;
    return i;
}

static char *bixby_answer(int i)
{
    return bixby_requests[i].pending ? NULL : tvnative_strdup(bixby_requests[i].answer);
}

/* The assistant asks the app to run an action with its parameters (a bundle handle the asker made,
 * or NULL): -1 when the app has no callback for it. */
int bixby_standin_request_action_with(const char *action_id, void *parameters, char **answer)
{
    int a = bixby_find_action(action_id);
    *answer = NULL;
    if (!bixby_initialized || a < 0)
        return -1;
    int i = bixby_new_request(action_id);
    bixby_actions[a].cb((void *)(intptr_t)(i + 1), parameters, bixby_actions[a].user_data);
    *answer = bixby_answer(i);
    return 0;
}

int bixby_standin_request_action(const char *action_id, char **answer)
{
    return bixby_standin_request_action_with(action_id, NULL, answer);
}

/* The assistant asks the app for its state: -1 when the app has no state callback. */
int bixby_standin_request_app_state(char **answer)
{
    *answer = NULL;
    if (!bixby_initialized || !bixby_state_cb)
        return -1;
    int i = bixby_new_request(NULL);
    bixby_state_cb((void *)(intptr_t)(i + 1), bixby_state_user_data);
    *answer = bixby_answer(i);
    return 0;
}
