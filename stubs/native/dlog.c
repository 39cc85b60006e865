/* Stand-in for the platform's logger libdlog: messages are accepted and dropped. */
int dlog_print(int prio, const char *tag, const char *fmt, ...)
{
    return 0;
}
