/* Stand-in for the kernel32.dll calls the toolkit makes (thread id, CPU times, performance counter frequency, profile integers), doing the POSIX equivalent; Galtarix.Eclipse.Toolkit.dll.config maps kernel32.dll here. */
#define _GNU_SOURCE
#include "ini.h"
#include <stdint.h>
#include <unistd.h>
#include <sys/syscall.h>
#include <sys/resource.h>

/* The pseudo handles Windows gives for the current process and thread. */
#define CURRENT_PROCESS ((intptr_t)-1)
#define CURRENT_THREAD ((intptr_t)-2)

int GetCurrentThreadId(void)
{
    return (int)syscall(SYS_gettid);
}

intptr_t GetCurrentThread(void)
{
    return CURRENT_THREAD;
}

intptr_t GetCurrentProcess(void)
{
    return CURRENT_PROCESS;
}

/* Kernel and user time in 100-nanosecond units; creation and exit times are not kept. */
static int cpu_times(int who, int64_t *creationTime, int64_t *exitTime, int64_t *kernelTime, int64_t *userTime)
{
    struct rusage usage;
    if (getrusage(who, &usage) != 0)
        return 0;
    *creationTime = 0;
    *exitTime = 0;
    *kernelTime = (int64_t)usage.ru_stime.tv_sec * 10000000 + usage.ru_stime.tv_usec * 10;
    *userTime = (int64_t)usage.ru_utime.tv_sec * 10000000 + usage.ru_utime.tv_usec * 10;
    return 1;
}

int GetThreadTimes(intptr_t hThread, int64_t *creationTime, int64_t *exitTime, int64_t *kernelTime, int64_t *userTime)
{
    return hThread == CURRENT_THREAD && cpu_times(RUSAGE_THREAD, creationTime, exitTime, kernelTime, userTime);
}

int GetProcessTimes(intptr_t hProcess, int64_t *creationTime, int64_t *exitTime, int64_t *kernelTime, int64_t *userTime)
{
    return hProcess == CURRENT_PROCESS && cpu_times(RUSAGE_SELF, creationTime, exitTime, kernelTime, userTime);
}

/* The counter is the monotonic clock in nanoseconds. */
int QueryPerformanceFrequency(int64_t *lpFrequency)
{
    *lpFrequency = 1000000000;
    return 1;
}

/* The leading number of the value, or nDefault when the file, section or key is missing. */
unsigned int GetPrivateProfileInt(const char *section, const char *key, int nDefault, const char *fileName)
{
    char value[64];
    if (!ini_get(fileName, section, key, value, sizeof value))
        return (unsigned int)nDefault;
    return (unsigned int)strtol(value, NULL, 10);
}
