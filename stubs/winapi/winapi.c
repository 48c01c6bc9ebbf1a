/*
 * Stand-in for the Windows calls the program makes (kernel32 INI reading, user32 window lookup).
 * Not Windows: a small library of our own that Mono loads through the dllmap entries in
 * REPLYCOMMON.dll.config and ReplyCall.exe.config.
 *  - GetPrivateProfileString / GetPrivateProfileInt read an INI file as Windows does: sections and
 *    keys without regard to case, the default when the key is missing, the value cut to the buffer
 *    size, backslashes in the path read as folder separators.
 *  - FindWindow finds no window (there is no on-screen keyboard on this host); SendMessage does
 *    nothing.
 */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
    return s;
}

/* Copies the value of [section] key into out (size n); returns 1 when the key was found. */
static int find_value(const char *section, const char *key, const char *path, char *out, size_t n)
{
    char file[4096], line[4096];
    int in_section = 0, found = 0;
    size_t i;
    FILE *f;

    snprintf(file, sizeof file, "%s", path ? path : "");
    for (i = 0; file[i]; i++)
        if (file[i] == '\\') file[i] = '/';
    f = fopen(file, "r");
    if (!f) return 0;
    while (!found && fgets(line, sizeof line, f)) {
        char *s = trim(line), *eq;
        if (*s == ';' || *s == '\0') continue;
        if (*s == '[') {
            char *end = strchr(s, ']');
            if (end) *end = '\0';
            in_section = strcasecmp(trim(s + 1), section) == 0;
            continue;
        }
        eq = strchr(s, '=');
        if (!in_section || !eq) continue;
        *eq = '\0';
        if (strcasecmp(trim(s), key) == 0) {
            char *v = trim(eq + 1);
            size_t len = strlen(v);
            if (len >= 2 && ((v[0] == '"' && v[len - 1] == '"') || (v[0] == '\'' && v[len - 1] == '\''))) {
                v[len - 1] = '\0';
                v++;
            }
            snprintf(out, n, "%s", v);
            found = 1;
        }
    }
    fclose(f);
    return found;
}

unsigned int GetPrivateProfileString(const char *section, const char *key, const char *def,
                                     char *buf, unsigned int size, const char *path)
{
    char value[4096];
    size_t len;

    if (!buf || size == 0) return 0;
    if (!section || !key || !find_value(section, key, path, value, sizeof value))
        snprintf(value, sizeof value, "%s", def ? def : "");
    len = strlen(value);
    if (len > size - 1) {
        len = size - 1;
        /* do not cut a UTF-8 character in half */
        while (len > 0 && ((unsigned char)value[len] & 0xC0) == 0x80) len--;
    }
    memcpy(buf, value, len);
    buf[len] = '\0';
    return (unsigned int)len;
}

unsigned int GetPrivateProfileInt(const char *section, const char *key, int def, const char *path)
{
    char value[4096];
    if (!section || !key || !find_value(section, key, path, value, sizeof value)) return (unsigned int)def;
    return (unsigned int)strtol(value, NULL, 10);
}

int FindWindow(const char *class_name, const char *window_name)
{
    (void)class_name;
    (void)window_name;
    return 0;
}

int SendMessage(int hwnd, int msg, int wparam, int lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}
