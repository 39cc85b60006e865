/* Stand-in for the platform's libcynara-client (privilege checks). The grants are read on each
 * check from the environment variable CYNARA_GRANTS: a comma-separated list of privilege names
 * ("*" grants every one, "" none; "-name" denies that one whatever else the list grants). Unset,
 * every privilege is granted, as the TV's platform-signed apps hold theirs. */
#include <stdlib.h>
#include <string.h>

#define CYNARA_API_ACCESS_ALLOWED 2
#define CYNARA_API_ACCESS_DENIED 1
#define CYNARA_API_SUCCESS 0
#define CYNARA_API_INVALID_PARAM -4

struct cynara {
    int open;
};

int cynara_initialize(struct cynara **p_cynara, const void *conf)
{
    if (!p_cynara)
        return CYNARA_API_INVALID_PARAM;
    *p_cynara = calloc(1, sizeof(struct cynara));
    (*p_cynara)->open = 1;
    return CYNARA_API_SUCCESS;
}

int cynara_finish(struct cynara *p_cynara)
{
    if (!p_cynara)
        return CYNARA_API_INVALID_PARAM;
    free(p_cynara);
    return CYNARA_API_SUCCESS;
}

static int cynara_granted(const char *grants, const char *privilege)
{
    size_t len = strlen(privilege);
    const char *p = grants;
    int granted = 0;
    while (*p) {
        const char *end = strchr(p, ',');
        size_t n = end ? (size_t)(end - p) : strlen(p);
        if (n == len + 1 && *p == '-' && strncmp(p + 1, privilege, len) == 0)
            return 0;
        if ((n == 1 && *p == '*') || (n == len && strncmp(p, privilege, n) == 0))
            granted = 1;
        if (!end)
            break;
        p = end + 1;
    }
    return granted;
}

int cynara_check(struct cynara *p_cynara, const char *client, const char *client_session,
                 const char *user, const char *privilege)
{
    const char *grants;
    if (!p_cynara || !client || !client_session || !user || !privilege)
        return CYNARA_API_INVALID_PARAM;
    grants = getenv("CYNARA_GRANTS");
    if (!grants || cynara_granted(grants, privilege))
        return CYNARA_API_ACCESS_ALLOWED;
    return CYNARA_API_ACCESS_DENIED;
}
