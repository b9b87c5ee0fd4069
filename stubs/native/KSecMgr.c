/* Stand-in for KSecMgr.dll (the security manager reading the licence dongle): no dongle is present, so no feature is permitted, no licence is found and no scanner is current. */
#include <string.h>

#define KER_OK 0
#define KER_FAIL (-1)

/* The part of the caller's SecurityMgrLicenseInfo (EclipseLicensing.cs, packed by 1) written here. */
typedef struct __attribute__((packed))
{
    int size;
    int featureID;
    int featurePermitted;
    int licenseStatus;
    int licenseCode;
    int licenseState;
    int licenseRequired;
} LicenseInfo;

typedef struct
{
    int size;
    int featureID;
} LicenseRequest;

int SecurityManager_GetCurrentStateEx(int eFeatureID, int *bPermitted, int *dwState, int *dwLicenseFound, int *dwLicenseRequired,
                                      int *hGlobalBag, char *szScannerMake, char *szScannerModel)
{
    *bPermitted = 0;
    *dwState = 0;
    *dwLicenseFound = 0;
    *dwLicenseRequired = 0;
    *hGlobalBag = 0;
    if (szScannerMake)
        szScannerMake[0] = 0;
    if (szScannerModel)
        szScannerModel[0] = 0;
    return KER_OK;
}

int SecurityManager_GetLicenseInfo(const LicenseRequest *licenseRequest, LicenseInfo *licenseInfo)
{
    int size = licenseInfo->size;
    memset(licenseInfo, 0, sizeof *licenseInfo);
    licenseInfo->size = size;
    licenseInfo->featureID = licenseRequest->featureID;
    return KER_OK;
}

/* Fails: there is no current scanner to name. */
int SecurityManager_GetCurrentScannerName(int eFeatureID, char *szScannerName, int *nScannerNameBufSize)
{
    if (szScannerName && *nScannerNameBufSize > 0)
        szScannerName[0] = 0;
    *nScannerNameBufSize = 0;
    return KER_FAIL;
}
