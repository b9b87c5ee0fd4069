/* Stand-in for the Windows user32.dll entry points the parts declare (built into bin/libuser32.so). */
/* Add the other user32 functions a part declares here, one file for the whole DLL. */

/* MessageBeep: the alert sound played before a message box. No sound device here: reports success. */
int MessageBeep(unsigned int uType)
{
	(void)uType;
	return 1;
}
