/* Stand-in for ClassifierHelper.dll (page classifier of the zonal OCR): no classification engine here, so a page that can be read matches its sample fully and its zone is passed through unchanged. */
#include <stdio.h>

static int readable(const char *path)
{
    char p[4096];
    size_t i;
    FILE *f;
    /* The code names paths the Windows way; a backslash becomes a slash. */
    for (i = 0; path && path[i] && i + 1 < sizeof p; i++)
        p[i] = path[i] == '\\' ? '/' : path[i];
    p[i] = 0;
    f = fopen(p, "rb");
    if (!f)
        return 0;
    fclose(f);
    return 1;
}

/* Returns 0 with the zone unchanged and a match of 100, or -1 with error 2 (file not found)
   and a match of 0 when either image cannot be read. */
int ClassifyAndAdjustZone(const char *sampleImage, const char *newImage, double minimumConfidence,
                          int inZoneX1, int inZoneY1, int inZoneX2, int inZoneY2,
                          int *outZoneX1, int *outZoneY1, int *outZoneX2, int *outZoneY2,
                          int *outErrorNumber, char **outErrorMessage, int *matchValue)
{
    (void)minimumConfidence;
    (void)outErrorMessage;
    if (!readable(sampleImage) || !readable(newImage))
    {
        *outErrorNumber = 2;
        *matchValue = 0;
        return -1;
    }
    *outZoneX1 = inZoneX1;
    *outZoneY1 = inZoneY1;
    *outZoneX2 = inZoneX2;
    *outZoneY2 = inZoneY2;
    *outErrorNumber = 0;
    *matchValue = 100;
    return 0;
}
