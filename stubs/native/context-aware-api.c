/* Stand-in for the TV's context-aware service library libcontext-aware-api (the viewing-history
 * service that ranks the channels watched most or last): no such service keeps a history on this
 * machine, so its channel lists are empty (GetChannelList answers none, which the callers take as
 * "no list"). The chosen source and model and the channel-change callback are kept as set.
 * (Starting and stopping the service: context-aware.c.) */
#include <stddef.h>

typedef void (*cs_channel_callback)(int event_type, const char *event_data, int event_size, void *user_data);

static cs_channel_callback cs_callback;
static void *cs_user_data;
static int cs_source, cs_model;

/* The first screen's actions are what the service would learn from: none is kept. */
void CS_SetFirstscreenAction(const char *component_id, const char *json_data) { }

int CS_RegisterChannelCallback(cs_channel_callback callback, void *user_data)
{
    cs_callback = callback;
    cs_user_data = user_data;
    return 1;
}

int CS_UnRegisterChannelCallback(void)
{
    cs_callback = NULL;
    cs_user_data = NULL;
    return 1;
}

int CS_SetSourceAndModel(int source, int model)
{
    cs_source = source;
    cs_model = model;
    return 1;
}

int CS_GetSourceAndModel(int *source, int *model)
{
    if (source)
        *source = cs_source;
    if (model)
        *model = cs_model;
    return 1;
}

char *CS_GetChannelList(int *size)
{
    if (size)
        *size = 0;
    return NULL;
}
