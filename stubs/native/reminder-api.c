/* Stand-in for the TV's reminder library libreminder-api: the reminder list of this stand-in is
 * empty (no reminder payload reaches it), so list queries answer an empty JSON list, single
 * queries none, deletions of an item fail and the list size is 0. */
#include <stdlib.h>
#include <string.h>

char *tvnative_strdup(const char *s);

static char *reminder_empty_list(void)
{
    return tvnative_strdup("[]");
}

int CAddRemindItem(const char *info, int skip_first_schedule, int notify)
{
    return 0;
}

char *CGetRemindItemsByType(int type) { return reminder_empty_list(); }
char *CExistConflicts(const char *info) { return reminder_empty_list(); }
char *CGetRemindItemByUid(unsigned long long uid) { return NULL; }
char *CGetRemindItemsByChannelName(const char *name, int full_match, int case_sensitive) { return reminder_empty_list(); }
char *CGetRemindItemsForMHEG(void) { return reminder_empty_list(); }
char *CGetRemindItemsForCrid(const char *crid) { return reminder_empty_list(); }
char *CGetRecordReadyRemindItem(void) { return NULL; }
char *CGetCurrentRecordingItems(void) { return reminder_empty_list(); }
char *CIsProgramScheduled(const char *crid) { return NULL; }
char *CGetOverlappingRemindItems(const char *info, int delete_margin) { return reminder_empty_list(); }
char *CSet(unsigned long long service_id) { return NULL; }

int CDeleteRemindItemByUid(unsigned long long uid, int notify) { return 0; }
int CDeleteAllRemindItem(void) { return 1; }
int CDeleteRecordingItem(void) { return 0; }
int CGetReminderListSize(void) { return 0; }

int CMemoryFree(void *ptr)
{
    free(ptr);
    return 1;
}
