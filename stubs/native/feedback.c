/* Stand-in for the platform's libfeedback (sound and vibration feedback of the remote's keys).
 * There is no speaker here: initialize and deinitialize keep the initialized state, play and
 * stop answer success once initialized (nothing sounds) and "not initialized" before. */
#include <pthread.h>

#define FEEDBACK_ERROR_NONE 0
#define FEEDBACK_ERROR_NOT_INITIALIZED -38404095

static pthread_mutex_t feedback_lock = PTHREAD_MUTEX_INITIALIZER;
static int feedback_initialized;

int feedback_initialize(void)
{
    pthread_mutex_lock(&feedback_lock);
    feedback_initialized = 1;
    pthread_mutex_unlock(&feedback_lock);
    return FEEDBACK_ERROR_NONE;
}

int feedback_deinitialize(void)
{
    int ret;
    pthread_mutex_lock(&feedback_lock);
    ret = feedback_initialized ? FEEDBACK_ERROR_NONE : FEEDBACK_ERROR_NOT_INITIALIZED;
    feedback_initialized = 0;
    pthread_mutex_unlock(&feedback_lock);
    return ret;
}

int feedback_play(int pattern)
{
    int ret;
    (void)pattern;
    pthread_mutex_lock(&feedback_lock);
    ret = feedback_initialized ? FEEDBACK_ERROR_NONE : FEEDBACK_ERROR_NOT_INITIALIZED;
    pthread_mutex_unlock(&feedback_lock);
    return ret;
}

int feedback_stop(void)
{
    int ret;
    pthread_mutex_lock(&feedback_lock);
    ret = feedback_initialized ? FEEDBACK_ERROR_NONE : FEEDBACK_ERROR_NOT_INITIALIZED;
    pthread_mutex_unlock(&feedback_lock);
    return ret;
}
