/* Stand-in for the TV's libcapi-network-bluetooth-tv (the product Bluetooth extensions): no radio
 * is there, so no remote device ever reports. Settings are kept and read back; the callbacks set
 * are kept, and tvnative_bt_emit_* raise an event the way the native layer does, when its
 * callback is set (each answers 1 when the callback was called). */
#include <stdbool.h>
#include <stddef.h>
#include <stdint.h>

#define BT_ERROR_NONE 0
#define BT_ERROR_INVALID_PARAMETER -22

typedef void (*bt_max_device_connected_cb)(int result, const char *remote_address, void *user_data);
typedef void (*bt_avrcp_ct_volume_changed_cb)(uint16_t volume, void *user_data);
typedef void (*bt_avrcp_mute_state_changed_cb)(bool mute_status, void *user_data);
typedef struct { int avrcp_version; unsigned int supported_features; } bt_avrcp_remote_features_s;
typedef void (*bt_avrcp_remote_features_cb)(bt_avrcp_remote_features_s features, void *user_data);
typedef struct { const char *remote_address; int battery_level; } bt_hid_battery_status_info_s;
typedef void (*bt_hid_battery_status_received_cb)(bt_hid_battery_status_info_s *status, void *user_data);

static bool bt_lpm_mbr_mode;
static bt_max_device_connected_cb max_device_connected_cb;
static bt_avrcp_ct_volume_changed_cb avrcp_ct_volume_changed_cb;
static bt_avrcp_mute_state_changed_cb avrcp_mute_state_changed_cb;
static bt_avrcp_remote_features_cb avrcp_remote_features_cb;
static bt_hid_battery_status_received_cb hid_battery_status_received_cb;
static void *max_device_connected_cb_data, *avrcp_ct_volume_changed_cb_data, *avrcp_mute_state_changed_cb_data,
    *avrcp_remote_features_cb_data, *hid_battery_status_received_cb_data;

int bt_adapter_start_device_discovery_with_address(const char *remote_address)
{
    if (!remote_address || !*remote_address)
        return BT_ERROR_INVALID_PARAMETER;
    return BT_ERROR_NONE;
}

int bt_adapter_set_lpm_mbr_mode(bool enable)
{
    bt_lpm_mbr_mode = enable;
    return BT_ERROR_NONE;
}

int bt_adapter_get_lpm_mbr_mode(bool *enable)
{
    if (!enable)
        return BT_ERROR_INVALID_PARAMETER;
    *enable = bt_lpm_mbr_mode;
    return BT_ERROR_NONE;
}

#define BT_CALLBACK(name, type, field)                         \
    int bt_##name##_cb(type callback, void *user_data)         \
    {                                                          \
        if (!callback)                                         \
            return BT_ERROR_INVALID_PARAMETER;                 \
        field = callback;                                      \
        field##_data = user_data;                              \
        return BT_ERROR_NONE;                                  \
    }

BT_CALLBACK(adapter_set_max_device_connected, bt_max_device_connected_cb, max_device_connected_cb)
BT_CALLBACK(avrcp_ct_set_volume_changed, bt_avrcp_ct_volume_changed_cb, avrcp_ct_volume_changed_cb)
BT_CALLBACK(avrcp_set_mute_state_changed, bt_avrcp_mute_state_changed_cb, avrcp_mute_state_changed_cb)
BT_CALLBACK(avrcp_set_remote_features, bt_avrcp_remote_features_cb, avrcp_remote_features_cb)
BT_CALLBACK(hid_set_battery_status_received, bt_hid_battery_status_received_cb, hid_battery_status_received_cb)

int bt_adapter_unset_max_device_connected_cb(void) { max_device_connected_cb = NULL; return BT_ERROR_NONE; }
int bt_avrcp_ct_unset_volume_changed_cb(void) { avrcp_ct_volume_changed_cb = NULL; return BT_ERROR_NONE; }
int bt_avrcp_unset_mute_state_changed_cb(void) { avrcp_mute_state_changed_cb = NULL; return BT_ERROR_NONE; }
int bt_avrcp_unset_remote_features_cb(void) { avrcp_remote_features_cb = NULL; return BT_ERROR_NONE; }
int bt_hid_unset_battery_status_received_cb(void) { hid_battery_status_received_cb = NULL; return BT_ERROR_NONE; }

int tvnative_bt_emit_max_device_connected(int result, const char *remote_address)
{
    if (!max_device_connected_cb)
        return 0;
    max_device_connected_cb(result, remote_address, max_device_connected_cb_data);
    return 1;
}

int tvnative_bt_emit_avrcp_ct_volume_changed(uint16_t volume)
{
    if (!avrcp_ct_volume_changed_cb)
        return 0;
    avrcp_ct_volume_changed_cb(volume, avrcp_ct_volume_changed_cb_data);
    return 1;
}

int tvnative_bt_emit_avrcp_mute_state_changed(bool mute_status)
{
    if (!avrcp_mute_state_changed_cb)
        return 0;
    avrcp_mute_state_changed_cb(mute_status, avrcp_mute_state_changed_cb_data);
    return 1;
}

int tvnative_bt_emit_avrcp_remote_features(int avrcp_version, unsigned int supported_features)
{
    bt_avrcp_remote_features_s features = { avrcp_version, supported_features };
    if (!avrcp_remote_features_cb)
        return 0;
    avrcp_remote_features_cb(features, avrcp_remote_features_cb_data);
    return 1;
}

int tvnative_bt_emit_hid_battery_status(const char *remote_address, int battery_level)
{
    bt_hid_battery_status_info_s status = { remote_address, battery_level };
    if (!hid_battery_status_received_cb)
        return 0;
    hid_battery_status_received_cb(&status, hid_battery_status_received_cb_data);
    return 1;
}
