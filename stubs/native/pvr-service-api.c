/* Stand-in for the TV's recording service library libpvr-service-api: nothing records on this
 * machine. Callbacks for the events reported to other applications are kept, and
 * tvnative_pvr_emit_to_other_apps raises such an event the way the service would. */
#include <stdint.h>

#define PVR_MAX_CALLBACKS 16

struct pvr_result_third {
    uint32_t method;
    uint32_t cmd;
    uint32_t result;
    int32_t error_type;
    uint64_t service_id;
    uint64_t uid;
} __attribute__((packed));

typedef void (*pvr_result_third_cb)(struct pvr_result_third result, void *user_data);

static pvr_result_third_cb pvr_other_apps_cbs[PVR_MAX_CALLBACKS];
static void *pvr_other_apps_data[PVR_MAX_CALLBACKS];

int svc_pvr_register_to_other_apps_cb(pvr_result_third_cb func, void *user_data)
{
    if (!func)
        return -1;
    for (int i = 0; i < PVR_MAX_CALLBACKS; i++) {
        if (!pvr_other_apps_cbs[i]) {
            pvr_other_apps_cbs[i] = func;
            pvr_other_apps_data[i] = user_data;
            return 0;
        }
    }
    return -1;
}

int svc_pvr_unregister_to_other_apps_cb(pvr_result_third_cb func)
{
    for (int i = 0; i < PVR_MAX_CALLBACKS; i++) {
        if (pvr_other_apps_cbs[i] == func) {
            pvr_other_apps_cbs[i] = 0;
            pvr_other_apps_data[i] = 0;
            return 0;
        }
    }
    return -1;
}

int svc_pvr_is_recording_now(uint32_t *result)
{
    *result = 0;
    return 0;
}

int svc_pvr_is_ch_change_available_on_recording(uint64_t service_id, uint32_t *result)
{
    *result = 1;
    return 0;
}

/* Answers the number of callbacks reached. */
int tvnative_pvr_emit_to_other_apps(uint32_t method, uint32_t cmd, uint32_t result, int32_t error_type, uint64_t service_id, uint64_t uid)
{
    struct pvr_result_third event = { method, cmd, result, error_type, service_id, uid };
    int reached = 0;
    for (int i = 0; i < PVR_MAX_CALLBACKS; i++) {
        if (pvr_other_apps_cbs[i]) {
            pvr_other_apps_cbs[i](event, pvr_other_apps_data[i]);
            reached++;
        }
    }
    return reached;
}
