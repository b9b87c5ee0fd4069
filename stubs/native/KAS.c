/* Stand-in for KAS.dll (the attribute store): bags of named settings whose attributes hold numbers, kept in memory under the bag handle the caller got from the scanner module or the engine. */
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <stdio.h>

#define KER_OK 0
#define KER_BADHANDLE (-16)
#define KER_PARAMID (-25)
#define KER_NOMEMORY (-9)
#define KER_BUFFERSIZE (-2)

/* The side the engine works on: set by VrsCmd as "scan_backside" in the global bag. */
#define SIDE_SETTING "scan_backside"
#define VALUE_ATTRIBUTE "Attribute.Value"

typedef struct Entry
{
    char *name;      /* "setting\nattribute" */
    int number;
    struct Entry *next;
} Entry;

typedef struct Bag
{
    intptr_t handle;
    Entry *entries;
    intptr_t sides[2];   /* bags of the front and back side, made on first use */
    struct Bag *next;
} Bag;

static Bag *s_Bags;
static intptr_t s_NextSideBag = 0x4B410000;

static Bag *bag(intptr_t handle)
{
    Bag *b;
    if (!handle)
        return NULL;
    for (b = s_Bags; b; b = b->next)
        if (b->handle == handle)
            return b;
    b = calloc(1, sizeof(Bag));
    if (b)
    {
        b->handle = handle;
        b->next = s_Bags;
        s_Bags = b;
    }
    return b;
}

static Entry *entry(Bag *b, const char *setting, const char *attribute, int create)
{
    size_t n = strlen(setting) + strlen(attribute) + 2;
    char *name = malloc(n);
    Entry *e;
    if (!name)
        return NULL;
    strcpy(name, setting);
    strcat(name, "\n");
    strcat(name, attribute);
    for (e = b->entries; e; e = e->next)
        if (!strcmp(e->name, name))
            break;
    if (!e && create && (e = calloc(1, sizeof(Entry))))
    {
        e->name = name;
        name = NULL;
        e->next = b->entries;
        b->entries = e;
    }
    free(name);
    return e;
}

int KAS_SetSettingDword(intptr_t hGlobalBag, const char *szSettingName, const char *szAttributeName, int value)
{
    Bag *b = bag(hGlobalBag);
    if (!b)
        return KER_BADHANDLE;
    Entry *e = entry(b, szSettingName, szAttributeName, 1);
    if (!e)
        return KER_NOMEMORY;
    e->number = value;
    return KER_OK;
}

int KAS_GetSettingDword(intptr_t hAttrStore, const char *szSettingName, const char *szAttributeName, int *value)
{
    Bag *b = bag(hAttrStore);
    if (!b)
        return KER_BADHANDLE;
    Entry *e = entry(b, szSettingName, szAttributeName, 0);
    if (!e)
        return KER_PARAMID;
    *value = e->number;
    return KER_OK;
}

/* The side is the front unless scan_backside is set in the bag. */
int KAS_UtilIsCurrentFront(intptr_t hGlobalBag, int *pbFront)
{
    int back = 0;
    if (!bag(hGlobalBag))
        return KER_BADHANDLE;
    KAS_GetSettingDword(hGlobalBag, SIDE_SETTING, VALUE_ATTRIBUTE, &back);
    *pbFront = back == 0;
    return KER_OK;
}

/* The bag of the current side, or of the other side when bMySide is false. */
int KAS_UtilGetCurrentBag(intptr_t hGlobalBag, int bMySide, intptr_t *hCurrentBag)
{
    int front = 1;
    Bag *b = bag(hGlobalBag);
    if (!b)
        return KER_BADHANDLE;
    KAS_UtilIsCurrentFront(hGlobalBag, &front);
    int side = (front != 0) == (bMySide != 0) ? 0 : 1;
    if (!b->sides[side])
        b->sides[side] = s_NextSideBag++;
    *hCurrentBag = b->sides[side];
    return KER_OK;
}

/* A number read as a string or as bytes is its decimal text with the terminating zero. */
static Entry *text(intptr_t handle, const char *setting, const char *attribute, char *buf, int *status)
{
    Bag *b = bag(handle);
    Entry *e = b ? entry(b, setting, attribute, 0) : NULL;
    *status = !b ? KER_BADHANDLE : !e ? KER_PARAMID : KER_OK;
    if (e)
        snprintf(buf, 16, "%d", e->number);
    return e;
}

int KAS_GetSettingSize(intptr_t hAttrStore, const char *szSettingName, const char *szAttributeName, int *pnSize)
{
    char buf[16];
    int status;
    if (text(hAttrStore, szSettingName, szAttributeName, buf, &status))
        *pnSize = (int)strlen(buf) + 1;
    return status;
}

int KAS_GetSettingString(intptr_t hAttrStore, const char *szSettingName, const char *szAttributeName, char *value, int size)
{
    char buf[16];
    int status;
    if (text(hAttrStore, szSettingName, szAttributeName, buf, &status))
    {
        if (size <= (int)strlen(buf))
            return KER_BUFFERSIZE;
        strcpy(value, buf);
    }
    return status;
}

int KAS_GetSettingBuffer(intptr_t hAttrStore, const char *szSettingName, const char *szAttributeName, unsigned char *pValue, int *pnSize)
{
    char buf[16];
    int status;
    if (text(hAttrStore, szSettingName, szAttributeName, buf, &status))
    {
        int size = (int)strlen(buf) + 1;
        if (*pnSize < size)
            status = KER_BUFFERSIZE;
        else
            memcpy(pValue, buf, (size_t)size);
        *pnSize = size;
    }
    return status;
}
