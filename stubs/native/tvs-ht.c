/* Stand-in for the platform's libtvs-ht (the TV's history trace: a log of traced calls, each with
 * its call site's number). Each record is appended as one line to the file named by the
 * environment variable HTRACE_LOG (unset: the records are dropped, as this machine keeps no
 * history trace):
 *   scope <id> <new 0/1> <file>:<line> <func> <args>
 *   begin <id> <new 0/1> <file>:<line> <func> <out count> <args>
 *   end <out values>
 * with line breaks in the JSON texts written as spaces. Every call answers 0. */
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>

static pthread_mutex_t ht_lock = PTHREAD_MUTEX_INITIALIZER;

static void ht_text(FILE *f, const char *s)
{
    for (; s && *s; s++)
        fputc(*s == '\n' || *s == '\r' ? ' ' : *s, f);
}

static void ht_record(const char *kind, unsigned int id, int new_id, const char *file, int line,
                      const char *func, int out_count, const char *args)
{
    const char *path = getenv("HTRACE_LOG");
    FILE *f;
    if (!path || !*path)
        return;
    pthread_mutex_lock(&ht_lock);
    f = fopen(path, "a");
    if (f) {
        if (kind[0] == 'e') {
            fputs("end ", f);
        } else {
            fprintf(f, "%s %u %d ", kind, id, new_id ? 1 : 0);
            ht_text(f, file);
            fprintf(f, ":%d ", line);
            ht_text(f, func);
            if (out_count >= 0)
                fprintf(f, " %d", out_count);
            fputc(' ', f);
        }
        ht_text(f, args);
        fputc('\n', f);
        fclose(f);
    }
    pthread_mutex_unlock(&ht_lock);
}

int hscope_bridge(unsigned int id, int new_id, const char *file, int line, const char *func, const char *args)
{
    ht_record("scope", id, new_id, file, line, func, -1, args);
    return 0;
}

int htrace_bridge_begin(unsigned int id, int new_id, const char *file, int line, const char *func, int out_count, const char *args)
{
    ht_record("begin", id, new_id, file, line, func, out_count, args);
    return 0;
}

int htrace_bridge_end(const char *args)
{
    ht_record("end", 0, 0, NULL, 0, NULL, -1, args);
    return 0;
}
