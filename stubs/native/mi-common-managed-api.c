/* Stand-in for the signage player's schedule library (libmi-common-managed-api): keeps the
 * program/channel/frame/schedule/playlist/content/file objects that a caller builds, answers the
 * getters from them and writes the program as XML text (into the caller's buffer, and for BY_FILE
 * also into the named file). It parses no schedule: the parsers and the local/deployed schedule
 * look-ups answer "none". */
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <time.h>

#define MI_XML_BY_FILE 0
#define MI_XML_OUTPUT_MAX (1024 * 256)

enum mi_node_type { MI_PROGRAM, MI_CHANNEL, MI_FRAME, MI_SCHEDULE, MI_PLAYLIST, MI_CONTENT, MI_FILE };

struct mi_node {
    enum mi_node_type type;
    int number;                 /* channel number or duration */
    char name[256];             /* channel name or file name */
    char id[256];               /* content id */
    struct tm start_date, stop_date, start_time;
    struct mi_node **children;  /* channels, frames, schedules or playlist contents */
    int child_count;
    struct mi_node *file;       /* of a content */
    struct mi_node *playlist;   /* of a schedule */
    struct mi_node *content;    /* of a schedule */
};

static struct mi_node *mi_node_new(enum mi_node_type type)
{
    struct mi_node *node = calloc(1, sizeof(struct mi_node));
    node->type = type;
    return node;
}

static void mi_node_add(struct mi_node *parent, struct mi_node *child)
{
    if (!parent || !child)
        return;
    parent->children = realloc(parent->children, sizeof(struct mi_node *) * (parent->child_count + 1));
    parent->children[parent->child_count++] = child;
}

static void mi_node_free(struct mi_node *node)
{
    if (!node)
        return;
    for (int i = 0; i < node->child_count; i++)
        mi_node_free(node->children[i]);
    free(node->children);
    mi_node_free(node->file);
    mi_node_free(node->playlist);
    mi_node_free(node->content);
    free(node);
}

static void mi_copy(char *out, const char *text)
{
    if (out)
        strcpy(out, text ? text : "");
}

static int mi_children(struct mi_node *node, enum mi_node_type type, void **array)
{
    if (!node || node->type != type)
        return 0;
    if (array)
        for (int i = 0; i < node->child_count; i++)
            array[i] = node->children[i];
    return node->child_count;
}

/* parsers and look-ups: no schedule is stored on this machine */
void *mi_common_load_parser(const char *xml) { return NULL; }
void *mi_common_load_extent_parser(const char *name) { return NULL; }
int mi_common_is_schedule_object_null(void *ptr) { return ptr == NULL; }
int mi_common_is_file_container_object_null(void *ptr) { return ptr == NULL; }
void mi_common_delete_schedule_object_memory(void *ptr) { }
void mi_common_delete_file_container_object_memory(void *ptr) { }
void *mi_common_read_localschedule_data(const char *path) { return NULL; }

int mi_common_check_local_schedule(char *path)
{
    mi_copy(path, "");
    return 0;
}

int mi_common_check_deployed_sch_filepath(char *output, const char *usbpath)
{
    mi_copy(output, "");
    return 0;
}

/* builder */
void *mi_common_xml_create_program_object(void) { return mi_node_new(MI_PROGRAM); }
void *mi_common_xml_create_frame_object(void) { return mi_node_new(MI_FRAME); }
void *mi_common_xml_create_playlist_object(void) { return mi_node_new(MI_PLAYLIST); }

void *mi_common_xml_create_channel_object(int channel_no, const char *channel_name)
{
    struct mi_node *node = mi_node_new(MI_CHANNEL);
    node->number = channel_no;
    snprintf(node->name, sizeof(node->name), "%s", channel_name ? channel_name : "");
    return node;
}

void *mi_common_xml_create_schedule_object(struct tm *start_date, struct tm *stop_date, struct tm *start_time, int duration)
{
    struct mi_node *node = mi_node_new(MI_SCHEDULE);
    if (start_date) node->start_date = *start_date;
    if (stop_date) node->stop_date = *stop_date;
    if (start_time) node->start_time = *start_time;
    node->number = duration;
    return node;
}

void *mi_common_xml_create_file_object(const char *name)
{
    struct mi_node *node = mi_node_new(MI_FILE);
    snprintf(node->name, sizeof(node->name), "%s", name ? name : "");
    return node;
}

void *mi_common_xml_create_content_object(struct mi_node *file, const char *content_id, int duration)
{
    struct mi_node *node = mi_node_new(MI_CONTENT);
    node->file = file;
    snprintf(node->id, sizeof(node->id), "%s", content_id ? content_id : "");
    node->number = duration;
    return node;
}

void mi_common_xml_add_content_to_schedule(struct mi_node *schedule, struct mi_node *content) { if (schedule) schedule->content = content; }
void mi_common_xml_add_playlist_to_schedule(struct mi_node *schedule, struct mi_node *playlist) { if (schedule) schedule->playlist = playlist; }
void mi_common_xml_add_content_to_playlist(struct mi_node *playlist, struct mi_node *content) { mi_node_add(playlist, content); }
void mi_common_xml_add_schedule_to_frame(struct mi_node *frame, struct mi_node *schedule) { mi_node_add(frame, schedule); }
void mi_common_xml_add_frame_to_channel(struct mi_node *channel, struct mi_node *frame) { mi_node_add(channel, frame); }
void mi_common_xml_add_channel_to_program(struct mi_node *program, struct mi_node *channel) { mi_node_add(program, channel); }
void mi_common_delete_program_object_memory(struct mi_node *program) { mi_node_free(program); }

/* getters */
int mi_common_xml_get_program_channel_size(struct mi_node *p) { return mi_children(p, MI_PROGRAM, NULL); }
int mi_common_xml_get_program_channels(struct mi_node *p, void **a) { return mi_children(p, MI_PROGRAM, a); }
int mi_common_xml_get_channel_no(struct mi_node *c) { return c ? c->number : 0; }
void mi_common_xml_get_channel_name(struct mi_node *c, char *name) { mi_copy(name, c ? c->name : ""); }
int mi_common_xml_get_channel_frame_size(struct mi_node *c) { return mi_children(c, MI_CHANNEL, NULL); }
int mi_common_xml_get_channel_frames(struct mi_node *c, void **a) { return mi_children(c, MI_CHANNEL, a); }
int mi_common_xml_get_frame_schedules_size(struct mi_node *f) { return mi_children(f, MI_FRAME, NULL); }
int mi_common_xml_get_frame_schedules(struct mi_node *f, void **a) { return mi_children(f, MI_FRAME, a); }
void *mi_common_xml_get_schedule_playlist(struct mi_node *s) { return s ? s->playlist : NULL; }
void *mi_common_xml_get_schedule_content(struct mi_node *s) { return s ? s->content : NULL; }
void mi_common_xml_get_frame_schedule_start_date(struct mi_node *s, struct tm *t) { if (s && t) *t = s->start_date; }
void mi_common_xml_get_frame_schedule_stop_date(struct mi_node *s, struct tm *t) { if (s && t) *t = s->stop_date; }
void mi_common_xml_get_frame_schedule_start_time(struct mi_node *s, struct tm *t) { if (s && t) *t = s->start_time; }
int mi_common_xml_get_frame_schedule_duration(struct mi_node *s) { return s ? s->number : 0; }
int mi_common_xml_get_playlist_contents_size(struct mi_node *p) { return mi_children(p, MI_PLAYLIST, NULL); }
int mi_common_xml_get_playlist_contents(struct mi_node *p, void **a) { return mi_children(p, MI_PLAYLIST, a); }
void *mi_common_xml_get_content_file(struct mi_node *c) { return c ? c->file : NULL; }
int mi_common_xml_get_content_duration(struct mi_node *c) { return c ? c->number : 0; }
void mi_common_xml_get_content_id(struct mi_node *c, char *id) { mi_copy(id, c ? c->id : ""); }
void mi_common_xml_get_file_name(struct mi_node *f, char *name) { mi_copy(name, f ? f->name : ""); }

/* writer */
struct mi_out {
    char *text;
    size_t used;
    int overflow;
};

static void mi_put(struct mi_out *out, const char *fmt, ...) __attribute__((format(printf, 2, 3)));

static void mi_put(struct mi_out *out, const char *fmt, ...)
{
    va_list args;
    va_start(args, fmt);
    int n = vsnprintf(out->text + out->used, MI_XML_OUTPUT_MAX - out->used, fmt, args);
    va_end(args);
    if (n < 0 || out->used + n >= MI_XML_OUTPUT_MAX)
        out->overflow = 1;
    else
        out->used += n;
}

static void mi_put_content(struct mi_out *out, struct mi_node *content)
{
    mi_put(out, "<content id=\"%s\" duration=\"%d\"><file name=\"%s\"/></content>",
           content->id, content->number, content->file ? content->file->name : "");
}

int mi_common_xml_cretate_xml_interface(struct mi_node *program, const char *filepath, char *output, int mode)
{
    if (!program || program->type != MI_PROGRAM)
        return 0;
    struct mi_out out = { calloc(1, MI_XML_OUTPUT_MAX), 0, 0 };
    mi_put(&out, "<program>");
    for (int c = 0; c < program->child_count; c++) {
        struct mi_node *channel = program->children[c];
        mi_put(&out, "<channel no=\"%d\" name=\"%s\">", channel->number, channel->name);
        for (int f = 0; f < channel->child_count; f++) {
            struct mi_node *frame = channel->children[f];
            mi_put(&out, "<frame>");
            for (int s = 0; s < frame->child_count; s++) {
                struct mi_node *sch = frame->children[s];
                mi_put(&out, "<schedule start_date=\"%04d-%02d-%02d\" stop_date=\"%04d-%02d-%02d\" start_time=\"%02d:%02d:%02d\" duration=\"%d\">",
                       sch->start_date.tm_year + 1900, sch->start_date.tm_mon + 1, sch->start_date.tm_mday,
                       sch->stop_date.tm_year + 1900, sch->stop_date.tm_mon + 1, sch->stop_date.tm_mday,
                       sch->start_time.tm_hour, sch->start_time.tm_min, sch->start_time.tm_sec, sch->number);
                if (sch->playlist) {
                    mi_put(&out, "<playlist>");
                    for (int i = 0; i < sch->playlist->child_count; i++)
                        mi_put_content(&out, sch->playlist->children[i]);
                    mi_put(&out, "</playlist>");
                } else if (sch->content) {
                    mi_put_content(&out, sch->content);
                }
                mi_put(&out, "</schedule>");
            }
            mi_put(&out, "</frame>");
        }
        mi_put(&out, "</channel>");
    }
    mi_put(&out, "</program>");

    int ok = !out.overflow;
    if (ok && output)
        strcpy(output, out.text);
    if (ok && mode == MI_XML_BY_FILE) {
        FILE *file = filepath ? fopen(filepath, "w") : NULL;
        if (file) {
            fputs(out.text, file);
            fclose(file);
        } else {
            ok = 0;
        }
    }
    free(out.text);
    return ok;
}
