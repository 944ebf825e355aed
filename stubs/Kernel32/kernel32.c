/*
 * Stand-in for the two .ini functions of Windows' Kernel32 that ConfigurationManager calls
 * through DllImport("Kernel32"). Built by the build into libKernel32.so beside the assemblies.
 * It reads and writes real .ini files: "[section]" headers and "key=value" lines, names compared
 * without regard to case. Mono passes the strings as UTF-8.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

typedef struct { char **lines; int count; } ini_lines;

static char *trim(char *s)
{
    char *end;
    while (*s && isspace((unsigned char)*s)) s++;
    end = s + strlen(s);
    while (end > s && isspace((unsigned char)end[-1])) *--end = '\0';
    return s;
}

static void read_lines(const char *path, ini_lines *out)
{
    FILE *f = fopen(path, "rb");
    char buf[8192];
    out->lines = NULL;
    out->count = 0;
    if (!f) return;
    while (fgets(buf, sizeof buf, f)) {
        size_t n = strlen(buf);
        while (n > 0 && (buf[n - 1] == '\n' || buf[n - 1] == '\r')) buf[--n] = '\0';
        out->lines = realloc(out->lines, sizeof(char *) * (out->count + 1));
        out->lines[out->count++] = strdup(buf);
    }
    fclose(f);
}

static void free_lines(ini_lines *l)
{
    int i;
    for (i = 0; i < l->count; i++) free(l->lines[i]);
    free(l->lines);
}

/* Section name of a "[name]" line (copied into name), or 0 when the line is no header. */
static int section_of(const char *line, char *name, size_t size)
{
    char tmp[8192], *t, *close;
    strncpy(tmp, line, sizeof tmp - 1);
    tmp[sizeof tmp - 1] = '\0';
    t = trim(tmp);
    if (*t != '[' || !(close = strchr(t, ']'))) return 0;
    *close = '\0';
    strncpy(name, trim(t + 1), size - 1);
    name[size - 1] = '\0';
    return 1;
}

/* Key of a "key=value" line (copied into key) and the offset of its value, or -1. */
static int key_of(const char *line, char *key, size_t size)
{
    const char *eq = strchr(line, '=');
    char tmp[8192];
    size_t n;
    if (!eq || line[0] == ';' || line[0] == '#') return -1;
    n = (size_t)(eq - line) < sizeof tmp - 1 ? (size_t)(eq - line) : sizeof tmp - 1;
    memcpy(tmp, line, n);
    tmp[n] = '\0';
    strncpy(key, trim(tmp), size - 1);
    key[size - 1] = '\0';
    return (int)(eq - line) + 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    ini_lines l;
    char name[8192], value[8192];
    const char *result = def ? def : "";
    int i, in_section = 0, found = 0;
    if (size <= 0) return 0;
    read_lines(path, &l);
    for (i = 0; section && key && i < l.count && !found; i++) {
        if (section_of(l.lines[i], name, sizeof name)) {
            in_section = strcasecmp(name, section) == 0;
        } else if (in_section) {
            int at = key_of(l.lines[i], name, sizeof name);
            if (at >= 0 && strcasecmp(name, key) == 0) {
                strncpy(value, l.lines[i] + at, sizeof value - 1);
                value[sizeof value - 1] = '\0';
                result = trim(value);
                found = 1;
            }
        }
    }
    strncpy(ret, result, (size_t)size - 1);
    ret[size - 1] = '\0';
    free_lines(&l);
    return (int)strlen(ret);
}

int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    ini_lines l;
    char name[8192];
    int i, in_section = 0, done = 0;
    FILE *f;
    if (!section) return 0;
    read_lines(path, &l);
    f = fopen(path, "wb");
    if (!f) {
        free_lines(&l);
        return 0;
    }
    for (i = 0; i < l.count; i++) {
        const char *line = l.lines[i];
        if (section_of(line, name, sizeof name)) {
            if (in_section && !done && key && value) {
                fprintf(f, "%s=%s\n", key, value);
                done = 1;
            }
            in_section = strcasecmp(name, section) == 0;
            if (in_section && !key) continue;
        } else if (in_section) {
            int at;
            if (!key) continue;
            at = key_of(line, name, sizeof name);
            if (at >= 0 && strcasecmp(name, key) == 0) {
                if (value && !done) fprintf(f, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
        }
        fprintf(f, "%s\n", line);
    }
    if (!done && key && value) {
        if (!in_section) fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, value);
    }
    free_lines(&l);
    return fclose(f) == 0;
}
