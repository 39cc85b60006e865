/* Stand-in for the TV's native libraries: common helpers shared by the other files of stubs/native. */
#include <stdlib.h>
#include <string.h>

char *tvnative_strdup(const char *s)
{
    return s ? strdup(s) : NULL;
}
