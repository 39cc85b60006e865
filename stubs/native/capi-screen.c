/* Stand-in for the platform's libcapi-screen (the TV's screen manager service: ambient screen
 * state, picture and light-sensor settings). The ambient screen state set is read back and
 * reaches the callbacks subscribed to its change (the state, and the requester's number as
 * text); the lux limit set is kept. Each signal holds one subscriber, as the apps subscribe once. */
#include <pthread.h>
#include <stdio.h>

#define SCREEN_MANAGER_ERROR_NONE 0
#define SCREEN_MANAGER_ERROR_INVALID_PARAMETER -22

typedef int (*screen_manager_cb)(int param1, char *param2, void *data);

struct screen_signal {
    screen_manager_cb cb;
    void *data;
};

static pthread_mutex_t screen_lock = PTHREAD_MUTEX_INITIALIZER;
static unsigned int screen_ambient_state;
static int screen_lux_limit = -1;

static int screen_subscribe(struct screen_signal *s, screen_manager_cb cb, void *data)
{
    if (!cb)
        return SCREEN_MANAGER_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&screen_lock);
    s->cb = cb;
    s->data = data;
    pthread_mutex_unlock(&screen_lock);
    return SCREEN_MANAGER_ERROR_NONE;
}

static int screen_unsubscribe(struct screen_signal *s, screen_manager_cb cb)
{
    int ret = SCREEN_MANAGER_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&screen_lock);
    if (cb && s->cb == cb) {
        s->cb = NULL;
        s->data = NULL;
        ret = SCREEN_MANAGER_ERROR_NONE;
    }
    pthread_mutex_unlock(&screen_lock);
    return ret;
}

#define SCREEN_SIGNAL(name) \
    static struct screen_signal screen_sig_##name; \
    int screen_manager_subscribe_##name(screen_manager_cb cb, void *data) { return screen_subscribe(&screen_sig_##name, cb, data); } \
    int screen_manager_unsubscribe_##name(screen_manager_cb cb) { return screen_unsubscribe(&screen_sig_##name, cb); }

SCREEN_SIGNAL(ambientapp_wakeup)
SCREEN_SIGNAL(mobile_detection_state_changed)
SCREEN_SIGNAL(ambientapp_show_blackscreen)
SCREEN_SIGNAL(lifestyleapp_show_blackscreen)
SCREEN_SIGNAL(ambient_screen_state_changed)
SCREEN_SIGNAL(ambientapp_sensor_wakeup)
SCREEN_SIGNAL(lifestyleapp_wakeup)
SCREEN_SIGNAL(frame_lux_changed)

int screen_manager_is_initialized(void)
{
    return 1;
}

int screen_manager_get_ambient_screen_state(unsigned int *state)
{
    if (!state)
        return SCREEN_MANAGER_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&screen_lock);
    *state = screen_ambient_state;
    pthread_mutex_unlock(&screen_lock);
    return SCREEN_MANAGER_ERROR_NONE;
}

int screen_manager_set_ambient_screen_state(unsigned int state, unsigned int requester)
{
    struct screen_signal s;
    char text[16];
    pthread_mutex_lock(&screen_lock);
    screen_ambient_state = state;
    s = screen_sig_ambient_screen_state_changed;
    pthread_mutex_unlock(&screen_lock);
    snprintf(text, sizeof text, "%u", requester);
    if (s.cb)
        s.cb((int)state, text, s.data);
    return SCREEN_MANAGER_ERROR_NONE;
}

int screen_manager_set_lux_limit(int value)
{
    if (value < 0)
        return SCREEN_MANAGER_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&screen_lock);
    screen_lux_limit = value;
    pthread_mutex_unlock(&screen_lock);
    return SCREEN_MANAGER_ERROR_NONE;
}
