/* Stand-in for the TV's virtual screen linker: keeps whether auto remove by restack is on. */
static int virtual_screen_auto_remove;

int virtual_screen_linker_enable_auto_remove_by_restack(void)
{
    virtual_screen_auto_remove = 1;
    return 0;
}

/* The window resize callback: kept until unset (no window manager here resizes, so it is not called). */
typedef void (*virtual_screen_window_resize_cb)(int vsid, int pid, int resid, int width, int height, void *data);
static virtual_screen_window_resize_cb virtual_screen_resize_cb;
static void *virtual_screen_resize_data;

int virtual_screen_linker_set_window_resize_cb(virtual_screen_window_resize_cb callback, void *data)
{
    virtual_screen_resize_cb = callback;
    virtual_screen_resize_data = data;
    return 0;
}

int virtual_screen_linker_unset_window_resize_cb(void)
{
    virtual_screen_resize_cb = 0;
    virtual_screen_resize_data = 0;
    return 0;
}
