/* Stand-in for the TV's advertising id library (libadinfo): this machine serves no ad and holds no
 * advertising id, so the id is missing (AdInfoError.InvalidStateError, as with an empty PSID) and
 * ad tracking is limited. */
#include <stddef.h>

#define ADINFO_INVALID_STATE_ERROR 2

int adinfo_get_tifa(char **tifa)
{
    if (tifa)
        *tifa = NULL;
    return ADINFO_INVALID_STATE_ERROR;
}

int adinfo_is_lat_enabled(void)
{
    return 1;
}
