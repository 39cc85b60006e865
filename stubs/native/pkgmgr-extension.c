/* Stand-in for the TV's package manager extension: no DPC package is installed. */
#include <stdlib.h>

int pkgmgr_extension_get_referenced_dpc_version(const char *appid, const char *dpcid, char **version)
{
    *version = NULL;
    return -2;
}
