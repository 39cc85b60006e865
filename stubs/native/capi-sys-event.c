/* Stand-in for the platform's libcapi-sys-event (system events): this machine needs no D-Bus for
 * the apps' services, so the bus counts as ready at once. */

/* Returns 1 (ready) for either bus, without waiting. */
int sys_event_wait_for_dbus_ready(int bus_type, unsigned int timeout)
{
    return 1;
}
