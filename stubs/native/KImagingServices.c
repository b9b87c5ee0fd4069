/* Stand-in for KImagingServices.dll (image data in memory): opens the first page of a TIFF, JPEG or BMP file into a handle, reports and sets its attributes, and writes it to a TIFF, JPEG or BMP file (libtiff, libjpeg). */
#include "imagefile.h"
#include <strings.h>

/* Attribute ids of ImageStorage.ImageAttributesType. */
#define KIA_WIDTH 10
#define KIA_LENGTH 11
#define KIA_HDPI 15
#define KIA_VDPI 16
#define KIA_SAMPLESPERPIXEL 25
#define KIA_BITSPERSAMPLE 26
#define KIA_DATASIZE 133
#define KIA_CMPFMT 143
#define KIA_FMTFLAGS 144

#define MAX_SET 16

typedef struct
{
    int used;
    Raster raster;
    int setCount;
    int setIds[MAX_SET], setValues[MAX_SET];   /* attributes set by the caller */
} Handle;

static Handle *s_Handles;
static int s_HandleCount;
static int s_LastError;

static Handle *find(int hID)
{
    return hID > 0 && hID <= s_HandleCount && s_Handles[hID - 1].used ? &s_Handles[hID - 1] : NULL;
}

void KISInitialize(void)
{
}

void KISTerminate(void)
{
}

int KISPDFCloseAll(void)
{
    return KER_OK;
}

int KISImageOpen(const char *FileName, int *hID)
{
    char path[4096];
    Raster r;
    img_path(path, FileName, sizeof path);
    int status = img_read(path, 0, &r, 1);
    if (status == KER_OK)
    {
        int i = 0;
        while (i < s_HandleCount && s_Handles[i].used)
            i++;
        if (i == s_HandleCount)
        {
            Handle *more = realloc(s_Handles, sizeof(Handle) * (size_t)(s_HandleCount + 16));
            if (!more)
            {
                img_free(&r);
                return s_LastError = KER_FAIL;
            }
            memset(more + s_HandleCount, 0, sizeof(Handle) * 16);
            s_Handles = more;
            s_HandleCount += 16;
        }
        memset(&s_Handles[i], 0, sizeof(Handle));
        s_Handles[i].used = 1;
        s_Handles[i].raster = r;
        *hID = i + 1;
    }
    return s_LastError = status;
}

int KISHidOpen(const char *filename, int *hID)
{
    return KISImageOpen(filename, hID);
}

int KISImageClose(int hID)
{
    Handle *h = find(hID);
    if (!h)
        return s_LastError = KER_BADHANDLE;
    img_free(&h->raster);
    h->used = 0;
    return KER_OK;
}

int KISHidClose(int hID)
{
    return KISImageClose(hID);
}

int KISGetLastErrorCode(int *Value)
{
    *Value = s_LastError;
    return KER_OK;
}

int KISGetImageAttribute(int hIDIn, int Attribute, int *Value)
{
    Handle *h = find(hIDIn);
    if (!h)
        return s_LastError = KER_BADHANDLE;
    for (int i = h->setCount - 1; i >= 0; i--)
        if (h->setIds[i] == Attribute)
        {
            *Value = h->setValues[i];
            return KER_OK;
        }
    const Raster *r = &h->raster;
    switch (Attribute)
    {
    case KIA_WIDTH: *Value = r->width; break;
    case KIA_LENGTH: *Value = r->height; break;
    case KIA_HDPI: *Value = r->xdpi; break;
    case KIA_VDPI: *Value = r->ydpi; break;
    case KIA_SAMPLESPERPIXEL: *Value = r->spp; break;
    case KIA_BITSPERSAMPLE: *Value = r->bps; break;
    case KIA_DATASIZE: *Value = r->stride * r->height; break;
    case KIA_CMPFMT: *Value = r->format; break;
    case KIA_FMTFLAGS: *Value = 0; break;
    default: return s_LastError = KER_PARAMID;
    }
    return KER_OK;
}

/* The value is kept with the image and read back by KISGetImageAttribute. */
int KISSetImageAttribute(int hIDIn, int Attribute, int Value)
{
    Handle *h = find(hIDIn);
    if (!h)
        return s_LastError = KER_BADHANDLE;
    for (int i = 0; i < h->setCount; i++)
        if (h->setIds[i] == Attribute)
        {
            h->setValues[i] = Value;
            return KER_OK;
        }
    if (h->setCount == MAX_SET)
        return s_LastError = KER_FAIL;
    h->setIds[h->setCount] = Attribute;
    h->setValues[h->setCount++] = Value;
    return KER_OK;
}

/* The file type follows the extension: .jpg/.jpeg, .bmp, else TIFF, where the page is added
   after the pages the file already has. */
int KISImageWritePage(const char *FileName, int hMem, int hGlobalBag)
{
    char path[4096];
    struct stat st;
    Handle *h = find(hMem);
    if (!h)
        return s_LastError = KER_BADHANDLE;
    img_path(path, FileName, sizeof path);
    const char *ext = strrchr(path, '.');
    int status;
    if (ext && (!strcasecmp(ext, ".jpg") || !strcasecmp(ext, ".jpeg")))
        status = jpeg_write(path, &h->raster, 85);
    else if (ext && !strcasecmp(ext, ".bmp"))
        status = bmp_write(path, &h->raster);
    else
        status = tiff_write(path, &h->raster, h->raster.format, 85, stat(path, &st) == 0);
    return s_LastError = status;
}
