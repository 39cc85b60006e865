/* Stand-in for the TV's encoder library (libcapi-encoder-tv.so.0): keeps the settings and the
 * state of each encoder handle and calls the state-changed callback on start and stop, and
 * lists the input and encoder types it takes. It encodes nothing. */
#include <stdlib.h>

#define ENCODER_ERROR_NONE 0
#define ENCODER_ERROR_OUT_OF_MEMORY (-12)
#define ENCODER_ERROR_INVALID_PARAMETER (-22)
#define ENCODER_ERROR_INVALID_STATE (-0x10000000 | 0x1)

enum { ENCODER_STATE_NONE, ENCODER_STATE_IDLE, ENCODER_STATE_READY };

typedef void (*encoder_state_changed_cb)(int stream_id, int state, void *user_data);

typedef struct {
    int state;
    int type;
    int input_type;
    int width;
    int height;
    int framerate;
    int bitrate;
    void *error_cb, *error_data;
    void *eos_cb, *eos_data;
    void *buffer_status_cb, *buffer_status_data;
    encoder_state_changed_cb state_cb;
    void *state_data;
    void *packet_cb, *packet_data;
} tv_encoder;

int encoder_create(tv_encoder **encoder)
{
    if (!encoder)
        return ENCODER_ERROR_INVALID_PARAMETER;
    *encoder = calloc(1, sizeof(tv_encoder));
    if (!*encoder)
        return ENCODER_ERROR_OUT_OF_MEMORY;
    (*encoder)->state = ENCODER_STATE_IDLE;
    return ENCODER_ERROR_NONE;
}

int encoder_destroy(tv_encoder *encoder)
{
    if (!encoder)
        return ENCODER_ERROR_INVALID_PARAMETER;
    free(encoder);
    return ENCODER_ERROR_NONE;
}

static int encoder_move(tv_encoder *encoder, int from, int to)
{
    if (!encoder)
        return ENCODER_ERROR_INVALID_PARAMETER;
    if (encoder->state != from)
        return ENCODER_ERROR_INVALID_STATE;
    encoder->state = to;
    if (encoder->state_cb)
        encoder->state_cb(0, to, encoder->state_data);
    return ENCODER_ERROR_NONE;
}

int encoder_start(tv_encoder *encoder)
{
    return encoder_move(encoder, ENCODER_STATE_IDLE, ENCODER_STATE_READY);
}

int encoder_stop(tv_encoder *encoder)
{
    return encoder_move(encoder, ENCODER_STATE_READY, ENCODER_STATE_IDLE);
}

int encoder_set_type(tv_encoder *encoder, int type)
{
    if (!encoder || type != 0)
        return ENCODER_ERROR_INVALID_PARAMETER;
    encoder->type = type;
    return ENCODER_ERROR_NONE;
}

int encoder_set_input_type(tv_encoder *encoder, int type)
{
    if (!encoder || type < 0 || type > 1)
        return ENCODER_ERROR_INVALID_PARAMETER;
    encoder->input_type = type;
    return ENCODER_ERROR_NONE;
}

int encoder_set_resolution(tv_encoder *encoder, int stream_id, int width, int height)
{
    if (!encoder || stream_id < 0 || width <= 0 || height <= 0)
        return ENCODER_ERROR_INVALID_PARAMETER;
    encoder->width = width;
    encoder->height = height;
    return ENCODER_ERROR_NONE;
}

int encoder_set_framerate(tv_encoder *encoder, int stream_id, int framerate)
{
    if (!encoder || stream_id < 0 || framerate <= 0)
        return ENCODER_ERROR_INVALID_PARAMETER;
    encoder->framerate = framerate;
    return ENCODER_ERROR_NONE;
}

int encoder_set_bitrate_ex(tv_encoder *encoder, int stream_id, int bitrate)
{
    if (!encoder || stream_id < 0 || bitrate <= 0)
        return ENCODER_ERROR_INVALID_PARAMETER;
    encoder->bitrate = bitrate;
    return ENCODER_ERROR_NONE;
}

/* The lists hold every type there is: both input types (system, user) for H.264, the one
 * encoder type H.264. */
static struct { int count; int type[2]; } encoder_input_types = { 2, { 0, 1 } };
static struct { int count; int type[1]; } encoder_types = { 1, { 0 } };

int encoder_get_input_type_list(tv_encoder *encoder, int type, void **list)
{
    if (!encoder || type != 0 || !list)
        return ENCODER_ERROR_INVALID_PARAMETER;
    *list = &encoder_input_types;
    return ENCODER_ERROR_NONE;
}

int encoder_get_type_list(tv_encoder *encoder, void **list)
{
    if (!encoder || !list)
        return ENCODER_ERROR_INVALID_PARAMETER;
    *list = &encoder_types;
    return ENCODER_ERROR_NONE;
}

#define ENCODER_SET_CB(name, field)                                            \
    int encoder_set_##name##_cb(tv_encoder *encoder, void *cb, void *user_data) \
    {                                                                          \
        if (!encoder)                                                          \
            return ENCODER_ERROR_INVALID_PARAMETER;                            \
        encoder->field##_cb = cb;                                              \
        encoder->field##_data = user_data;                                     \
        return ENCODER_ERROR_NONE;                                             \
    }

ENCODER_SET_CB(error, error)
ENCODER_SET_CB(eos, eos)
ENCODER_SET_CB(buffer_status, buffer_status)
ENCODER_SET_CB(encoded_packet, packet)

int encoder_set_state_changed_cb(tv_encoder *encoder, encoder_state_changed_cb cb, void *user_data)
{
    if (!encoder)
        return ENCODER_ERROR_INVALID_PARAMETER;
    encoder->state_cb = cb;
    encoder->state_data = user_data;
    return ENCODER_ERROR_NONE;
}
