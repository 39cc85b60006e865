/* Stand-in for the TV's hybrid broadcast information library libitvs-hybrid-info: no broadcast is
 * received, so no service has a present program. The program-change subscriber is kept and
 * tvnative_hc_program_changed calls it the way the library does when a program changes.
 * (CMemoryFree, shared with libreminder-api, is defined in reminder-api.c.) */
#include <stddef.h>
#include <stdint.h>

typedef void (*hc_program_change_cb)(void);

static hc_program_change_cb hc_program_subscriber;

int HCProgramAPIGetPresentProgram(uint64_t service_id, void **program)
{
    if (program)
        *program = NULL;
    return 0;
}

void HCProgramDispose(void *program)
{
}

char *HCProgramTitle(void *program) { return NULL; }
char *HCProgramGetThumbnailUrl(void *program, int image_type) { return NULL; }
uint32_t HCProgramStartTime(void *program) { return 0; }
uint32_t HCProgramDuration(void *program) { return 0; }

void SubscribeProgramChange(hc_program_change_cb cb)
{
    hc_program_subscriber = cb;
}

void UnSubscribeProgramChange(void)
{
    hc_program_subscriber = NULL;
}

/* Answers 1 when a subscriber was called. */
int tvnative_hc_program_changed(void)
{
    if (!hc_program_subscriber)
        return 0;
    hc_program_subscriber();
    return 1;
}
