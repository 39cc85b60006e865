/* Stand-in for the TV's home data control service (terms and disclaimer agreements): keeps the
 * agreement set for each item; an item never set is not agreed. */
#include <stdlib.h>
#include <string.h>

#define HDC_MAX_ITEMS 64

static struct { char *item; int agreed; } hdc_items[HDC_MAX_ITEMS];
static int hdc_instance;

static int hdc_find(const char *item)
{
    for (int i = 0; i < HDC_MAX_ITEMS; i++)
        if (hdc_items[i].item && strcmp(hdc_items[i].item, item) == 0)
            return i;
    return -1;
}

void CSharpGetInstance(void) { hdc_instance = 1; }
void CSharpDestroy(void) { hdc_instance = 0; }
int CSharpIsServiceAvailable(void) { return hdc_instance; }

int CSharpGetDisclaimerItemAgreement(const char *item, int *agreed)
{
    if (!hdc_instance || !item)
        return -1;
    int i = hdc_find(item);
    *agreed = i < 0 ? 0 : hdc_items[i].agreed;
    return 0;
}

int CSharpSetDisclaimerItemAgreement(const char *item, int agreed, const char *mode)
{
    if (!hdc_instance || !item)
        return -1;
    int i = hdc_find(item);
    for (int j = 0; i < 0 && j < HDC_MAX_ITEMS; j++)
        if (!hdc_items[j].item)
            i = j;
    if (i < 0)
        return -1;
    if (!hdc_items[i].item)
        hdc_items[i].item = strdup(item);
    hdc_items[i].agreed = agreed;
    return 0;
}
