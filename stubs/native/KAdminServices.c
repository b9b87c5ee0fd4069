/* Stand-in for KAdminServices.dll (product and licence administration): keeps the user's identity in a profile file, derives a product code from part and serial number, knows no product, scanner or licence level, and refuses every licence code (no deactivation code either). */
#include "ini.h"
#include <stdint.h>

#define MAX_PATH 260
#define IDENT_FILE "KAdminServices.ini"
#define IDENT_SECTION "UserIdent"

static void get(const char *key, char *out)
{
    if (!ini_get(IDENT_FILE, IDENT_SECTION, key, out, MAX_PATH))
        out[0] = 0;
}

void KAdminServics_GetUserIdent(char *sbUserName, char *sbCompany, char *sbEmail, char *sbSendEmail)
{
    get("UserName", sbUserName);
    get("Company", sbCompany);
    get("Email", sbEmail);
    get("SendEmail", sbSendEmail);
}

void KAdminServics_SetUserIdent(const char *strUserName, const char *strCompany, const char *strEmail, const char *strSendEmail)
{
    ini_set(IDENT_FILE, IDENT_SECTION, "UserName", strUserName ? strUserName : "");
    ini_set(IDENT_FILE, IDENT_SECTION, "Company", strCompany ? strCompany : "");
    ini_set(IDENT_FILE, IDENT_SECTION, "Email", strEmail ? strEmail : "");
    ini_set(IDENT_FILE, IDENT_SECTION, "SendEmail", strSendEmail ? strSendEmail : "");
}

/* No scanner is connected. */
void KAdminServics_GetScannerID(char *sbScannerID)
{
    sbScannerID[0] = 0;
}

/* KASLicenseLevel.None */
int KAdminServics_GetLicenseLevel(void)
{
    return 0;
}

/* No product is installed with an identity of its own. */
void KAdminServics_GetProductIdent(char *sbPartNum, char *sbSerialNum, char *sbChecksum)
{
    sbPartNum[0] = 0;
    sbSerialNum[0] = 0;
    sbChecksum[0] = 0;
}

/* Eight hexadecimal digits of the FNV-1a hash of "PART/SERIAL" (upper case); empty without both. */
void KAdminServics_GetProductCode(const char *strPartNum, const char *strSerialNum, char *sbProdCode)
{
    uint32_t hash = 2166136261u;
    const char *parts[3] = { strPartNum, "/", strSerialNum };
    sbProdCode[0] = 0;
    if (!strPartNum || !*strPartNum || !strSerialNum || !*strSerialNum)
        return;
    for (int i = 0; i < 3; i++)
        for (const char *c = parts[i]; *c; c++)
            hash = (hash ^ (uint32_t)toupper((unsigned char)*c)) * 16777619u;
    snprintf(sbProdCode, MAX_PATH, "%08X", hash);
}

/* Every licence code is refused. */
int KAdminServics_CheckLicenseCode(const char *strProdCode, const char *strMachId, const char *strLicCode)
{
    return 0;
}

/* A refused licence code has no deactivation code. */
void KAdminServics_GetDeactivationCode2(const char *strLicCode, char *sbDeactCode)
{
    sbDeactCode[0] = 0;
}
