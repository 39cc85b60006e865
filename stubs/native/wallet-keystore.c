/* Stand-in for the TV's libwallet-keystore (the wallet's key store). A context keeps the mnemonic
 * and PIN the job stores and answers the checks against them; it holds no key material, so seed
 * generation, address derivation and signing answer failure. Return codes: 0 done, -1 failure. */
#include <stdlib.h>
#include <string.h>

#define KEYSTORE_OK 0
#define KEYSTORE_FAIL (-1)

struct keystore_ctx {
    unsigned int index;
    char *mnemonic;
    char *pin;
    unsigned int account, chain, address;
};

static char *keystore_copy(const char *s, int size)
{
    char *c;
    if (!s || size < 0 || (size_t)size > strlen(s))
        return NULL;
    c = malloc((size_t)size + 1);
    memcpy(c, s, (size_t)size);
    c[size] = 0;
    return c;
}

void *InitKeystoreCtx(unsigned int index)
{
    struct keystore_ctx *ctx = calloc(1, sizeof(*ctx));
    ctx->index = index;
    return ctx;
}

int DestroyKeystoreCtx(struct keystore_ctx *ctx)
{
    if (!ctx)
        return KEYSTORE_FAIL;
    free(ctx->mnemonic);
    free(ctx->pin);
    free(ctx);
    return KEYSTORE_OK;
}

int RestoreKeystoreSeed(struct keystore_ctx *ctx, const unsigned char *seed, int seed_size)
{
    return KEYSTORE_FAIL;
}

int RestoreKeystoreMnemonic(struct keystore_ctx *ctx, const char *mnemonic, int mnemonic_size)
{
    char *m = keystore_copy(mnemonic, mnemonic_size);
    if (!ctx || !m || !*m) {
        free(m);
        return KEYSTORE_FAIL;
    }
    free(ctx->mnemonic);
    ctx->mnemonic = m;
    return KEYSTORE_OK;
}

int GenerateKeystoreSeed(struct keystore_ctx *ctx, int seed_size)
{
    return KEYSTORE_FAIL;
}

int GetMnemonicPhrase(struct keystore_ctx *ctx, unsigned char **mnemonic, int *mnemonic_size)
{
    if (!ctx || !ctx->mnemonic || !mnemonic || !mnemonic_size)
        return KEYSTORE_FAIL;
    *mnemonic_size = (int)strlen(ctx->mnemonic);
    *mnemonic = malloc((size_t)*mnemonic_size + 1);
    memcpy(*mnemonic, ctx->mnemonic, (size_t)*mnemonic_size + 1);
    return KEYSTORE_OK;
}

int SetHDPath(struct keystore_ctx *ctx, unsigned int account, unsigned int chain, unsigned int address)
{
    if (!ctx)
        return KEYSTORE_FAIL;
    ctx->account = account;
    ctx->chain = chain;
    ctx->address = address;
    return KEYSTORE_OK;
}

int GetHDAddress(struct keystore_ctx *ctx, unsigned int coin, unsigned char **address, int *address_size)
{
    return KEYSTORE_FAIL;
}

int SignTransaction(struct keystore_ctx *ctx, unsigned int coin, const unsigned char *trx, int trx_size,
                    unsigned char **sign, int *sign_size)
{
    return KEYSTORE_FAIL;
}

static int keystore_same(const char *stored, const char *given, int size)
{
    char *g = keystore_copy(given, size);
    int same = stored && g && strcmp(stored, g) == 0;
    free(g);
    return same ? KEYSTORE_OK : KEYSTORE_FAIL;
}

int IsCorrectMnemonicPhrase(struct keystore_ctx *ctx, const char *mnemonic, int mnemonic_size)
{
    return ctx ? keystore_same(ctx->mnemonic, mnemonic, mnemonic_size) : KEYSTORE_FAIL;
}

int SavePinNumber(struct keystore_ctx *ctx, const char *pin, int pin_size)
{
    char *p = keystore_copy(pin, pin_size);
    if (!ctx || !p || !*p) {
        free(p);
        return KEYSTORE_FAIL;
    }
    free(ctx->pin);
    ctx->pin = p;
    return KEYSTORE_OK;
}

int IsCorrectPinNumber(struct keystore_ctx *ctx, const char *pin, int pin_size)
{
    return ctx ? keystore_same(ctx->pin, pin, pin_size) : KEYSTORE_FAIL;
}

int MemoryFree(unsigned char *buffer)
{
    free(buffer);
    return KEYSTORE_OK;
}
