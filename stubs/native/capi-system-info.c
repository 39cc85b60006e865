/* Stand-in for the platform's libcapi-system-info (the TV's model and feature information): this
 * machine is no TV and holds no such information, so every key answers
 * SYSTEM_INFO_ERROR_NOT_SUPPORTED with the value left 0, false or NULL, save the custom int, bool and
 * string keys and the numbered int, bool and string keys that TV_SYSTEM_INFO sets. */
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define SYSTEM_INFO_ERROR_NOT_SUPPORTED -1073741822

typedef struct {
    int value_num;
    int *value_list;
} system_info_value_array;

static int system_info_none(void *value, size_t size)
{
    char *p = value;
    while (p && size--)
        *p++ = 0;
    return SYSTEM_INFO_ERROR_NOT_SUPPORTED;
}

int system_info_get_platform_bool(const char *key, int *value) { return system_info_none(value, sizeof(*value)); }
int system_info_get_platform_int(const char *key, int *value) { return system_info_none(value, sizeof(*value)); }
int system_info_get_platform_double(const char *key, double *value) { return system_info_none(value, sizeof(*value)); }
int system_info_get_platform_string(const char *key, char **value) { return system_info_none(value, sizeof(*value)); }
/* The value of a custom (FMS) key set for this machine in TV_SYSTEM_INFO ("key=value;key=value..."):
 * the text after its '=' (running to the end of the variable), or NULL when the key is not set. */
static const char *system_info_custom(const char *key)
{
    const char *set = getenv("TV_SYSTEM_INFO");
    size_t len = key ? strlen(key) : 0;
    for (const char *p = set; p && *p && len; p = strchr(p, ';') ? strchr(p, ';') + 1 : NULL)
        if (strncmp(p, key, len) == 0 && p[len] == '=')
            return p + len + 1;
    return NULL;
}
/* A set value's text, up to the next ';'. */
static int system_info_text(const char *v, char **value)
{
    const char *end = strchr(v, ';');
    *value = end ? strndup(v, end - v) : strdup(v);
    return 0;
}
/* A custom int key set in TV_SYSTEM_INFO is answered with its value. */
int system_info_get_custom_int(const char *key, int *value)
{
    const char *v = system_info_custom(key);
    if (v) {
        *value = atoi(v);
        return 0;
    }
    return system_info_none(value, sizeof(*value));
}
/* A custom bool key set in TV_SYSTEM_INFO is answered true for "1" or "true". */
int system_info_get_custom_bool(const char *key, int *value)
{
    const char *v = system_info_custom(key);
    return v ? (*value = atoi(v) != 0 || strncmp(v, "true", 4) == 0, 0) : system_info_none(value, sizeof(*value));
}
int system_info_get_custom_double(const char *key, double *value) { return system_info_none(value, sizeof(*value)); }
/* A custom (FMS) string key set in TV_SYSTEM_INFO is answered with its text (up to the next ';'). */
int system_info_get_custom_string(const char *key, char **value)
{
    const char *v = system_info_custom(key);
    return v ? system_info_text(v, value) : system_info_none(value, sizeof(*value));
}
/* A numbered key (the TV's SystemInfoKeye) is set in TV_SYSTEM_INFO under its number, e.g. "42=1". */
static const char *system_info_numbered(unsigned int key)
{
    char name[16];
    snprintf(name, sizeof(name), "%u", key);
    return system_info_custom(name);
}
int system_info_get_value_int(unsigned int key, int *value)
{
    const char *v = system_info_numbered(key);
    return v ? (*value = atoi(v), 0) : system_info_none(value, sizeof(*value));
}
int system_info_get_value_bool(unsigned int key, int *value)
{
    const char *v = system_info_numbered(key);
    return v ? (*value = atoi(v) != 0 || strncmp(v, "true", 4) == 0, 0) : system_info_none(value, sizeof(*value));
}
int system_info_get_value_double(unsigned int key, double *value) { return system_info_none(value, sizeof(*value)); }
int system_info_get_value_string(unsigned int key, char **value)
{
    const char *v = system_info_numbered(key);
    return v ? system_info_text(v, value) : system_info_none(value, sizeof(*value));
}
int system_info_get_value_int_array(unsigned int key, system_info_value_array *value) { return system_info_none(value, sizeof(*value)); }
