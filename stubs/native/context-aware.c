/* Stand-in for the platform's context-aware service bridge (CS_InitService / CS_FiniService): no
 * such service runs on this machine, so starting and stopping it fail (0, false). */
int CS_InitService(void)
{
    return 0;
}

int CS_FiniService(void)
{
    return 0;
}
