/* Stand-in for the TV's web app service launcher (libwas_launcher_api): no web runtime runs
 * here, so no app is showing or running. A launch request needs an app control handle (the
 * platform stand-in's carries none) and is refused as an invalid parameter; terminating an app
 * that isn't running fails. */
#include <stddef.h>

char *tvnative_strdup(const char *s);

typedef void (*was_app_notify_cb)(const char *app_id, unsigned int type, int progress, int result, void *user_data);

#define WAS_INVALID_PARAMETER -22

int was_launch_app_exten(void *app_control, was_app_notify_cb cb, void *user_data)
{
    if (!app_control || !cb)
        return WAS_INVALID_PARAMETER;
    return -1;
}

int was_terminate_app(const char *id)
{
    return -1;
}

int was_get_current_showing_app(char **store_id)
{
    if (store_id)
        *store_id = NULL;
    return -1;
}
