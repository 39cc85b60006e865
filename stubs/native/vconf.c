/* Stand-in for the platform's libvconf (the TV's key/value configuration store): keys live in
 * this process's memory. A value set is read back; setting a key calls the callbacks registered
 * on it with a key node; an unknown key (or one of another type) answers VCONF_ERROR, and
 * vconf_get_str answers NULL.
 *
 * The apps read the key node with the TV's 32-bit layout: name pointer at offset 0, type at
 * offset 4, value at offset 8 (16 bytes). On a 64-bit host the name pointer's upper half lies
 * over the type, so each type keeps its node names in an area mapped at (type << 32): the name
 * pointer then reads whole, and its upper half reads as the type. */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <sys/mman.h>

#define VCONF_OK 0
#define VCONF_ERROR -1
#define VCONF_ERROR_WRONG_TYPE -3

#define VCONF_TYPE_STRING 40
#define VCONF_TYPE_INT 41
#define VCONF_TYPE_DOUBLE 42
#define VCONF_TYPE_BOOL 43

typedef struct {
    union {
        char *keyname;
        struct {
            uint32_t name_low;
            int32_t type;
        } head;
    } h;
    union {
        int i;
        int b;
        double d;
        char *s;
    } value;
} keynode_t;

typedef void (*vconf_callback_fn)(keynode_t *node, void *user_data);

struct vconf_key {
    char *name;
    int type;
    int i;
    double d;
    char *s;
    struct vconf_key *next;
};

struct vconf_listener {
    char *name;
    vconf_callback_fn cb;
    void *user_data;
    struct vconf_listener *next;
};

static pthread_mutex_t vconf_lock = PTHREAD_MUTEX_INITIALIZER;
static struct vconf_key *vconf_keys;
static struct vconf_listener *vconf_listeners;

#ifndef MAP_FIXED_NOREPLACE
#define MAP_FIXED_NOREPLACE 0
#endif

#define VCONF_AREA_SIZE (1 << 20)
static char *vconf_area[8];
static size_t vconf_area_used[8];

/* A copy of name whose address has the node type in its upper 32 bits. */
static char *vconf_node_name(const char *name, int type)
{
    int slot = type - VCONF_TYPE_STRING;
    size_t len = strlen(name) + 1;
    char *p;
    if (slot < 0 || slot >= 8)
        return NULL;
    if (!vconf_area[slot]) {
        void *want = (void *)((uintptr_t)type << 32);
        void *got = mmap(want, VCONF_AREA_SIZE, PROT_READ | PROT_WRITE,
                         MAP_PRIVATE | MAP_ANONYMOUS | MAP_FIXED_NOREPLACE, -1, 0);
        if (got == MAP_FAILED)
            return NULL;
        if (got != want) {
            munmap(got, VCONF_AREA_SIZE);
            return NULL;
        }
        vconf_area[slot] = got;
    }
    for (p = vconf_area[slot]; p < vconf_area[slot] + vconf_area_used[slot]; p += strlen(p) + 1)
        if (strcmp(p, name) == 0)
            return p;
    if (vconf_area_used[slot] + len > VCONF_AREA_SIZE)
        return NULL;
    p = vconf_area[slot] + vconf_area_used[slot];
    memcpy(p, name, len);
    vconf_area_used[slot] += len;
    return p;
}

static struct vconf_key *vconf_find(const char *name)
{
    struct vconf_key *k;
    for (k = vconf_keys; k; k = k->next)
        if (strcmp(k->name, name) == 0)
            return k;
    return NULL;
}

/* Stores the value, then calls the key's listeners (outside the lock) with a node of it. */
static int vconf_store(const char *name, int type, int i, double d, const char *s)
{
    struct vconf_key *k;
    struct vconf_listener *l;
    keynode_t node;
    vconf_callback_fn cbs[64];
    void *datas[64];
    int n = 0, j;
    char *sval = NULL;

    if (!name || (type == VCONF_TYPE_STRING && !s))
        return VCONF_ERROR;
    pthread_mutex_lock(&vconf_lock);
    k = vconf_find(name);
    if (!k) {
        k = calloc(1, sizeof(*k));
        k->name = strdup(name);
        k->next = vconf_keys;
        vconf_keys = k;
    }
    free(k->s);
    k->s = NULL;
    k->type = type;
    k->i = i;
    k->d = d;
    if (type == VCONF_TYPE_STRING)
        k->s = strdup(s);
    memset(&node, 0, sizeof(node));
    node.h.keyname = vconf_node_name(name, type);
    node.h.head.type = type;
    if (type == VCONF_TYPE_DOUBLE)
        node.value.d = d;
    else if (type == VCONF_TYPE_STRING)
        node.value.s = sval = strdup(s);
    else
        node.value.i = i;
    for (l = vconf_listeners; l && n < 64; l = l->next)
        if (strcmp(l->name, name) == 0) {
            cbs[n] = l->cb;
            datas[n] = l->user_data;
            n++;
        }
    pthread_mutex_unlock(&vconf_lock);
    for (j = 0; j < n; j++)
        cbs[j](&node, datas[j]);
    free(sval);
    return VCONF_OK;
}

int vconf_set_int(const char *in_key, int intval) { return vconf_store(in_key, VCONF_TYPE_INT, intval, 0, NULL); }
int vconf_set_bool(const char *in_key, int boolval) { return vconf_store(in_key, VCONF_TYPE_BOOL, boolval ? 1 : 0, 0, NULL); }
int vconf_set_dbl(const char *in_key, double dblval) { return vconf_store(in_key, VCONF_TYPE_DOUBLE, 0, dblval, NULL); }
int vconf_set_str(const char *in_key, const char *strval) { return vconf_store(in_key, VCONF_TYPE_STRING, 0, 0, strval); }

/* The async setters store at once, then answer the callback (if any) with the stored node. */
static int vconf_answer(int ret, const char *in_key, int type, vconf_callback_fn cb, void *user_data)
{
    keynode_t node;
    if (ret == VCONF_OK && cb) {
        memset(&node, 0, sizeof(node));
        pthread_mutex_lock(&vconf_lock);
        node.h.keyname = vconf_node_name(in_key, type);
        node.h.head.type = type;
        pthread_mutex_unlock(&vconf_lock);
        cb(&node, user_data);
    }
    return ret;
}

int vconf_set_int_async(const char *in_key, int intval, vconf_callback_fn cb, void *user_data)
{
    return vconf_answer(vconf_set_int(in_key, intval), in_key, VCONF_TYPE_INT, cb, user_data);
}

int vconf_set_bool_async(const char *in_key, int boolval, vconf_callback_fn cb, void *user_data)
{
    return vconf_answer(vconf_set_bool(in_key, boolval), in_key, VCONF_TYPE_BOOL, cb, user_data);
}

int vconf_set_dbl_async(const char *in_key, double dblval, vconf_callback_fn cb, void *user_data)
{
    return vconf_answer(vconf_set_dbl(in_key, dblval), in_key, VCONF_TYPE_DOUBLE, cb, user_data);
}

int vconf_set_str_async(const char *in_key, const char *strval, vconf_callback_fn cb, void *user_data)
{
    return vconf_answer(vconf_set_str(in_key, strval), in_key, VCONF_TYPE_STRING, cb, user_data);
}

static int vconf_read(const char *in_key, int type, int *i, double *d)
{
    struct vconf_key *k;
    int ret = VCONF_ERROR;
    if (!in_key)
        return VCONF_ERROR;
    pthread_mutex_lock(&vconf_lock);
    k = vconf_find(in_key);
    if (k && k->type != type)
        ret = VCONF_ERROR_WRONG_TYPE;
    else if (k) {
        if (i)
            *i = k->i;
        if (d)
            *d = k->d;
        ret = VCONF_OK;
    }
    pthread_mutex_unlock(&vconf_lock);
    return ret;
}

int vconf_get_int(const char *in_key, int *intval)
{
    *intval = 0;
    return vconf_read(in_key, VCONF_TYPE_INT, intval, NULL);
}

int vconf_get_bool(const char *in_key, int *boolval)
{
    *boolval = 0;
    return vconf_read(in_key, VCONF_TYPE_BOOL, boolval, NULL);
}

int vconf_get_dbl(const char *in_key, double *dblval)
{
    *dblval = 0;
    return vconf_read(in_key, VCONF_TYPE_DOUBLE, NULL, dblval);
}

/* A copy the caller frees, or NULL for an unknown key. */
char *vconf_get_str(const char *in_key)
{
    struct vconf_key *k;
    char *s = NULL;
    if (!in_key)
        return NULL;
    pthread_mutex_lock(&vconf_lock);
    k = vconf_find(in_key);
    if (k && k->type == VCONF_TYPE_STRING)
        s = strdup(k->s);
    pthread_mutex_unlock(&vconf_lock);
    return s;
}

int vconf_notify_key_changed(const char *in_key, vconf_callback_fn cb, void *user_data)
{
    struct vconf_listener *l;
    if (!in_key || !cb)
        return VCONF_ERROR;
    l = calloc(1, sizeof(*l));
    l->name = strdup(in_key);
    l->cb = cb;
    l->user_data = user_data;
    pthread_mutex_lock(&vconf_lock);
    l->next = vconf_listeners;
    vconf_listeners = l;
    pthread_mutex_unlock(&vconf_lock);
    return VCONF_OK;
}

/* Drops the listeners of in_key with callback cb; none found answers VCONF_ERROR. */
int vconf_ignore_key_changed(const char *in_key, vconf_callback_fn cb)
{
    struct vconf_listener **p, *l;
    int ret = VCONF_ERROR;
    if (!in_key || !cb)
        return VCONF_ERROR;
    pthread_mutex_lock(&vconf_lock);
    for (p = &vconf_listeners; (l = *p);) {
        if (l->cb == cb && strcmp(l->name, in_key) == 0) {
            *p = l->next;
            free(l->name);
            free(l);
            ret = VCONF_OK;
        } else
            p = &l->next;
    }
    pthread_mutex_unlock(&vconf_lock);
    return ret;
}

/* Stores one "key=b:1", "key=i:3", "key=d:0.5" or "key=s:text" (bool, int, double, string), as
 * TV_VCONF gives them and the input line "vconf key=i:3" sets them while an app runs. */
int vconf_set_from_text(const char *text)
{
    char *item = strdup(text), *eq = strchr(item, '=');
    int ret = VCONF_ERROR;
    if (eq && eq[1] && eq[2] == ':') {
        *eq = '\0';
        switch (eq[1]) {
        case 'b': ret = vconf_set_bool(item, atoi(eq + 3)); break;
        case 'i': ret = vconf_set_int(item, atoi(eq + 3)); break;
        case 'd': ret = vconf_set_dbl(item, atof(eq + 3)); break;
        case 's': ret = vconf_set_str(item, eq + 3); break;
        }
    }
    free(item);
    return ret;
}

/* Keys that the TV holds before any app runs can be given in TV_VCONF, stored when the library is
 * loaded: "key=b:1;key=i:3;key=d:0.5;key=s:text". */
__attribute__((constructor)) static void vconf_seed(void)
{
    const char *set = getenv("TV_VCONF");
    char *copy, *item, *save = NULL;
    if (!set || !*set)
        return;
    copy = strdup(set);
    for (item = strtok_r(copy, ";", &save); item; item = strtok_r(NULL, ";", &save))
        vconf_set_from_text(item);
    free(copy);
}
