/* Stand-in for the platform media player library (libcapi-media-player.so.0): hands out and
 * releases player handles; it plays nothing. */
#include <stdlib.h>

#define PLAYER_ERROR_NONE 0
#define PLAYER_ERROR_OUT_OF_MEMORY (-12)
#define PLAYER_ERROR_INVALID_PARAMETER (-22)

typedef struct {
    int created;
} tv_player;

int player_create(tv_player **player)
{
    if (!player)
        return PLAYER_ERROR_INVALID_PARAMETER;
    *player = calloc(1, sizeof(tv_player));
    if (!*player)
        return PLAYER_ERROR_OUT_OF_MEMORY;
    (*player)->created = 1;
    return PLAYER_ERROR_NONE;
}

int player_destroy(tv_player *player)
{
    if (!player)
        return PLAYER_ERROR_INVALID_PARAMETER;
    free(player);
    return PLAYER_ERROR_NONE;
}
