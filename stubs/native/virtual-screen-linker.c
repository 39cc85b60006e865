/* Stand-in for the TV's virtual screen linker: keeps whether auto remove by restack is on, each virtual
 * screen's geometry per state name, the current state (a state change request ends at once and tells the
 * state change callback) and the dims; deleting a screen drops what it kept. The window manager's side (an
 * app's window in a virtual screen resized) is played through tvnative_virtual_screen_emit_window_resize,
 * and tvnative_virtual_screen_geometry reads a kept geometry back. */
#include <string.h>

#define VIRTUAL_SCREEN_MAX 32
#define VIRTUAL_SCREEN_STATE_LEN 128

typedef struct {
    int x;
    int y;
    int width;
    int height;
} virtual_screen_rect_s;

static int virtual_screen_auto_remove;

int virtual_screen_linker_enable_auto_remove_by_restack(void)
{
    virtual_screen_auto_remove = 1;
    return 0;
}

/* The window resize callback: kept until unset, called by tvnative_virtual_screen_emit_window_resize. */
typedef void (*virtual_screen_window_resize_cb)(int vsid, int pid, int resid, int width, int height, void *data);
static virtual_screen_window_resize_cb virtual_screen_resize_cb;
static void *virtual_screen_resize_data;

int virtual_screen_linker_set_window_resize_cb(virtual_screen_window_resize_cb callback, void *data)
{
    virtual_screen_resize_cb = callback;
    virtual_screen_resize_data = data;
    return 0;
}

int virtual_screen_linker_unset_window_resize_cb(void)
{
    virtual_screen_resize_cb = 0;
    virtual_screen_resize_data = 0;
    return 0;
}

typedef void (*virtual_screen_state_change_cb)(const char *previous_state, const char *current_state, int result, void *data);
static virtual_screen_state_change_cb virtual_screen_state_cb;
static void *virtual_screen_state_data;
static char virtual_screen_state[VIRTUAL_SCREEN_STATE_LEN];

static struct {
    int used;
    int id;
    char state[VIRTUAL_SCREEN_STATE_LEN];
    virtual_screen_rect_s rect;
} virtual_screen_geometries[VIRTUAL_SCREEN_MAX];

static struct {
    int used;
    int id;
    int enabled;
    int alpha;
    int depth;
} virtual_screen_dims[VIRTUAL_SCREEN_MAX];

int virtual_screen_linker_set_state_change_cb(virtual_screen_state_change_cb callback, void *data)
{
    virtual_screen_state_cb = callback;
    virtual_screen_state_data = data;
    return 0;
}

static int virtual_screen_find_geometry(const char *state, int id)
{
    for (int i = 0; i < VIRTUAL_SCREEN_MAX; i++)
        if (virtual_screen_geometries[i].used && virtual_screen_geometries[i].id == id && strcmp(virtual_screen_geometries[i].state, state) == 0)
            return i;
    return -1;
}

int virtual_screen_linker_set_geometry(const char *state, int id, const virtual_screen_rect_s *rect)
{
    int i;
    if (!state || !rect || strlen(state) >= VIRTUAL_SCREEN_STATE_LEN)
        return -1;
    i = virtual_screen_find_geometry(state, id);
    for (int j = 0; i < 0 && j < VIRTUAL_SCREEN_MAX; j++)
        if (!virtual_screen_geometries[j].used)
            i = j;
    if (i < 0)
        return -1;
    virtual_screen_geometries[i].used = 1;
    virtual_screen_geometries[i].id = id;
    strcpy(virtual_screen_geometries[i].state, state);
    virtual_screen_geometries[i].rect = *rect;
    return 0;
}

/* The screens move to the state's geometries at once: the callback hears the change ended well (0). */
int virtual_screen_linker_request_state_change(const char *state)
{
    char previous[VIRTUAL_SCREEN_STATE_LEN];
    if (!state || strlen(state) >= VIRTUAL_SCREEN_STATE_LEN)
        return -1;
    strcpy(previous, virtual_screen_state);
    strcpy(virtual_screen_state, state);
    if (virtual_screen_state_cb)
        virtual_screen_state_cb(previous, virtual_screen_state, 0, virtual_screen_state_data);
    return 0;
}

/* The dim kept for a screen, or a new one in a free slot; -1 when none is free. */
static int virtual_screen_find_dim(int id)
{
    int i = -1;
    for (int j = 0; j < VIRTUAL_SCREEN_MAX; j++)
        if (virtual_screen_dims[j].used && virtual_screen_dims[j].id == id)
            return j;
    for (int j = 0; i < 0 && j < VIRTUAL_SCREEN_MAX; j++)
        if (!virtual_screen_dims[j].used)
            i = j;
    if (i >= 0)
    {
        memset(&virtual_screen_dims[i], 0, sizeof(virtual_screen_dims[i]));
        virtual_screen_dims[i].used = 1;
        virtual_screen_dims[i].id = id;
    }
    return i;
}

int virtual_screen_linker_enable_dim(int id, int x, int y, int width, int height, int alpha)
{
    int i = virtual_screen_find_dim(id);
    if (i < 0)
        return -1;
    virtual_screen_dims[i].enabled = 1;
    virtual_screen_dims[i].alpha = alpha;
    return 0;
}

int virtual_screen_linker_disable_dim(int id)
{
    int i = virtual_screen_find_dim(id);
    if (i < 0)
        return -1;
    virtual_screen_dims[i].enabled = 0;
    return 0;
}

int virtual_screen_linker_set_dim_alpha(int id, int depth)
{
    int i = virtual_screen_find_dim(id);
    if (i < 0)
        return -1;
    virtual_screen_dims[i].depth = depth;
    return 0;
}

int virtual_screen_linker_delete(int id)
{
    for (int i = 0; i < VIRTUAL_SCREEN_MAX; i++)
    {
        if (virtual_screen_geometries[i].used && virtual_screen_geometries[i].id == id)
            virtual_screen_geometries[i].used = 0;
        if (virtual_screen_dims[i].used && virtual_screen_dims[i].id == id)
            virtual_screen_dims[i].used = 0;
    }
    return 0;
}

/* The window manager resized the app's window in a virtual screen: 0, or -1 when no callback is set. */
int tvnative_virtual_screen_emit_window_resize(int vsid, int pid, int resid, int width, int height)
{
    if (!virtual_screen_resize_cb)
        return -1;
    virtual_screen_resize_cb(vsid, pid, resid, width, height, virtual_screen_resize_data);
    return 0;
}

/* The geometry kept for a screen in a state: 0 with rect filled, or -1 when none is kept. */
int tvnative_virtual_screen_geometry(const char *state, int id, virtual_screen_rect_s *rect)
{
    int i = state ? virtual_screen_find_geometry(state, id) : -1;
    if (i < 0 || !rect)
        return -1;
    *rect = virtual_screen_geometries[i].rect;
    return 0;
}
