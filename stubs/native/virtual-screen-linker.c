/* Stand-in for the TV's virtual screen linker: keeps whether auto remove by restack is on. */
static int virtual_screen_auto_remove;

int virtual_screen_linker_enable_auto_remove_by_restack(void)
{
    virtual_screen_auto_remove = 1;
    return 0;
}
