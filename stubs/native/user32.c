/* Stand-in for the Windows user32.dll entry points the parts declare (built into bin/libuser32.so). */
/* Add the other user32 functions a part declares here, one file for the whole DLL. */

/* MessageBeep: the alert sound played before a message box. No sound device here: reports success. */
int MessageBeep(unsigned int uType)
{
	(void)uType;
	return 1;
}

/* PostMessage and SendMessage (032 RemoteExportTask, in the background export process, tells the
   main form's window that export status is waiting). The window belongs to another process, a
   Mono WinForms window on X11: the message goes as the X ClientMessage that Mono's X11 driver
   turns into a posted window message (atom _SWF_PostMessageAtom, data: window, message, wParam,
   lParam). libX11 is opened at run time, as Mono's own System.Windows.Forms does. */
#include <dlfcn.h>
#include <string.h>

typedef struct
{
	int type;
	unsigned long serial;
	int send_event;
	void *display;
	unsigned long window;
	unsigned long message_type;
	int format;
	long l[5];
} ClientMessageEvent;

typedef union
{
	int type;
	ClientMessageEvent xclient;
	long pad[24];
} XEventData;

int PostMessage(int hWnd, unsigned int msg, long long wParam, long long lParam)
{
	static void *x11;
	void *(*open_display)(const char *);
	unsigned long (*intern_atom)(void *, const char *, int);
	int (*send_event)(void *, unsigned long, int, long, XEventData *);
	int (*flush)(void *);
	int (*close_display)(void *);
	void *display;
	XEventData e;
	int sent;

	if (!x11)
		x11 = dlopen("libX11.so.6", RTLD_NOW);
	if (!x11)
		return 0;
	open_display = (void *(*)(const char *))dlsym(x11, "XOpenDisplay");
	intern_atom = (unsigned long (*)(void *, const char *, int))dlsym(x11, "XInternAtom");
	send_event = (int (*)(void *, unsigned long, int, long, XEventData *))dlsym(x11, "XSendEvent");
	flush = (int (*)(void *))dlsym(x11, "XFlush");
	close_display = (int (*)(void *))dlsym(x11, "XCloseDisplay");
	if (!open_display || !intern_atom || !send_event || !flush || !close_display)
		return 0;
	display = open_display(NULL);
	if (!display)
		return 0;
	memset(&e, 0, sizeof e);
	e.xclient.type = 33; /* ClientMessage */
	e.xclient.display = display;
	e.xclient.window = (unsigned long)(unsigned int)hWnd;
	e.xclient.message_type = intern_atom(display, "_SWF_PostMessageAtom", 0);
	e.xclient.format = 32;
	e.xclient.l[0] = hWnd;
	e.xclient.l[1] = (long)msg;
	e.xclient.l[2] = (long)wParam;
	e.xclient.l[3] = (long)lParam;
	sent = send_event(display, e.xclient.window, 0, 0, &e);
	flush(display);
	close_display(display);
	return sent != 0;
}

/* No reply comes back from another process's window: the message is posted and 0 returned. */
int SendMessage(int hWnd, unsigned int msg, long long wParam, long long lParam)
{
	PostMessage(hWnd, msg, wParam, lParam);
	return 0;
}

/* DestroyIcon (050 ThumbnailUtility, after saving an icon): under Mono an icon handle from Bitmap.GetHicon is a
   libgdiplus bitmap, freed as Mono's System.Drawing frees its images. */
int DestroyIcon(void *hIcon)
{
	static int (*dispose_image)(void *);
	if (!dispose_image)
	{
		void *gdiplus = dlopen("libgdiplus.so.0", RTLD_NOW);
		if (!gdiplus)
			gdiplus = dlopen("libgdiplus.so", RTLD_NOW);
		if (!gdiplus)
			return 0;
		dispose_image = (int (*)(void *))dlsym(gdiplus, "GdipDisposeImage");
	}
	return dispose_image != 0 && dispose_image(hIcon) == 0;
}
