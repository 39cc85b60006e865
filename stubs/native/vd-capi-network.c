/* Stand-in for the TV's libvd-capi-network (TV network extensions). It keeps the Wi-Fi module's
 * on/off state and the DNS server the job sets. No access point is joined, so an online check
 * answers "offline" through its callback, a moment later on a thread of its own, unless the
 * callback was unset before. Return codes: 0 done, -22 invalid parameter. */
#include <arpa/inet.h>
#include <pthread.h>
#include <stddef.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define VDNET_NONE 0
#define VDNET_INVALID_PARAMETER (-22)
#define VDNET_ADDRESS_FAMILY_IPV4 0
#define VDNET_ADDRESS_FAMILY_IPV6 1

typedef void (*vdnet_result_cb)(int result, void *user_data);

static int vdnet_wifi_enabled;
static char vdnet_dns[INET6_ADDRSTRLEN];

int wifi_set_enable_vd(int set)
{
    vdnet_wifi_enabled = set != 0;
    return VDNET_NONE;
}

int wifi_get_enable_vd(int *state)
{
    if (!state)
        return VDNET_INVALID_PARAMETER;
    *state = vdnet_wifi_enabled;
    return VDNET_NONE;
}

static pthread_mutex_t vdnet_lock = PTHREAD_MUTEX_INITIALIZER;
static unsigned vdnet_wifi_async_generation;
static unsigned vdnet_connection_async_generation;

struct vdnet_pending {
    vdnet_result_cb callback;
    void *user_data;
    unsigned *generation_of;
    unsigned generation;
};

static void *vdnet_online_answer(void *arg)
{
    struct vdnet_pending *pending = arg;
    int current;
    usleep(100000);
    pthread_mutex_lock(&vdnet_lock);
    current = pending->generation == *pending->generation_of;
    pthread_mutex_unlock(&vdnet_lock);
    if (current)
        pending->callback(0, pending->user_data);
    free(pending);
    return NULL;
}

static int vdnet_online_async(unsigned *generation_of, void *connection, vdnet_result_cb callback, void *user_data)
{
    pthread_t thread;
    struct vdnet_pending *pending;
    if (!connection || !callback)
        return VDNET_INVALID_PARAMETER;
    pending = malloc(sizeof(*pending));
    pending->callback = callback;
    pending->user_data = user_data;
    pending->generation_of = generation_of;
    pthread_mutex_lock(&vdnet_lock);
    pending->generation = *generation_of;
    pthread_mutex_unlock(&vdnet_lock);
    if (pthread_create(&thread, NULL, vdnet_online_answer, pending) != 0) {
        free(pending);
        return VDNET_INVALID_PARAMETER;
    }
    pthread_detach(thread);
    return VDNET_NONE;
}

int wifi_get_is_online_async(void *connection, vdnet_result_cb callback, void *user_data)
{
    return vdnet_online_async(&vdnet_wifi_async_generation, connection, callback, user_data);
}

int connection_get_is_online_async(void *connection, vdnet_result_cb callback, void *user_data)
{
    return vdnet_online_async(&vdnet_connection_async_generation, connection, callback, user_data);
}

int connection_unset_async_cb(void *connection)
{
    if (!connection)
        return VDNET_INVALID_PARAMETER;
    pthread_mutex_lock(&vdnet_lock);
    vdnet_connection_async_generation++;
    pthread_mutex_unlock(&vdnet_lock);
    return VDNET_NONE;
}

int wifi_ap_unset_async_cb(void *connection)
{
    if (!connection)
        return VDNET_INVALID_PARAMETER;
    pthread_mutex_lock(&vdnet_lock);
    vdnet_wifi_async_generation++;
    pthread_mutex_unlock(&vdnet_lock);
    return VDNET_NONE;
}

int connection_change_dns_server(void *connection, int address_family, const char *dns)
{
    unsigned char addr[sizeof(struct in6_addr)];
    int af = address_family == VDNET_ADDRESS_FAMILY_IPV4 ? AF_INET
           : address_family == VDNET_ADDRESS_FAMILY_IPV6 ? AF_INET6 : -1;
    if (!connection || af < 0 || !dns || inet_pton(af, dns, addr) != 1)
        return VDNET_INVALID_PARAMETER;
    strncpy(vdnet_dns, dns, sizeof(vdnet_dns) - 1);
    return VDNET_NONE;
}

int connection_restore_dns_server(void *connection)
{
    if (!connection)
        return VDNET_INVALID_PARAMETER;
    vdnet_dns[0] = 0;
    return VDNET_NONE;
}
