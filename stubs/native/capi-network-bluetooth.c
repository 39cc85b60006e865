/* Stand-in for the platform's libcapi-network-bluetooth (the base Bluetooth API): the adapter is
 * off until bt_adapter_enable turns it on; bt_adapter_get_state answers the state kept. */
#define BT_ADAPTER_DISABLED 0
#define BT_ADAPTER_ENABLED 1
#define BT_ERROR_INVALID_PARAMETER -22

static int bt_adapter_state = BT_ADAPTER_DISABLED;

int bt_adapter_enable(void)
{
    bt_adapter_state = BT_ADAPTER_ENABLED;
    return 0;
}

int bt_adapter_get_state(int *adapter_state)
{
    if (!adapter_state)
        return BT_ERROR_INVALID_PARAMETER;
    *adapter_state = bt_adapter_state;
    return 0;
}
