/* Stand-in for the TV service client library libtvs-api (message buffers that carry the
 * serialized requests and answers): a buffer is a growable byte array. */
#include <stdlib.h>
#include <string.h>

struct tc_message_buffer {
    unsigned char *data;
    unsigned int size;
};

void *TCMessageBuffer_Create(void)
{
    return calloc(1, sizeof(struct tc_message_buffer));
}

void TCMessageBuffer_Destroy(struct tc_message_buffer *buf)
{
    if (!buf)
        return;
    free(buf->data);
    free(buf);
}

static int tc_message_buffer_reserve(struct tc_message_buffer *buf, unsigned int size)
{
    unsigned char *data;
    if (size <= buf->size)
        return 1;
    data = realloc(buf->data, size);
    if (!data)
        return 0;
    memset(data + buf->size, 0, size - buf->size);
    buf->data = data;
    buf->size = size;
    return 1;
}

int TCMessageBuffer_PushConcatenated(struct tc_message_buffer *buf, unsigned int size, const unsigned char *data)
{
    unsigned int old;
    if (!buf || (size && !data))
        return 0;
    old = buf->size;
    if (!tc_message_buffer_reserve(buf, old + size))
        return 0;
    memcpy(buf->data + old, data, size);
    return 1;
}

int TCMessageBuffer_WriteConcatenated(struct tc_message_buffer *buf, unsigned int size, const unsigned char *data, int offset)
{
    if (!buf || offset < 0 || (size && !data))
        return 0;
    if (!tc_message_buffer_reserve(buf, (unsigned int)offset + size))
        return 0;
    memcpy(buf->data + offset, data, size);
    return 1;
}

void TCMessageBuffer_ReadConcatenated(struct tc_message_buffer *buf, unsigned int size, unsigned char *data, int offset)
{
    unsigned int n;
    if (!buf || !data || offset < 0 || (unsigned int)offset >= buf->size)
        return;
    n = buf->size - (unsigned int)offset;
    memcpy(data, buf->data + offset, size < n ? size : n);
}

unsigned int TCMessageBuffer_GetFullBufferSize(struct tc_message_buffer *buf)
{
    return buf ? buf->size : 0;
}

unsigned int TCMessageBuffer_Print(struct tc_message_buffer *buf)
{
    return buf ? buf->size : 0;
}

/* No service is known to this stand-in: no name is found. */
int TCServiceDataUtility_GetServiceName(unsigned long long service_id, unsigned int *size, unsigned char *data, int remembered)
{
    if (size)
        *size = 0;
    return 0;
}

int TCServiceDataUtility_GetMultilanguageServiceName(struct tc_message_buffer *service_data, unsigned int *size, unsigned char *data, int prefer_lang)
{
    if (size)
        *size = 0;
    return 0;
}
