/* Stand-in for the platform's libcapi-system-tvtimer (the TV's on/off timer service): keeps the
 * registered timers and disable periods of this process, fires a timer's expire callback from a
 * ticking thread when its time comes on the TV clock (the machine's local time), and moves a
 * weekly timer on to its next day. Handles are the timer records themselves; the stand-in owns them. */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>
#include <unistd.h>

#define TVTIMER_ERROR_NONE 0
#define TVTIMER_ERROR_INVALID_PARAMETER -22
#define TVTIMER_ERROR_INVALID_OPERATION -38
#define TVTIMER_ERROR_NO_DATA -61
#define TVTIMER_TYPE_OFF_TIMER 1
#define TVTIMER_TYPE_MAX 9
#define TVTIMER_WEEK_EVERYDAY 127

typedef struct {
    int tm_sec, tm_min, tm_hour, tm_mday, tm_mon, tm_year, tm_wday, tm_yday, tm_isdst;
} tvtimer_tm;

typedef void (*tvtimer_expire_cb)(void *item, void *user_data);
typedef void (*tvtimer_item_cb)(void *item, void *user_data);
typedef void (*tvtimer_disabled_period_cb)(tvtimer_tm *start, tvtimer_tm *end, int period_id, void *user_data);

struct tvtimer_item {
    int id, type, delay, priority, week_flag, disable_effect, registered;
    time_t due; /* seconds of the TV clock */
    tvtimer_expire_cb cb;
    void *cb_data;
    struct tvtimer_item *next;
};

struct tvtimer_period {
    int id;
    time_t start, end;
    struct tvtimer_period *next;
};

static pthread_mutex_t tvtimer_lock = PTHREAD_MUTEX_INITIALIZER;
static struct tvtimer_item *tvtimer_items;
static struct tvtimer_period *tvtimer_periods;
static int tvtimer_last_id, tvtimer_last_period_id;
static int tvtimer_on_halted, tvtimer_off_halted, tvtimer_ticking;
static tvtimer_expire_cb tvtimer_type_cb[TVTIMER_TYPE_MAX + 1];
static void *tvtimer_type_cb_data[TVTIMER_TYPE_MAX + 1];

static time_t tvtimer_now(void)
{
    time_t t = time(NULL);
    struct tm lt;
    localtime_r(&t, &lt);
    return timegm(&lt);
}

static time_t tvtimer_from_tm(const tvtimer_tm *d)
{
    struct tm t = {0};
    t.tm_sec = d->tm_sec; t.tm_min = d->tm_min; t.tm_hour = d->tm_hour;
    t.tm_mday = d->tm_mday; t.tm_mon = d->tm_mon; t.tm_year = d->tm_year;
    return timegm(&t);
}

static void tvtimer_to_tm(time_t s, tvtimer_tm *d)
{
    struct tm t;
    gmtime_r(&s, &t);
    d->tm_sec = t.tm_sec; d->tm_min = t.tm_min; d->tm_hour = t.tm_hour;
    d->tm_mday = t.tm_mday; d->tm_mon = t.tm_mon; d->tm_year = t.tm_year;
    d->tm_wday = t.tm_wday; d->tm_yday = t.tm_yday; d->tm_isdst = 0;
}

/* The first day after now whose weekday bit (Sunday = 1, Monday = 2, ...) is in week_flag. */
static time_t tvtimer_next_week_day(time_t due, int week_flag, time_t now)
{
    int i;
    for (i = 0; i < 3660 && (due <= now || !(week_flag & (1 << (int)(((due / 86400) + 4) % 7)))); i++)
        due += 86400;
    return due;
}

static int tvtimer_in_disable_period(time_t t)
{
    struct tvtimer_period *p;
    for (p = tvtimer_periods; p; p = p->next)
        if (p->start <= t && t < p->end)
            return 1;
    return 0;
}

static void tvtimer_unlink(struct tvtimer_item *item)
{
    struct tvtimer_item **pp;
    for (pp = &tvtimer_items; *pp; pp = &(*pp)->next)
        if (*pp == item) {
            *pp = item->next;
            break;
        }
    item->registered = 0;
    item->next = NULL;
}

static void *tvtimer_tick(void *arg)
{
    for (;;) {
        struct tvtimer_item *fire[64];
        tvtimer_expire_cb cbs[64];
        void *datas[64];
        int n = 0, i;
        struct tvtimer_item *item, *next;
        time_t now;

        usleep(100000);
        pthread_mutex_lock(&tvtimer_lock);
        now = tvtimer_now();
        for (item = tvtimer_items; item; item = next) {
            int halted;
            next = item->next;
            if (item->due > now)
                continue;
            halted = item->type == TVTIMER_TYPE_OFF_TIMER ? tvtimer_off_halted : tvtimer_on_halted;
            if (!halted && !(item->disable_effect && tvtimer_in_disable_period(now)) && n < 64) {
                cbs[n] = item->cb ? item->cb : tvtimer_type_cb[item->type];
                datas[n] = item->cb ? item->cb_data : tvtimer_type_cb_data[item->type];
                fire[n++] = item;
            }
            if (item->week_flag)
                item->due = tvtimer_next_week_day(item->due, item->week_flag, now);
            else
                tvtimer_unlink(item);
        }
        pthread_mutex_unlock(&tvtimer_lock);
        for (i = 0; i < n; i++)
            if (cbs[i])
                cbs[i](fire[i], datas[i]);
    }
    return NULL;
}

static int tvtimer_add(int type, time_t due, int delay, int week_flag, int priority,
                       tvtimer_expire_cb cb, void *user_data, void **timer)
{
    struct tvtimer_item *item = calloc(1, sizeof(*item));
    pthread_t thread;

    item->type = type; item->due = due; item->delay = delay; item->week_flag = week_flag;
    item->priority = priority; item->cb = cb; item->cb_data = user_data; item->registered = 1;
    pthread_mutex_lock(&tvtimer_lock);
    item->id = ++tvtimer_last_id;
    item->next = tvtimer_items;
    tvtimer_items = item;
    if (!tvtimer_ticking && pthread_create(&thread, NULL, tvtimer_tick, NULL) == 0) {
        pthread_detach(thread);
        tvtimer_ticking = 1;
    }
    pthread_mutex_unlock(&tvtimer_lock);
    *timer = item;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_init(void)
{
    return TVTIMER_ERROR_NONE;
}

void tvtimer_fini(void)
{
}

int tvtimer_schedule_timer_at_date(int type, tvtimer_tm *date, int week_flag, int priority,
                                   tvtimer_expire_cb cb, void *user_data, void **timer)
{
    time_t due, now = tvtimer_now();
    if (!date || !timer || type < 0 || type > TVTIMER_TYPE_MAX || week_flag < 0 || week_flag > TVTIMER_WEEK_EVERYDAY)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    due = tvtimer_from_tm(date);
    if (week_flag)
        due = tvtimer_next_week_day(due, week_flag, now);
    else if (due <= now)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    return tvtimer_add(type, due, 0, week_flag, priority, cb, user_data, timer);
}

int tvtimer_schedule_timer_after_delay(int type, int delay, int priority, tvtimer_expire_cb cb,
                                       void *user_data, void **timer)
{
    if (!timer || type < 0 || type > TVTIMER_TYPE_MAX || delay <= 0)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    return tvtimer_add(type, tvtimer_now() + delay, delay, 0, priority, cb, user_data, timer);
}

int tvtimer_cancel_timer_by_id(int timer_id)
{
    struct tvtimer_item *item;
    if (timer_id <= 0)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&tvtimer_lock);
    for (item = tvtimer_items; item && item->id != timer_id; item = item->next)
        ;
    if (item)
        tvtimer_unlink(item);
    pthread_mutex_unlock(&tvtimer_lock);
    return item ? TVTIMER_ERROR_NONE : TVTIMER_ERROR_NO_DATA;
}

int tvtimer_cancel_timer(struct tvtimer_item *timer)
{
    if (!timer)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    return tvtimer_cancel_timer_by_id(timer->id);
}

/* The record stays with the stand-in (a registered timer outlives its handle). */
int tvtimer_free(struct tvtimer_item *timer)
{
    return timer ? TVTIMER_ERROR_NONE : TVTIMER_ERROR_INVALID_PARAMETER;
}

int tvtimer_get_id(struct tvtimer_item *timer, int *timer_id)
{
    if (!timer || !timer_id)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    *timer_id = timer->id;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_get_type(struct tvtimer_item *timer, int *type)
{
    if (!timer || !type)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    *type = timer->type;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_get_date(struct tvtimer_item *timer, tvtimer_tm *date)
{
    if (!timer || !date)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    tvtimer_to_tm(timer->due, date);
    return TVTIMER_ERROR_NONE;
}

int tvtimer_get_delay(struct tvtimer_item *timer, int *delay)
{
    if (!timer || !delay)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    *delay = timer->delay;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_get_priority(struct tvtimer_item *timer, int *priority)
{
    if (!timer || !priority)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    *priority = timer->priority;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_get_week_flag(struct tvtimer_item *timer, int *week_flag)
{
    if (!timer || !week_flag)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    *week_flag = timer->week_flag;
    return TVTIMER_ERROR_NONE;
}

/* The wakeup timer is the registered on-timer that comes first. */
int tvtimer_get_wakeup_timer(struct tvtimer_item **timer)
{
    struct tvtimer_item *item, *first = NULL;
    if (!timer)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&tvtimer_lock);
    for (item = tvtimer_items; item; item = item->next)
        if (item->type != TVTIMER_TYPE_OFF_TIMER && (!first || item->due < first->due))
            first = item;
    pthread_mutex_unlock(&tvtimer_lock);
    *timer = first;
    return first ? TVTIMER_ERROR_NONE : TVTIMER_ERROR_NO_DATA;
}

int tvtimer_halt_ontimers(void)
{
    tvtimer_on_halted = 1;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_resume_ontimers(void)
{
    tvtimer_on_halted = 0;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_halt_offtimers(void)
{
    tvtimer_off_halted = 1;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_resume_offtimers(void)
{
    tvtimer_off_halted = 0;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_get_timers_halt_effect(int *ontimer_effect, int *offtimer_effect)
{
    if (!ontimer_effect || !offtimer_effect)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    *ontimer_effect = tvtimer_on_halted;
    *offtimer_effect = tvtimer_off_halted;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_get_disable_period_effect(struct tvtimer_item *timer, int *effect)
{
    if (!timer || !effect)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    *effect = timer->disable_effect;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_set_disable_period_effect(struct tvtimer_item *timer, int effect)
{
    if (!timer)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    timer->disable_effect = effect ? 1 : 0;
    return TVTIMER_ERROR_NONE;
}

int tvtimer_set_disable_period(tvtimer_tm *start_date, tvtimer_tm *end_date, int *period_id)
{
    struct tvtimer_period *p;
    time_t start, end;
    if (!start_date || !end_date || !period_id)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    start = tvtimer_from_tm(start_date);
    end = tvtimer_from_tm(end_date);
    if (end <= start)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    p = calloc(1, sizeof(*p));
    p->start = start; p->end = end;
    pthread_mutex_lock(&tvtimer_lock);
    p->id = ++tvtimer_last_period_id;
    p->next = tvtimer_periods;
    tvtimer_periods = p;
    pthread_mutex_unlock(&tvtimer_lock);
    *period_id = p->id;
    return TVTIMER_ERROR_NONE;
}

/* A period that is over can no longer be removed. */
int tvtimer_remove_disabled_period(int period_id)
{
    struct tvtimer_period **pp, *p;
    int ret = TVTIMER_ERROR_NO_DATA;
    if (period_id <= 0)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&tvtimer_lock);
    for (pp = &tvtimer_periods; *pp; pp = &(*pp)->next)
        if ((*pp)->id == period_id) {
            p = *pp;
            if (p->end <= tvtimer_now()) {
                ret = TVTIMER_ERROR_INVALID_OPERATION;
            } else {
                *pp = p->next;
                free(p);
                ret = TVTIMER_ERROR_NONE;
            }
            break;
        }
    pthread_mutex_unlock(&tvtimer_lock);
    return ret;
}

int tvtimer_foreach_disabled_period_item(tvtimer_disabled_period_cb cb, void *user_data)
{
    struct tvtimer_period *p;
    tvtimer_tm start, end;
    if (!cb)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    for (p = tvtimer_periods; p; p = p->next) {
        tvtimer_to_tm(p->start, &start);
        tvtimer_to_tm(p->end, &end);
        cb(&start, &end, p->id, user_data);
    }
    return TVTIMER_ERROR_NONE;
}

int tvtimer_foreach_item(tvtimer_item_cb cb, void *user_data)
{
    struct tvtimer_item *item;
    if (!cb)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    for (item = tvtimer_items; item; item = item->next)
        cb(item, user_data);
    return TVTIMER_ERROR_NONE;
}

int tvtimer_set_expire_cb(struct tvtimer_item *timer, tvtimer_expire_cb cb, void *user_data)
{
    if (!timer || !cb)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&tvtimer_lock);
    timer->cb = cb;
    timer->cb_data = user_data;
    pthread_mutex_unlock(&tvtimer_lock);
    return TVTIMER_ERROR_NONE;
}

int tvtimer_set_expire_cb_by_type(int type, tvtimer_expire_cb cb, void *user_data)
{
    if (type < 0 || type > TVTIMER_TYPE_MAX || !cb)
        return TVTIMER_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&tvtimer_lock);
    tvtimer_type_cb[type] = cb;
    tvtimer_type_cb_data[type] = user_data;
    pthread_mutex_unlock(&tvtimer_lock);
    return TVTIMER_ERROR_NONE;
}

/* Export: one line per registered timer, "type due delay priority week_flag disable_effect". */
int tvtimer_get_db(const char *path)
{
    struct tvtimer_item *item;
    FILE *f;
    if (!path || !(f = fopen(path, "w")))
        return TVTIMER_ERROR_INVALID_PARAMETER;
    pthread_mutex_lock(&tvtimer_lock);
    for (item = tvtimer_items; item; item = item->next)
        fprintf(f, "%d %lld %d %d %d %d\n", item->type, (long long)item->due, item->delay,
                item->priority, item->week_flag, item->disable_effect);
    pthread_mutex_unlock(&tvtimer_lock);
    fclose(f);
    return TVTIMER_ERROR_NONE;
}

/* Import: the timers of an exported file are registered anew (with new ids). */
int tvtimer_set_db(const char *path)
{
    int type, delay, priority, week_flag, effect;
    long long due;
    void *timer;
    FILE *f;
    if (!path || !(f = fopen(path, "r")))
        return TVTIMER_ERROR_INVALID_PARAMETER;
    while (fscanf(f, "%d %lld %d %d %d %d", &type, &due, &delay, &priority, &week_flag, &effect) == 6) {
        tvtimer_add(type, (time_t)due, delay, week_flag, priority, NULL, NULL, &timer);
        ((struct tvtimer_item *)timer)->disable_effect = effect;
    }
    fclose(f);
    return TVTIMER_ERROR_NONE;
}
