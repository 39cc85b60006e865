/* Stand-in for the platform's libaul (application utility library): no other application runs,
 * so requests about one fail; the window event listener is kept. */
#include <stdlib.h>

typedef void (*aul_window_event_cb)(const char *event, const char *appid, int wid, int pid, void *data);

static aul_window_event_cb aul_window_cb;

int aul_window_register_event_cb(aul_window_event_cb cb, void *data)
{
    if (!cb)
        return -22;
    aul_window_cb = cb;
    return 0;
}

int aul_window_deregister_event_cb(void)
{
    aul_window_cb = NULL;
    return 0;
}

int aul_app_get_last_caller_pid(int pid)
{
    return -2;
}

int aul_pause_app(const char *appid)
{
    return -2;
}

int aul_set_process_group(int owner_pid, int child_pid)
{
    return -2;
}
