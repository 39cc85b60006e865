/* Stand-in for the platform media player library (libcapi-media-player.so.0): hands out and
 * releases player handles, each keeping its uri, volume, looping and state (IDLE once created,
 * READY once prepared with a uri set, PLAYING once started, READY again once stopped, IDLE once
 * unprepared); a call in a state the player refuses answers PLAYER_ERROR_INVALID_STATE. It plays
 * nothing. */
#include <stdlib.h>
#include <string.h>

#define PLAYER_ERROR_NONE 0
#define PLAYER_ERROR_OUT_OF_MEMORY (-12)
#define PLAYER_ERROR_INVALID_PARAMETER (-22)
#define PLAYER_ERROR_CLASS (-0x01940000 | 0x20)
#define PLAYER_ERROR_INVALID_STATE (PLAYER_ERROR_CLASS | 0x02)
#define PLAYER_ERROR_INVALID_URI (PLAYER_ERROR_CLASS | 0x04)

enum { PLAYER_STATE_NONE, PLAYER_STATE_IDLE, PLAYER_STATE_READY, PLAYER_STATE_PLAYING, PLAYER_STATE_PAUSED };

typedef struct {
    int created;
    int state;
    char *uri;
    float left, right;
    int looping;
} tv_player;

int player_create(tv_player **player)
{
    if (!player)
        return PLAYER_ERROR_INVALID_PARAMETER;
    *player = calloc(1, sizeof(tv_player));
    if (!*player)
        return PLAYER_ERROR_OUT_OF_MEMORY;
    (*player)->created = 1;
    (*player)->state = PLAYER_STATE_IDLE;
    (*player)->left = (*player)->right = 1.0f;
    return PLAYER_ERROR_NONE;
}

int player_destroy(tv_player *player)
{
    if (!player)
        return PLAYER_ERROR_INVALID_PARAMETER;
    free(player->uri);
    free(player);
    return PLAYER_ERROR_NONE;
}

int player_set_uri(tv_player *player, const char *uri)
{
    if (!player || !uri)
        return PLAYER_ERROR_INVALID_PARAMETER;
    if (player->state != PLAYER_STATE_IDLE)
        return PLAYER_ERROR_INVALID_STATE;
    free(player->uri);
    player->uri = strdup(uri);
    return PLAYER_ERROR_NONE;
}

int player_set_volume(tv_player *player, float left, float right)
{
    if (!player || left < 0 || left > 1.0f || right < 0 || right > 1.0f)
        return PLAYER_ERROR_INVALID_PARAMETER;
    player->left = left;
    player->right = right;
    return PLAYER_ERROR_NONE;
}

int player_set_looping(tv_player *player, int looping)
{
    if (!player)
        return PLAYER_ERROR_INVALID_PARAMETER;
    player->looping = looping;
    return PLAYER_ERROR_NONE;
}

int player_get_state(tv_player *player, int *state)
{
    if (!player || !state)
        return PLAYER_ERROR_INVALID_PARAMETER;
    *state = player->state;
    return PLAYER_ERROR_NONE;
}

/* No source set (no uri or an empty one): nothing to prepare. */
int player_prepare(tv_player *player)
{
    if (!player)
        return PLAYER_ERROR_INVALID_PARAMETER;
    if (player->state != PLAYER_STATE_IDLE)
        return PLAYER_ERROR_INVALID_STATE;
    if (!player->uri || !*player->uri)
        return PLAYER_ERROR_INVALID_URI;
    player->state = PLAYER_STATE_READY;
    return PLAYER_ERROR_NONE;
}

int player_unprepare(tv_player *player)
{
    if (!player)
        return PLAYER_ERROR_INVALID_PARAMETER;
    if (player->state < PLAYER_STATE_READY)
        return PLAYER_ERROR_INVALID_STATE;
    player->state = PLAYER_STATE_IDLE;
    return PLAYER_ERROR_NONE;
}

int player_start(tv_player *player)
{
    if (!player)
        return PLAYER_ERROR_INVALID_PARAMETER;
    if (player->state < PLAYER_STATE_READY)
        return PLAYER_ERROR_INVALID_STATE;
    player->state = PLAYER_STATE_PLAYING;
    return PLAYER_ERROR_NONE;
}

int player_stop(tv_player *player)
{
    if (!player)
        return PLAYER_ERROR_INVALID_PARAMETER;
    if (player->state != PLAYER_STATE_PLAYING && player->state != PLAYER_STATE_PAUSED)
        return PLAYER_ERROR_INVALID_STATE;
    player->state = PLAYER_STATE_READY;
    return PLAYER_ERROR_NONE;
}
