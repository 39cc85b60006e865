/* Stand-in for the platform's libdeviced (the TV's power manager): it keeps the power state and
 * wakeup reason of this process. A state set is read back and reaches the pre-state-changed and
 * state-changed subscribers with its previous and current state; the machine has no ambient
 * mode (0), and the power-off and wakeup events it never sees are only recorded. */
#include <pthread.h>
#include <stdlib.h>

enum { EV_STATE_CHANGED, EV_PRE_STATE_CHANGED, EV_POWEROFF, EV_POST_POWEROFF, EV_STANDBY,
       EV_EARLY_WAKEUP, EV_PRE_WAKEUP, EV_WAKEUP, EV_POST_WAKEUP, EV_COUNT };

typedef int (*deviced_cb)(void *info, void *data);

struct deviced_sub {
    deviced_cb cb;
    void *data;
    struct deviced_sub *next;
};

typedef struct {
    int nextState;
    int offType;
    int prevState;
    int curState;
    int prevAmbientMode;
    int curAmbientMode;
} power_state_changed_info;

static pthread_mutex_t deviced_lock = PTHREAD_MUTEX_INITIALIZER;
static struct deviced_sub *deviced_subs[EV_COUNT];
static int deviced_state;
static int deviced_wakeup_reason;

static int deviced_subscribe(int ev, deviced_cb cb, void *data)
{
    struct deviced_sub *s;
    if (!cb)
        return -22;
    s = calloc(1, sizeof(*s));
    s->cb = cb;
    s->data = data;
    pthread_mutex_lock(&deviced_lock);
    s->next = deviced_subs[ev];
    deviced_subs[ev] = s;
    pthread_mutex_unlock(&deviced_lock);
    return 0;
}

static int deviced_unsubscribe(int ev, deviced_cb cb)
{
    struct deviced_sub **p, *s;
    int ret = -22;
    pthread_mutex_lock(&deviced_lock);
    for (p = &deviced_subs[ev]; (s = *p);) {
        if (s->cb == cb) {
            *p = s->next;
            free(s);
            ret = 0;
        } else
            p = &s->next;
    }
    pthread_mutex_unlock(&deviced_lock);
    return ret;
}

static void deviced_notify(int ev, void *info)
{
    struct deviced_sub *s;
    deviced_cb cbs[32];
    void *datas[32];
    int n = 0, i;
    pthread_mutex_lock(&deviced_lock);
    for (s = deviced_subs[ev]; s && n < 32; s = s->next) {
        cbs[n] = s->cb;
        datas[n++] = s->data;
    }
    pthread_mutex_unlock(&deviced_lock);
    for (i = 0; i < n; i++)
        cbs[i](info, datas[i]);
}

int device_power_set_state(int state, int force)
{
    power_state_changed_info info = { 0 };
    pthread_mutex_lock(&deviced_lock);
    info.prevState = deviced_state;
    info.nextState = info.curState = state;
    pthread_mutex_unlock(&deviced_lock);
    deviced_notify(EV_PRE_STATE_CHANGED, &info);
    pthread_mutex_lock(&deviced_lock);
    deviced_state = state;
    pthread_mutex_unlock(&deviced_lock);
    deviced_notify(EV_STATE_CHANGED, &info);
    return 0;
}

int device_power_get_state(void) { return deviced_state; }
int device_power_set_wakeup_reason(int reason) { deviced_wakeup_reason = reason; return 0; }
int device_power_get_wakeup_reason(void) { return deviced_wakeup_reason; }
int device_power_get_ambient_mode(void) { return 0; }
int device_power_get_ambient_mode_type(void) { return 0; }
int device_power_get_ambient_type(void) { return 0; }

int device_power_subscribe_state_changed_event(deviced_cb cb, void *data) { return deviced_subscribe(EV_STATE_CHANGED, cb, data); }
int device_power_unsubscribe_state_changed_event(deviced_cb cb) { return deviced_unsubscribe(EV_STATE_CHANGED, cb); }
int device_power_subscribe_pre_state_changed_event(deviced_cb cb, void *data) { return deviced_subscribe(EV_PRE_STATE_CHANGED, cb, data); }
int device_power_unsubscribe_pre_state_changed_event(deviced_cb cb) { return deviced_unsubscribe(EV_PRE_STATE_CHANGED, cb); }
int device_power_subscribe_poweroff_event(deviced_cb cb, void *data) { return deviced_subscribe(EV_POWEROFF, cb, data); }
int device_power_unsubscribe_poweroff_event(deviced_cb cb) { return deviced_unsubscribe(EV_POWEROFF, cb); }
int device_power_subscribe_post_poweroff(deviced_cb cb, void *data) { return deviced_subscribe(EV_POST_POWEROFF, cb, data); }
int device_power_unsubscribe_post_poweroff(deviced_cb cb) { return deviced_unsubscribe(EV_POST_POWEROFF, cb); }
int device_power_subscribe_standby_event(deviced_cb cb, void *data) { return deviced_subscribe(EV_STANDBY, cb, data); }
int device_power_unsubscribe_standby_event(deviced_cb cb) { return deviced_unsubscribe(EV_STANDBY, cb); }
int device_power_subscribe_early_wakeup(deviced_cb cb, void *data) { return deviced_subscribe(EV_EARLY_WAKEUP, cb, data); }
int device_power_unsubscribe_early_wakeup(deviced_cb cb) { return deviced_unsubscribe(EV_EARLY_WAKEUP, cb); }
int device_power_subscribe_pre_wakeup(deviced_cb cb, void *data) { return deviced_subscribe(EV_PRE_WAKEUP, cb, data); }
int device_power_unsubscribe_pre_wakeup(deviced_cb cb) { return deviced_unsubscribe(EV_PRE_WAKEUP, cb); }
int device_power_subscribe_wakeup(deviced_cb cb, void *data) { return deviced_subscribe(EV_WAKEUP, cb, data); }
int device_power_unsubscribe_wakeup(deviced_cb cb) { return deviced_unsubscribe(EV_WAKEUP, cb); }
int device_power_subscribe_post_wakeup(deviced_cb cb, void *data) { return deviced_subscribe(EV_POST_WAKEUP, cb, data); }
int device_power_unsubscribe_post_wakeup(deviced_cb cb) { return deviced_unsubscribe(EV_POST_WAKEUP, cb); }
