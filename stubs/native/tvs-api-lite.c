/* Stand-in for the TV service client library libtvs-api-lite (the IPC connection to the TV
 * service and its sessions). No TV service runs: every call and wait fails (save the navigation's
 * GetServiceList while a channel table is set: channel-provider.c, and the source control's
 * GetCurrentSourceInfo while a source is connected: source-api.c). Match rules and
 * callbacks are kept; tvnative_tvs_emit_signal raises a signal the way the service would, to
 * the connections whose rule matches it. The last request of each interface and function is
 * kept too, and tvnative_tvs_last_call reads it back. */
#include <stdlib.h>
#include <string.h>

#define TC_IPC_MESSAGE_MAX 14
#define TC_IPC_MAX_RULES 256
#define TC_IPC_MAX_CONNECTIONS 16

typedef void (*tc_ipc_callback)(int message_id, void *data);

struct tc_ipc_rule {
    int type;
    int message_id;
    int profile_id;
    unsigned short screen_id;
};

struct tc_ipc_connection {
    tc_ipc_callback callbacks[TC_IPC_MESSAGE_MAX];
    struct tc_ipc_rule rules[TC_IPC_MAX_RULES];
    int rule_count;
};

static struct tc_ipc_connection *tc_ipc_connections[TC_IPC_MAX_CONNECTIONS];
static int tc_sessions;

void *TCMessageBuffer_Create(void);
void TCMessageBuffer_Destroy(void *buf);
int TCMessageBuffer_PushConcatenated(void *buf, unsigned int size, const unsigned char *data);
unsigned int TCMessageBuffer_GetFullBufferSize(void *buf);
void TCMessageBuffer_ReadConcatenated(void *buf, unsigned int size, unsigned char *data, int offset);

#define TC_IPC_MAX_CALLS 64

struct tc_ipc_call {
    char interface_name[128];
    short function_code;
    unsigned char *input;
    unsigned int size;
};

static struct tc_ipc_call tc_ipc_calls[TC_IPC_MAX_CALLS];

static void tc_ipc_record(const char *interface_name, short function_code, void *input)
{
    struct tc_ipc_call *slot = NULL;
    if (!interface_name)
        return;
    for (int i = 0; i < TC_IPC_MAX_CALLS && !slot; i++)
        if (tc_ipc_calls[i].input && tc_ipc_calls[i].function_code == function_code && strcmp(tc_ipc_calls[i].interface_name, interface_name) == 0)
            slot = &tc_ipc_calls[i];
    for (int i = 0; i < TC_IPC_MAX_CALLS && !slot; i++)
        if (!tc_ipc_calls[i].input)
            slot = &tc_ipc_calls[i];
    if (!slot)
        slot = &tc_ipc_calls[0];
    free(slot->input);
    strncpy(slot->interface_name, interface_name, sizeof(slot->interface_name) - 1);
    slot->function_code = function_code;
    slot->size = input ? TCMessageBuffer_GetFullBufferSize(input) : 0;
    slot->input = malloc(slot->size ? slot->size : 1);
    if (slot->size)
        TCMessageBuffer_ReadConcatenated(input, slot->size, slot->input, 0);
}

/* Copies the last request sent to interface_name with function_code into data (at most size
 * bytes); answers its full length, or -1 when there was none. */
int tvnative_tvs_last_call(const char *interface_name, short function_code, unsigned char *data, int size)
{
    for (int i = 0; i < TC_IPC_MAX_CALLS; i++) {
        struct tc_ipc_call *call = &tc_ipc_calls[i];
        if (call->input && call->function_code == function_code && strcmp(call->interface_name, interface_name) == 0) {
            if (data && size > 0)
                memcpy(data, call->input, (unsigned int)size < call->size ? (unsigned int)size : call->size);
            return (int)call->size;
        }
    }
    return -1;
}

void *TCIPCConnection_Create(const char *signal_interface, const char *signal_object, int setup_with_main_loop)
{
    struct tc_ipc_connection *conn = calloc(1, sizeof(struct tc_ipc_connection));
    for (int i = 0; conn && i < TC_IPC_MAX_CONNECTIONS; i++) {
        if (!tc_ipc_connections[i]) {
            tc_ipc_connections[i] = conn;
            break;
        }
    }
    return conn;
}

void TCIPCConnection_Destroy(struct tc_ipc_connection *conn)
{
    for (int i = 0; i < TC_IPC_MAX_CONNECTIONS; i++)
        if (tc_ipc_connections[i] == conn)
            tc_ipc_connections[i] = NULL;
    free(conn);
}

int TCIPCConnection_AddMatchRule(struct tc_ipc_connection *conn, int type, int message_id, int profile_id, unsigned short screen_id)
{
    struct tc_ipc_rule *rule;
    if (!conn || conn->rule_count >= TC_IPC_MAX_RULES)
        return 0;
    rule = &conn->rules[conn->rule_count++];
    rule->type = type;
    rule->message_id = message_id;
    rule->profile_id = profile_id;
    rule->screen_id = screen_id;
    return 1;
}

int TCIPCConnection_RemoveMatchRule(struct tc_ipc_connection *conn, int type, int message_id, int profile_id, unsigned short screen_id)
{
    if (!conn)
        return 0;
    for (int i = 0; i < conn->rule_count; i++) {
        struct tc_ipc_rule *rule = &conn->rules[i];
        if (rule->type == type && rule->message_id == message_id && rule->profile_id == profile_id && rule->screen_id == screen_id) {
            conn->rules[i] = conn->rules[--conn->rule_count];
            return 1;
        }
    }
    return 0;
}

int tvnative_channel_service_list(void *output);
int tvnative_source_current(void);

/* The source control's GetCurrentSourceInfo answer: 1 and the connected source (source-api.c);
 * fails while none is connected. */
static int tc_current_source(void *output)
{
    int values[2] = { 1, tvnative_source_current() }, size = 2 * 10, four = 4;
    short header = 0x800;
    unsigned char buf[6 + 2 * 10], *p = buf;
    if (values[1] < 0)
        return 0;
    memcpy(p, &header, 2);
    memcpy(p + 2, &size, 4);
    for (int i = 0; i < 2; i++) {
        p += i ? 10 : 6;
        memcpy(p, &header, 2);
        memcpy(p + 2, &four, 4);
        memcpy(p + 6, &values[i], 4);
    }
    return TCMessageBuffer_PushConcatenated(output, sizeof(buf), buf);
}

/* The navigation's GetServiceList (31) is answered from the channel table (channel-provider.c)
 * while TV_CHANNELS is set, the source control's GetCurrentSourceInfo (4) while a source is
 * connected; every other call fails. */
int TCIPCConnection_Call(void *conn, const char *interface_name, short function_code, void *input, void *output)
{
    tc_ipc_record(interface_name, function_code, input);
    if (function_code == 31 && interface_name && strcmp(interface_name, "com.quavilor.IServiceNavigation") == 0)
        return tvnative_channel_service_list(output);
    if (function_code == 4 && interface_name && strcmp(interface_name, "com.quavilor.ISourceControl") == 0)
        return tc_current_source(output);
    return 0;
}

int TCIPCConnection_CallAsync(void *conn, const char *interface_name, short function_code, void *input)
{
    tc_ipc_record(interface_name, function_code, input);
    return 0;
}

int TCIPCConnection_WaitForCreateInterface(void *conn, const char *interface_name)
{
    return 0;
}

void TCPIConnection_SetCallbackFunction(struct tc_ipc_connection *conn, int type, tc_ipc_callback cb)
{
    if (conn && type >= 0 && type < TC_IPC_MESSAGE_MAX)
        conn->callbacks[type] = cb;
}

void TCPIConnection_UnsetCallbackFunction(struct tc_ipc_connection *conn, int type, tc_ipc_callback cb)
{
    if (conn && type >= 0 && type < TC_IPC_MESSAGE_MAX)
        conn->callbacks[type] = NULL;
}

int SessionControl__Open(void)
{
    tc_sessions++;
    return 0;
}

int SessionControl__Close(void)
{
    if (tc_sessions > 0)
        tc_sessions--;
    return 0;
}

int SessionControl__OpenDebugTrace(long long trace_id, void *info)
{
    return 0;
}

int SessionControl__CloseDebugTrace(long long trace_id)
{
    return 0;
}

/* A leaf of the serialized tree: header (node type "leaf variable", no tag), length, bytes. */
static void tc_push_leaf(void *buf, const void *value, int size)
{
    unsigned char header[2] = { 0x00, 0x04 };
    TCMessageBuffer_PushConcatenated(buf, 2, header);
    TCMessageBuffer_PushConcatenated(buf, 4, (const unsigned char *)&size);
    TCMessageBuffer_PushConcatenated(buf, (unsigned int)size, value);
}

/* Raises signal message_id of profile/screen with its 8 bytes of data: the message is the list
 * (profile, screen, data). Answers the number of connections it reached. */
int tvnative_tvs_emit_signal(int message_id, int profile_id, int screen_id, unsigned long long data)
{
    int reached = 0;
    for (int i = 0; i < TC_IPC_MAX_CONNECTIONS; i++) {
        struct tc_ipc_connection *conn = tc_ipc_connections[i];
        if (!conn || !conn->callbacks[0])
            continue;
        for (int r = 0; r < conn->rule_count; r++) {
            struct tc_ipc_rule *rule = &conn->rules[r];
            if (rule->type == 0 && rule->message_id == message_id && rule->profile_id == profile_id && rule->screen_id == screen_id) {
                void *buf = TCMessageBuffer_Create();
                unsigned char header[2] = { 0x00, 0x08 };
                int length = 3 * 6 + 4 + 4 + 8;
                TCMessageBuffer_PushConcatenated(buf, 2, header);
                TCMessageBuffer_PushConcatenated(buf, 4, (const unsigned char *)&length);
                tc_push_leaf(buf, &profile_id, 4);
                tc_push_leaf(buf, &screen_id, 4);
                tc_push_leaf(buf, &data, 8);
                conn->callbacks[0](message_id, buf);
                TCMessageBuffer_Destroy(buf);
                reached++;
                break;
            }
        }
    }
    return reached;
}
