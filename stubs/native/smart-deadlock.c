/* Stand-in for the platform's libsmart-deadlock (the watchdog a service registers with and notifies
 * in time, else the platform restarts it): registration succeeds and keeps the timeout; a notify
 * counts as one while registered. Nothing restarts the process here. */
#include <pthread.h>

static pthread_mutex_t watchdog_lock = PTHREAD_MUTEX_INITIALIZER;
static int watchdog_timeout;
static unsigned long watchdog_notifies;

int smart_deadlock_register_watchdog_service(int time)
{
    if (time <= 0)
        return -1;
    pthread_mutex_lock(&watchdog_lock);
    watchdog_timeout = time;
    pthread_mutex_unlock(&watchdog_lock);
    return 0;
}

int smart_deadlock_watchdog_notify(void)
{
    int ret;
    pthread_mutex_lock(&watchdog_lock);
    ret = watchdog_timeout > 0 ? 0 : -1;
    if (ret == 0)
        watchdog_notifies++;
    pthread_mutex_unlock(&watchdog_lock);
    return ret;
}
