/* Stand-in for the platform's libhdmicec-api (the TV's HDMI-CEC link): no CEC device is connected
 * to this machine. The proxy opens and closes; a signal handler subscribed is kept until it is
 * unsubscribed (no device ever raises one); the device queries answer "none" (0), except that a
 * device is the active source while the setting TV_CEC_ACTIVE_SOURCE is 1, and a command to the
 * receiver fails (-1). */
#include <pthread.h>
#include <stddef.h>
#include <stdlib.h>
#include <string.h>

#define CEC_SIGNAL_MAX 16

typedef void (*cec_signal_handler_cb)(void *signal_message, void *user_data);

static pthread_mutex_t cec_lock = PTHREAD_MUTEX_INITIALIZER;
static int cec_proxy_open;
static cec_signal_handler_cb cec_handlers[CEC_SIGNAL_MAX];
static void *cec_user_data[CEC_SIGNAL_MAX];

void cec_init_proxy(void)
{
    pthread_mutex_lock(&cec_lock);
    cec_proxy_open = 1;
    pthread_mutex_unlock(&cec_lock);
}

void cec_close_proxy(void)
{
    pthread_mutex_lock(&cec_lock);
    cec_proxy_open = 0;
    pthread_mutex_unlock(&cec_lock);
}

int cec_subscribe_signal(int signal_id, cec_signal_handler_cb cb, void *user_data)
{
    if (signal_id < 0 || signal_id >= CEC_SIGNAL_MAX || !cb)
        return -1;
    pthread_mutex_lock(&cec_lock);
    cec_handlers[signal_id] = cb;
    cec_user_data[signal_id] = user_data;
    pthread_mutex_unlock(&cec_lock);
    return 0;
}

int cec_unsubscribe_signal(int signal_id)
{
    int ret = -1;
    if (signal_id < 0 || signal_id >= CEC_SIGNAL_MAX)
        return -1;
    pthread_mutex_lock(&cec_lock);
    if (cec_handlers[signal_id]) {
        cec_handlers[signal_id] = NULL;
        cec_user_data[signal_id] = NULL;
        ret = 0;
    }
    pthread_mutex_unlock(&cec_lock);
    return ret;
}

int cec_has_active_source(void)
{
    const char *set = getenv("TV_CEC_ACTIVE_SOURCE");
    return set && strcmp(set, "1") == 0;
}
int cec_is_only_receiver_connected(int hdmi_port) { return 0; }
int cec_is_second_depth_available(void) { return 0; }
int cec_is_receiver_available(void) { return 0; }
int cec_set_receiver_on(void) { return -1; }
