/* Stand-in for the TV's app operation library: keeps the current app set for each operation;
 * no app runs and no default app is known. */
#include <stdlib.h>
#include <string.h>

char *tvnative_strdup(const char *s);

#define APPOP_MAX 32

static struct { char *operation; char *appid; } appop_current[APPOP_MAX];

static int appop_find(const char *operation)
{
    for (int i = 0; i < APPOP_MAX; i++)
        if (appop_current[i].operation && strcmp(appop_current[i].operation, operation) == 0)
            return i;
    return -1;
}

int app_operation_get_status(const char *operation) { return -1; }
int app_operation_get_pid(const char *operation) { return -1; }
int app_operation_is_running(const char *operation) { return 0; }
int app_operation_is_valid_operation(const char *operation) { return operation && appop_find(operation) >= 0 ? 1 : 0; }

int app_operation_set_current_app(const char *operation, const char *appid)
{
    if (!operation || !appid)
        return -22;
    int i = appop_find(operation);
    for (int j = 0; i < 0 && j < APPOP_MAX; j++)
        if (!appop_current[j].operation)
            i = j;
    if (i < 0)
        return -12;
    if (!appop_current[i].operation)
        appop_current[i].operation = strdup(operation);
    free(appop_current[i].appid);
    appop_current[i].appid = strdup(appid);
    return 0;
}

int app_operation_reset_current_app(const char *operation)
{
    int i = operation ? appop_find(operation) : -1;
    if (i < 0)
        return -2;
    free(appop_current[i].operation);
    free(appop_current[i].appid);
    appop_current[i].operation = appop_current[i].appid = NULL;
    return 0;
}

int app_operation_get_current_app(const char *operation, char **appid)
{
    int i = operation ? appop_find(operation) : -1;
    *appid = i < 0 ? NULL : tvnative_strdup(appop_current[i].appid);
    return i < 0 ? -2 : 0;
}

int app_operation_get_default_app(const char *operation, char **appid)
{
    *appid = NULL;
    return -2;
}
