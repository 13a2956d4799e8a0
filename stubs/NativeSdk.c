/*
 * Stand-in for the native SDK library and the master server behind it, which can't be had here.
 * Built off Windows into the shared library that CallerioNetSdkWrapper imports, beside Samples.exe
 * and the tests. It exports only what CallerioNetSdk and the Samples call and keeps the server's
 * store (users, groups, the common group, timezones) in memory; it starts empty. The operator
 * account is admin / admin. Return values follow the callers: 0 is failure, nonzero success.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

enum { F_CMD = 0, F_ANSWER = 1, F_OBJECTID = 6, F_NAME = 7, F_FIRSTNAME = 8, F_LASTNAME = 9,
       F_DESCRIPTION = 11, F_PERSONALID = 37, F_USERGROUP = 59, F_USERGROUP2 = 60,
       F_USERGROUPS = 61, F_USERSINGROUP = 62, F_TIMEZONE = 63, F_TIMEZONES = 64, NFIELDS = 68 };

enum { C_READUSER = 2, C_ADDUSER, C_MODIFYUSER, C_DELETEUSER, C_ADDUSERTOGROUP, C_REMOVEUSERFROMGROUP,
       C_ADDUSERTOCOMMONGROUP, C_REMOVEUSERFROMCOMMONGROUP, C_READGROUPS, C_READGROUP, C_ADDGROUP,
       C_DELETEGROUP, C_RENAMEGROUP, C_ADDTIMEZONE, C_READTIMEZONE, C_READTIMEZONES, C_ENABLERCVNOTIFY,
       C_DISABLERCVNOTIFY, C_NOTIFYUSER, C_NOTIFYTERMINAL, C_NOTIFYSAVE, C_SENDDATA };

enum { E_SUCCESS = 0, E_EXISTS = 3, E_MISSING = 4, E_UNKNOWN = 6 };

/* A field value: bytes as they travel, strings as UTF-16 with their NUL. */
typedef struct { unsigned char *p; int n; } Blob;

typedef struct Message { Blob f[NFIELDS]; int serverSent; struct Message *next; } Message;

/* A user keeps its texts under their field numbers, as a message does. */
typedef struct { int32_t id; Blob f[NFIELDS]; int common; } User;

static const int UserFields[] = { F_NAME, F_FIRSTNAME, F_LASTNAME, F_DESCRIPTION, F_PERSONALID };

typedef struct { Blob path; int32_t *members; int count; } Group;

static int connected, loggedOn, notify;
static Message outgoing, *current, *queueHead, *queueTail;
static User *users;
static int userCount, nextId = 1;
static Group *groups;
static int groupCount;
static Blob *timezones;
static int timezoneCount;

static void BlobSet(Blob *b, const void *p, int n)
{
    free(b->p);
    b->p = malloc(n > 0 ? n : 1);
    memcpy(b->p, p, n);
    b->n = n;
}

static void BlobFree(Blob *b)
{
    free(b->p);
    b->p = NULL;
    b->n = 0;
}

static int BlobEqual(const Blob *a, const Blob *b)
{
    return a->n == b->n && 0 == memcmp(a->p, b->p, a->n);
}

/* Characters of a UTF-16 string blob, without its NUL. */
static int Chars(const Blob *b)
{
    return b->n / 2 - 1;
}

static const uint16_t *Text(const Blob *b)
{
    return (const uint16_t *)b->p;
}

static void ClearFields(Blob *f)
{
    for (int i = 0; i < NFIELDS; i++)
    {
        BlobFree(&f[i]);
    }
}

static void FreeMessage(Message *m)
{
    if (NULL != m)
    {
        ClearFields(m->f);
        free(m);
    }
}

static Message *Queue(int cmd, int answer, int serverSent)
{
    Message *m = calloc(1, sizeof(Message));
    unsigned char c = (unsigned char)cmd, a = (unsigned char)answer;
    BlobSet(&m->f[F_CMD], &c, 1);
    BlobSet(&m->f[F_ANSWER], &a, 1);
    m->serverSent = serverSent;
    if (NULL == queueTail)
    {
        queueHead = m;
    }
    else
    {
        queueTail->next = m;
    }
    queueTail = m;
    return m;
}

static void QueueNotification(int32_t id)
{
    if (notify)
    {
        BlobSet(&Queue(C_NOTIFYUSER, E_SUCCESS, 1)->f[F_USERSINGROUP], &id, 4);
    }
}

/* The strings, each followed by a NUL, and one more NUL to end the list; an empty list is two NULs. */
static void SetStringList(Blob *b, Blob *const *items, int count)
{
    int n = 0 == count ? 4 : 2;
    for (int i = 0; i < count; i++)
    {
        n += items[i]->n;
    }
    unsigned char *p = calloc(1, n);
    int at = 0;
    for (int i = 0; i < count; i++)
    {
        memcpy(p + at, items[i]->p, items[i]->n);
        at += items[i]->n;
    }
    BlobSet(b, p, n);
    free(p);
}

/* The first user that matches every criterion given; NULL when none is given or none matches. */
static User *FindUser(Message *m)
{
    Blob *id = &m->f[F_OBJECTID], *name = &m->f[F_NAME], *fn = &m->f[F_FIRSTNAME];
    Blob *ln = &m->f[F_LASTNAME], *pid = &m->f[F_PERSONALID];
    if (0 == id->n && 0 == name->n && 0 == fn->n && 0 == ln->n && 0 == pid->n)
    {
        return NULL;
    }
    for (int i = 0; i < userCount; i++)
    {
        User *u = &users[i];
        if ((0 == id->n || 0 == memcmp(id->p, &u->id, 4)) && (0 == name->n || BlobEqual(name, &u->f[F_NAME]))
            && (0 == fn->n || BlobEqual(fn, &u->f[F_FIRSTNAME])) && (0 == ln->n || BlobEqual(ln, &u->f[F_LASTNAME]))
            && (0 == pid->n || BlobEqual(pid, &u->f[F_PERSONALID])))
        {
            return u;
        }
    }
    return NULL;
}

static Group *FindGroup(const Blob *path)
{
    for (int i = 0; i < groupCount; i++)
    {
        if (BlobEqual(path, &groups[i].path))
        {
            return &groups[i];
        }
    }
    return NULL;
}

/* Whether path lies beneath parent ("parent/..."); with depthOne only directly beneath it. */
static int IsBeneath(const Blob *path, const Blob *parent, int depthOne)
{
    int pc = Chars(parent), c = Chars(path);
    if (c <= pc + 1 || 0 != memcmp(path->p, parent->p, pc * 2) || '/' != Text(path)[pc])
    {
        return 0;
    }
    for (int i = pc + 1; depthOne && i < c; i++)
    {
        if ('/' == Text(path)[i])
        {
            return 0;
        }
    }
    return 1;
}

static int LastSlash(const Blob *path)
{
    int i = Chars(path) - 1;
    while (i >= 0 && '/' != Text(path)[i])
    {
        i--;
    }
    return i;
}

static void RemoveGroupAt(int i)
{
    BlobFree(&groups[i].path);
    free(groups[i].members);
    memmove(&groups[i], &groups[i + 1], (--groupCount - i) * sizeof(Group));
}

static int GroupMemberAt(Group *g, int32_t id)
{
    for (int i = 0; i < g->count; i++)
    {
        if (g->members[i] == id)
        {
            return i;
        }
    }
    return -1;
}

static void RemoveMemberAt(Group *g, int i)
{
    memmove(&g->members[i], &g->members[i + 1], (--g->count - i) * sizeof(int32_t));
}

/* Copies the user texts that are set in from into to. */
static void CopyUserFields(Blob *to, const Blob *from)
{
    for (size_t i = 0; i < sizeof(UserFields) / sizeof(UserFields[0]); i++)
    {
        if (0 != from[UserFields[i]].n)
        {
            BlobSet(&to[UserFields[i]], from[UserFields[i]].p, from[UserFields[i]].n);
        }
    }
}

static void AnswerUser(Message *a, User *u)
{
    BlobSet(&a->f[F_OBJECTID], &u->id, 4);
    CopyUserFields(a->f, u->f);
}

static int AddUser(Message *m, Message *a)
{
    if (0 == m->f[F_NAME].n && 0 == m->f[F_FIRSTNAME].n && 0 == m->f[F_LASTNAME].n)
    {
        return E_MISSING;
    }
    users = realloc(users, (userCount + 1) * sizeof(User));
    User *u = memset(&users[userCount++], 0, sizeof(User));
    u->id = nextId++;
    CopyUserFields(u->f, m->f);
    AnswerUser(a, u);
    return E_SUCCESS;
}

static int UserCommand(int cmd, Message *m, Message *a, int32_t *notifyId)
{
    User *u = FindUser(m);
    Group *g = NULL;
    if (NULL == u)
    {
        return E_MISSING;
    }
    if (C_ADDUSERTOGROUP == cmd || C_REMOVEUSERFROMGROUP == cmd)
    {
        g = FindGroup(&m->f[F_USERGROUP]);
        if (NULL == g)
        {
            return E_MISSING;
        }
    }
    int at;
    switch (cmd)
    {
        case C_READUSER:
            AnswerUser(a, u);
            break;
        case C_MODIFYUSER:
            if (0 != m->f[F_DESCRIPTION].n)
            {
                BlobSet(&u->f[F_DESCRIPTION], m->f[F_DESCRIPTION].p, m->f[F_DESCRIPTION].n);
            }
            *notifyId = u->id;
            break;
        case C_DELETEUSER:
            *notifyId = u->id;
            for (int i = 0; i < groupCount; i++)
            {
                if (-1 != (at = GroupMemberAt(&groups[i], u->id)))
                {
                    RemoveMemberAt(&groups[i], at);
                }
            }
            ClearFields(u->f);
            memmove(u, u + 1, (--userCount - (u - users)) * sizeof(User));
            break;
        case C_ADDUSERTOGROUP:
            if (-1 == GroupMemberAt(g, u->id))
            {
                g->members = realloc(g->members, (g->count + 1) * sizeof(int32_t));
                g->members[g->count++] = u->id;
            }
            break;
        case C_REMOVEUSERFROMGROUP:
            if (-1 != (at = GroupMemberAt(g, u->id)))
            {
                RemoveMemberAt(g, at);
            }
            break;
        case C_ADDUSERTOCOMMONGROUP:
            u->common = 1;
            break;
        case C_REMOVEUSERFROMCOMMONGROUP:
            u->common = 0;
            break;
    }
    return E_SUCCESS;
}

static int GroupCommand(int cmd, Message *m, Message *a)
{
    Blob *path = &m->f[F_USERGROUP];
    Group *g = FindGroup(path);
    if (C_READGROUPS == cmd)
    {
        Blob **names = calloc(groupCount + 1, sizeof(Blob *));
        Blob *parts = calloc(groupCount + 1, sizeof(Blob));
        int n = 0;
        for (int i = 0; i < groupCount; i++)
        {
            int slash = LastSlash(&groups[i].path);
            if ((0 == path->n && -1 == slash) || (0 != path->n && IsBeneath(&groups[i].path, path, 1)))
            {
                BlobSet(&parts[n], groups[i].path.p + (slash + 1) * 2, groups[i].path.n - (slash + 1) * 2);
                names[n] = &parts[n];
                n++;
            }
        }
        SetStringList(&a->f[F_USERGROUPS], names, n);
        for (int i = 0; i < n; i++)
        {
            BlobFree(&parts[i]);
        }
        free(parts);
        free(names);
        return E_SUCCESS;
    }
    if (0 == path->n)
    {
        return E_MISSING;
    }
    if (C_ADDGROUP == cmd)
    {
        if (NULL != g)
        {
            return E_EXISTS;
        }
        groups = realloc(groups, (groupCount + 1) * sizeof(Group));
        g = memset(&groups[groupCount++], 0, sizeof(Group));
        BlobSet(&g->path, path->p, path->n);
        return E_SUCCESS;
    }
    if (NULL == g)
    {
        return E_MISSING;
    }
    if (C_READGROUP == cmd)
    {
        BlobSet(&a->f[F_USERGROUP], g->path.p, g->path.n);
        if (0 != g->count)
        {
            BlobSet(&a->f[F_USERSINGROUP], g->members, g->count * 4);
        }
    }
    else if (C_DELETEGROUP == cmd)
    {
        Blob old = { NULL, 0 };
        BlobSet(&old, path->p, path->n);
        for (int i = groupCount - 1; i >= 0; i--)
        {
            if (BlobEqual(&groups[i].path, &old) || IsBeneath(&groups[i].path, &old, 0))
            {
                RemoveGroupAt(i);
            }
        }
        BlobFree(&old);
    }
    else /* C_RENAMEGROUP: the last part of the path gets the new name, its subgroups move along */
    {
        Blob *name = &m->f[F_USERGROUP2];
        if (0 == name->n)
        {
            return E_MISSING;
        }
        int keep = (LastSlash(path) + 1) * 2;
        Blob renamed = { malloc(keep + name->n), keep + name->n };
        memcpy(renamed.p, path->p, keep);
        memcpy(renamed.p + keep, name->p, name->n);
        if (NULL != FindGroup(&renamed))
        {
            BlobFree(&renamed);
            return E_EXISTS;
        }
        int oldChars = Chars(path);
        for (int i = 0; i < groupCount; i++)
        {
            Blob *p = &groups[i].path;
            if (BlobEqual(p, path) || IsBeneath(p, path, 0))
            {
                int rest = p->n - oldChars * 2;
                Blob moved = { malloc(renamed.n - 2 + rest), renamed.n - 2 + rest };
                memcpy(moved.p, renamed.p, renamed.n - 2);
                memcpy(moved.p + renamed.n - 2, p->p + oldChars * 2, rest);
                BlobFree(p);
                *p = moved;
            }
        }
        BlobFree(&renamed);
    }
    return E_SUCCESS;
}

static int TimezoneCommand(int cmd, Message *m, Message *a)
{
    Blob *tz = &m->f[F_TIMEZONE];
    if (C_READTIMEZONES == cmd)
    {
        Blob **items = calloc(timezoneCount + 1, sizeof(Blob *));
        for (int i = 0; i < timezoneCount; i++)
        {
            items[i] = &timezones[i];
        }
        SetStringList(&a->f[F_TIMEZONES], items, timezoneCount);
        free(items);
        return E_SUCCESS;
    }
    if (0 == tz->n)
    {
        return E_MISSING;
    }
    for (int i = 0; i < timezoneCount; i++)
    {
        if (BlobEqual(tz, &timezones[i]))
        {
            if (C_READTIMEZONE == cmd)
            {
                BlobSet(&a->f[F_TIMEZONE], tz->p, tz->n);
                return E_SUCCESS;
            }
            return E_EXISTS;
        }
    }
    if (C_READTIMEZONE == cmd)
    {
        return E_MISSING;
    }
    timezones = realloc(timezones, (timezoneCount + 1) * sizeof(Blob));
    memset(&timezones[timezoneCount], 0, sizeof(Blob));
    BlobSet(&timezones[timezoneCount++], tz->p, tz->n);
    return E_SUCCESS;
}

int Connect(void)
{
    connected = 1;
    return 1;
}

void Disconnect(void)
{
    connected = 0;
    while (NULL != queueHead)
    {
        Message *next = queueHead->next;
        FreeMessage(queueHead);
        queueHead = next;
    }
    queueTail = NULL;
}

int Logon(const uint16_t *user, const uint16_t *pwd)
{
    static const uint16_t admin[] = { 'a', 'd', 'm', 'i', 'n', 0 };
    if (!connected || NULL == user || NULL == pwd || 0 != memcmp(user, admin, sizeof(admin))
        || 0 != memcmp(pwd, admin, sizeof(admin)))
    {
        return 0;
    }
    loggedOn = 1;
    return 1;
}

int Logoff(void)
{
    if (!loggedOn)
    {
        return 0;
    }
    loggedOn = 0;
    return 1;
}

int ekeynet_SetField(int field, const void *data, int length)
{
    (void)length;
    if (!loggedOn || field < 0 || field >= NFIELDS || NULL == data)
    {
        return 0;
    }
    int n;
    if (F_CMD == field)
    {
        n = 1;
    }
    else if (F_OBJECTID == field)
    {
        n = 4;
    }
    else
    {
        const uint16_t *s = data;
        for (n = 0; 0 != s[n]; n++)
        {
        }
        n = (n + 1) * 2;
    }
    BlobSet(&outgoing.f[field], data, n);
    return 1;
}

int ekeynet_Write(void)
{
    if (!loggedOn || 0 == outgoing.f[F_CMD].n)
    {
        return 0;
    }
    int cmd = outgoing.f[F_CMD].p[0];
    Message *a = Queue(cmd, E_SUCCESS, 0);
    int32_t notifyId = 0;
    int error = E_SUCCESS;
    switch (cmd)
    {
        case C_ADDUSER:
            error = AddUser(&outgoing, a);
            if (E_SUCCESS == error)
            {
                notifyId = nextId - 1;
            }
            break;
        case C_READUSER:
        case C_MODIFYUSER:
        case C_DELETEUSER:
        case C_ADDUSERTOGROUP:
        case C_REMOVEUSERFROMGROUP:
        case C_ADDUSERTOCOMMONGROUP:
        case C_REMOVEUSERFROMCOMMONGROUP:
            error = UserCommand(cmd, &outgoing, a, &notifyId);
            break;
        case C_READGROUPS:
        case C_READGROUP:
        case C_ADDGROUP:
        case C_DELETEGROUP:
        case C_RENAMEGROUP:
            error = GroupCommand(cmd, &outgoing, a);
            break;
        case C_ADDTIMEZONE:
        case C_READTIMEZONE:
        case C_READTIMEZONES:
            error = TimezoneCommand(cmd, &outgoing, a);
            break;
        case C_ENABLERCVNOTIFY:
        case C_DISABLERCVNOTIFY:
            notify = (C_ENABLERCVNOTIFY == cmd);
            break;
        case C_NOTIFYUSER:
        case C_NOTIFYTERMINAL:
        case C_NOTIFYSAVE:
        case C_SENDDATA:
            break;
        default:
            error = E_UNKNOWN;
            break;
    }
    a->f[F_ANSWER].p[0] = (unsigned char)error;
    if (0 != notifyId)
    {
        QueueNotification(notifyId);
    }
    ClearFields(outgoing.f);
    return 1;
}

int ekeynet_Read(void)
{
    if (!connected)
    {
        return 0;
    }
    if (NULL == queueHead)
    {
        return -1;
    }
    FreeMessage(current);
    current = queueHead;
    queueHead = current->next;
    if (NULL == queueHead)
    {
        queueTail = NULL;
    }
    return current->serverSent ? 1 : 2;
}

int ekeynet_GetField(int field, void *data, int length)
{
    if (NULL == current || field < 0 || field >= NFIELDS || 0 == current->f[field].n
        || current->f[field].n > length)
    {
        return 0;
    }
    memcpy(data, current->f[field].p, current->f[field].n);
    return current->f[field].n;
}
