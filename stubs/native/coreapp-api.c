/* Stand-in for the platform's libcoreapp-api (the element data of the broadcast service being
 * watched: its audio and subtitle tracks). No service plays on this machine: both lists are
 * empty, and a track asked for by index is none (language code -1, encoding ENCODING_NONE,
 * subtitle mode Max). */

int get_size_of_subtitle_list(void) { return 0; }
int get_size_of_audio_list(void) { return 0; }
int get_subtitle_language_code_for_index(int index) { return -1; }
int get_audio_language_code_for_index(int index) { return -1; }
int get_audio_encoding_for_index(int index) { return -1; }
int get_subtitle_mode_for_index(int index) { return 2; }
