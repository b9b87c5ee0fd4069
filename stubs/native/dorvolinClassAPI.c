/* Stand-in for dorvolinClassAPI.dll (the engine's document classifier): a model is the list of class names, learnt from the sub-folders of a training folder and saved as text; like the rest of the engine it passes images through, so classifying an image finds no class. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <dirent.h>
#include <sys/stat.h>

/* Statuses of the callers (VrsClassify.Errors). */
#define SUCCESS 0
#define BAD_HANDLE (-100)
#define BUFFER_TOO_SMALL (-102)
#define MEMORY_ALLOC_ERROR (-104)
#define NO_RESULTS_AVAILABLE (-5000)
#define BAD_RESULT_INDEX (-5002)
#define BAD_FILE_PATH (-5003)
#define NO_MODEL (-5004)
#define NO_TRAINABLE_FILES_FOUND (-5006)

#define MAX_CLASSIFIERS 16
#define MAX_CLASSES 256

typedef struct
{
    int used;
    int count;
    char *names[MAX_CLASSES];
} Classifier;

static Classifier s_Classifiers[MAX_CLASSIFIERS];

static Classifier *find(int h)
{
    return h > 0 && h <= MAX_CLASSIFIERS && s_Classifiers[h - 1].used ? &s_Classifiers[h - 1] : NULL;
}

static void clear(Classifier *c)
{
    for (int i = 0; i < c->count; i++)
        free(c->names[i]);
    c->count = 0;
}

/* A UTF-16 path as UTF-8, with backslashes made slashes. */
static void to_utf8(const uint16_t *s, char *out, size_t n)
{
    size_t o = 0;
    for (; s && *s && o + 4 < n; s++)
    {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
        {
            c = 0x10000 + ((c - 0xD800) << 10) + (s[1] - 0xDC00);
            s++;
        }
        if (c == '\\')
            c = '/';
        if (c < 0x80)
            out[o++] = (char)c;
        else if (c < 0x800)
        {
            out[o++] = (char)(0xC0 | c >> 6);
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
        else if (c < 0x10000)
        {
            out[o++] = (char)(0xE0 | c >> 12);
            out[o++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
        else
        {
            out[o++] = (char)(0xF0 | c >> 18);
            out[o++] = (char)(0x80 | (c >> 12 & 0x3F));
            out[o++] = (char)(0x80 | (c >> 6 & 0x3F));
            out[o++] = (char)(0x80 | (c & 0x3F));
        }
    }
    out[o] = 0;
}

/* UTF-8 into a UTF-16 buffer of size characters; characters beyond the 16-bit range are dropped. */
static int to_utf16(const char *s, uint16_t *out, int size)
{
    int o = 0;
    const unsigned char *p = (const unsigned char *)s;
    while (*p)
    {
        uint32_t c = *p++;
        if (c >= 0xC0 && c < 0xE0 && *p)
            c = (c & 0x1F) << 6 | (*p++ & 0x3F);
        else if (c >= 0xE0 && c < 0xF0 && p[0] && p[1])
        {
            c = (c & 0x0F) << 12 | (p[0] & 0x3F) << 6 | (p[1] & 0x3F);
            p += 2;
        }
        if (o + 1 >= size)
            return BUFFER_TOO_SMALL;
        out[o++] = (uint16_t)c;
    }
    out[o] = 0;
    return SUCCESS;
}

int vrs_classify_create(int *hClassifier)
{
    for (int i = 0; i < MAX_CLASSIFIERS; i++)
        if (!s_Classifiers[i].used)
        {
            s_Classifiers[i].used = 1;
            s_Classifiers[i].count = 0;
            *hClassifier = i + 1;
            return SUCCESS;
        }
    return MEMORY_ALLOC_ERROR;
}

int vrs_classify_destroy(int hClassifier)
{
    Classifier *c = find(hClassifier);
    if (!c)
        return BAD_HANDLE;
    clear(c);
    c->used = 0;
    return SUCCESS;
}

/* One class name a line. */
int vrs_classify_load_model(int hClassifier, const uint16_t *modelFileName)
{
    char path[4096], line[1024];
    Classifier *c = find(hClassifier);
    if (!c)
        return BAD_HANDLE;
    to_utf8(modelFileName, path, sizeof path);
    FILE *f = fopen(path, "r");
    if (!f)
        return NO_MODEL;
    clear(c);
    while (c->count < MAX_CLASSES && fgets(line, sizeof line, f))
    {
        line[strcspn(line, "\r\n")] = 0;
        if (*line)
            c->names[c->count++] = strdup(line);
    }
    fclose(f);
    return SUCCESS;
}

int vrs_classify_save_model(int hClassifier, const uint16_t *modelFileName)
{
    char path[4096];
    Classifier *c = find(hClassifier);
    if (!c)
        return BAD_HANDLE;
    to_utf8(modelFileName, path, sizeof path);
    FILE *f = fopen(path, "w");
    if (!f)
        return BAD_FILE_PATH;
    for (int i = 0; i < c->count; i++)
        fprintf(f, "%s\n", c->names[i]);
    fclose(f);
    return SUCCESS;
}

int vrs_classify_get_number_of_classes(int hClassifier, int *numberOfClasses)
{
    Classifier *c = find(hClassifier);
    if (!c)
        return BAD_HANDLE;
    *numberOfClasses = c->count;
    return SUCCESS;
}

int vrs_classify_get_class_name(int hClassifier, int classId, uint16_t *buffer, int bufferSize)
{
    Classifier *c = find(hClassifier);
    if (!c)
        return BAD_HANDLE;
    if (classId < 0 || classId >= c->count)
        return BAD_RESULT_INDEX;
    return to_utf16(c->names[classId], buffer, bufferSize);
}

static int by_name(const void *a, const void *b)
{
    return strcmp(*(char *const *)a, *(char *const *)b);
}

/* Each sub-folder of the training folder is a class. */
int vrs_classify_train(int hClassifier, const uint16_t *rootImageDirectoryName)
{
    char root[4096], path[8192];
    struct dirent *e;
    struct stat st;
    Classifier *c = find(hClassifier);
    if (!c)
        return BAD_HANDLE;
    to_utf8(rootImageDirectoryName, root, sizeof root);
    DIR *d = opendir(root);
    if (!d)
        return BAD_FILE_PATH;
    clear(c);
    while ((e = readdir(d)) && c->count < MAX_CLASSES)
    {
        snprintf(path, sizeof path, "%s/%s", root, e->d_name);
        if (e->d_name[0] != '.' && stat(path, &st) == 0 && S_ISDIR(st.st_mode))
            c->names[c->count++] = strdup(e->d_name);
    }
    closedir(d);
    qsort(c->names, (size_t)c->count, sizeof(char *), by_name);
    return c->count ? SUCCESS : NO_TRAINABLE_FILES_FOUND;
}

int vrs_classify_classify(int hClassifier, const uint16_t *imageFileName, int maxNumberOfResults)
{
    char path[4096];
    struct stat st;
    if (!find(hClassifier))
        return BAD_HANDLE;
    to_utf8(imageFileName, path, sizeof path);
    return stat(path, &st) == 0 ? SUCCESS : BAD_FILE_PATH;
}

int vrs_classify_get_number_of_results(int hClassifier, int *numberOfResults)
{
    if (!find(hClassifier))
        return BAD_HANDLE;
    *numberOfResults = 0;
    return SUCCESS;
}

int vrs_classify_get_result(int hClassifier, int resultIndex, uint16_t *buffer, int bufferSize, float *score)
{
    if (!find(hClassifier))
        return BAD_HANDLE;
    return NO_RESULTS_AVAILABLE;
}
