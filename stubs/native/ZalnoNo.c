/* Stand-in for ZalnoNo.dll, the native configuration store (KCIO) that ZalnoNo (KCIOConfigParam)
 * and FixPackInstallUtil call: parameters addressed by a category path and a name, kept in one plain
 * text file that every process of the user shares. The file is $ZALNONO_STORE, else ~/.zalnono-store;
 * one line a value: "<category>\t<name>\t<value>", the value with \\, \t, \n, \r and \0 escaped. Paths and
 * names match without regard to case, as in the registry the paths name. A set (a list of strings) is
 * the value of its category under the empty name. StdCall is the default convention on x86-64 Linux. */
#define _GNU_SOURCE
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <stdint.h>
#include <fcntl.h>
#include <unistd.h>
#include <sys/file.h>

#define KER_OK 0
#define KER_FAIL -1
#define KER_NOSUCHRSRC -62

/* Opens the store, locked shared for a read or exclusive for a write (closing the file unlocks it). */
static FILE *open_store(int exclusive)
{
	char path[4096];
	const char *env = getenv("ZALNONO_STORE"), *home = getenv("HOME");
	int fd;
	if (env && *env)
		snprintf(path, sizeof path, "%s", env);
	else
		snprintf(path, sizeof path, "%s/.zalnono-store", home ? home : ".");
	fd = open(path, O_RDWR | O_CREAT, 0644);
	if (fd < 0)
		return NULL;
	flock(fd, exclusive ? LOCK_EX : LOCK_SH);
	return fdopen(fd, "r+");
}

/* Splits a line into its category, name and value; 1 if it is the line of cat and name. */
static int match(char *line, const char *cat, const char *name, char **value)
{
	char *t1 = strchr(line, '\t'), *t2 = t1 ? strchr(t1 + 1, '\t') : NULL;
	if (!t2)
		return 0;
	*t1 = *t2 = 0;
	t2[1 + strcspn(t2 + 1, "\n")] = 0;
	*value = t2 + 1;
	return strcasecmp(line, cat) == 0 && strcasecmp(t1 + 1, name) == 0;
}

/* The value of cat\name, unescaped in a malloc'd buffer of *len bytes (plus a terminator), or NULL. */
static char *lookup(const char *cat, const char *name, size_t *len)
{
	FILE *f = open_store(0);
	char *line = NULL, *value, *out = NULL;
	size_t cap = 0, i, n = 0;
	if (!f)
		return NULL;
	while (!out && getline(&line, &cap, f) > 0) {
		if (!match(line, cat, name, &value))
			continue;
		out = malloc(strlen(value) + 1);
		for (i = 0; value[i]; i++) {
			char c = value[i];
			if (c == '\\' && value[i + 1]) {
				c = value[++i];
				c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c == '0' ? 0 : c;
			}
			out[n++] = c;
		}
		out[n] = 0;
	}
	free(line);
	fclose(f);
	*len = n;
	return out;
}

/* Writes cat\name = the len bytes of value, replacing the line it had. */
static int store(const char *cat, const char *name, const char *value, size_t len)
{
	FILE *f = open_store(1), *mem;
	char *line = NULL, *copy, *old, *buf = NULL;
	size_t cap = 0, size = 0, i;
	if (!f)
		return KER_FAIL;
	mem = open_memstream(&buf, &size);
	while (getline(&line, &cap, f) > 0) {
		copy = strdup(line);
		if (!match(copy, cat, name, &old))
			fputs(line, mem);
		free(copy);
	}
	fprintf(mem, "%s\t%s\t", cat, name);
	for (i = 0; i < len; i++) {
		char c = value[i];
		if (c == '\\' || c == '\t' || c == '\n' || c == '\r' || c == 0)
			fprintf(mem, "\\%c", c == '\t' ? 't' : c == '\n' ? 'n' : c == '\r' ? 'r' : c == 0 ? '0' : c);
		else
			fputc(c, mem);
	}
	fputc('\n', mem);
	fclose(mem);
	rewind(f);
	fwrite(buf, 1, size, f);
	fflush(f);
	ftruncate(fileno(f), size);
	free(buf);
	free(line);
	fclose(f);
	return KER_OK;
}

/* With no buffer, reports the size the value needs, terminator included; else copies it into a buffer of *pnParamSize. */
int KCIO_GetConfigParamStr(const char *pszCategoryPath, const char *pszParamName, char *pszParamValue, int32_t *pnParamSize, const char *pszParamDfltValue)
{
	size_t len;
	char *value = lookup(pszCategoryPath, pszParamName, &len);
	int rc = KER_OK;
	if (!value && !pszParamDfltValue)
		return KER_NOSUCHRSRC;
	if (!value)
		value = strdup(pszParamDfltValue), len = strlen(value);
	if (pszParamValue && *pnParamSize < (int32_t)len + 1)
		rc = KER_FAIL;
	else if (pszParamValue)
		memcpy(pszParamValue, value, len + 1);
	*pnParamSize = (int32_t)len + 1;
	free(value);
	return rc;
}

int KCIO_SetConfigParamStr(const char *pszCategoryPath, const char *pszParamName, const char *pszParamValue)
{
	return store(pszCategoryPath, pszParamName, pszParamValue, strlen(pszParamValue));
}

int KCIO_GetConfigParamInt(const char *pszCategoryPath, const char *pszParamName, int32_t *pnParamValue, const int32_t *pnParamDfltValue)
{
	size_t len;
	char *value = lookup(pszCategoryPath, pszParamName, &len);
	if (!value && !pnParamDfltValue)
		return KER_NOSUCHRSRC;
	*pnParamValue = value ? (int32_t)strtol(value, NULL, 10) : *pnParamDfltValue;
	free(value);
	return KER_OK;
}

int KCIO_SetConfigParamInt(const char *pszCategoryPath, const char *pszParamName, int32_t nParamValue)
{
	char value[16];
	snprintf(value, sizeof value, "%d", nParamValue);
	return store(pszCategoryPath, pszParamName, value, strlen(value));
}

/* A set travels as strings that each end with a zero byte, the list ending with one more. */
int KCIO_GetConfigParamSet(const char *pszCategoryPath, char *pszParamValue, int32_t *pnParamSize)
{
	size_t len;
	char *value = lookup(pszCategoryPath, "", &len);
	int rc = KER_OK;
	if (!value)
		return KER_NOSUCHRSRC;
	if (pszParamValue && *pnParamSize < (int32_t)len + 1)
		rc = KER_FAIL;
	else if (pszParamValue)
		memcpy(pszParamValue, value, len + 1);
	*pnParamSize = (int32_t)len + 1;
	free(value);
	return rc;
}

int KCIO_SetConfigParamSet(const char *pszCategoryPath, const char *pszParamValue, int32_t *pnParamSize)
{
	size_t len = 0;
	while (len < (size_t)*pnParamSize && pszParamValue[len])
		len += strlen(pszParamValue + len) + 1;
	return store(pszCategoryPath, "", pszParamValue, len);
}
