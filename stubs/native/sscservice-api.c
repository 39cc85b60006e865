/* Stand-in for the TV's libsscservice-api (the bridge to a connected soundbar). No soundbar is
 * connected to this machine; the sound-mode callback the job sets is kept and called when the
 * soundbar's side (ssc_standin_soundbar_mode) changes the mode. */
#include <stddef.h>

typedef void (*ssc_soundmode_cb)(int soundmode, void *user_data);

static ssc_soundmode_cb ssc_mode_cb;
static void *ssc_mode_data;
static int ssc_mode = -1;

void ExtSpkSetSoundModeChangedCb(ssc_soundmode_cb callback, void *user_data)
{
    ssc_mode_cb = callback;
    ssc_mode_data = user_data;
}

/* The soundbar's side: its sound mode changes (e.g. from its own remote). */
void ssc_standin_soundbar_mode(int soundmode)
{
    ssc_mode = soundmode;
    if (ssc_mode_cb)
        ssc_mode_cb(soundmode, ssc_mode_data);
}
