/* Stand-in for the TV's preview database library (libcontent-db-api): keeps the preview metadata
 * (JSON text) set for each package and gives back a copy that the caller frees. */
#include <stdlib.h>
#include <string.h>

struct preview_entry {
    char *package;
    char *json;
    struct preview_entry *next;
};

static struct preview_entry *preview_entries;

static struct preview_entry *preview_find(const char *package)
{
    for (struct preview_entry *e = preview_entries; e; e = e->next)
        if (strcmp(e->package, package) == 0)
            return e;
    return NULL;
}

char *get_preview_metadata(const char *package)
{
    struct preview_entry *e = package ? preview_find(package) : NULL;
    return e ? strdup(e->json) : NULL;
}

int finalize_json_bytes(char *json)
{
    if (!json)
        return 0;
    free(json);
    return 1;
}

int set_preview_metadata(const char *json, const char *package)
{
    struct preview_entry *e;
    if (!json || !package)
        return 0;
    e = preview_find(package);
    if (!e) {
        e = calloc(1, sizeof(*e));
        e->package = strdup(package);
        e->next = preview_entries;
        preview_entries = e;
    }
    free(e->json);
    e->json = strdup(json);
    return 1;
}
