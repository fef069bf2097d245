/*
 * Stand-in for the host's amqmgs dialog services: no windows are opened.
 * The wait dialog is a fake handle, message boxes go to stderr, and the
 * accessibility modes come from the env vars HIGH_CONTRAST and SCREEN_READER
 * ("1" = on).
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Print a NUL-terminated text; with fUnicode it is UTF-16LE (non-ASCII shown as '?'). */
static void print_text(const unsigned char *s, int fUnicode)
{
    if (!s)
        return;
    if (!fUnicode)
        fputs((const char *)s, stderr);
    else
        for (; s[0] || s[1]; s += 2)
            fputc(s[1] == 0 && s[0] < 128 ? s[0] : '?', stderr);
    fputc('\n', stderr);
}

void mgsDisplayMessageBoxWithDetails(unsigned char *pszMsgText1, unsigned char *pszMsgText2,
                                     unsigned char *pszDetailsText, int fUnicode, int fInfoIcon)
{
    (void)fInfoIcon;
    print_text(pszMsgText1, fUnicode);
    print_text(pszMsgText2, fUnicode);
    print_text(pszDetailsText, fUnicode);
}

int mgsDisplayWaitDlg(unsigned char *pszMsg1, unsigned char *pszMsg2, unsigned char *pszTitle,
                      int StepDelay, int MaxSteps, int Options, int fUnicode)
{
    (void)pszMsg1; (void)pszMsg2; (void)pszTitle;
    (void)StepDelay; (void)MaxSteps; (void)Options; (void)fUnicode;
    return 1;
}

void mgsUpdateWaitDlg(int hDialog, unsigned char *pszMsg1, unsigned char *pszMsg2, int fUnicode)
{
    (void)hDialog; (void)pszMsg1; (void)pszMsg2; (void)fUnicode;
}

void mgsDestroyWaitDlg(int hDialog)
{
    (void)hDialog;
}

static int env_on(const char *name)
{
    const char *v = getenv(name);
    return v && strcmp(v, "1") == 0;
}

int mgsGetHighContrastMode(void)
{
    return env_on("HIGH_CONTRAST");
}

int mgsIsHighContrastModeByRegistry(void)
{
    return env_on("HIGH_CONTRAST");
}

int mgsGetScreenReaderMode(void)
{
    return env_on("SCREEN_READER");
}
