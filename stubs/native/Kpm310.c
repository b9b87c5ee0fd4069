/* Stand-in for Kpm310.dll (the scanner module protocol): module processes keep the settings they are given and hand out their attribute bags, but no scanner is connected, so every scanner method and dialog reports that it is not ready. */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>

#define KER_OK 0
#define KER_BADHANDLE (-16)
#define KER_PARAMID (-25)
#define KER_NOTREADY (-35)
#define KER_NOMEMORY (-9)
#define KER_BUFFERSIZE (-2)

/* Messages, methods and settings of the callers (KPM.cs). */
#define MSG_GET 0x100B
#define MSG_SET 0x100C
#define MSG_EXECUTEMETHOD 0x1020
#define METHOD_ABORT 2
#define METHOD_DESERIALIZE 5
#define METHOD_STOP 6
#define METHOD_IOUNRESERVE 52
#define METHOD_IOCLEARERROR 59
#define SET_hUIBAG 50
#define SET_hATTRIBUTESTORE (0x8000 + 56)
#define DWORDSIZE 4

/* Settings whose value is a string (the sz settings the callers set). */
static const int s_StringSettings[] = { 23, 54, 70, 71, 209, 210, 2407, 2408, 0x8000 + 20 };

typedef struct Setting
{
    int id;
    int number;
    char *text;          /* set for string settings */
    struct Setting *next;
} Setting;

typedef struct
{
    int used;
    Setting *settings;
} Process;

#define MAX_PROCESSES 64
static Process s_Processes[MAX_PROCESSES];

static int is_string_setting(int id, int size)
{
    if (size != DWORDSIZE)
        return 1;
    for (size_t i = 0; i < sizeof s_StringSettings / sizeof s_StringSettings[0]; i++)
        if (s_StringSettings[i] == id)
            return 1;
    return 0;
}

static Setting *find(Process *p, int id, int create)
{
    Setting *s;
    for (s = p->settings; s; s = s->next)
        if (s->id == id)
            return s;
    if (create && (s = calloc(1, sizeof(Setting))))
    {
        s->id = id;
        s->next = p->settings;
        p->settings = s;
    }
    return s;
}

int KPM_ProcessCreate(const char *strDll, const char *strDllProc, int *hKPM)
{
    for (int i = 0; i < MAX_PROCESSES; i++)
        if (!s_Processes[i].used)
        {
            s_Processes[i].used = 1;
            s_Processes[i].settings = NULL;
            *hKPM = i + 1;
            return KER_OK;
        }
    return KER_NOMEMORY;
}

int KPM_ProcessDestroy(int hKPM)
{
    if (hKPM < 1 || hKPM > MAX_PROCESSES || !s_Processes[hKPM - 1].used)
        return KER_BADHANDLE;
    Process *p = &s_Processes[hKPM - 1];
    while (p->settings)
    {
        Setting *next = p->settings->next;
        free(p->settings->text);
        free(p->settings);
        p->settings = next;
    }
    p->used = 0;
    return KER_OK;
}

/* param is a number, a string, a string buffer or a number's address, as the overload the caller
   used: a set with a 4-byte size of a number setting passes the number itself. */
int KPM_CallProcessProc(int hKPM, int msg, int index, int setting, intptr_t param, int size)
{
    if (hKPM < 1 || hKPM > MAX_PROCESSES || !s_Processes[hKPM - 1].used)
        return KER_BADHANDLE;
    Process *p = &s_Processes[hKPM - 1];
    if (msg == MSG_SET)
    {
        Setting *s = find(p, index, 1);
        if (!s)
            return KER_NOMEMORY;
        free(s->text);
        s->text = NULL;
        if (is_string_setting(index, size))
            s->text = strdup(param ? (const char *)param : "");
        else
            s->number = (int)param;
        return KER_OK;
    }
    if (msg == MSG_GET)
    {
        if (index == SET_hATTRIBUTESTORE || index == SET_hUIBAG)
        {
            /* each process has its own global and user-interface bags */
            *(int *)param = 0x4B500000 + hKPM * 2 + (index == SET_hUIBAG);
            return KER_OK;
        }
        Setting *s = find(p, index, 0);
        if (!s)
            return KER_PARAMID;
        if (s->text)
        {
            if (size <= (int)strlen(s->text))
                return KER_BUFFERSIZE;
            strcpy((char *)param, s->text);
        }
        else
        {
            *(int *)param = s->number;
        }
        return KER_OK;
    }
    if (msg == MSG_EXECUTEMETHOD && (index == METHOD_ABORT || index == METHOD_DESERIALIZE || index == METHOD_STOP ||
                                     index == METHOD_IOUNRESERVE || index == METHOD_IOCLEARERROR))
    {
        return KER_OK;
    }
    return KER_NOTREADY;
}
