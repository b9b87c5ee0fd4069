/* Shared by the image-file stand-ins (ImgConv, KImagingServices, dorvolinVRSAPI): reads TIFF, JPEG and BMP pages into memory and writes them as TIFF, JPEG or BMP, through Debian's libtiff and libjpeg. */
#ifndef IMAGEFILE_H
#define IMAGEFILE_H

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <setjmp.h>
#include <stdarg.h>
#include <sys/stat.h>
#include <tiffio.h>
#include <jpeglib.h>

/* Status codes of the callers (KPM.cs). */
#define KER_OK 0
#define KER_FAIL (-1)
#define KER_NOTCAPABLE (-33)
#define KER_READFAIL (-12)
#define KER_BADHANDLE (-16)
#define KER_PARAMID (-25)
#define KER_FILENOTFOUND (-135)
#define KER_UNKNOWNFILEFORMAT (-136)

/* Compression format flags of the callers (CompressionFormat in ToolkitTypes.cs). */
#define CF_GROUP31D (1 << 0)
#define CF_GROUP32D (1 << 1)
#define CF_GROUP4 (1 << 3)
#define CF_RAW (1 << 4)
#define CF_PACKBITS (1 << 5)
#define CF_LZW (1 << 7)
#define CF_JPEG (1 << 13)
#define CF_ZLIB (1 << 17)
#define CF_JPEG_CLASSIC (1 << 18)
#define CF_JPEG_NOTE2 (1 << 19)

enum { IMG_UNKNOWN, IMG_TIFF, IMG_JPEG, IMG_BMP, IMG_PDF };

/* One page in memory. bps 1: rows packed from the high bit, 1 = black. bps 8: spp 1 is gray
   (0 = black), spp 3 is RGB. */
typedef struct
{
    int width, height, spp, bps, xdpi, ydpi;
    int format;      /* CompressionFormat flag of the file the page came from */
    int stride;
    unsigned char *data;
} Raster;

/* The code names paths the Windows way; a backslash becomes a slash. */
static void img_path(char *dst, const char *src, size_t n)
{
    size_t i;
    for (i = 0; src && src[i] && i + 1 < n; i++)
        dst[i] = src[i] == '\\' ? '/' : src[i];
    dst[i] = 0;
}

static int img_type(const char *path)
{
    unsigned char m[4] = { 0 };
    FILE *f = fopen(path, "rb");
    if (!f)
        return -1;
    size_t n = fread(m, 1, 4, f);
    fclose(f);
    if (n >= 4 && ((m[0] == 'I' && m[1] == 'I' && m[2] == 42) || (m[0] == 'M' && m[1] == 'M' && m[3] == 42)))
        return IMG_TIFF;
    if (n >= 2 && m[0] == 0xFF && m[1] == 0xD8)
        return IMG_JPEG;
    if (n >= 2 && m[0] == 'B' && m[1] == 'M')
        return IMG_BMP;
    if (n >= 4 && memcmp(m, "%PDF", 4) == 0)
        return IMG_PDF;
    return IMG_UNKNOWN;
}

static int img_alloc(Raster *r)
{
    r->stride = r->bps == 1 ? (r->width + 7) / 8 : r->width * r->spp;
    r->data = calloc((size_t)r->stride * r->height + 1, 1);
    return r->data ? KER_OK : KER_FAIL;
}

static void img_free(Raster *r)
{
    free(r->data);
    r->data = NULL;
}

static void tiff_quiet(const char *module, const char *fmt, va_list ap)
{
}

static int tiff_format(int compression)
{
    switch (compression)
    {
    case COMPRESSION_CCITTRLE: case COMPRESSION_CCITTFAX3: return CF_GROUP31D;
    case COMPRESSION_CCITTFAX4: return CF_GROUP4;
    case COMPRESSION_LZW: return CF_LZW;
    case COMPRESSION_PACKBITS: return CF_PACKBITS;
    case COMPRESSION_OJPEG: case COMPRESSION_JPEG: return CF_JPEG;
    case COMPRESSION_ADOBE_DEFLATE: case COMPRESSION_DEFLATE: return CF_ZLIB;
    default: return CF_RAW;
    }
}

static int tiff_pages(const char *path)
{
    TIFFSetErrorHandler(tiff_quiet);
    TIFFSetWarningHandler(tiff_quiet);
    TIFF *t = TIFFOpen(path, "r");
    if (!t)
        return KER_READFAIL;
    int n = TIFFNumberOfDirectories(t);
    TIFFClose(t);
    return n;
}

/* A colour over a white page by its alpha; a premultiplied colour has been multiplied by it already,
   as libtiff's RGBA reader gives it. */
static unsigned char over_white(unsigned v, unsigned alpha, int premultiplied)
{
    unsigned out = premultiplied ? v + 255 - alpha : (v * alpha + 255 * (255 - alpha)) / 255;
    return (unsigned char)(out > 255 ? 255 : out);
}

/* A sample scaled to 0..255: unsigned integers of 1 to 32 bits, and IEEE floats (16, 32, 64 bits)
   from 0 to 1. */
static unsigned char tiff_sample(const unsigned char *row, uint32_t index, int bps, int fmt)
{
    double v;
    if (fmt == SAMPLEFORMAT_IEEEFP)
    {
        const unsigned char *p = row + (size_t)index * (bps / 8);
        if (bps == 64)
            v = *(const double *)p;
        else if (bps == 32)
            v = *(const float *)p;
        else
        {
            uint16_t h = *(const uint16_t *)p;
            int e = (h >> 10) & 31;
            v = (e ? (1024 + (h & 1023)) * (double)(1 << e) / (1 << 25) : (h & 1023) / 16777216.0) * ((h & 0x8000) ? -1 : 1);
        }
        return (unsigned char)(v <= 0 ? 0 : v >= 1 ? 255 : v * 255 + 0.5);
    }
    uint64_t bits = 0, bit = (uint64_t)index * bps;
    if (bps >= 8 && !(bps & 7))
        memcpy(&bits, row + (size_t)index * (bps / 8), bps / 8); /* libtiff gives the host's byte order */
    else
        for (int i = 0; i < bps; i++, bit++)
            bits = bits << 1 | ((row[bit >> 3] >> (7 - (bit & 7))) & 1);
    return (unsigned char)(bits * 255.0 / (double)((bps == 64 ? 0 : (1ULL << bps)) - 1) + 0.5);
}

/* Gray, RGB or CMYK pages in strips, of any depth (floats too), in one plane or one plane a
   sample, with an extra sample as alpha over white; libtiff's RGBA reader, which takes the other
   pages, refuses some of these and leaves the alpha of 16-bit gray out. */
static int tiff_read_samples(TIFF *t, Raster *r, int bps, int spp, int photo)
{
    uint16_t fmt = SAMPLEFORMAT_UINT, planar = PLANARCONFIG_CONTIG, extra = 0, *kinds = NULL;
    TIFFGetFieldDefaulted(t, TIFFTAG_SAMPLEFORMAT, &fmt);
    TIFFGetFieldDefaulted(t, TIFFTAG_PLANARCONFIG, &planar);
    TIFFGetField(t, TIFFTAG_EXTRASAMPLES, &extra, &kinds);
    int colours = photo == PHOTOMETRIC_RGB ? 3 : photo == PHOTOMETRIC_SEPARATED ? 4 : 1;
    if (TIFFIsTiled(t) || spp < colours || (colours == 1 && photo != PHOTOMETRIC_MINISBLACK && photo != PHOTOMETRIC_MINISWHITE))
        return KER_NOTCAPABLE;
    int planes = planar == PLANARCONFIG_SEPARATE ? spp : 1;
    size_t line = (size_t)TIFFScanlineSize(t); /* of one plane */
    unsigned char *buf = malloc(line * planes + 8), s[5] = { 0, 0, 0, 0, 255 };
    int status = buf ? KER_OK : KER_FAIL;
    for (int y = 0; y < r->height && status == KER_OK; y++)
    {
        for (int p = 0; p < planes && status == KER_OK; p++)
            if (TIFFReadScanline(t, buf + p * line, (uint32_t)y, (uint16_t)p) < 0)
                status = KER_READFAIL;
        for (int x = 0; x < r->width && status == KER_OK; x++)
        {
            for (int i = 0; i <= colours && i < spp; i++)
                s[i] = planes > 1 ? tiff_sample(buf + i * line, (uint32_t)x, bps, fmt)
                                  : tiff_sample(buf, (uint32_t)(x * spp + i), bps, fmt);
            int alpha = extra && spp > colours ? s[colours] : 255;
            unsigned char *out = r->data + (size_t)y * r->stride + (size_t)x * 3;
            for (int c = 0; c < 3; c++)
            {
                int v = colours == 3 ? s[c] : colours == 4 ? 255 - (s[c] + s[3] > 255 ? 255 : s[c] + s[3]) : s[0];
                if (photo == PHOTOMETRIC_MINISWHITE)
                    v = 255 - v;
                out[c] = over_white((unsigned)v, (unsigned)alpha, extra && kinds[0] == EXTRASAMPLE_ASSOCALPHA);
            }
        }
    }
    free(buf);
    return status;
}

/* Reads one TIFF page; with data 0 only its header. Bitonal and gray pages keep their depth,
   anything else becomes RGB. */
static int tiff_read(const char *path, int page, Raster *r, int data)
{
    uint32_t w = 0, h = 0;
    uint16_t bps = 1, spp = 1, photo = PHOTOMETRIC_MINISWHITE, comp = COMPRESSION_NONE, unit = RESUNIT_INCH;
    float xres = 0, yres = 0;
    int status = KER_OK;

    TIFFSetErrorHandler(tiff_quiet);
    TIFFSetWarningHandler(tiff_quiet);
    TIFF *t = TIFFOpen(path, "r");
    if (!t)
        return KER_READFAIL;
    if (!TIFFSetDirectory(t, (uint16_t)page))
    {
        TIFFClose(t);
        return KER_PARAMID;
    }
    TIFFGetField(t, TIFFTAG_IMAGEWIDTH, &w);
    TIFFGetField(t, TIFFTAG_IMAGELENGTH, &h);
    TIFFGetFieldDefaulted(t, TIFFTAG_BITSPERSAMPLE, &bps);
    TIFFGetFieldDefaulted(t, TIFFTAG_SAMPLESPERPIXEL, &spp);
    TIFFGetFieldDefaulted(t, TIFFTAG_COMPRESSION, &comp);
    TIFFGetFieldDefaulted(t, TIFFTAG_RESOLUTIONUNIT, &unit);
    TIFFGetField(t, TIFFTAG_PHOTOMETRIC, &photo);
    TIFFGetField(t, TIFFTAG_XRESOLUTION, &xres);
    TIFFGetField(t, TIFFTAG_YRESOLUTION, &yres);
    if (unit == RESUNIT_CENTIMETER)
    {
        xres *= 2.54f;
        yres *= 2.54f;
    }
    r->width = (int)w;
    r->height = (int)h;
    r->xdpi = xres > 0 ? (int)(xres + 0.5f) : 96;
    r->ydpi = yres > 0 ? (int)(yres + 0.5f) : r->xdpi;
    r->format = tiff_format(comp);
    int direct = spp == 1 && (bps == 1 || bps == 8) && (photo == PHOTOMETRIC_MINISWHITE || photo == PHOTOMETRIC_MINISBLACK) && !TIFFIsTiled(t);
    r->spp = direct ? 1 : 3;
    r->bps = direct ? bps : 8;
    r->data = NULL;
    if (data && img_alloc(r) == KER_OK)
    {
        if (direct)
        {
            for (uint32_t y = 0; y < h && status == KER_OK; y++)
            {
                unsigned char *row = r->data + (size_t)y * r->stride;
                if (TIFFReadScanline(t, row, y, 0) < 0)
                    status = KER_READFAIL;
                /* 1 = black for bitonal rows, 0 = black for gray rows */
                if ((bps == 1) == (photo == PHOTOMETRIC_MINISBLACK))
                    for (int i = 0; i < r->stride; i++)
                        row[i] = (unsigned char)~row[i];
            }
        }
        else
        {
            uint32_t *rgba = NULL;
            status = tiff_read_samples(t, r, bps, spp, photo);
            if (status == KER_NOTCAPABLE && (rgba = malloc((size_t)w * h * sizeof(uint32_t) + 4)) &&
                TIFFReadRGBAImageOriented(t, w, h, rgba, ORIENTATION_TOPLEFT, 0))
            {
                status = KER_OK;
                for (size_t i = 0; i < (size_t)w * h; i++)
                {
                    r->data[i * 3] = over_white(TIFFGetR(rgba[i]), TIFFGetA(rgba[i]), 1);
                    r->data[i * 3 + 1] = over_white(TIFFGetG(rgba[i]), TIFFGetA(rgba[i]), 1);
                    r->data[i * 3 + 2] = over_white(TIFFGetB(rgba[i]), TIFFGetA(rgba[i]), 1);
                }
            }
            else if (status == KER_NOTCAPABLE)
            {
                status = KER_READFAIL;
            }
            free(rgba);
        }
        if (status != KER_OK)
            img_free(r);
    }
    else if (data)
    {
        status = KER_FAIL;
    }
    TIFFClose(t);
    return status;
}

struct jpeg_fail
{
    struct jpeg_error_mgr mgr;
    jmp_buf jump;
};

static void jpeg_fail_exit(j_common_ptr info)
{
    longjmp(((struct jpeg_fail *)info->err)->jump, 1);
}

static int jpeg_read(const char *path, Raster *r, int data)
{
    struct jpeg_decompress_struct d;
    struct jpeg_fail err;
    FILE *f = fopen(path, "rb");
    if (!f)
        return KER_FILENOTFOUND;
    r->data = NULL;
    d.err = jpeg_std_error(&err.mgr);
    err.mgr.error_exit = jpeg_fail_exit;
    if (setjmp(err.jump))
    {
        jpeg_destroy_decompress(&d);
        fclose(f);
        img_free(r);
        return KER_READFAIL;
    }
    jpeg_create_decompress(&d);
    jpeg_stdio_src(&d, f);
    jpeg_read_header(&d, TRUE);
    d.out_color_space = d.num_components == 1 ? JCS_GRAYSCALE : JCS_RGB;
    r->width = (int)d.image_width;
    r->height = (int)d.image_height;
    r->spp = d.num_components == 1 ? 1 : 3;
    r->bps = 8;
    r->format = CF_JPEG;
    r->xdpi = d.X_density > 0 && d.density_unit ? (d.density_unit == 2 ? (int)(d.X_density * 2.54 + 0.5) : d.X_density) : 96;
    r->ydpi = d.Y_density > 0 && d.density_unit ? (d.density_unit == 2 ? (int)(d.Y_density * 2.54 + 0.5) : d.Y_density) : r->xdpi;
    if (data)
    {
        if (img_alloc(r) != KER_OK)
            longjmp(err.jump, 1);
        jpeg_start_decompress(&d);
        while (d.output_scanline < d.output_height)
        {
            JSAMPROW row = r->data + (size_t)d.output_scanline * r->stride;
            jpeg_read_scanlines(&d, &row, 1);
        }
        jpeg_finish_decompress(&d);
    }
    jpeg_destroy_decompress(&d);
    fclose(f);
    return KER_OK;
}

static unsigned le16(const unsigned char *p) { return p[0] | p[1] << 8; }
static unsigned le32(const unsigned char *p) { return p[0] | p[1] << 8 | p[2] << 16 | (unsigned)p[3] << 24; }

/* Uncompressed BMP of 1, 8, 24 or 32 bits. Palette images become bitonal, gray or RGB. */
static int bmp_read(const char *path, Raster *r, int data)
{
    unsigned char head[54], pal[1024];
    int status = KER_OK;
    FILE *f = fopen(path, "rb");
    if (!f)
        return KER_FILENOTFOUND;
    r->data = NULL;
    if (fread(head, 1, 54, f) != 54)
    {
        fclose(f);
        return KER_READFAIL;
    }
    unsigned offset = le32(head + 10), hsize = le32(head + 14), bits = le16(head + 28), compression = le32(head + 30);
    int width = (int)le32(head + 18), height = (int)le32(head + 22);
    unsigned colors = le32(head + 46);
    int topdown = height < 0;
    if (topdown)
        height = -height;
    if (compression != 0 || (bits != 1 && bits != 8 && bits != 24 && bits != 32) || width <= 0 || height == 0)
    {
        fclose(f);
        return KER_UNKNOWNFILEFORMAT;
    }
    if (colors == 0 && bits <= 8)
        colors = 1u << bits;
    if (colors > 256)
        colors = 256;
    memset(pal, 0, sizeof pal);
    fseek(f, 14 + hsize, SEEK_SET);
    if (bits <= 8 && fread(pal, 4, colors, f) != colors)
        status = KER_READFAIL;
    int gray = 1;
    for (unsigned i = 0; i < colors; i++)
        if (pal[i * 4] != pal[i * 4 + 1] || pal[i * 4 + 1] != pal[i * 4 + 2])
            gray = 0;
    r->width = width;
    r->height = height;
    r->bps = bits == 1 && gray ? 1 : 8;
    r->spp = bits == 8 && gray ? 1 : (r->bps == 1 ? 1 : 3);
    r->format = CF_RAW;
    r->xdpi = le32(head + 38) ? (int)(le32(head + 38) * 0.0254 + 0.5) : 96;
    r->ydpi = le32(head + 42) ? (int)(le32(head + 42) * 0.0254 + 0.5) : r->xdpi;
    if (data && status == KER_OK && img_alloc(r) == KER_OK)
    {
        size_t rowsize = ((size_t)width * bits + 31) / 32 * 4;
        unsigned char *row = malloc(rowsize);
        /* a bitonal palette whose first entry is the lighter one keeps its bits as they are */
        int invert = bits == 1 && pal[0] < pal[4];
        fseek(f, offset, SEEK_SET);
        for (int y = 0; y < height && status == KER_OK; y++)
        {
            unsigned char *out = r->data + (size_t)(topdown ? y : height - 1 - y) * r->stride;
            if (!row || fread(row, 1, rowsize, f) != rowsize)
            {
                status = KER_READFAIL;
                break;
            }
            for (int x = 0; x < width; x++)
            {
                const unsigned char *c;
                if (bits == 1)
                {
                    int bit = row[x >> 3] >> (7 - (x & 7)) & 1;
                    if (r->bps == 1)
                    {
                        if (bit != invert)
                            out[x >> 3] |= (unsigned char)(0x80 >> (x & 7));
                        continue;
                    }
                    c = pal + bit * 4;
                }
                else if (bits == 8)
                {
                    c = pal + row[x] * 4;
                }
                else
                {
                    c = row + x * (bits / 8);
                }
                if (r->spp == 1)
                {
                    out[x] = c[0];
                }
                else
                {
                    out[x * 3] = c[2];
                    out[x * 3 + 1] = c[1];
                    out[x * 3 + 2] = c[0];
                }
            }
        }
        free(row);
        if (status != KER_OK)
            img_free(r);
    }
    fclose(f);
    return status;
}

/* Number of pages of an image file, or a negative status. */
static int img_pages(const char *path)
{
    switch (img_type(path))
    {
    case -1: return KER_FILENOTFOUND;
    case IMG_TIFF: return tiff_pages(path);
    case IMG_JPEG: case IMG_BMP: return 1;
    default: return KER_UNKNOWNFILEFORMAT;
    }
}

/* Reads page (from 0) of an image file; with data 0 only its size, depth and resolution. */
static int img_read(const char *path, int page, Raster *r, int data)
{
    memset(r, 0, sizeof *r);
    switch (img_type(path))
    {
    case -1: return KER_FILENOTFOUND;
    case IMG_TIFF: return tiff_read(path, page, r, data);
    case IMG_JPEG: return page == 0 ? jpeg_read(path, r, data) : KER_PARAMID;
    case IMG_BMP: return page == 0 ? bmp_read(path, r, data) : KER_PARAMID;
    default: return KER_UNKNOWNFILEFORMAT;
    }
}

/* An 8-bit copy of a row: bitonal pixels become 0 (black) or 255. */
static void img_row8(const Raster *r, int y, unsigned char *out)
{
    const unsigned char *row = r->data + (size_t)y * r->stride;
    if (r->bps == 8)
        memcpy(out, row, (size_t)r->width * r->spp);
    else
        for (int x = 0; x < r->width; x++)
            out[x] = row[x >> 3] >> (7 - (x & 7)) & 1 ? 0 : 255;
}

/* Writes the page as a TIFF page, appended to the file when append is set. compression is a
   CompressionFormat flag set; bitonal pages use CCITT group 4 unless it asks otherwise. */
static int tiff_write(const char *path, const Raster *r, int compression, int quality, int append)
{
    TIFFSetErrorHandler(tiff_quiet);
    TIFFSetWarningHandler(tiff_quiet);
    TIFF *t = TIFFOpen(path, append ? "a" : "w");
    if (!t)
        return KER_FAIL;
    uint16_t comp = COMPRESSION_LZW;
    if (r->bps == 1 && !(compression & CF_LZW))
        comp = compression & (CF_GROUP31D | CF_GROUP32D) ? COMPRESSION_CCITTFAX3 : COMPRESSION_CCITTFAX4;
    else if (compression & (CF_JPEG | CF_JPEG_CLASSIC | CF_JPEG_NOTE2))
        comp = COMPRESSION_JPEG;
    else if (compression & CF_ZLIB)
        comp = COMPRESSION_ADOBE_DEFLATE;
    else if (compression & CF_PACKBITS)
        comp = COMPRESSION_PACKBITS;
    else if (compression & CF_RAW)
        comp = COMPRESSION_NONE;
    TIFFSetField(t, TIFFTAG_IMAGEWIDTH, (uint32_t)r->width);
    TIFFSetField(t, TIFFTAG_IMAGELENGTH, (uint32_t)r->height);
    TIFFSetField(t, TIFFTAG_BITSPERSAMPLE, (uint16_t)r->bps);
    TIFFSetField(t, TIFFTAG_SAMPLESPERPIXEL, (uint16_t)r->spp);
    TIFFSetField(t, TIFFTAG_PLANARCONFIG, PLANARCONFIG_CONTIG);
    TIFFSetField(t, TIFFTAG_PHOTOMETRIC, r->spp == 3 ? PHOTOMETRIC_RGB : (r->bps == 1 ? PHOTOMETRIC_MINISWHITE : PHOTOMETRIC_MINISBLACK));
    TIFFSetField(t, TIFFTAG_COMPRESSION, comp);
    if (comp == COMPRESSION_JPEG)
        TIFFSetField(t, TIFFTAG_JPEGQUALITY, quality);
    TIFFSetField(t, TIFFTAG_XRESOLUTION, (float)r->xdpi);
    TIFFSetField(t, TIFFTAG_YRESOLUTION, (float)r->ydpi);
    TIFFSetField(t, TIFFTAG_RESOLUTIONUNIT, RESUNIT_INCH);
    TIFFSetField(t, TIFFTAG_ROWSPERSTRIP, comp == COMPRESSION_JPEG ? 16u : TIFFDefaultStripSize(t, 0));
    int status = KER_OK;
    for (int y = 0; y < r->height && status == KER_OK; y++)
        if (TIFFWriteScanline(t, r->data + (size_t)y * r->stride, (uint32_t)y, 0) < 0)
            status = KER_FAIL;
    if (!TIFFWriteDirectory(t))
        status = KER_FAIL;
    TIFFClose(t);
    return status;
}

static int jpeg_write(const char *path, const Raster *r, int quality)
{
    struct jpeg_compress_struct c;
    struct jpeg_fail err;
    unsigned char *row = malloc((size_t)r->width * 3 + 1);
    FILE *f = fopen(path, "wb");
    if (!f || !row)
    {
        if (f)
            fclose(f);
        free(row);
        return KER_FAIL;
    }
    c.err = jpeg_std_error(&err.mgr);
    err.mgr.error_exit = jpeg_fail_exit;
    if (setjmp(err.jump))
    {
        jpeg_destroy_compress(&c);
        fclose(f);
        free(row);
        return KER_FAIL;
    }
    jpeg_create_compress(&c);
    jpeg_stdio_dest(&c, f);
    c.image_width = (JDIMENSION)r->width;
    c.image_height = (JDIMENSION)r->height;
    c.input_components = r->spp;
    c.in_color_space = r->spp == 3 ? JCS_RGB : JCS_GRAYSCALE;
    jpeg_set_defaults(&c);
    jpeg_set_quality(&c, quality, TRUE);
    c.density_unit = 1;
    c.X_density = (UINT16)r->xdpi;
    c.Y_density = (UINT16)r->ydpi;
    jpeg_start_compress(&c, TRUE);
    while (c.next_scanline < c.image_height)
    {
        img_row8(r, (int)c.next_scanline, row);
        jpeg_write_scanlines(&c, &row, 1);
    }
    jpeg_finish_compress(&c);
    jpeg_destroy_compress(&c);
    fclose(f);
    free(row);
    return KER_OK;
}

static void put16(unsigned char *p, unsigned v) { p[0] = (unsigned char)v; p[1] = (unsigned char)(v >> 8); }
static void put32(unsigned char *p, unsigned v) { put16(p, v & 0xFFFF); put16(p + 2, v >> 16); }

/* Bitonal pages keep one bit (palette white, black), gray pages a gray palette, RGB 24 bits. */
static int bmp_write(const char *path, const Raster *r)
{
    unsigned bits = r->bps == 1 ? 1 : (r->spp == 1 ? 8 : 24);
    unsigned colors = bits == 24 ? 0 : 1u << bits;
    size_t rowsize = ((size_t)r->width * bits + 31) / 32 * 4;
    unsigned char head[54] = { 'B', 'M' };
    unsigned offset = 54 + colors * 4;
    put32(head + 2, (unsigned)(offset + rowsize * r->height));
    put32(head + 10, offset);
    put32(head + 14, 40);
    put32(head + 18, (unsigned)r->width);
    put32(head + 22, (unsigned)r->height);
    put16(head + 26, 1);
    put16(head + 28, bits);
    put32(head + 34, (unsigned)(rowsize * r->height));
    put32(head + 38, (unsigned)(r->xdpi / 0.0254 + 0.5));
    put32(head + 42, (unsigned)(r->ydpi / 0.0254 + 0.5));
    put32(head + 46, colors);
    FILE *f = fopen(path, "wb");
    unsigned char *row = calloc(rowsize + 1, 1);
    if (!f || !row)
    {
        if (f)
            fclose(f);
        free(row);
        return KER_FAIL;
    }
    fwrite(head, 1, 54, f);
    for (unsigned i = 0; i < colors; i++)
    {
        unsigned char v = (unsigned char)(bits == 1 ? (i ? 0 : 255) : i), entry[4] = { v, v, v, 0 };
        fwrite(entry, 1, 4, f);
    }
    int status = KER_OK;
    for (int y = r->height - 1; y >= 0; y--)
    {
        const unsigned char *in = r->data + (size_t)y * r->stride;
        if (bits == 24)
            for (int x = 0; x < r->width; x++)
            {
                row[x * 3] = in[x * 3 + 2];
                row[x * 3 + 1] = in[x * 3 + 1];
                row[x * 3 + 2] = in[x * 3];
            }
        else
            memcpy(row, in, (size_t)r->stride);
        if (fwrite(row, 1, rowsize, f) != rowsize)
            status = KER_FAIL;
    }
    fclose(f);
    free(row);
    return status;
}

/* A new raster holding r turned clockwise by 90, 180 or 270 degrees. */
static int img_rotate(const Raster *r, int degrees, Raster *out)
{
    *out = *r;
    if (degrees == 90 || degrees == 270)
    {
        out->width = r->height;
        out->height = r->width;
        out->xdpi = r->ydpi;
        out->ydpi = r->xdpi;
    }
    if (img_alloc(out) != KER_OK)
        return KER_FAIL;
    for (int y = 0; y < r->height; y++)
        for (int x = 0; x < r->width; x++)
        {
            int nx = degrees == 90 ? r->height - 1 - y : degrees == 180 ? r->width - 1 - x : y;
            int ny = degrees == 90 ? x : degrees == 180 ? r->height - 1 - y : r->width - 1 - x;
            if (r->bps == 1)
            {
                if (r->data[(size_t)y * r->stride + (x >> 3)] & (0x80 >> (x & 7)))
                    out->data[(size_t)ny * out->stride + (nx >> 3)] |= (unsigned char)(0x80 >> (nx & 7));
            }
            else
            {
                memcpy(out->data + (size_t)ny * out->stride + (size_t)nx * r->spp, r->data + (size_t)y * r->stride + (size_t)x * r->spp, (size_t)r->spp);
            }
        }
    return KER_OK;
}

#endif
