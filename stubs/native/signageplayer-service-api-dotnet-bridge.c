/* Stand-in for the signage player's agent bridge (libsignageplayer-service-api-dotnet-bridge):
 * keeps the file list handed for direct play and the last play mode asked for; this machine has
 * no player, so nothing is played. */
#include <stdlib.h>

struct mi_agent_file_list {
    int count;
};

static int mi_agent_last_mode = -1;

void mi_agent_interface_play_last_mode(int mode) { mi_agent_last_mode = mode; }

void *mi_agent_interface_create_file_content_object(void)
{
    return calloc(1, sizeof(struct mi_agent_file_list));
}

void mi_agent_interface_delete_file_content_object(struct mi_agent_file_list *list)
{
    free(list);
}

void mi_agent_interface_add_file_object(struct mi_agent_file_list *list, const char *content, const char *file_name, const char *file_path, const char *duration, int duration_of_file)
{
    if (list)
        list->count++;
}

void *mi_agent_interface_start_direct_play(struct mi_agent_file_list *list)
{
    return NULL;
}

void mi_agent_interface_start_internal_play(void) { }
void mi_agent_interface_start_local_play(int mode) { mi_agent_last_mode = mode; }
void mi_agent_interface_start_network_play(void) { }
void mi_agent_interface_start_usb_play(void) { }
