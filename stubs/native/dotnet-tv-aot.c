/* Stand-in for the TV's dotnet AOT library (libdotnet_tv_aot: the precompiler of managed libraries into
 * .ni.dll images): compiles nothing; answers 0 (success) for a readable managed library (a PE file,
 * starting with "MZ"), -1 for anything else. */
#include <stdio.h>

int aot_dll_by_path(const char *dll_path)
{
    char magic[2];
    FILE *f;
    size_t n;
    if (!dll_path)
        return -1;
    f = fopen(dll_path, "rb");
    if (!f)
        return -1;
    n = fread(magic, 1, 2, f);
    fclose(f);
    return (n == 2 && magic[0] == 'M' && magic[1] == 'Z') ? 0 : -1;
}
