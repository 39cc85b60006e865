/* Stand-in for the platform's libep-system-api (the signage panel's input sources). The inputs
 * present are read on each check from the environment variable EP_SOURCES: a comma-separated list
 * of source numbers (unset or "": none, as this machine has no input). The source set per profile
 * is read back; before any is set, reading it fails (-1). */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define EP_PROFILES 4

static pthread_mutex_t ep_lock = PTHREAD_MUTEX_INITIALIZER;
static int ep_source_set[EP_PROFILES];
static int ep_source_value[EP_PROFILES];

int ep_source_check_source_existed(int nSource)
{
    const char *p = getenv("EP_SOURCES");
    while (p && *p) {
        char *end;
        long v = strtol(p, &end, 10);
        if (end != p && v == nSource)
            return 0;
        p = strchr(p, ',');
        if (p)
            p++;
    }
    return -1;
}

int ep_source_get_source(int *nSource, int nProfileType, int nCallerType)
{
    int ret = -1;
    if (!nSource || nProfileType < 0 || nProfileType >= EP_PROFILES)
        return -1;
    pthread_mutex_lock(&ep_lock);
    if (ep_source_set[nProfileType]) {
        *nSource = ep_source_value[nProfileType];
        ret = 0;
    }
    pthread_mutex_unlock(&ep_lock);
    return ret;
}

int ep_source_set_source(int nSource, int nProfileType, int nBannerType, int nCallerType, const char *strServiceId)
{
    if (nProfileType < 0 || nProfileType >= EP_PROFILES || ep_source_check_source_existed(nSource) != 0)
        return -1;
    pthread_mutex_lock(&ep_lock);
    ep_source_value[nProfileType] = nSource;
    ep_source_set[nProfileType] = 1;
    pthread_mutex_unlock(&ep_lock);
    return 0;
}
