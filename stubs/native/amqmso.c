/*
 * Stand-in for the host's amqmso default-configuration services, working on
 * the queue-manager store under MQ_DATA_PATH (unset: /tmp/mqm).
 * Queue manager NAME is the folder MQ_DATA_PATH/NAME; it is started while
 * the file MQ_DATA_PATH/NAME/running exists.
 * Every call reports through its last three outs: ErrorInfo (always 0),
 * CompCode (0 pass, 2 fail) and Reason (the mso code).
 */
#include <errno.h>
#include <fcntl.h>
#include <grp.h>
#include <pwd.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/stat.h>
#include <sys/types.h>
#include <unistd.h>

#define NAME_LEN 48
#define msoSTDOBJECTS_NOTCREATED 20
#define msoSTDOBJECTS_NOTSTARTED 21
#define msoMQDAICRTMQM_FAILED    23
#define msoMQDAISTRMQM_FAILED    24
#define msoNOAUTHORITY           50
#define msoGETHOSTNAME_FAILED    69

static void report(int *ErrorInfo, int *CompCode, int *Reason, int reason)
{
    *ErrorInfo = 0;
    *CompCode = reason ? 2 : 0;
    *Reason = reason;
}

static const char *data_path(void)
{
    const char *p = getenv("MQ_DATA_PATH");
    return (p && *p) ? p : "/tmp/mqm";
}

static void host_name(char *buf, size_t len)
{
    if (gethostname(buf, len) != 0)
        buf[0] = '\0';
    buf[len - 1] = '\0';
}

void msoValidateMQName(unsigned char *Name, int Length)
{
    int n = Length < NAME_LEN ? Length : NAME_LEN;
    int i;

    for (i = 0; i < NAME_LEN; i++) {
        unsigned char c = Name[i];
        if (i >= n)
            Name[i] = ' ';
        else if (!((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') ||
                   (c >= '0' && c <= '9') || c == '.' || c == '/' ||
                   c == '_' || c == '%'))
            Name[i] = '_';
    }
}

/* The default-configuration queue manager's name, NUL-terminated, blanks trimmed. */
static void default_qm(char *out)
{
    char host[256];
    unsigned char buf[NAME_LEN];
    int len, i;

    host_name(host, sizeof host);
    memset(buf, 0, sizeof buf);
    len = snprintf((char *)buf, sizeof buf, "QM_%s", host);
    if (len > NAME_LEN)
        len = NAME_LEN;
    msoValidateMQName(buf, len);
    for (i = NAME_LEN; i > 0 && buf[i - 1] == ' '; i--)
        ;
    memcpy(out, buf, i);
    out[i] = '\0';
}

static void qm_path(char *out, size_t len, const char *file)
{
    char qm[NAME_LEN + 1];

    default_qm(qm);
    snprintf(out, len, "%s/%s%s%s", data_path(), qm, file ? "/" : "", file ? file : "");
}

static int exists(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0;
}

/* mkdir -p */
static int make_dirs(const char *path)
{
    char tmp[4096];
    char *p;

    snprintf(tmp, sizeof tmp, "%s", path);
    for (p = tmp + 1; *p; p++) {
        if (*p == '/') {
            *p = '\0';
            if (mkdir(tmp, 0775) != 0 && errno != EEXIST)
                return -1;
            *p = '/';
        }
    }
    if (mkdir(tmp, 0775) != 0 && errno != EEXIST)
        return -1;
    return 0;
}

void msoCheckAuthority(int *ErrorInfo, int *CompCode, int *Reason)
{
    struct group *gr;
    struct passwd *pw;
    gid_t groups[256];
    int n, i, ok = 0;

    if (geteuid() == 0)
        ok = 1;
    else if ((gr = getgrnam("mqm")) != NULL) {
        gid_t mqm = gr->gr_gid;
        if (getegid() == mqm)
            ok = 1;
        n = getgroups(256, groups);
        for (i = 0; !ok && i < n; i++)
            if (groups[i] == mqm)
                ok = 1;
        pw = getpwuid(geteuid());
        n = 256;
        if (!ok && pw && getgrouplist(pw->pw_name, pw->pw_gid, groups, &n) >= 0)
            for (i = 0; !ok && i < n; i++)
                if (groups[i] == mqm)
                    ok = 1;
    }
    report(ErrorInfo, CompCode, Reason, ok ? 0 : msoNOAUTHORITY);
}

void msoCheckStdObjects(int *ErrorInfo, int *CompCode, int *Reason)
{
    char path[4096];
    int reason = 0;

    qm_path(path, sizeof path, NULL);
    if (!exists(path))
        reason = msoSTDOBJECTS_NOTCREATED;
    else {
        qm_path(path, sizeof path, "running");
        if (!exists(path))
            reason = msoSTDOBJECTS_NOTSTARTED;
    }
    report(ErrorInfo, CompCode, Reason, reason);
}

void msoCreateStandardObjects(int Options, int *ErrorInfo, int *CompCode, int *Reason)
{
    char path[4096];
    int fd, reason = 0;

    (void)Options;
    qm_path(path, sizeof path, NULL);
    if (make_dirs(path) != 0)
        reason = msoMQDAICRTMQM_FAILED;
    else {
        qm_path(path, sizeof path, "running");
        fd = open(path, O_WRONLY | O_CREAT, 0664);
        if (fd < 0)
            reason = msoMQDAISTRMQM_FAILED;
        else
            close(fd);
    }
    report(ErrorInfo, CompCode, Reason, reason);
}

void msoGetQueueManagerName(unsigned char *QMgrName, int *ErrorInfo, int *CompCode, int *Reason)
{
    char qm[NAME_LEN + 1];
    size_t len;

    default_qm(qm);
    len = strlen(qm);
    memset(QMgrName, ' ', NAME_LEN);
    memcpy(QMgrName, qm, len);
    report(ErrorInfo, CompCode, Reason, 0);
}

static void copy_out(unsigned char *dst, size_t size, const char *src)
{
    snprintf((char *)dst, size, "%s", src);
}

void msoGetTCPIPInfo(unsigned char *DomainName, unsigned char *MachineName,
                     unsigned char *MachineConnName, unsigned char *MQQMName,
                     unsigned char *MQDAIQMName,
                     int *ErrorInfo, int *CompCode, int *Reason)
{
    char host[256], domain[256], qm[NAME_LEN + 1];
    char *dot;

    host_name(host, sizeof host);
    if (getdomainname(domain, sizeof domain) != 0)
        domain[0] = '\0';
    domain[sizeof domain - 1] = '\0';
    if (domain[0] == '\0' || strcmp(domain, "(none)") == 0) {
        dot = strchr(host, '.');
        snprintf(domain, sizeof domain, "%s", dot ? dot + 1 : "");
    }
    default_qm(qm);

    copy_out(DomainName, 64, domain);
    copy_out(MachineName, 512, host);
    copy_out(MachineConnName, 512, host);
    copy_out(MQQMName, 64, qm);
    copy_out(MQDAIQMName, 64, qm);
    report(ErrorInfo, CompCode, Reason, host[0] ? 0 : msoGETHOSTNAME_FAILED);
}
