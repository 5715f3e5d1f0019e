/* Stand-in for Windows' kernel32 (loaded as libkernel32.so): only
 * GetPrivateProfileString, which really reads the INI file. */
#include <ctype.h>
#include <stdio.h>
#include <string.h>
#include <strings.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s))
        s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = '\0';
    return s;
}

/* Copies the value of key in [section] (else def) into ret; returns its length. */
int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char line[1024], *s, *eq;
    const char *val = def ? def : "";
    int in = 0;
    FILE *f = fopen(path, "r");
    while (f && fgets(line, sizeof line, f)) {
        s = trim(line);
        if (*s == '[') {
            char *end = strchr(s, ']');
            if (end)
                *end = '\0';
            in = strcasecmp(trim(s + 1), section) == 0;
        } else if (in && *s != ';' && (eq = strchr(s, '=')) != NULL) {
            *eq = '\0';
            if (strcasecmp(trim(s), key) == 0) {
                val = trim(eq + 1);
                break;
            }
        }
    }
    if (size > 0) {
        strncpy(ret, val, size - 1);
        ret[size - 1] = '\0';
    }
    if (f)
        fclose(f);
    return size > 0 ? (int)strlen(ret) : 0;
}
