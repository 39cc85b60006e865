/* Stand-in for the TV's libVDCurl (server URIs and request header values for the apps' HTTP calls).
 * The server base comes from the setting VDCURL_SERVER (default http://127.0.0.1, this machine);
 * header values from VDCURL_DUID, VDCURL_INFOLINK_FIRMCODE and VDCURL_SMART_TV_CLIENT, the tokens
 * the TV holds for the server from VDCURL_ATOKEN and VDCURL_USER_TOKEN (unset: none, as on a TV
 * that holds none). Return codes as the caller checks them: >0 done, 0 none, <0 not
 * initialized. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define VDCURL_NONE 0
#define VDCURL_DONE 1
#define VDCURL_NOT_INITIALIZED (-29359871)
#define VDCURL_KEY_VALUE_SIZE 255
#define VDCURL_URI_SIZE 1024

static int vdcurl_initialized;

void initialize_vdcurl(void)
{
    vdcurl_initialized = 1;
}

void deinitialize_vdcurl(void)
{
    vdcurl_initialized = 0;
}

int get_querystring(const char *key, const char *value, char *querystring)
{
    if (!vdcurl_initialized)
        return VDCURL_NOT_INITIALIZED;
    if (!key || !*key || !querystring)
        return VDCURL_NONE;
    snprintf(querystring, VDCURL_URI_SIZE, "%s=%s", key, value ? value : "");
    return VDCURL_DONE;
}

int get_uri(const char *resourcelist, const char *querystring, char *uri)
{
    const char *server = getenv("VDCURL_SERVER");
    if (!vdcurl_initialized)
        return VDCURL_NOT_INITIALIZED;
    if (!resourcelist || !uri)
        return VDCURL_NONE;
    snprintf(uri, VDCURL_URI_SIZE, "%s%s%s", server && *server ? server : "http://127.0.0.1",
             resourcelist, querystring ? querystring : "");
    return VDCURL_DONE;
}

/* Writes the header name, and its value from the setting; none where the setting is unset. */
static int vdcurl_header(const char *name, const char *setting, char *key, char *value)
{
    const char *v = setting ? getenv(setting) : NULL;
    if (!vdcurl_initialized)
        return VDCURL_NOT_INITIALIZED;
    if (!key || !value)
        return VDCURL_NONE;
    snprintf(key, VDCURL_KEY_VALUE_SIZE, "%s", name);
    if (!v || !*v)
        return VDCURL_NONE;
    snprintf(value, VDCURL_KEY_VALUE_SIZE, "%s", v);
    return VDCURL_DONE;
}

int get_duid_value(char *key, char *value)
{
    return vdcurl_header("X-APP-DUID", "VDCURL_DUID", key, value);
}

int get_info_link_firm_code(char *key, char *value)
{
    return vdcurl_header("X-APP-INFOLINK-firmcode", "VDCURL_INFOLINK_FIRMCODE", key, value);
}

int get_atoken_value(char *key, char *value)
{
    return vdcurl_header("X-APP-ATOKEN", "VDCURL_ATOKEN", key, value);
}

int get_user_token_value(char *key, char *value)
{
    return vdcurl_header("Authorization", "VDCURL_USER_TOKEN", key, value);
}

int get_smart_tv_client(char *key, char *value)
{
    return vdcurl_header("X-SMARTTV-CLIENT", "VDCURL_SMART_TV_CLIENT", key, value);
}
