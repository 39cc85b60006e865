/* Stand-in for the TV's libdt-api (device tracker: scenario and operation records). It keeps the
 * last scenario started and counts the operations recorded; an empty id or an unknown scenario
 * type is refused. Return codes: 0 recorded, -1 refused. */
#include <string.h>

#define DT_OK 0
#define DT_REFUSED (-1)
#define DT_SCENARIO_TYPES 2

static char dt_last_scenario[128];
static int dt_last_scenario_type = -1;
static unsigned dt_operations;

static int dt_valid(const char *id, int sctype)
{
    return id && *id && sctype >= 0 && sctype < DT_SCENARIO_TYPES;
}

int CS_ST_START_CALL(const char *id, int sctype)
{
    if (!dt_valid(id, sctype))
        return DT_REFUSED;
    strncpy(dt_last_scenario, id, sizeof(dt_last_scenario) - 1);
    dt_last_scenario_type = sctype;
    return DT_OK;
}

int CS_ST_OPERATION_CALL(const char *id, int sctype)
{
    if (!dt_valid(id, sctype))
        return DT_REFUSED;
    dt_operations++;
    return DT_OK;
}

int CS_ST_OPERATION_CALL_INT(const char *id, int param, int sctype)
{
    return CS_ST_OPERATION_CALL(id, sctype);
}

int CS_ST_OPERATION_CALL_STRING(const char *id, const char *param, int sctype)
{
    if (!param)
        return DT_REFUSED;
    return CS_ST_OPERATION_CALL(id, sctype);
}
