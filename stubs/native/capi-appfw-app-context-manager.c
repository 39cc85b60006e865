/* Stand-in for the TV's app context manager library: keeps the priority the app sets. */
static int app_context_priority;

int app_context_manager_set_priority(int priority)
{
    if (priority < 1 || priority > 4)
        return -22;
    app_context_priority = priority;
    return 0;
}
