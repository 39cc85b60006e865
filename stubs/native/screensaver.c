/* Stand-in for the TV's screen saver service: counts the resets of its idle time. */
static int screensaver_resets;

int screensaver_reset_timeout(void)
{
    screensaver_resets++;
    return 0;
}
