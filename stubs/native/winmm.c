/*
 * Stand-in for the host's winmm sound device: PlaySound plays nothing and
 * reports success.
 */
int PlaySound(const char *pszSound, void *hmod, unsigned int fdwSound)
{
    (void)pszSound; (void)hmod; (void)fdwSound;
    return 1;
}
