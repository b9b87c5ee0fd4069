/* Stand-in for dorvolinVRSAPI.dll (the VRS image-processing engine): passes each image through, copying it to its output file, turned by the rotation its settings ask for (90, 180, 270 degrees and a free angle), and reports each output image's size, depth, resolution, compression, rotation and (when asked) whether it is blank in the engine's XML results. */
#define _GNU_SOURCE
#include "imagefile.h"
#include <stdint.h>
#include <dlfcn.h>
#include <math.h>

/* Engine statuses of the callers (VrsCmd.Status). */
#define VRS_OK 0
#define VRS_FAIL (-1)
#define VRS_BUFFERTOOSMALL (-2)

/* The engine's global attribute bag (an attribute store handle for KAS). */
#define VRS_GLOBAL_BAG 0x56520001

int OpenVRS(void)
{
    return VRS_OK;
}

intptr_t VRSgh(void)
{
    return VRS_GLOBAL_BAG;
}

void CloseVRS(void)
{
}

/* The scanner did no processing of its own that could be taken over. */
int SetupHVRSScanResult_FrontPersistent(const char *persistentSettingsDoneByHVRS)
{
    return VRS_OK;
}

int SetupHVRSScanResult_BackPersistent(const char *persistentSettingsDoneByHVRS)
{
    return VRS_OK;
}

static int copy_file(const char *from, const char *to)
{
    char buffer[65536];
    size_t n;
    int status = VRS_OK;
    if (!strcmp(from, to))
        return VRS_OK;
    FILE *in = fopen(from, "rb");
    if (!in)
        return VRS_FAIL;
    FILE *out = fopen(to, "wb");
    if (!out)
    {
        fclose(in);
        return VRS_FAIL;
    }
    while ((n = fread(buffer, 1, sizeof buffer, in)) > 0)
        if (fwrite(buffer, 1, n, out) != n)
            status = VRS_FAIL;
    fclose(in);
    if (fclose(out) != 0)
        status = VRS_FAIL;
    return status;
}

/* The setting's value ("@name=" or ",name="), or fallback when the settings name none; a side's
   rotation, which the engine reports as its final rotation, falls back to 1 (none). */
static int setting(const char *settings, const char *name, int fallback)
{
    size_t n = strlen(name);
    for (const char *p = settings ? strstr(settings, name) : NULL; p; p = strstr(p + 1, name))
        if (p > settings && (p[-1] == '@' || p[-1] == ',') && p[n] == '=')
            return atoi(p + n + 1);
    return fallback;
}

/* Clockwise degrees of a rotation bitmap: Rotate_90 = 2, Rotate_180 = 4, Rotate_270 = 8. */
static int quarter(int rotation)
{
    return rotation == 2 ? 90 : rotation == 4 ? 180 : rotation == 8 ? 270 : 0;
}

/* A raster turned clockwise by hundredths of a degree about its centre, the same size; what
   comes in from outside the page is white. */
static int turn_fine(const Raster *r, int hundredths, Raster *out)
{
    double a = hundredths * 3.14159265358979323846 / 18000.0, c = cos(a), s = sin(a);
    double cx = (r->width - 1) / 2.0, cy = (r->height - 1) / 2.0;
    *out = *r;
    if (img_alloc(out) != KER_OK)
        return KER_FAIL;
    for (int y = 0; y < out->height; y++)
        for (int x = 0; x < out->width; x++)
        {
            int sx = (int)lround(c * (x - cx) + s * (y - cy) + cx), sy = (int)lround(-s * (x - cx) + c * (y - cy) + cy);
            int inside = sx >= 0 && sy >= 0 && sx < r->width && sy < r->height;
            if (r->bps == 1)
            {
                if (inside && r->data[(size_t)sy * r->stride + (sx >> 3)] & (0x80 >> (sx & 7)))
                    out->data[(size_t)y * out->stride + (x >> 3)] |= (unsigned char)(0x80 >> (x & 7));
            }
            else if (inside)
                memcpy(out->data + (size_t)y * out->stride + (size_t)x * r->spp, r->data + (size_t)sy * r->stride + (size_t)sx * r->spp, (size_t)r->spp);
            else
                memset(out->data + (size_t)y * out->stride + (size_t)x * r->spp, 255, (size_t)r->spp);
        }
    return KER_OK;
}

/* Writes the input turned as the settings ask: the side's rotation, then the free angle (a
   quarter-turn part and hundredths of a degree); an input asked for no turn is copied. */
static int turn_page(const char *in, const char *out, const char *settings, const char *side)
{
    int angle = setting(settings, "RotateEnableCondor", 0) ? setting(settings, "RotateAngleCondor", 0) : 0;
    int degrees = (quarter(setting(settings, side, 1)) + (setting(settings, "RotatePolarEnableCondor", 0) ? quarter(setting(settings, "RotatePolarCondor", 1)) : 0)) % 360;
    Raster r, t;
    if (!degrees && !angle)
        return copy_file(in, out);
    if (img_read(in, 0, &r, 1) != KER_OK)
        return VRS_FAIL;
    int status = KER_OK;
    if (degrees)
    {
        status = img_rotate(&r, degrees, &t);
        img_free(&r);
        r = t;
    }
    if (status == KER_OK && angle)
    {
        status = turn_fine(&r, angle, &t);
        img_free(&r);
        r = t;
    }
    if (status == KER_OK)
        status = img_type(in) == IMG_JPEG ? jpeg_write(out, &r, 85) : tiff_write(out, &r, r.format, 85, 0);
    img_free(&r);
    return status == KER_OK ? VRS_OK : VRS_FAIL;
}

/* Whether a single image is the back side: "scan_backside" in the global bag, which VrsCmd sets
   through the KAS stand-in beside this library (the same loaded copy). */
static int back_only(void)
{
    Dl_info info;
    char path[4096];
    const char *slash;
    int front = 1;
    if (dladdr((void *)back_only, &info) && info.dli_fname && (slash = strrchr(info.dli_fname, '/')))
    {
        snprintf(path, sizeof path, "%.*slibKAS.so", (int)(slash - info.dli_fname + 1), info.dli_fname);
        void *kas = dlopen(path, RTLD_LAZY | RTLD_NOLOAD);
        int (*isFront)(intptr_t, int *) = kas ? (int (*)(intptr_t, int *))dlsym(kas, "KAS_UtilIsCurrentFront") : NULL;
        if (isFront)
            isFront(VRS_GLOBAL_BAG, &front);
        if (kas)
            dlclose(kas);
    }
    return !front;
}

/* Whether a page is blank, when the settings ask for blank page detection: under one dark pixel
   in a thousand (bitonal 1 = black; gray or colour below half brightness). */
static int blank(const char *settings, const char *path)
{
    Raster r;
    long dark = 0;
    if (setting(settings, "BlnkPgDetection", 0) != 1 || img_read(path, 0, &r, 1) != KER_OK)
        return 0;
    for (int y = 0; y < r.height; y++)
        for (int x = 0; x < r.width; x++)
        {
            const unsigned char *p = r.data + (size_t)y * r.stride;
            dark += r.bps == 1 ? (p[x / 8] >> (7 - x % 8)) & 1
                  : r.spp == 1 ? p[x] < 128 : p[x * 3] + p[x * 3 + 1] + p[x * 3 + 2] < 384;
        }
    img_free(&r);
    return dark * 1000L < (long)r.width * r.height;
}

/* InputImagePath and OutputImagePath hold the front and back images, separated by ';'. Of the
   control string and the settings only the rotation changes an image; the final rotation
   reported for each side is the one its settings ask for. */
int ProcessImage(const char *InputImagePath, const char *control, const char *settings, const char *OutputImagePath, char *results, int bufsize)
{
    char *inputs = strdup(InputImagePath ? InputImagePath : ""), *outputs = strdup(OutputImagePath ? OutputImagePath : "");
    char *saveIn = NULL, *saveOut = NULL, in[4096], out[4096], page[1024];
    char *text = malloc(65536);
    int status = inputs && outputs && text ? VRS_OK : VRS_FAIL, id = 0, back = back_only();
    size_t used = 0;

    if (text)
        used = (size_t)snprintf(text, 65536, "<VRS_results>");
    char *input = status == VRS_OK ? strtok_r(inputs, ";", &saveIn) : NULL;
    char *output = status == VRS_OK ? strtok_r(outputs, ";", &saveOut) : NULL;
    for (; input && output && status == VRS_OK; input = strtok_r(NULL, ";", &saveIn), output = strtok_r(NULL, ";", &saveOut))
    {
        Raster r;
        struct stat st;
        img_path(in, input, sizeof in);
        img_path(out, output, sizeof out);
        const char *side = id > 0 || back ? "RotateBack" : "RotateFront";
        status = turn_page(in, out, settings, side);
        if (status == VRS_OK && (img_read(out, 0, &r, 0) != KER_OK || stat(out, &st) != 0))
            status = VRS_FAIL;
        if (status == VRS_OK)
        {
            ++id;
            int n = snprintf(page, sizeof page,
                             "<page id='%d'><ImageWidth>%d</ImageWidth><ImageLength>%d</ImageLength><ImageCmpFormat>%d</ImageCmpFormat>"
                             "<ImageDataSize>%ld</ImageDataSize><ImageHDPI>%d</ImageHDPI><ImageVDPI>%d</ImageVDPI>"
                             "<ImageSamplesPerPixel>%d</ImageSamplesPerPixel><ImageBitsPerSample>%d</ImageBitsPerSample>"
                             "<FinalRotation>%d</FinalRotation><pageisblank>%d</pageisblank></page>",
                             id, r.width, r.height, r.format, (long)st.st_size, r.xdpi, r.ydpi, r.spp, r.bps,
                             setting(settings, side, 1), blank(settings, out));
            if (used + (size_t)n + 16 < 65536)
            {
                memcpy(text + used, page, (size_t)n + 1);
                used += (size_t)n;
            }
            else
            {
                status = VRS_BUFFERTOOSMALL;
            }
        }
    }
    if (status == VRS_OK)
    {
        strcpy(text + used, "</VRS_results>");
        used += strlen("</VRS_results>");
        if ((int)used >= bufsize)
            status = VRS_BUFFERTOOSMALL;
        else
            memcpy(results, text, used + 1);
    }
    free(inputs);
    free(outputs);
    free(text);
    return status;
}
