/* Stand-in for the signage player's XML DOM library (libep-common-xmlparser): reads an XML file
 * into a tree of elements (names and text; attributes are not kept) and answers the element
 * look-ups from it: all elements of a name in document order, the first element of a name below
 * another, an element's text. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define EP_XML_VALUE_CAPACITY 256

struct ep_elem {
    char *name;
    char *text;
    size_t text_len;
    struct ep_elem **children;
    int count;
};

struct ep_parser {
    struct ep_elem *root;
};

static void ep_elem_free(struct ep_elem *e)
{
    if (!e)
        return;
    for (int i = 0; i < e->count; i++)
        ep_elem_free(e->children[i]);
    free(e->children);
    free(e->name);
    free(e->text);
    free(e);
}

static void ep_text_add(struct ep_elem *e, const char *s, size_t n)
{
    e->text = realloc(e->text, e->text_len + n + 1);
    memcpy(e->text + e->text_len, s, n);
    e->text_len += n;
    e->text[e->text_len] = '\0';
}

static void ep_text_add_decoded(struct ep_elem *e, const char *s, size_t n)
{
    static const char *names[] = { "&lt;", "&gt;", "&amp;", "&quot;", "&apos;" };
    static const char chars[] = "<>&\"'";
    for (size_t i = 0; i < n; i++) {
        int done = 0;
        for (int k = 0; k < 5 && s[i] == '&'; k++) {
            size_t len = strlen(names[k]);
            if (i + len <= n && strncmp(s + i, names[k], len) == 0) {
                ep_text_add(e, &chars[k], 1);
                i += len - 1;
                done = 1;
                break;
            }
        }
        if (!done)
            ep_text_add(e, s + i, 1);
    }
}

/* Parses the document; returns its root element, or NULL when it is not well formed. */
static struct ep_elem *ep_parse(const char *p)
{
    struct ep_elem *stack[256];
    int depth = 0;
    struct ep_elem *root = NULL;
    while (*p) {
        if (*p != '<') {
            const char *end = strchr(p, '<');
            size_t n = end ? (size_t)(end - p) : strlen(p);
            if (depth > 0)
                ep_text_add_decoded(stack[depth - 1], p, n);
            p += n;
        } else if (strncmp(p, "<!--", 4) == 0) {
            const char *end = strstr(p, "-->");
            if (!end)
                goto fail;
            p = end + 3;
        } else if (strncmp(p, "<![CDATA[", 9) == 0) {
            const char *end = strstr(p, "]]>");
            if (!end)
                goto fail;
            if (depth > 0)
                ep_text_add(stack[depth - 1], p + 9, (size_t)(end - p - 9));
            p = end + 3;
        } else if (p[1] == '?' || p[1] == '!') {
            const char *end = strchr(p, '>');
            if (!end)
                goto fail;
            p = end + 1;
        } else if (p[1] == '/') {
            const char *end = strchr(p, '>');
            size_t n = strcspn(p + 2, " \t\r\n>");
            if (!end || depth == 0 || strlen(stack[depth - 1]->name) != n || strncmp(stack[depth - 1]->name, p + 2, n) != 0)
                goto fail;
            depth--;
            p = end + 1;
        } else {
            const char *end = strchr(p, '>');
            size_t n = strcspn(p + 1, " \t\r\n/>");
            if (!end || n == 0 || depth == 256 || (depth == 0 && root))
                goto fail;
            struct ep_elem *e = calloc(1, sizeof(*e));
            e->name = strndup(p + 1, n);
            if (depth > 0) {
                struct ep_elem *parent = stack[depth - 1];
                parent->children = realloc(parent->children, sizeof(*parent->children) * (parent->count + 1));
                parent->children[parent->count++] = e;
            } else {
                root = e;
            }
            if (end[-1] != '/')
                stack[depth++] = e;
            p = end + 1;
        }
    }
    if (root && depth == 0)
        return root;
fail:
    ep_elem_free(root);
    return NULL;
}

void *ep_xmlparser_create_object(void) { return calloc(1, sizeof(struct ep_parser)); }

void ep_xmlparser_delete_object(struct ep_parser *parser)
{
    if (!parser)
        return;
    ep_elem_free(parser->root);
    free(parser);
}

int ep_xmlparser_read_xml_from_file(struct ep_parser *parser, const char *path)
{
    FILE *f = (parser && path) ? fopen(path, "rb") : NULL;
    if (!f)
        return 0;
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = calloc(1, size > 0 ? size + 1 : 1);
    size_t got = size > 0 ? fread(text, 1, size, f) : 0;
    fclose(f);
    text[got] = '\0';
    ep_elem_free(parser->root);
    parser->root = ep_parse(text);
    free(text);
    return parser->root != NULL;
}

static int ep_collect(struct ep_elem *e, const char *name, void **array, int count)
{
    if (!e)
        return count;
    if (strcmp(e->name, name) == 0) {
        if (array)
            array[count] = e;
        count++;
    }
    for (int i = 0; i < e->count; i++)
        count = ep_collect(e->children[i], name, array, count);
    return count;
}

int ep_xmlparser_get_element_size(struct ep_parser *parser, const char *name)
{
    return (parser && name) ? ep_collect(parser->root, name, NULL, 0) : 0;
}

int ep_xmlparser_get_element_list(struct ep_parser *parser, const char *name, void **elements)
{
    return (parser && name) ? ep_collect(parser->root, name, elements, 0) : 0;
}

/* The first element of that name below the given one (below the root when none is given). */
void *ep_xmlparser_get_element(struct ep_parser *parser, struct ep_elem *element, const char *name)
{
    struct ep_elem *from = element ? element : (parser ? parser->root : NULL);
    if (!from || !name)
        return NULL;
    for (int i = 0; i < from->count; i++) {
        struct ep_elem *child = from->children[i];
        if (strcmp(child->name, name) == 0)
            return child;
        void *below = ep_xmlparser_get_element(parser, child, name);
        if (below)
            return below;
    }
    return NULL;
}

/* The element's own text with the surrounding white space trimmed. */
void ep_xmlparser_get_element_value(struct ep_parser *parser, struct ep_elem *element, char *value)
{
    const char *s = (element && element->text) ? element->text : "";
    size_t n = strlen(s);
    while (n && isspace((unsigned char)*s)) {
        s++;
        n--;
    }
    while (n && isspace((unsigned char)s[n - 1]))
        n--;
    if (n > EP_XML_VALUE_CAPACITY - 1)
        n = EP_XML_VALUE_CAPACITY - 1;
    memcpy(value, s, n);
    value[n] = '\0';
}

void *ep_xmlparser_get_root_element(struct ep_parser *parser)
{
    return parser ? parser->root : NULL;
}
