/* Stand-in for the TV's ComSS client library (libcomss-api): no terms error has occurred here,
 * so the error number and text are empty; no service has a target group tag (-4, "none"), and the
 * list of all target group tags is empty. */
#include <stddef.h>

char *tvnative_strdup(const char *s);

#define COMSS_ERROR_NO_DATA -4

int comss_get_term_error(char **error_num)
{
    if (!error_num)
        return -1;
    *error_num = tvnative_strdup("");
    return 0;
}

int comss_get_term_error_info(char **error_info)
{
    if (!error_info)
        return -1;
    *error_info = tvnative_strdup("");
    return 0;
}

int comss_get_target_group_tag_all(char **tags)
{
    if (!tags)
        return -1;
    *tags = tvnative_strdup("");
    return 0;
}

int comss_get_target_group_tag_by_service(const char *service_key, char **tag)
{
    if (tag)
        *tag = NULL;
    return service_key ? COMSS_ERROR_NO_DATA : -1;
}
