/* Stand-in for the Windows gdi32.dll entry points the parts declare (built into bin/libgdi32.so). Mono maps gdi32.dll to
   libgdiplus, which lacks them: an assembly that calls them maps gdi32.dll here in its .dll.config. */
/* Add the other gdi32 functions a part declares here, one file for the whole DLL. */

/* The one device context handed out: there is no display device to draw on, the callers only pass it on. */
static int display;

void *CreateDC(const char *driver, const char *device, const char *output, void *initData)
{
	(void)driver; (void)device; (void)output; (void)initData;
	return &display;
}

int DeleteDC(void *hdc)
{
	return hdc == &display;
}
