/* Stand-in for the TV's libcapi-network-p2p-legacy (Wi-Fi P2P legacy hotspot). It keeps the
 * activation state and the group settings the job stores; results are called back at once. The
 * TV has no P2P radio here, so no peer joins: a connect attempt ends in a time-out, and the
 * addresses and the connected AP answer "no data". */
#include <stdlib.h>
#include <string.h>

#define P2P_NONE 0
#define P2P_NOT_PERMITTED (-1)
#define P2P_INVALID_PARAMETER (-22)
#define P2P_NO_DATA (-61)
#define P2P_CONNECTION_TIMEOUT (-110)
#define P2P_NOT_INITIALIZED (-29753343)
#define P2P_ALREADY_DONE (-29753341)

enum { P2P_DEACTIVATED = 0, P2P_ACTIVATING = 3, P2P_ACTIVATED = 4, P2P_CONNECTING = 6 };

typedef void (*p2p_legacy_result_cb)(int result, void *user_data);

static int p2p_initialized;
static int p2p_state = P2P_DEACTIVATED;
static int p2p_ap;
static char *p2p_ssid, *p2p_passphrase;
static int p2p_security, p2p_frequency;
static p2p_legacy_result_cb p2p_state_cb;
static void *p2p_state_data;

static void p2p_set_state(int state)
{
    p2p_state = state;
    if (p2p_state_cb)
        p2p_state_cb(state, p2p_state_data);
}

int p2p_legacy_initialize(void)
{
    if (p2p_initialized)
        return P2P_ALREADY_DONE;
    p2p_initialized = 1;
    return P2P_NONE;
}

int p2p_legacy_deinitialize(void)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    p2p_initialized = 0;
    p2p_state = P2P_DEACTIVATED;
    p2p_state_cb = NULL;
    return P2P_NONE;
}

int p2p_legacy_activate(p2p_legacy_result_cb callback, void *user_data)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    if (p2p_state == P2P_ACTIVATED)
        return P2P_ALREADY_DONE;
    p2p_set_state(P2P_ACTIVATING);
    p2p_set_state(P2P_ACTIVATED);
    if (callback)
        callback(P2P_NONE, user_data);
    return P2P_NONE;
}

int p2p_legacy_deactivate(void)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    if (p2p_state == P2P_DEACTIVATED)
        return P2P_ALREADY_DONE;
    p2p_set_state(P2P_DEACTIVATED);
    return P2P_NONE;
}

int p2p_legacy_get_status(int *status)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    if (!status)
        return P2P_INVALID_PARAMETER;
    *status = p2p_state;
    return P2P_NONE;
}

static int p2p_no_data(char **out)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    if (!out)
        return P2P_INVALID_PARAMETER;
    *out = NULL;
    return P2P_NO_DATA;
}

int p2p_legacy_get_mac(char **mac) { return p2p_no_data(mac); }
int p2p_legacy_get_ip(char **ip) { return p2p_no_data(ip); }
int p2p_legacy_get_subnet_mask(char **subnet) { return p2p_no_data(subnet); }
int p2p_legacy_get_gateway(char **gateway) { return p2p_no_data(gateway); }
int p2p_legacy_get_connected_ap(char **ap) { return p2p_no_data(ap); }

int p2p_legacy_set_state_changed_cb(p2p_legacy_result_cb callback, void *user_data)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    if (!callback)
        return P2P_INVALID_PARAMETER;
    p2p_state_cb = callback;
    p2p_state_data = user_data;
    return P2P_NONE;
}

int p2p_legacy_unset_state_changed_cb(void)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    p2p_state_cb = NULL;
    return P2P_NONE;
}

int p2p_legacy_connect(p2p_legacy_result_cb callback, void *user_data)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    if (p2p_state != P2P_ACTIVATED)
        return P2P_NOT_PERMITTED;
    p2p_set_state(P2P_CONNECTING);
    p2p_set_state(P2P_ACTIVATED);
    if (callback)
        callback(P2P_CONNECTION_TIMEOUT, user_data);
    return P2P_NONE;
}

int p2p_legacy_disconnect(void)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    return p2p_state == P2P_ACTIVATED ? P2P_ALREADY_DONE : P2P_NOT_PERMITTED;
}

int p2p_legacy_init_ap(void)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    p2p_ap = 1;
    return P2P_NONE;
}

int p2p_legacy_deinit_ap(void)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    if (!p2p_ap)
        return P2P_ALREADY_DONE;
    p2p_ap = 0;
    return P2P_NONE;
}

static int p2p_store(char **field, const char *value)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    if (!value || !*value)
        return P2P_INVALID_PARAMETER;
    free(*field);
    *field = strdup(value);
    return P2P_NONE;
}

int p2p_legacy_set_ssid(const char *ssid) { return p2p_store(&p2p_ssid, ssid); }
int p2p_legacy_set_passphrase(const char *passphrase) { return p2p_store(&p2p_passphrase, passphrase); }

int p2p_legacy_set_security_type(int security)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    if (security < 0 || security >= 6)
        return P2P_INVALID_PARAMETER;
    p2p_security = security;
    return P2P_NONE;
}

int p2p_legacy_set_frequency(int frequency)
{
    if (!p2p_initialized)
        return P2P_NOT_INITIALIZED;
    if (frequency <= 0)
        return P2P_INVALID_PARAMETER;
    p2p_frequency = frequency;
    return P2P_NONE;
}
