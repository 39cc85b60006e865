/* Stand-in for the TV's channel provider library libchannel-provider (the tuner's channel table
 * as the channel list apps see it). The table comes from TV_CHANNELS: "id=major[-minor][,fav];..."
 * (e.g. "101=7-1;102=9,fav"); unset or empty, channel lists are not supported. TV_ANTENNAS lists the
 * antennas as "antennaMode:serviceMode;..." (0 air, 1 cable, 2 satellite); TV_CHANNEL_FEATURES the
 * supported features by number ("0,3": change number, search; the apps' Feature order).
 * The current channel starts at the table's first one (again when TV_CHANNELS changes); a tune of a listed channel makes it
 * current; the current category, antenna and sort mode keep what was set. Strings are handed
 * over malloc'd (the callers free them). */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define CP_MAX 256
#define CP_NONE 0xffffffffffffffffULL

struct cp_channel {
    unsigned long long id;
    int major, minor, fav;
};

static struct cp_channel cp_table[CP_MAX];
static int cp_count = -1;
static unsigned long long cp_current = CP_NONE;
static int cp_antenna[2] = { -1, -1 };
static int cp_sort;
static char *cp_category;

static char *cp_loaded;

/* (Re)reads the table when TV_CHANNELS is first read or has changed. */
static void cp_load(void)
{
    const char *p = getenv("TV_CHANNELS");
    if (cp_count >= 0 && (p ? cp_loaded && strcmp(p, cp_loaded) == 0 : !cp_loaded))
        return;
    free(cp_loaded);
    cp_loaded = p ? strdup(p) : NULL;
    cp_count = 0;
    cp_current = CP_NONE;
    while (p && *p && cp_count < CP_MAX) {
        struct cp_channel *c = &cp_table[cp_count];
        char *end;
        c->id = strtoull(p, &end, 10);
        c->minor = 0xffff;
        if (*end == '=') {
            c->major = (int)strtol(end + 1, &end, 10);
            if (*end == '-')
                c->minor = (int)strtol(end + 1, &end, 10);
            c->fav = strncmp(end, ",fav", 4) == 0;
            cp_count++;
        }
        p = strchr(p, ';') ? strchr(p, ';') + 1 : NULL;
    }
    if (cp_count > 0)
        cp_current = cp_table[0].id;
    const char *a = getenv("TV_ANTENNAS");
    if (a && *a)
        sscanf(a, "%d:%d", &cp_antenna[0], &cp_antenna[1]);
}

static char *cp_strdup(const char *s)
{
    char *r = malloc(strlen(s) + 1);
    strcpy(r, s);
    return r;
}

static struct cp_channel *cp_find(unsigned long long id)
{
    cp_load();
    for (int i = 0; i < cp_count; i++)
        if (cp_table[i].id == id)
            return &cp_table[i];
    return NULL;
}

static int cp_category_id(const char *json)
{
    const char *p = json ? strstr(json, "\"id\":") : NULL;
    return p ? atoi(p + 5) : 0;
}

/* The service ids of a category as a JSON array: all channels (id 1), the favourites (id 5). */
char *ChannelProvider_GetServices(const char *json)
{
    char buf[CP_MAX * 24] = "[";
    int id = cp_category_id(json);
    cp_load();
    for (int i = 0; i < cp_count; i++)
        if (id == 1 || (id == 5 && cp_table[i].fav))
            sprintf(buf + strlen(buf), "%s%llu", strlen(buf) > 1 ? "," : "", cp_table[i].id);
    return cp_strdup(strcat(buf, "]"));
}

char *ChannelProvider_GetChannelNumber(int channel_type, unsigned short major, unsigned short minor)
{
    char buf[16];
    if (minor == 0xffff)
        sprintf(buf, "%u", major);
    else
        sprintf(buf, "%u-%u", major, minor);
    return cp_strdup(buf);
}

/* The channel with this number (minor 0xffff: any minor), or all ones when there is none. */
unsigned long long ChannelProvider_GetChannelByMajorMinor(unsigned short major, unsigned short minor)
{
    cp_load();
    for (int i = 0; i < cp_count; i++)
        if (cp_table[i].major == major && (minor == 0xffff || cp_table[i].minor == minor))
            return cp_table[i].id;
    return CP_NONE;
}

char *ChannelProvider_GetMajorDisplay(unsigned short major)
{
    char buf[8];
    sprintf(buf, "%u", major);
    return cp_strdup(buf);
}

char *ChannelProvider_GetChannelLogo(unsigned long long service_id, int is_virtual) { return cp_strdup(""); }

int ChannelProvider_IsChannelListSupported(void) { cp_load(); return cp_count > 0; }
int ChannelProvider_IsSortOptionEnabled(void) { return 0; }
int ChannelProvider_IsEditingEnabled(void) { return 0; }
int ChannelProvider_GetRecordingMode(void) { return 0; }
int ChannelProvider_IsHospitality(void) { return 0; }
int ChannelProvider_IsRemoteChannelMode(void) { return 0; }
int ChannelProvider_GetLockMode(void) { return 0; }
int ChannelProvider_GetPreferredLanguage(void) { return 0; }
char ChannelProvider_GetMinorSeparator(void) { return '-'; }

int ChannelProvider_TuneChannel(unsigned long long service_id)
{
    if (!cp_find(service_id))
        return 0;
    cp_current = service_id;
    return 1;
}

/* The longest channel number of the table, in characters. */
int ChannelProvider_GetMaxChannelNumberLength(void)
{
    int max = 0;
    cp_load();
    for (int i = 0; i < cp_count; i++) {
        char buf[16];
        int n = cp_table[i].minor == 0xffff ? sprintf(buf, "%d", cp_table[i].major) : sprintf(buf, "%d-%d", cp_table[i].major, cp_table[i].minor);
        if (n > max)
            max = n;
    }
    return max;
}

int ChannelProvider_CheckSupportMinor(void)
{
    cp_load();
    for (int i = 0; i < cp_count; i++)
        if (cp_table[i].minor != 0xffff)
            return 1;
    return 0;
}

static const char *cp_antenna_json(char *buf, int antenna, int service)
{
    sprintf(buf, "{\"antennaMode\":%d,\"serviceMode\":%d}", antenna, service);
    return buf;
}

char *ChannelProvider_GetAntennaList(void)
{
    char buf[1024] = "[", one[64];
    const char *p = getenv("TV_ANTENNAS");
    int antenna, service;
    while (p && *p && sscanf(p, "%d:%d", &antenna, &service) == 2) {
        sprintf(buf + strlen(buf), "%s%s", strlen(buf) > 1 ? "," : "", cp_antenna_json(one, antenna, service));
        p = strchr(p, ';') ? strchr(p, ';') + 1 : NULL;
    }
    return cp_strdup(strcat(buf, "]"));
}

/* The text key of an antenna's name. */
char *ChannelProvider_GetAntennaName(int antenna_mode, int service_mode)
{
    static const char *names[] = { "SID_AIR_KR_DTV", "SID_CABLE_KR_DTV", "SID_SATELLITE" };
    return cp_strdup(antenna_mode >= 0 && antenna_mode < 3 ? names[antenna_mode] : "SID_ANTENNA_KR_AN");
}

void ChannelProvider_SetAntenna(int antenna_mode, int service_mode)
{
    cp_load();
    cp_antenna[0] = antenna_mode;
    cp_antenna[1] = service_mode;
}

char *ChannelProvider_GetAntenna(void)
{
    char buf[64];
    cp_load();
    return cp_strdup(cp_antenna_json(buf, cp_antenna[0], cp_antenna[1]));
}

int ChannelProvider_GetSortMode(void) { return cp_sort; }
void ChannelProvider_SetSortMode(int sort_mode) { cp_sort = sort_mode; }

unsigned long long ChannelProvider_GetCurrentServiceId(void) { cp_load(); return cp_current; }

void ChannelProvider_SetCurrentServiceId(unsigned long long service_id, int is_virtual)
{
    cp_load();
    cp_current = service_id;
}

char *ChannelProvider_GetCurrentCategory(void)
{
    return cp_strdup(cp_category ? cp_category : "{\"id\":1,\"subID\":0,\"eCategory\":0,\"categoryName\":\"All\"}");
}

void ChannelProvider_SetCurrentCategory(const char *json)
{
    free(cp_category);
    cp_category = json ? cp_strdup(json) : NULL;
}

/* All channels, and one favourites list when a channel of the table is a favourite. */
char *ChannelProvider_GetCategories(void)
{
    int favs = 0;
    cp_load();
    for (int i = 0; i < cp_count; i++)
        favs |= cp_table[i].fav;
    return cp_strdup(favs ? "[[{\"id\":1,\"subID\":0,\"eCategory\":0,\"categoryName\":\"All\"}],[{\"id\":5,\"subID\":1,\"eCategory\":0,\"categoryName\":\"Favorites 1\"}]]"
                          : "[[{\"id\":1,\"subID\":0,\"eCategory\":0,\"categoryName\":\"All\"}]]");
}

int ChannelProvider_IsSupport(int feature, const char *json)
{
    const char *p = getenv("TV_CHANNEL_FEATURES");
    for (; p && *p; p = strchr(p, ',') ? strchr(p, ',') + 1 : NULL)
        if (atoi(p) == feature)
            return 1;
    return 0;
}

/* The TV service's answer to its navigation's GetServiceList (tvs-api-lite.c hands it on here
 * while the table holds channels): every channel of the table as a service record (id, name (empty:
 * the table names none), channel type digital, major, minor, favourite; not scrambled, not locked), in the TV service's serialized
 * form (little-endian header, length and values). The criteria are not read: the callers pick
 * their ids from the answer. */
int TCMessageBuffer_PushConcatenated(void *buf, unsigned int size, const unsigned char *data);

static unsigned char *cp_put(unsigned char *p, short header, int len, const void *value, int size)
{
    memcpy(p, &header, 2);
    p += 2;
    if (len >= 0) {
        memcpy(p, &len, 4);
        p += 4;
    }
    memcpy(p, value, size);
    return p + size;
}

static unsigned char *cp_fixed(unsigned char *p, short tag, int value)
{
    return cp_put(p, tag, -1, &value, 4);
}

int tvnative_channel_service_list(void *output)
{
    static unsigned char buf[CP_MAX * 128];
    unsigned char *p = buf + 6, *list, *leaves;
    int rtn, size, tree;
    cp_load();
    if (!cp_count)
        return 0;
    rtn = cp_count;
    p = cp_put(p, 0x800, 4, &rtn, 4);
    list = p;
    p += 6;
    for (int i = 0; i < cp_count; i++) {
        unsigned char *record = p;
        leaves = p + 6 + 10 + 6 + 6;
        p = cp_put(leaves, (1 << 10) | 12, 8, &cp_table[i].id, 8);
        p = cp_put(p, (1 << 10) | 16, 0, "", 0);
        p = cp_fixed(p, 1, 2);
        p = cp_fixed(p, 13, cp_table[i].major);
        p = cp_fixed(p, 14, cp_table[i].minor);
        p = cp_fixed(p, 63, cp_table[i].fav);
        p = cp_fixed(p, 29, 0);
        p = cp_fixed(p, 22, 0);
        p = cp_fixed(p, 45, 0);
        tree = (int)(p - leaves);
        size = (int)(p - record - 6);
        cp_put(record, 0x800, size, "", 0);
        cp_put(record + 6, 0, 4, &tree, 4);
        cp_put(record + 16, 0x800, tree + 6, "", 0);
        cp_put(record + 22, 0x800, tree, "", 0);
    }
    size = (int)(p - list - 6);
    cp_put(list, 0x800, size, "", 0);
    size = (int)(p - buf - 6);
    cp_put(buf, 0x800, size, "", 0);
    return TCMessageBuffer_PushConcatenated(output, (unsigned int)(p - buf), buf);
}
