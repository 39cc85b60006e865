/* Stand-in for the TV's photo analysis library (liblib-photo-analysis): it analyses no image, so
 * PhotoAnalysis_Run leaves the crop list as it is and AutoLayout_Run lays out no photo. */
#include <stddef.h>

void PhotoAnalysis_Init(void)
{
}

void PhotoAnalysis_Run(char **images, void *templates, void *crop_list, int count)
{
}

/* The result layout begins with its photo count. */
void AutoLayout_Run(void *image_list, int is_shuffle, int *result_layout)
{
    if (result_layout)
        *result_layout = 0;
}
