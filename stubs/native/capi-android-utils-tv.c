/* Stand-in for the TV's Android utility library (multi-view allow list, app management channel):
 * no Android app is installed, so the allow list is empty. */
#include <stdlib.h>

int au_get_android_multiview_support_apps(void **list, int *count)
{
    *list = NULL;
    *count = 0;
    return 0;
}

int au_is_multiview_support_android_app(const char *appid)
{
    return 0;
}

int au_free_multiview_app_info(void *list)
{
    free(list);
    return 0;
}
