/* Stand-in for the platform's libcapi-system-display-rotator (the rotating screen's motor). The
 * screen stands in landscape at 0 degrees and is not moving; an orientation set turns it at once
 * (portrait 90, reversed landscape 180, reversed portrait 270 degrees) and is read back. */
#include <pthread.h>

enum { ORIENT_PORTRAIT, ORIENT_LANDSCAPE, ORIENT_PORTRAIT_REVERSED, ORIENT_LANDSCAPE_REVERSED };

struct display_rotator_status {
    int status;
    int orientation;
    float angle;
};

static pthread_mutex_t rotator_lock = PTHREAD_MUTEX_INITIALIZER;
static struct display_rotator_status rotator = { 0, ORIENT_LANDSCAPE, 0.0f };

int display_rotator_is_supported(void)
{
    return 1;
}

int display_rotator_get_status(struct display_rotator_status *status)
{
    if (!status)
        return -1;
    pthread_mutex_lock(&rotator_lock);
    *status = rotator;
    pthread_mutex_unlock(&rotator_lock);
    return 0;
}

int display_rotator_set_orientation(int orientation)
{
    static const float angles[] = { 90.0f, 0.0f, 270.0f, 180.0f };
    if (orientation < ORIENT_PORTRAIT || orientation > ORIENT_LANDSCAPE_REVERSED)
        return -2;
    pthread_mutex_lock(&rotator_lock);
    rotator.orientation = orientation;
    rotator.angle = angles[orientation];
    pthread_mutex_unlock(&rotator_lock);
    return 0;
}
