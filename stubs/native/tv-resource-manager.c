/* Stand-in for the platform's libtv-resource-manager (the TV's hardware resource manager: scalers,
 * graphic plane). No other process holds a device here, so every device answers free; a state
 * change subscription is accepted (no state ever changes, so it is never called). */
#define RM_OK 0
#define RM_ERROR -1
#define RM_RSC_STATE_FREE 0

typedef void (*rm_resource_state_change_cb)(void *state, void *data);

int rm_get_resource_state(int rsc_id, int *state)
{
    if (!state)
        return RM_ERROR;
    *state = RM_RSC_STATE_FREE;
    return RM_OK;
}

int rm_subscribe_resource_state_change(int category, rm_resource_state_change_cb cb, void *data)
{
    return cb ? RM_OK : RM_ERROR;
}

int rm_unsubscribe_resource_state_change(int category, rm_resource_state_change_cb cb)
{
    return cb ? RM_OK : RM_ERROR;
}
