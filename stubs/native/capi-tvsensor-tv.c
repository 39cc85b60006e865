/* Stand-in for the TV's sensor library (libcapi-tvsensor-tv): keeps the on/off state of the light,
 * sound and camera sensors; switching a sensor calls every registered activation callback with
 * its user data. Every sensor starts off. */
#include <stddef.h>

#define TV_SENSOR_COUNT 3
#define TV_SENSOR_MAX_CALLBACKS 16

typedef void (*tv_sensor_activation_cb)(void *user_data);

static int tv_sensor_active[TV_SENSOR_COUNT];
static tv_sensor_activation_cb tv_sensor_callbacks[TV_SENSOR_MAX_CALLBACKS];
static void *tv_sensor_callback_data[TV_SENSOR_MAX_CALLBACKS];

int tv_sensor_get_active_value(int sensor_type)
{
    if (sensor_type < 0 || sensor_type >= TV_SENSOR_COUNT)
        return 0;
    return tv_sensor_active[sensor_type];
}

int tv_sensor_set_active_value(int sensor_type, int on)
{
    if (sensor_type < 0 || sensor_type >= TV_SENSOR_COUNT)
        return 0;
    on = on ? 1 : 0;
    if (tv_sensor_active[sensor_type] != on) {
        tv_sensor_active[sensor_type] = on;
        for (int i = 0; i < TV_SENSOR_MAX_CALLBACKS; i++)
            if (tv_sensor_callbacks[i])
                tv_sensor_callbacks[i](tv_sensor_callback_data[i]);
    }
    return 1;
}

int tv_sensor_register_activation_callback(tv_sensor_activation_cb cb, void *user_data)
{
    if (!cb)
        return 0;
    for (int i = 0; i < TV_SENSOR_MAX_CALLBACKS; i++)
        if (tv_sensor_callbacks[i] == cb)
            return 0;
    for (int i = 0; i < TV_SENSOR_MAX_CALLBACKS; i++)
        if (!tv_sensor_callbacks[i]) {
            tv_sensor_callbacks[i] = cb;
            tv_sensor_callback_data[i] = user_data;
            return 1;
        }
    return 0;
}

int tv_sensor_unregister_activation_callback(tv_sensor_activation_cb cb)
{
    for (int i = 0; i < TV_SENSOR_MAX_CALLBACKS; i++)
        if (cb && tv_sensor_callbacks[i] == cb) {
            tv_sensor_callbacks[i] = NULL;
            tv_sensor_callback_data[i] = NULL;
            return 1;
        }
    return 0;
}
