/* Stand-in for ifimage.dll, the image-file library of the thumbnails (024 ImageUtility), built into bin/libifimage.so. */
/* It loads a page of an image file, or of an in-memory file (a name starting with '>'), scales it to a thumbnail and
   saves it as JPEG, handing the work to libgdiplus. A bitmap handle is a libgdiplus bitmap, which is what Mono's
   Bitmap.FromHbitmap reads. The bitmaps it returns stay held by the calling thread until IFFreeBitmap. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>
#include <pthread.h>

typedef int GpStatus;
typedef void GpImage;
typedef unsigned short WCHAR;
typedef struct { unsigned int d1; unsigned short d2, d3; unsigned char d4[8]; } GUID;
typedef struct { unsigned int version; void *callback; int suppressThread, suppressCodecs; } StartupInput;

extern GpStatus GdiplusStartup(unsigned long *token, const StartupInput *input, void *output);
extern GpStatus GdipLoadImageFromFile(const WCHAR *file, GpImage **image);
extern GpStatus GdipImageSelectActiveFrame(GpImage *image, const GUID *dimension, unsigned int index);
extern GpStatus GdipGetImageWidth(GpImage *image, unsigned int *width);
extern GpStatus GdipGetImageHeight(GpImage *image, unsigned int *height);
extern GpStatus GdipGetImagePixelFormat(GpImage *image, int *format);
extern GpStatus GdipCloneBitmapAreaI(int x, int y, int width, int height, int format, GpImage *source, GpImage **result);
extern GpStatus GdipGetImageThumbnail(GpImage *image, unsigned int width, unsigned int height, GpImage **thumb, void *abort, void *data);
extern GpStatus GdipSaveImageToFile(GpImage *image, const WCHAR *file, const GUID *encoder, const void *parameters);
extern GpStatus GdipDisposeImage(GpImage *image);

/* The image type of IFSaveBitmap (ImageTypeEnum). */
#define IMAGE_TYPE_JPEG 1

static const GUID FrameDimensionPage = { 0x7462dc86, 0x6180, 0x4c7e, { 0x8e, 0x3f, 0xee, 0x73, 0x33, 0xa7, 0xa4, 0x83 } };
static const GUID JpegEncoder = { 0x557cf401, 0x1a04, 0x11d3, { 0x9a, 0x73, 0x00, 0x00, 0xf8, 0x1e, 0xf3, 0x2e } };

struct memfile { char *name; unsigned char *data; int length; struct memfile *next; };
static struct memfile *memfiles;
static pthread_mutex_t memlock = PTHREAD_MUTEX_INITIALIZER;

#define MAX_HELD 16
static __thread GpImage *held[MAX_HELD];
static __thread int nheld;
static __thread char lasterror[512];

static int fail(const char *what, const char *file)
{
	snprintf(lasterror, sizeof lasterror, "%s: %s", what, file ? file : "");
	return -1;
}

static void init(void)
{
	static unsigned long token;
	StartupInput input = { 1, NULL, 0, 0 };
	GdiplusStartup(&token, &input, NULL);
}

static void startup(void)
{
	static pthread_once_t once = PTHREAD_ONCE_INIT;
	pthread_once(&once, init);
}

/* UTF-8 path to libgdiplus' UTF-16, with Windows separators made '/' as MONO_IOMAP does for managed code. */
static WCHAR *widen(const char *s)
{
	WCHAR *w = malloc((strlen(s) * 2 + 1) * sizeof(WCHAR)), *p = w;
	while (*s) {
		unsigned int c = (unsigned char)*s++;
		int extra = c >= 0xf0 ? 3 : c >= 0xe0 ? 2 : c >= 0xc0 ? 1 : 0;
		if (extra) c &= 0x3f >> extra;
		while (extra-- > 0 && *s) c = (c << 6) | ((unsigned char)*s++ & 0x3f);
		if (c >= 0x10000) { c -= 0x10000; *p++ = 0xd800 + (c >> 10); c = 0xdc00 + (c & 0x3ff); }
		*p++ = c == '\\' ? '/' : c;
	}
	*p = 0;
	return w;
}

static struct memfile **findmem(const char *name)
{
	struct memfile **m = &memfiles;
	while (*m && strcmp((*m)->name, name) != 0) m = &(*m)->next;
	return m;
}

/* A temporary file that holds a memory file's bytes (or is to receive them). */
static char *tempfile(const unsigned char *data, int length)
{
	char *path = strdup("/tmp/ifimageXXXXXX");
	int fd = mkstemp(path);
	if (fd < 0) { free(path); return NULL; }
	if (data && write(fd, data, length) != length) { close(fd); unlink(path); free(path); return NULL; }
	close(fd);
	return path;
}

static GpImage *load(const char *filename, int pagenum)
{
	GpImage *image = NULL;
	char *path = NULL;
	startup();
	if (filename[0] == '>') {
		pthread_mutex_lock(&memlock);
		struct memfile *m = *findmem(filename);
		if (m) path = tempfile(m->data, m->length);
		pthread_mutex_unlock(&memlock);
		if (!path) { fail("memory file not found", filename); return NULL; }
	}
	WCHAR *wide = widen(path ? path : filename);
	GpStatus status = GdipLoadImageFromFile(wide, &image);
	free(wide);
	if (path) { unlink(path); free(path); }
	if (status != 0) { fail("cannot load image", filename); return NULL; }
	if (pagenum > 1 && GdipImageSelectActiveFrame(image, &FrameDimensionPage, pagenum - 1) != 0) {
		GdipDisposeImage(image);
		fail("no such page", filename);
		return NULL;
	}
	return image;
}

static void *hold(GpImage *bitmap)
{
	if (nheld == MAX_HELD) { GdipDisposeImage(bitmap); fail("too many bitmaps held", NULL); return NULL; }
	held[nheld++] = bitmap;
	return bitmap;
}

/* The page as a single-frame bitmap. */
void *IFLoadBitmapPage(void *hdc, const char *filename, int pagenum)
{
	unsigned int width, height;
	int format;
	GpImage *image = load(filename, pagenum), *page = NULL;
	(void)hdc;
	if (!image) return NULL;
	GdipGetImageWidth(image, &width);
	GdipGetImageHeight(image, &height);
	GdipGetImagePixelFormat(image, &format);
	GpStatus status = GdipCloneBitmapAreaI(0, 0, width, height, format, image, &page);
	GdipDisposeImage(image);
	if (status != 0) { fail("cannot copy page", filename); return NULL; }
	return hold(page);
}

/* The page scaled, keeping its proportions, to fit a box of target_width by target_height. */
void *IFLoadThumbnail(void *hdc, const char *filename, int pagenum, int target_width, int target_height)
{
	unsigned int width, height;
	GpImage *image = load(filename, pagenum), *thumb = NULL;
	(void)hdc;
	if (!image) return NULL;
	GdipGetImageWidth(image, &width);
	GdipGetImageHeight(image, &height);
	double scale = (double)target_width / width < (double)target_height / height ? (double)target_width / width : (double)target_height / height;
	unsigned int w = width * scale < 1 ? 1 : (unsigned int)(width * scale), h = height * scale < 1 ? 1 : (unsigned int)(height * scale);
	GpStatus status = GdipGetImageThumbnail(image, w, h, &thumb, NULL, NULL);
	GdipDisposeImage(image);
	if (status != 0) { fail("cannot scale image", filename); return NULL; }
	return hold(thumb);
}

int IFFreeBitmap(void)
{
	while (nheld > 0) GdipDisposeImage(held[--nheld]);
	return 0;
}

void IFThreadDone(void)
{
	IFFreeBitmap();
	lasterror[0] = 0;
}

/* The thread's own buffer, which the library keeps: the caller copies the text and frees nothing. */
char *IFGetLastError(void)
{
	return lasterror;
}

int IFCreateMemoryFile(const char *filename, const unsigned char *buffer, int bufflen)
{
	if (filename[0] != '>' || bufflen < 0) return fail("not a memory file", filename);
	struct memfile *m = malloc(sizeof *m);
	m->name = strdup(filename);
	m->data = malloc(bufflen ? bufflen : 1);
	memcpy(m->data, buffer, bufflen);
	m->length = bufflen;
	pthread_mutex_lock(&memlock);
	m->next = memfiles;
	memfiles = m;
	pthread_mutex_unlock(&memlock);
	return 0;
}

/* Reports the file's length in filelen and copies up to bufflen bytes into buffer, when one is given. */
int IFGetMemoryFile(const char *filename, unsigned char *buffer, int bufflen, int *filelen)
{
	pthread_mutex_lock(&memlock);
	struct memfile *m = *findmem(filename);
	if (m) {
		*filelen = m->length;
		if (buffer) memcpy(buffer, m->data, bufflen < m->length ? bufflen : m->length);
	}
	pthread_mutex_unlock(&memlock);
	return m ? m->length : fail("memory file not found", filename);
}

int IFFreeMemoryFile(const char *filename)
{
	pthread_mutex_lock(&memlock);
	struct memfile **p = findmem(filename), *m = *p;
	if (m) { *p = m->next; free(m->name); free(m->data); free(m); }
	pthread_mutex_unlock(&memlock);
	return m ? 0 : -1;
}

/* Saves the bitmap as JPEG, to a file or to a memory file (replacing one of the same name). */
int IFSaveBitmap(void *hBmp, const char *filename, int image_type, void *parameters)
{
	(void)parameters;
	if (image_type != IMAGE_TYPE_JPEG) return fail("image type not supported", filename);
	char *path = filename[0] == '>' ? tempfile(NULL, 0) : NULL;
	WCHAR *wide = widen(path ? path : filename);
	GpStatus status = GdipSaveImageToFile(hBmp, wide, &JpegEncoder, NULL);
	free(wide);
	if (path) {
		FILE *f = status == 0 ? fopen(path, "rb") : NULL;
		if (f) {
			fseek(f, 0, SEEK_END);
			long length = ftell(f);
			unsigned char *data = malloc(length ? length : 1);
			rewind(f);
			if (fread(data, 1, length, f) != (size_t)length) status = -1;
			fclose(f);
			IFFreeMemoryFile(filename);
			if (status == 0) IFCreateMemoryFile(filename, data, (int)length);
			free(data);
		}
		unlink(path);
		free(path);
	}
	return status == 0 ? 0 : fail("cannot save image", filename);
}
