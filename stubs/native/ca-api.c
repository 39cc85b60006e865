/* Stand-in for the TV's libca-api (conditional access: the operator's CAM card). No CAM is inserted
 * in this machine: no operator profile is installed, no operator application is announced and an
 * ask-release finds no card. Signal subscribers and their subscriptions are kept; no CAM sends
 * signals. */
#include <stdlib.h>

#define CA_SIGNAL_TYPES 32

struct ca_op_app_info {
    char *application_url;
    _Bool must_be_connected;
};

struct ca_sig_sub {
    void *callback;
    unsigned subscribed;
};

int ca_general_send_ask_release(void)
{
    return 0;
}

int ca_op_profile_get_installed_operator_profiles_v2(void **op_data, int *number_of_profiles)
{
    if (!op_data || !number_of_profiles)
        return 0;
    *op_data = NULL;
    *number_of_profiles = 0;
    return 1;
}

void ca_op_profile_release_installed_operator_profiles_mem_v2(void *op_data, int number_of_profiles)
{
    free(op_data);
}

void ca_op_app_get_info(int type, struct ca_op_app_info *info)
{
    if (!info)
        return;
    info->application_url = NULL;
    info->must_be_connected = 0;
}

void ca_op_app_release_info_mem(struct ca_op_app_info info)
{
    free(info.application_url);
}

void *ca_sig_sub_create(void *callback)
{
    struct ca_sig_sub *sub;
    if (!callback)
        return NULL;
    sub = calloc(1, sizeof(*sub));
    sub->callback = callback;
    return sub;
}

void ca_sig_sub_release(struct ca_sig_sub *sub)
{
    free(sub);
}

int ca_sig_subscribe(struct ca_sig_sub *sub, int type, void *prvdata, int profile_id, unsigned short screen_id)
{
    if (!sub || type < 0 || type >= CA_SIGNAL_TYPES)
        return 0;
    sub->subscribed |= 1u << type;
    return 1;
}

int ca_sig_unsubscribe(struct ca_sig_sub *sub, int type, int profile_id, unsigned short screen_id)
{
    if (!sub || type < 0 || type >= CA_SIGNAL_TYPES || !(sub->subscribed & (1u << type)))
        return 0;
    sub->subscribed &= ~(1u << type);
    return 1;
}
