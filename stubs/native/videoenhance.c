/* Stand-in for the platform's libvideoenhance (the TV panel's picture engine), the frame
 * backlight curve only: the user curve set (21 points of osd level and user-controlled flag)
 * is kept, and asking for the frame backlight hands back a malloc'd copy of it (freed by the
 * caller); before any curve is set there is none (NULL, -1). */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

#define VE_CURVE_POINTS 21

typedef struct {
    int osd_level;
    int user_controled;
} ve_backlight_param;

static pthread_mutex_t ve_lock = PTHREAD_MUTEX_INITIALIZER;
static ve_backlight_param ve_curve[VE_CURVE_POINTS];
static int ve_curve_set;

int cs_ve_set_framecurveinfo(const ve_backlight_param *userinfo, int osdrange)
{
    if (!userinfo)
        return -1;
    pthread_mutex_lock(&ve_lock);
    memcpy(ve_curve, userinfo, sizeof ve_curve);
    ve_curve_set = 1;
    pthread_mutex_unlock(&ve_lock);
    return 0;
}

int cs_ve_set_framebacklight(int control_osd, ve_backlight_param **newuserinfo)
{
    int ret = -1;
    if (!newuserinfo)
        return -1;
    *newuserinfo = NULL;
    pthread_mutex_lock(&ve_lock);
    if (ve_curve_set && (*newuserinfo = malloc(sizeof ve_curve))) {
        memcpy(*newuserinfo, ve_curve, sizeof ve_curve);
        ret = 0;
    }
    pthread_mutex_unlock(&ve_lock);
    return ret;
}
