/* Stand-in for Kcl310.dll (the scanner library's common functions): status texts, and Windows-style profile (.ini) files read and written through ini.h. */
#include "ini.h"

#define KER_OK 0
#define KER_FILENOTFOUND (-135)
#define KER_BUFFERSIZE (-2)

static const struct { int status; const char *text; } s_Texts[] =
{
    { 0, "No error" },
    { -1, "The operation failed" },
    { -2, "The buffer is too small" },
    { -3, "Access denied" },
    { -7, "No image" },
    { -9, "Not enough memory" },
    { -12, "The file could not be read" },
    { -16, "Invalid handle" },
    { -25, "Unknown setting" },
    { -33, "Not supported" },
    { -35, "No scanner is connected or the scanner is not ready" },
    { -37, "Out of paper" },
    { -38, "Paper jam" },
    { -39, "The device stopped" },
    { -41, "The scanner is reserved" },
    { -44, "No more pages" },
    { -46, "The device is busy" },
    { -49, "Invalid image width" },
    { -52, "Cancelled by the user" },
    { -53, "Aborted" },
    { -58, "The disk or folder is full" },
    { -67, "Invalid resolution" },
    { -83, "End of file" },
    { -122, "The scanner cover is open" },
    { -134, "Invalid file name" },
    { -135, "File not found" },
    { -136, "Unknown file format" },
    { -155, "Not done" },
    { -157, "Unsupported color format" },
    { -165, "The scanner is not ready" },
    { -210, "The scanner driver reported an error" },
    { -211, "Scanning was stopped" },
    { -212, "The end of the batch was reached" },
    { -213, "The scanner is not ready" },
    { -217, "The scanner is not initialized" },
    { -220, "The scanner is in use" },
    { -221, "Not authorized" },
    { -225, "Invalid image" },
    { -255, "No valid license" },
    { -289, "The image processor failed" },
    { -297, "No page detected" },
    { -306, "Multiple pages were fed at once" },
    { -312, "Pages were lost" },
    { -314, "No license for importing files" },
    { -356, "Waiting for the operator" },
};

int KCLGetKERRLocalizedStatusText(int nStat, char *lpReturnedString, int nBufSize, int *nOutStatus)
{
    char text[128];
    size_t i;
    snprintf(text, sizeof text, "Error %d", nStat);
    for (i = 0; i < sizeof s_Texts / sizeof s_Texts[0]; i++)
        if (s_Texts[i].status == nStat)
            snprintf(text, sizeof text, "%s", s_Texts[i].text);
    if (nBufSize <= (int)strlen(text))
        return *nOutStatus = KER_BUFFERSIZE;
    strcpy(lpReturnedString, text);
    return *nOutStatus = KER_OK;
}

/* The same text, under the name 036's KPMAPI uses. */
int KCLGetKERRStatusText(int nStat, char *lpReturnedString, int nBufSize, int *nOutStatus)
{
    return KCLGetKERRLocalizedStatusText(nStat, lpReturnedString, nBufSize, nOutStatus);
}

int KCLSetProfileString(const char *strSection, const char *strKey, const char *strValue, const char *strINIFilename)
{
    return ini_set(strINIFilename, strSection, strKey, strValue ? strValue : "") == 0 ? KER_OK : -1;
}

int KCLGetProfileString(const char *strSection, const char *strKey, const char *strDefault, char *lpszBuffer, int nSize,
                        const char *strINIFilename)
{
    if (nSize <= 0)
        return KER_BUFFERSIZE;
    if (!ini_get(strINIFilename, strSection, strKey, lpszBuffer, (size_t)nSize))
        snprintf(lpszBuffer, (size_t)nSize, "%s", strDefault ? strDefault : "");
    return KER_OK;
}

int KCLGetProfileStringEx(const char *strSection, const char *strKey, const char *strDefault, char *lpszBuffer, int nSize,
                          const char *strINIFilename, int nReserved)
{
    return KCLGetProfileString(strSection, strKey, strDefault, lpszBuffer, nSize, strINIFilename);
}

int KCLGetProfileInt(const char *strSection, const char *strKey, int nDefault, int *pnValue, const char *strINIFilename)
{
    char value[64];
    *pnValue = ini_get(strINIFilename, strSection, strKey, value, sizeof value) ? atoi(value) : nDefault;
    return KER_OK;
}

int KCLSetProfileInt(const char *strSection, const char *strKey, int nValue, const char *strINIFilename)
{
    char value[16];
    snprintf(value, sizeof value, "%d", nValue);
    return KCLSetProfileString(strSection, strKey, value, strINIFilename);
}

/* The full path of a profile file, which must exist. */
int KCLResolveINIFile(const char *lpszIniFile, char *lpszResolvedINIFile, int nSize, int nReserved)
{
    char path[4096];
    struct stat st;
    ini_path(lpszIniFile, path, sizeof path);
    if (nSize <= 0)
        return KER_BUFFERSIZE;
    lpszResolvedINIFile[0] = 0;
    if (stat(path, &st) != 0)
        return KER_FILENOTFOUND;
    if (nSize <= (int)strlen(path))
        return KER_BUFFERSIZE;
    strcpy(lpszResolvedINIFile, path);
    return KER_OK;
}

int KCLOpenLocalizedResource(void)
{
    return KER_OK;
}

int KCLCloseLocalizedResource(void)
{
    return KER_OK;
}
