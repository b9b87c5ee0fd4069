/* Shared by the stand-ins that read and write Windows-style profile (.ini) files (Kcl310, kernel32, KAdminServices, AutoProfileUtil). A file named without a folder lives in the user's configuration folder, $XDG_CONFIG_HOME/Galtarix (else ~/.config/Galtarix), where Windows keeps such files in its own folder. */
#ifndef INI_H
#define INI_H

#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <sys/stat.h>

static void ini_config_dir(char *out, size_t n, const char *sub)
{
    const char *xdg = getenv("XDG_CONFIG_HOME");
    const char *home = getenv("HOME");
    if (xdg && *xdg)
        snprintf(out, n, "%s/Galtarix%s", xdg, sub);
    else
        snprintf(out, n, "%s/.config/Galtarix%s", home ? home : "/tmp", sub);
}

/* Makes every folder of the path. */
static void ini_mkdirs(const char *path)
{
    char dir[4096];
    snprintf(dir, sizeof dir, "%s", path);
    for (char *p = dir + 1; *p; p++)
        if (*p == '/')
        {
            *p = 0;
            mkdir(dir, 0755);
            *p = '/';
        }
}

static void ini_path(const char *name, char *out, size_t n)
{
    char fixed[4096];
    size_t i;
    for (i = 0; name && name[i] && i + 1 < sizeof fixed; i++)
        fixed[i] = name[i] == '\\' ? '/' : name[i];
    fixed[i] = 0;
    if (strchr(fixed, '/'))
    {
        snprintf(out, n, "%s", fixed);
    }
    else
    {
        char dir[4096];
        ini_config_dir(dir, sizeof dir, "");
        snprintf(out, n, "%s/%s", dir, fixed);
    }
}

static char *ini_trim(char *s)
{
    while (isspace((unsigned char)*s))
        s++;
    char *end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1]))
        *--end = 0;
    return s;
}

/* The value of key in [section], or 0 when the file, section or key is missing. */
static int ini_get(const char *file, const char *section, const char *key, char *out, size_t n)
{
    char path[4096], line[4096];
    int in = 0, found = 0;
    ini_path(file, path, sizeof path);
    FILE *f = fopen(path, "r");
    if (!f)
        return 0;
    while (!found && fgets(line, sizeof line, f))
    {
        char *s = ini_trim(line);
        if (*s == '[')
        {
            char *end = strchr(s, ']');
            if (end)
                *end = 0;
            in = !strcasecmp(ini_trim(s + 1), section);
        }
        else if (in && strchr(s, '='))
        {
            char *eq = strchr(s, '=');
            *eq = 0;
            if (!strcasecmp(ini_trim(s), key))
            {
                snprintf(out, n, "%s", ini_trim(eq + 1));
                found = 1;
            }
        }
    }
    fclose(f);
    return found;
}

/* Writes key=value into [section], replacing the key's old line or adding the section. */
static int ini_set(const char *file, const char *section, const char *key, const char *value)
{
    char path[4096], tmp[4200], line[4096], copy[4096];
    int in = 0, done = 0;
    ini_path(file, path, sizeof path);
    ini_mkdirs(path);
    snprintf(tmp, sizeof tmp, "%s.tmp", path);
    FILE *f = fopen(path, "r"), *o = fopen(tmp, "w");
    if (!o)
    {
        if (f)
            fclose(f);
        return -1;
    }
    while (f && fgets(line, sizeof line, f))
    {
        snprintf(copy, sizeof copy, "%s", line);
        char *s = ini_trim(copy);
        if (*s == '[')
        {
            if (in && !done)
            {
                fprintf(o, "%s=%s\n", key, value);
                done = 1;
            }
            char *end = strchr(s, ']');
            if (end)
                *end = 0;
            in = !strcasecmp(ini_trim(s + 1), section);
        }
        else if (in && !done && strchr(s, '='))
        {
            *strchr(s, '=') = 0;
            if (!strcasecmp(ini_trim(s), key))
            {
                fprintf(o, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
        }
        fputs(line, o);
        if (line[strlen(line) - 1] != '\n')
            fputs("\n", o);
    }
    if (!done)
    {
        if (!in)
            fprintf(o, "[%s]\n", section);
        fprintf(o, "%s=%s\n", key, value);
    }
    if (f)
        fclose(f);
    fclose(o);
    return rename(tmp, path);
}

#endif
