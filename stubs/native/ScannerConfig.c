/* Stand-in for ScannerConfig.dll (scanner discovery and configuration): no scanner is connected, so none is found and every scanner configuration call reports that the scanner is not ready. */
#include <stddef.h>

#define KER_NOTREADY (-35)

static void clear(char *buffer, int size)
{
    if (buffer && size > 0)
        buffer[0] = 0;
}

int ScannerConfig_SetVirtualReScanSourceName(const char *sourceName)
{
    return KER_NOTREADY;
}

int ScannerConfig_SetScannerDefaultSource(const char *scannerName, const char *sourceName)
{
    return KER_NOTREADY;
}

int ScannerConfig_RestoreDefaults(const char *scannerName, const char *driverName)
{
    return KER_NOTREADY;
}

int ScannerConfig_CreateSource(const char *scannerName, const char *sourceName, const char *driverName, int sourceType, int vrsCertified)
{
    return KER_NOTREADY;
}

int ScannerConfig_GetScannerDefaultSource(const char *scannerName, char *sourceName, int sz)
{
    clear(sourceName, sz);
    return KER_NOTREADY;
}

int ScannerConfig_GetScannerSources(const char *scannerName, char *sourceNameList, int sz, char *sourceTypeList, int sz2)
{
    clear(sourceNameList, sz);
    clear(sourceTypeList, sz2);
    return KER_NOTREADY;
}

/* The number of connected scanners found. */
int FindConnectedScannerSource(void)
{
    return 0;
}

int FindConnectedScannerSource_Filtered(unsigned int dwFindFilter)
{
    return 0;
}

int FindConnectedScannerSource_ClearDriversLoaded(void)
{
    return 0;
}

/* 0 hands out the next scanner found; there is none. */
int FindConnectedScannerSource_GetSourceInfoEx(int isFirst, char *sourceName, int sourceNameBufSize, char *mfgName, int mfgNameBufSize,
                                               char *scannerName, int scannerNameBufSize, int *driverInstalled, int *isVRSCertified,
                                               int *isEvvoNorCertified, int *VRSSupportType)
{
    clear(sourceName, sourceNameBufSize);
    clear(mfgName, mfgNameBufSize);
    clear(scannerName, scannerNameBufSize);
    return KER_NOTREADY;
}

int FindConnectedScannerSource_GetNameFromDeviceManager(char *scannerNameByDeviceManager, int scannerNameBufSize)
{
    clear(scannerNameByDeviceManager, scannerNameBufSize);
    return KER_NOTREADY;
}

int ScannerConfig_GetCurrentScanner(char *sbScannerName, int size)
{
    clear(sbScannerName, size);
    return KER_NOTREADY;
}

int ScannerConfig_ConfigScanner(const char *scannerName, const char *driverName, int icDefault, int warnDriverNotInstalled, int bSilent)
{
    return KER_NOTREADY;
}

/* No profile file is written for a scanner that is not there. */
int ScannerConfig_CreateScannerSettingProfile(const char *scannerName, const char *profilePath)
{
    return KER_NOTREADY;
}
