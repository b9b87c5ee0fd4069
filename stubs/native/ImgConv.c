/* Stand-in for ImgConv.dll (image file conversion): splits, joins, converts and turns TIFF, JPEG and BMP pages (libtiff, libjpeg), reads page counts and sizes, and clips a region to a BMP file. */
#include "imagefile.h"

/* OutputType of the callers (ToolkitTypes.cs); PDF, PNG and GIF are not written here. */
enum { OUT_SINGLEPAGETIFF = 1, OUT_JPEG = 2, OUT_MULTIPAGETIFF = 3, OUT_BMP = 5 };

/* Attribute ids of ICGetImageAttrInt (ImageStorage.cs and the KIA ids it shares). */
#define CIA_PAGECOUNT (-2)
#define CIA_WIDTH 10
#define CIA_LENGTH 11
#define CIA_HDPI 15
#define CIA_VDPI 16
#define CIA_SAMPLESPERPIXEL 25
#define CIA_BITSPERSAMPLE 26

/* Rotation of the callers: Rotate_0 = 1, Rotate_90 = 2, Rotate_180 = 4, Rotate_270 = 8 (clockwise). */
static int degrees_of(int rotation)
{
    return rotation == 2 ? 90 : rotation == 4 ? 180 : rotation == 8 ? 270 : 0;
}

/* Pages of an input: an empty file (one the release scripts made beforehand to claim the name)
   is a TIFF without pages. */
static int pages_of(const char *path)
{
    struct stat st;
    return stat(path, &st) == 0 && st.st_size == 0 ? 0 : img_pages(path);
}

/* Names go into the caller's buffer separated by ';'. */
static int add_name(char *buf, int buflen, int *used, const char *name)
{
    int need = (int)strlen(name) + (*used ? 1 : 0);
    if (!buf || *used + need >= buflen)
        return KER_FAIL;
    if (*used)
        buf[(*used)++] = ';';
    strcpy(buf + *used, name);
    *used += (int)strlen(name);
    return KER_OK;
}

static int write_page(const char *path, const Raster *r, int type, int quality, int compression, int append)
{
    if (type == OUT_JPEG)
        return jpeg_write(path, r, quality);
    if (type == OUT_BMP)
        return bmp_write(path, r);
    return tiff_write(path, r, compression, quality, append);
}

/* Each page of the ';'-separated inputs goes to its own file named by its number (00000001.tif,
   ...), or, for a multi-page TIFF, all pages go to one file named after the first input. The
   names are returned in buf and the page count in pages. */
static int convert(const char *inputs, const char *outdir, int type, int quality, int rotation, int *pages,
                   char *buf, int buflen, int compression)
{
    char dir[4096], in[4096], out[8192], name[1024];
    const char *ext = type == OUT_JPEG ? ".jpg" : type == OUT_BMP ? ".bmp" : ".tif";
    int status = KER_OK, used = 0, count = 0;

    *pages = 0;
    if (buf && buflen > 0)
        buf[0] = 0;
    if (type != OUT_SINGLEPAGETIFF && type != OUT_JPEG && type != OUT_MULTIPAGETIFF && type != OUT_BMP)
        return KER_NOTCAPABLE;
    if (quality < 1 || quality > 100)
        quality = 85;
    img_path(dir, outdir, sizeof dir);
    char *list = strdup(inputs ? inputs : ""), *save = NULL;
    for (char *token = strtok_r(list, ";", &save); token && status == KER_OK; token = strtok_r(NULL, ";", &save))
    {
        img_path(in, token, sizeof in);
        int n = pages_of(in);
        if (n < 0)
        {
            status = n;
            break;
        }
        for (int page = 0; page < n && status == KER_OK; page++)
        {
            Raster r, turned;
            status = img_read(in, page, &r, 1);
            if (status != KER_OK)
                break;
            if (degrees_of(rotation))
            {
                status = img_rotate(&r, degrees_of(rotation), &turned);
                img_free(&r);
                r = turned;
            }
            if (status == KER_OK && (type != OUT_MULTIPAGETIFF || count == 0))
            {
                if (type == OUT_MULTIPAGETIFF)
                {
                    const char *base = strrchr(in, '/') ? strrchr(in, '/') + 1 : in;
                    snprintf(name, sizeof name, "%s", base);
                    if (strrchr(name, '.'))
                        *strrchr(name, '.') = 0;
                    strcat(name, ext);
                }
                else
                {
                    snprintf(name, sizeof name, "%08d%s", count + 1, ext);
                }
                snprintf(out, sizeof out, "%s/%s", dir, name);
                status = add_name(buf, buflen, &used, name);
            }
            if (status == KER_OK)
                status = write_page(out, &r, type, quality, compression, type == OUT_MULTIPAGETIFF && count > 0);
            img_free(&r);
            if (status == KER_OK)
                *pages = ++count;
        }
    }
    free(list);
    return status;
}

int ImgConvSameNameEx(const char *strInFilename, const char *strOutDirname, int nOutType, int nCompressionQuality,
                      int nRotType, int *nNumPages, char *sbOutFileBuf, int nOutFileBufLen, int nNameType)
{
    return convert(strInFilename, strOutDirname, nOutType, nCompressionQuality, nRotType, nNumPages, sbOutFileBuf, nOutFileBufLen, 0);
}

/* The file import's entry: 1 when every page was converted, else 0. */
int ImgConvProcess(const char *strInFilename, const char *strOutDirname, int nOutType, int nCompressionQuality,
                   const char *ip_ops, int *nNumPages, char *sbOutFileBuf, int nOutFileBufLen, int nNameType)
{
    return convert(strInFilename, strOutDirname, nOutType, nCompressionQuality, 0, nNumPages, sbOutFileBuf, nOutFileBufLen, 0) == KER_OK ? 1 : 0;
}

int ImgConvSameNameExWithCompr(const char *strInFilename, const char *strOutDirname, int nOutType, int nCompressionQuality,
                               int nRotType, int *nNumPages, char *sbOutFileBuf, int nOutFileBufLen, int nNameType,
                               int nCompressionFormat, int hGlobalBag)
{
    return convert(strInFilename, strOutDirname, nOutType, nCompressionQuality, nRotType, nNumPages, sbOutFileBuf, nOutFileBufLen, nCompressionFormat);
}

/* One image is open at a time. */
static char s_OpenImage[4096];
static int s_OpenPages = -1;

int ICOpenImage(const char *strInFilename)
{
    img_path(s_OpenImage, strInFilename, sizeof s_OpenImage);
    s_OpenPages = pages_of(s_OpenImage);
    return s_OpenPages < 0 ? s_OpenPages : KER_OK;
}

int ICGetImageAttrInt(int nPageNum, int nAttrID, int *pnAttrValue)
{
    Raster r;
    if (s_OpenPages < 0)
        return KER_BADHANDLE;
    if (nAttrID == CIA_PAGECOUNT)
    {
        *pnAttrValue = s_OpenPages;
        return KER_OK;
    }
    int status = img_read(s_OpenImage, nPageNum, &r, 0);
    if (status != KER_OK)
        return status;
    switch (nAttrID)
    {
    case CIA_WIDTH: *pnAttrValue = r.width; break;
    case CIA_LENGTH: *pnAttrValue = r.height; break;
    case CIA_HDPI: *pnAttrValue = r.xdpi; break;
    case CIA_VDPI: *pnAttrValue = r.ydpi; break;
    case CIA_SAMPLESPERPIXEL: *pnAttrValue = r.spp; break;
    case CIA_BITSPERSAMPLE: *pnAttrValue = r.bps; break;
    default: return KER_PARAMID;
    }
    return KER_OK;
}

int ICCloseImage(void)
{
    s_OpenPages = -1;
    s_OpenImage[0] = 0;
    return KER_OK;
}

/* Copies the rectangle of the first page, cut to the page, into a BMP file. */
int ClipFileToBMP(const char *inFilename, const char *outFilename, int top, int left, int width, int height)
{
    char in[4096], out[4096];
    Raster r, clip;
    img_path(in, inFilename, sizeof in);
    img_path(out, outFilename, sizeof out);
    int status = img_read(in, 0, &r, 1);
    if (status != KER_OK)
        return status;
    if (left < 0)
        left = 0;
    if (top < 0)
        top = 0;
    if (width <= 0 || left + width > r.width)
        width = r.width - left;
    if (height <= 0 || top + height > r.height)
        height = r.height - top;
    if (width <= 0 || height <= 0)
    {
        img_free(&r);
        return KER_PARAMID;
    }
    clip = r;
    clip.width = width;
    clip.height = height;
    status = img_alloc(&clip);
    for (int y = 0; y < height && status == KER_OK; y++)
    {
        const unsigned char *src = r.data + (size_t)(top + y) * r.stride;
        unsigned char *dst = clip.data + (size_t)y * clip.stride;
        if (r.bps == 1)
        {
            for (int x = 0; x < width; x++)
                if (src[(left + x) >> 3] & (0x80 >> ((left + x) & 7)))
                    dst[x >> 3] |= (unsigned char)(0x80 >> (x & 7));
        }
        else
        {
            memcpy(dst, src + (size_t)left * r.spp, (size_t)width * r.spp);
        }
    }
    if (status == KER_OK)
        status = bmp_write(out, &clip);
    img_free(&clip);
    img_free(&r);
    return status;
}
