/* Stand-in for the platform's libdotnet-native-bridge (the TV clock's time helpers and the
 * tvtimer date getter for C#): the TV clock is the machine's local time. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

typedef struct {
    int tm_sec, tm_min, tm_hour, tm_mday, tm_mon, tm_year, tm_wday, tm_yday, tm_isdst;
} bridge_tm;

struct tvtimer_item;
int tvtimer_get_date(struct tvtimer_item *timer, bridge_tm *date);

static bridge_tm bridge_from_tm(const struct tm *t)
{
    bridge_tm d = { t->tm_sec, t->tm_min, t->tm_hour, t->tm_mday, t->tm_mon, t->tm_year, t->tm_wday, t->tm_yday, 0 };
    return d;
}

int tvtimer_get_date_cs(struct tvtimer_item *timer, bridge_tm *date)
{
    return tvtimer_get_date(timer, date);
}

/* Month 1-12 and the full year. */
int get_current_time(int *year, int *month, int *day, int *hour, int *min, int *sec)
{
    time_t now = time(NULL);
    struct tm t;
    if (!year || !month || !day || !hour || !min || !sec)
        return -22;
    localtime_r(&now, &t);
    *year = t.tm_year + 1900; *month = t.tm_mon + 1; *day = t.tm_mday;
    *hour = t.tm_hour; *min = t.tm_min; *sec = t.tm_sec;
    return 0;
}

bridge_tm convert_to_localtime(unsigned int utc_seconds)
{
    time_t s = utc_seconds;
    struct tm t;
    localtime_r(&s, &t);
    return bridge_from_tm(&t);
}

bridge_tm convert_to_utctime(bridge_tm local_time)
{
    struct tm t = {0};
    time_t s;
    t.tm_sec = local_time.tm_sec; t.tm_min = local_time.tm_min; t.tm_hour = local_time.tm_hour;
    t.tm_mday = local_time.tm_mday; t.tm_mon = local_time.tm_mon; t.tm_year = local_time.tm_year;
    t.tm_isdst = -1;
    s = mktime(&t);
    gmtime_r(&s, &t);
    return bridge_from_tm(&t);
}

/* The format types in the order of TimeUtil.TimeStringFormatType; every format is given in full. */
char *get_date_time_string(unsigned int epoch_seconds, int type, int full_format)
{
    static const char *formats[] = {
        "%Y/%m/%d", "%m/%d %a", "%-I:%M%p", "%Y/%m/%d %-I:%M%p", "%m/%d %a %-I:%M%p",
        "%m/%d", "%b,%-d", "%-I:%M %p", "%H:%M",
    };
    char buf[64];
    time_t s = epoch_seconds;
    struct tm t;
    if (type < 0 || type >= (int)(sizeof(formats) / sizeof(formats[0])))
        return NULL;
    gmtime_r(&s, &t);
    strftime(buf, sizeof(buf), formats[type], &t);
    return strdup(buf);
}

/* Frees a buffer the native side handed to C# (strings of vconf_get_str and the like). */
void free_native_data(void *data)
{
    free(data);
}
