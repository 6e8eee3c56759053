/* Stand-in for the Windows kernel32.dll functions that the parts call through P/Invoke and Mono
 * lacks. Built by native.targets into libkernel32.so; a part maps "kernel32.dll" to it with a
 * <dllmap> in its <assembly>.dll.config.
 *
 * GetPrivateProfileString(A/W): reads a value from an INI file as Windows does: section and key
 * names match without regard to case, blanks around names and values and a pair of quotes around
 * the value are dropped; a missing file, section or key gives the default (trailing blanks
 * dropped). The result is cut to nSize - 1 characters; the return value is the number of
 * characters copied. Backslashes in the file name are taken as path separators. The file is read
 * as UTF-8. Section and key names are required. */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *end;
    while (isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

/* The value of key in section of file (a malloc'ed string), or NULL. */
static char *lookup(const char *section, const char *key, const char *fileName)
{
    char line[4096], *path = strdup(fileName), *p, *result = NULL;
    int inSection = 0;
    FILE *file;
    for (p = path; *p; p++) if (*p == '\\') *p = '/';
    file = fopen(path, "r");
    free(path);
    if (!file) return NULL;
    while (!result && fgets(line, sizeof line, file)) {
        char *text = trim(line), *eq;
        if (*text == '[') {
            char *close = strchr(text, ']');
            if (close) *close = '\0';
            inSection = strcasecmp(trim(text + 1), section) == 0;
        } else if (inSection && (eq = strchr(text, '=')) != NULL) {
            *eq = '\0';
            if (strcasecmp(trim(text), key) == 0) {
                char *value = trim(eq + 1);
                size_t n = strlen(value);
                if (n >= 2 && (value[0] == '"' || value[0] == '\'') && value[n - 1] == value[0]) {
                    value[n - 1] = '\0';
                    value++;
                }
                result = strdup(value);
            }
        }
    }
    fclose(file);
    return result;
}

static char *lookupOrDefault(const char *section, const char *key, const char *def, const char *fileName)
{
    char *value = (section && key && fileName) ? lookup(section, key, fileName) : NULL;
    if (!value) {
        size_t n;
        value = strdup(def ? def : "");
        n = strlen(value);
        while (n > 0 && value[n - 1] == ' ') value[--n] = '\0';
    }
    return value;
}

uint32_t GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *buffer, uint32_t size, const char *fileName)
{
    char *value;
    size_t n;
    if (size == 0) return 0;
    value = lookupOrDefault(section, key, def, fileName);
    n = strlen(value);
    if (n > size - 1) n = size - 1;
    memcpy(buffer, value, n);
    buffer[n] = '\0';
    free(value);
    return (uint32_t)n;
}

static char *toUtf8(const uint16_t *s)
{
    size_t len = 0, i = 0;
    char *out, *o;
    if (!s) return NULL;
    while (s[len]) len++;
    o = out = malloc(len * 3 + 1);
    for (; i < len; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < len && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = (char)(0xC0 | c >> 6); *o++ = (char)(0x80 | (c & 0x3F)); }
        else if (c < 0x10000) { *o++ = (char)(0xE0 | c >> 12); *o++ = (char)(0x80 | ((c >> 6) & 0x3F)); *o++ = (char)(0x80 | (c & 0x3F)); }
        else { *o++ = (char)(0xF0 | c >> 18); *o++ = (char)(0x80 | ((c >> 12) & 0x3F)); *o++ = (char)(0x80 | ((c >> 6) & 0x3F)); *o++ = (char)(0x80 | (c & 0x3F)); }
    }
    *o = '\0';
    return out;
}

uint32_t GetPrivateProfileStringW(const uint16_t *section, const uint16_t *key, const uint16_t *def, uint16_t *buffer, uint32_t size, const uint16_t *fileName)
{
    char *s = toUtf8(section), *k = toUtf8(key), *d = toUtf8(def), *f = toUtf8(fileName), *value;
    const unsigned char *v;
    uint32_t n = 0;
    if (size == 0) return 0;
    value = lookupOrDefault(s, k, d, f);
    for (v = (const unsigned char *)value; *v && n < size - 1; ) {
        uint32_t c = *v++;
        if (c >= 0xF0) { c = (c & 0x07) << 18; c |= (*v++ & 0x3F) << 12; c |= (*v++ & 0x3F) << 6; c |= *v++ & 0x3F; }
        else if (c >= 0xE0) { c = (c & 0x0F) << 12; c |= (*v++ & 0x3F) << 6; c |= *v++ & 0x3F; }
        else if (c >= 0xC0) { c = (c & 0x1F) << 6; c |= *v++ & 0x3F; }
        if (c >= 0x10000) {
            if (n + 2 > size - 1) break;
            buffer[n++] = (uint16_t)(0xD800 + ((c - 0x10000) >> 10));
            c = 0xDC00 + ((c - 0x10000) & 0x3FF);
        }
        buffer[n++] = (uint16_t)c;
    }
    buffer[n] = 0;
    free(s); free(k); free(d); free(f); free(value);
    return n;
}

/* GetTickCount: the milliseconds since the system started (wrapping after 49.7 days). */
#include <time.h>
uint32_t GetTickCount(void)
{
    struct timespec now;
    clock_gettime(CLOCK_MONOTONIC, &now);
    return (uint32_t)(now.tv_sec * 1000u + now.tv_nsec / 1000000);
}
