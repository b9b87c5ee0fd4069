/* Stand-in for AutoProfileUtil.dll (configuration of the automatic profile engine): names its folders and files under the user's data folder, $XDG_DATA_HOME/Galtarix/AutoProfile (else ~/.local/share/Galtarix/AutoProfile), and keeps its switches in AutoProfile.ini there; training and classification are the engine's, which passes images through, so retraining has nothing to do. */
#include "ini.h"

#define KER_OK 0
#define KER_PARAMID (-25)
#define KER_BUFFERSIZE (-2)

static void base_dir(char *out, size_t n)
{
    const char *xdg = getenv("XDG_DATA_HOME");
    const char *home = getenv("HOME");
    if (xdg && *xdg)
        snprintf(out, n, "%s/Galtarix/AutoProfile", xdg);
    else
        snprintf(out, n, "%s/.local/share/Galtarix/AutoProfile", home ? home : "/tmp");
}

/* The path of name under the base folder, whose folders are made. */
static int path_of(const char *name, char *buffer, int size)
{
    char path[4096];
    base_dir(path, sizeof path);
    strcat(path, name);
    ini_mkdirs(path);
    if (size <= (int)strlen(path))
        return KER_BUFFERSIZE;
    strcpy(buffer, path);
    return KER_OK;
}

static const char *setting_key(int nSettingID)
{
    switch (nSettingID)
    {
    case 1: return "AutoProfileEnabled";
    case 2: return "TrainModeEnabled";
    case 3: return "ExternalLogEnabled";
    default: return NULL;
    }
}

int APCFG_Initialize(const char *notUsed)
{
    char path[4096];
    return path_of("/", path, sizeof path);
}

int APCFG_Terminate(void)
{
    return KER_OK;
}

int APCFG_GetProjectFolderName(char *foldername, int buffersize)
{
    return path_of("/Project", foldername, buffersize);
}

int APCFG_GetProjectFileName(char *filename, int buffersize)
{
    return path_of("/Project/AutoProfile.model", filename, buffersize);
}

int APCFG_GetLogFileName(char *filename, int buffersize)
{
    return path_of("/AutoProfile.log", filename, buffersize);
}

int APCFG_GetTrainSetFolderName(char *foldername, int buffersize)
{
    return path_of("/TrainSet", foldername, buffersize);
}

int APCFG_GetProfileFolderName(char *foldername, int buffersize)
{
    return path_of("/Profiles", foldername, buffersize);
}

int APCFG_GetBinarizerSettingsFileName(char *filename, int buffersize)
{
    return path_of("/Binarizer.cps", filename, buffersize);
}

int APCFG_GetSettingDword(int nSettingID, int *dwValue)
{
    char ini[4096], value[64];
    const char *key = setting_key(nSettingID);
    if (!key)
        return KER_PARAMID;
    path_of("/AutoProfile.ini", ini, sizeof ini);
    *dwValue = ini_get(ini, "Settings", key, value, sizeof value) ? atoi(value) : 0;
    return KER_OK;
}

int APCFG_SetSettingDword(int nSettingID, int dwValue)
{
    char ini[4096], value[16];
    const char *key = setting_key(nSettingID);
    if (!key)
        return KER_PARAMID;
    path_of("/AutoProfile.ini", ini, sizeof ini);
    snprintf(value, sizeof value, "%d", dwValue);
    return ini_set(ini, "Settings", key, value) == 0 ? KER_OK : -1;
}

/* The engine keeps no data of its own beside the files the caller deletes. */
int APCFG_RemoveData(int nRemoveOpt)
{
    return KER_OK;
}

int APCLS_Retrain(void)
{
    return KER_OK;
}

int fnprelim(void)
{
    return KER_OK;
}

int fnprelim2(void)
{
    return KER_OK;
}
