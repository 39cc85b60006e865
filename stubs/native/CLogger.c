/* Stand-in for the TV's event logger library (libCLogger): an added event is passed to the
 * registered verification callbacks and counted; an asynchronous add answers its callback at
 * once. No report is sent anywhere. */
#include <stdlib.h>

#define CLOGGER_MAX_CALLBACKS 16
#define CLOGGER_NONE 1
#define CLOGGER_INVALID_ARGUMENT (-1)

typedef void (*clogger_verification_cb)(const char *service, const char *event, const char *category, const char *description);
typedef void (*clogger_user_cb)(int error, void *data);

static clogger_verification_cb clogger_verifiers[CLOGGER_MAX_CALLBACKS];
static int clogger_events;

int AddEventLogSync(const char *service, const char *event, const char *category, const char *description)
{
    if (!service || !event)
        return CLOGGER_INVALID_ARGUMENT;
    for (int i = 0; i < CLOGGER_MAX_CALLBACKS; i++)
        if (clogger_verifiers[i])
            clogger_verifiers[i](service, event, category, description);
    clogger_events++;
    return CLOGGER_NONE;
}

void AddEventLogAsync(const char *service, const char *event, const char *category, const char *description, clogger_user_cb cb, void *data)
{
    int ret = AddEventLogSync(service, event, category, description);
    if (cb)
        cb(ret, data);
}

void UnregisterClientCallback(clogger_user_cb cb)
{
}

void AddVerificationCallback(clogger_verification_cb cb)
{
    for (int i = 0; i < CLOGGER_MAX_CALLBACKS; i++)
        if (clogger_verifiers[i] == cb)
            return;
    for (int i = 0; i < CLOGGER_MAX_CALLBACKS; i++)
        if (!clogger_verifiers[i]) {
            clogger_verifiers[i] = cb;
            return;
        }
}

void RemoveVerificationCallback(clogger_verification_cb cb)
{
    for (int i = 0; i < CLOGGER_MAX_CALLBACKS; i++)
        if (clogger_verifiers[i] == cb)
            clogger_verifiers[i] = NULL;
}
