/* Stand-in for kernel32's GetPrivateProfileString and WritePrivateProfileString, the two INI
 * functions that iniString calls, built as libkernel32.so for Mono's DllImport("kernel32").
 * Files hold [section] and key=value lines; names match without regard to ASCII case; strings
 * are UTF-8; '\' and '/' both separate folders in a path. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

#define MAX_PATH_LEN 4096

static void unix_path(const char *path, char *out)
{
    size_t i;
    for (i = 0; path[i] && i < MAX_PATH_LEN - 1; i++)
        out[i] = path[i] == '\\' ? '/' : path[i];
    out[i] = 0;
}

/* Reads the whole file, NUL-terminated; NULL when it cannot be read. */
static char *read_file(const char *path, size_t *length)
{
    char name[MAX_PATH_LEN];
    FILE *f;
    char *text;
    long n;
    unix_path(path, name);
    f = fopen(name, "rb");
    if (!f)
        return NULL;
    fseek(f, 0, SEEK_END);
    n = ftell(f);
    fseek(f, 0, SEEK_SET);
    text = malloc(n + 1);
    if (text)
        n = fread(text, 1, n, f), text[n] = 0;
    fclose(f);
    *length = text ? (size_t)n : 0;
    return text;
}

/* Trims spaces and tabs from both ends of [*start, *end). */
static void trim(const char **start, const char **end)
{
    while (*start < *end && (**start == ' ' || **start == '\t'))
        (*start)++;
    while (*end > *start && ((*end)[-1] == ' ' || (*end)[-1] == '\t' || (*end)[-1] == '\r'))
        (*end)--;
}

static int same(const char *a, size_t n, const char *b)
{
    return strlen(b) == n && strncasecmp(a, b, n) == 0;
}

/* Finds key in section. Sets line_start and line_end to the key's line, and value and value_end to
 * its value; when the key is missing, *insert is where a new line of the section belongs (NULL
 * when the section is missing). Returns 1 when the key is found. */
static int find(const char *text, const char *section, const char *key, const char **line_start,
                const char **line_end, const char **value, const char **value_end, const char **insert)
{
    const char *p = text;
    int in_section = 0;
    *insert = NULL;
    if (strncmp(p, "\xEF\xBB\xBF", 3) == 0)
        p += 3;
    while (*p) {
        const char *eol = strchr(p, '\n');
        const char *next = eol ? eol + 1 : p + strlen(p);
        const char *s = p, *e = eol ? eol : next;
        trim(&s, &e);
        if (s < e && *s == '[') {
            const char *close = memchr(s, ']', e - s);
            const char *ns = s + 1, *ne = close ? close : e;
            trim(&ns, &ne);
            in_section = same(ns, ne - ns, section);
            if (in_section)
                *insert = next;
        } else if (in_section && s < e && *s != ';') {
            const char *eq = memchr(s, '=', e - s);
            if (eq) {
                const char *ks = s, *ke = eq, *vs = eq + 1, *ve = e;
                trim(&ks, &ke);
                trim(&vs, &ve);
                if (same(ks, ke - ks, key)) {
                    *line_start = p;
                    *line_end = next;
                    *value = vs;
                    *value_end = ve;
                    return 1;
                }
            }
            *insert = next;
        }
        p = next;
    }
    return 0;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *ret, int size, const char *path)
{
    size_t length;
    char *text = read_file(path, &length);
    const char *ls, *le, *vs = NULL, *ve = NULL, *insert;
    size_t n;
    if (size <= 0)
        return 0;
    if (text && find(text, section, key, &ls, &le, &vs, &ve, &insert))
        n = ve - vs;
    else
        vs = def ? def : "", n = strlen(vs);
    if (n > (size_t)size - 1)
        n = size - 1;
    /* A cut value does not end inside a UTF-8 character. */
    if (n < strlen(vs))
        while (n > 0 && ((unsigned char)vs[n] & 0xC0) == 0x80)
            n--;
    memcpy(ret, vs, n);
    ret[n] = 0;
    free(text);
    return (int)n;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    char name[MAX_PATH_LEN];
    size_t length;
    char *text = read_file(path, &length);
    const char *ls, *le, *vs, *ve, *insert;
    const char *empty = "";
    FILE *f;
    if (!text)
        text = (char *)empty, length = 0;
    unix_path(path, name);
    f = fopen(name, "wb");
    if (!f) {
        if (text != empty)
            free(text);
        return 0;
    }
    if (find(text, section, key, &ls, &le, &vs, &ve, &insert)) {
        fwrite(text, 1, ls - text, f);
        fprintf(f, "%s=%s\n", key, value);
        fwrite(le, 1, text + length - le, f);
    } else if (insert) {
        fwrite(text, 1, insert - text, f);
        if (insert > text && insert[-1] != '\n')
            fputc('\n', f);
        fprintf(f, "%s=%s\n", key, value);
        fwrite(insert, 1, text + length - insert, f);
    } else {
        fwrite(text, 1, length, f);
        if (length > 0 && text[length - 1] != '\n')
            fputc('\n', f);
        fprintf(f, "[%s]\n%s=%s\n", section, key, value);
    }
    fclose(f);
    if (text != empty)
        free(text);
    return 1;
}
