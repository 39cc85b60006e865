/* Stand-in for the TV's hybrid broadcast provider library libslive-provider: no provider
 * service runs, so every remote call gives no result. The event callback and the subscribed
 * events are kept; tvnative_slive_emit_event raises an event the way the provider does, when
 * it is subscribed. */
#include <stddef.h>

#define SLIVE_MAX_EVENTS 64

typedef void (*slive_event_cb)(int event, int param1, int param2, int param3);

static slive_event_cb slive_callback;
static int slive_events[SLIVE_MAX_EVENTS];
static int slive_event_count;

void RegisterSliveCallBack(slive_event_cb callback)
{
    slive_callback = callback;
}

void *Call(const char *function_code, const char *input)
{
    return NULL;
}

void DisposeCallResult(void *result)
{
}

int SubscribeSliveEvent(int event)
{
    for (int i = 0; i < slive_event_count; i++)
        if (slive_events[i] == event)
            return 0;
    if (slive_event_count >= SLIVE_MAX_EVENTS)
        return -1;
    slive_events[slive_event_count++] = event;
    return 0;
}

int UnSubsribeSliveEvent(int event)
{
    for (int i = 0; i < slive_event_count; i++) {
        if (slive_events[i] == event) {
            slive_events[i] = slive_events[--slive_event_count];
            return 0;
        }
    }
    return -1;
}

/* Answers 1 when the event reached the callback. */
int tvnative_slive_emit_event(int event, int param1, int param2, int param3)
{
    for (int i = 0; i < slive_event_count; i++) {
        if (slive_events[i] == event && slive_callback) {
            slive_callback(event, param1, param2, param3);
            return 1;
        }
    }
    return 0;
}
