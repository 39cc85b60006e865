/* Stand-in for the TV's libavoc (the picture and sound settings daemon): each setting keeps the last value
 * set (0 until one is set, or the value TV_AVOC gives it: "name=value;...", each named as its avoc_get_<name>,
 * e.g. "game_mode=1", stored when the library is loaded) and a read answers it. Every mode is available: the
 * checks answer success and mark each asked mode visible (1); no signal is ever sent, so a registered
 * callback is never called. */
#include <pthread.h>
#include <stdlib.h>
#include <string.h>

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int picture_mode, sound_mode, game_mode, audio_format, auto_motion, color_space, color_tone, dynamic_contrast, energy_saving;

static int get(int *store, int *out) { pthread_mutex_lock(&lock); *out = *store; pthread_mutex_unlock(&lock); return 0; }
static int set(int *store, int value) { pthread_mutex_lock(&lock); *store = value; pthread_mutex_unlock(&lock); return 0; }

int avoc_get_picture_mode(int desktop_id, int *mode, int save_type) { return get(&picture_mode, mode); }
int avoc_set_picture_mode(int desktop_id, int mode, int save_type) { return set(&picture_mode, mode); }
int avoc_get_sound_mode(int *mode, int save_type) { return get(&sound_mode, mode); }
int avoc_set_sound_mode(int mode, int save_type) { return set(&sound_mode, mode); }
int avoc_get_game_mode(int desktop_id, int save_type, int *mode) { return get(&game_mode, mode); }
int avoc_set_game_mode(int desktop_id, int save_type, int mode) { return set(&game_mode, mode); }
int avoc_get_ai_audio_scene_based(int *on_off) { *on_off = 0; return 0; }
int avoc_get_audio_format(int *format) { return get(&audio_format, format); }
int avoc_set_audio_format(int format) { return set(&audio_format, format); }
int avoc_get_auto_motion_plus(int desktop_id, int *motion, int save_type) { return get(&auto_motion, motion); }
int avoc_set_auto_motion_plus(int desktop_id, int motion, int save_type) { return set(&auto_motion, motion); }
int avoc_get_color_space(int desktop_id, int *space, int save_type) { return get(&color_space, space); }
int avoc_set_color_space(int desktop_id, int space, int save_type) { return set(&color_space, space); }
int avoc_get_color_tone_mode(int desktop_id, int *mode, int save_type) { return get(&color_tone, mode); }
int avoc_set_color_tone_mode(int desktop_id, int mode, int save_type) { return set(&color_tone, mode); }
int avoc_get_dynamic_contrast(int desktop_id, int *value, int save_type) { return get(&dynamic_contrast, value); }
int avoc_set_dynamic_contrast(int desktop_id, int value, int save_type) { return set(&dynamic_contrast, value); }
int avoc_get_energy_saving(int desktop_id, int save_type, int *value) { return get(&energy_saving, value); }
int avoc_set_energy_saving(int desktop_id, int save_type, int value) { return set(&energy_saving, value); }
/* Game boost and HDR are off (0). */
int avoc_get_game_boost(int *on_off) { *on_off = 0; return 0; }
int avoc_get_hdr_status(int *on_off) { *on_off = 0; return 0; }
int avoc_get_hdr_type(int *type) { *type = 0; return 0; }

int avoc_check_picture_mode(int desktop_id) { return 0; }
int avoc_check_picture_mode_by_mode(int desktop_id, int mode) { return 0; }
int avoc_check_sound_mode(void) { return 0; }
int avoc_check_sound_mode_by_mode(int mode) { return 0; }
int avoc_check_color_tone_mode(int desktop_id, int mode) { return 1; }
int avoc_check_audio_format(int audio_format) { return 0; }

int avoc_check_picture_mode_by_group(int desktop_id, int *modes, int *visibility, int count)
{
    for (int i = 0; i < count; i++)
        visibility[i] = 1;
    return 0;
}

/* No mode is calibrated (each answered off). */
int avoc_get_ezcal_status_by_pmode_group(int *modes, int *ezcal, int count)
{
    for (int i = 0; i < count; i++)
        ezcal[i] = 0;
    return 0;
}

long avoc_register_callback(const char *signal, void *callback, void *data) { return 1; }
long avoc_register_callback_id(const char *signal, void *callback, void *data) { return 1; }
void avoc_unregister_callback_id(long id) { }

__attribute__((constructor)) static void avoc_seed(void)
{
    static const struct { const char *name; int *store; } settings[] = {
        { "picture_mode", &picture_mode }, { "sound_mode", &sound_mode }, { "game_mode", &game_mode },
        { "audio_format", &audio_format }, { "auto_motion_plus", &auto_motion }, { "color_space", &color_space },
        { "color_tone_mode", &color_tone }, { "dynamic_contrast", &dynamic_contrast }, { "energy_saving", &energy_saving },
    };
    const char *set = getenv("TV_AVOC");
    char *copy, *item, *save = NULL;
    if (!set || !*set)
        return;
    copy = strdup(set);
    for (item = strtok_r(copy, ";", &save); item; item = strtok_r(NULL, ";", &save)) {
        char *eq = strchr(item, '=');
        if (eq)
            *eq = '\0';
        for (size_t i = 0; eq && i < sizeof settings / sizeof settings[0]; i++)
            if (strcmp(item, settings[i].name) == 0)
                *settings[i].store = atoi(eq + 1);
    }
    free(copy);
}
