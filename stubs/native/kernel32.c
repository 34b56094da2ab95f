/*
 * Stand-in for the kernel32.dll entry points the program calls, for Linux/Mono.
 * - GetPrivateProfileString / WritePrivateProfileString: real INI reading and writing on the
 *   file named (backslashes in the path are taken as '/').
 * - LoadLibrary / GetProcAddress / FreeLibrary: over dlopen/dlsym/dlclose. "Name.DLL" loads
 *   libName.so from the folder this library is in (beside the program).
 * - CreateFile / SetFilePointerEx / CloseHandle: files over open/lseek/close (the handle is the
 *   file descriptor).
 * - GlobalMemoryStatusEx: memory figures from /proc/meminfo (and /proc/self/status).
 * - FreeConsole: there is no console window to leave here; it answers success.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

static void unix_path(const char *in, char *out, size_t size)
{
    size_t n = 0;
    for (; *in && n + 1 < size; in++) {
        char c = (*in == '\\') ? '/' : *in;
        if (c == '/' && n > 0 && out[n - 1] == '/')
            continue;
        out[n++] = c;
    }
    out[n] = 0;
}

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s))
        s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1]))
        *--e = 0;
    return s;
}

/* Reads the whole file into lines; returns the count (0 when the file is missing). */
static int read_lines(const char *path, char ***lines)
{
    FILE *f = fopen(path, "r");
    char buf[4096];
    int n = 0, cap = 0;
    *lines = NULL;
    if (!f)
        return 0;
    while (fgets(buf, sizeof buf, f)) {
        buf[strcspn(buf, "\r\n")] = 0;
        if (n == cap) {
            cap = cap ? cap * 2 : 32;
            *lines = realloc(*lines, cap * sizeof(char *));
        }
        (*lines)[n++] = strdup(buf);
    }
    fclose(f);
    return n;
}

static int is_section(const char *line, const char *section)
{
    char tmp[4096];
    char *s, *e;
    strncpy(tmp, line, sizeof tmp - 1);
    tmp[sizeof tmp - 1] = 0;
    s = trim(tmp);
    if (*s != '[' || !(e = strchr(s, ']')))
        return 0;
    *e = 0;
    return section == NULL || strcasecmp(trim(s + 1), section) == 0;
}

/* Returns the value part when the line holds this key, else NULL. */
static char *key_value(char *line, const char *key, char *tmp, size_t size)
{
    char *eq;
    strncpy(tmp, line, size - 1);
    tmp[size - 1] = 0;
    eq = strchr(tmp, '=');
    if (!eq)
        return NULL;
    *eq = 0;
    if (strcasecmp(trim(tmp), key) != 0)
        return NULL;
    return trim(eq + 1);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *file)
{
    char path[4096], tmp[4096];
    char **lines;
    const char *found = def ? def : "";
    int n = 0, i, in_section = 0;
    size_t len;
    if (size <= 0)
        return 0;
    unix_path(file, path, sizeof path);
    n = read_lines(path, &lines);
    for (i = 0; i < n && section && key; i++) {
        char *v;
        if (is_section(lines[i], NULL)) {
            in_section = is_section(lines[i], section);
            continue;
        }
        if (in_section && (v = key_value(lines[i], key, tmp, sizeof tmp))) {
            len = strlen(v);
            if (len >= 2 && (v[0] == '"' || v[0] == '\'') && v[len - 1] == v[0]) {
                v[len - 1] = 0;
                v++;
            }
            found = v;
            break;
        }
    }
    len = strlen(found);
    if (len > (size_t)size - 1)
        len = size - 1;
    memcpy(ret, found, len);
    ret[len] = 0;
    for (i = 0; i < n; i++)
        free(lines[i]);
    free(lines);
    return (int)len;
}

long WritePrivateProfileString(const char *section, const char *key, const char *val, const char *file)
{
    char path[4096], tmp[4096];
    char **lines;
    int n, i, sect = -1, end = -1, at = -1;
    FILE *f;
    if (!section || !file)
        return 0;
    unix_path(file, path, sizeof path);
    n = read_lines(path, &lines);
    for (i = 0; i < n; i++) {
        if (is_section(lines[i], NULL)) {
            if (sect >= 0 && end < 0)
                end = i;
            if (sect < 0 && is_section(lines[i], section))
                sect = i;
            continue;
        }
        if (sect >= 0 && end < 0 && key && at < 0 && key_value(lines[i], key, tmp, sizeof tmp))
            at = i;
    }
    if (sect >= 0 && end < 0)
        end = n;
    f = fopen(path, "w");
    if (!f)
        return 0;
    for (i = 0; i < n; i++) {
        if (key == NULL && sect >= 0 && i >= sect && i < end)
            continue;                       /* NULL key deletes the section */
        if (i == at) {
            if (val)
                fprintf(f, "%s=%s\n", key, val);
            continue;                       /* NULL value deletes the key */
        }
        /* new key: append at the end of its section */
        if (key && val && at < 0 && sect >= 0 && i == end) {
            fprintf(f, "%s=%s\n", key, val);
            at = -2;
        }
        fprintf(f, "%s\n", lines[i]);
    }
    if (key && val && at == -1) {
        if (sect < 0)
            fprintf(f, "[%s]\n", section);
        fprintf(f, "%s=%s\n", key, val);
    }
    fclose(f);
    for (i = 0; i < n; i++)
        free(lines[i]);
    free(lines);
    return 1;
}

void *LoadLibrary(const char *name)
{
    Dl_info info;
    char dir[4096], base[1024], path[4096 + 1100];
    const char *b = strrchr(name, '\\');
    char *dot, *slash;
    b = b ? b + 1 : (strrchr(name, '/') ? strrchr(name, '/') + 1 : name);
    strncpy(base, b, sizeof base - 1);
    base[sizeof base - 1] = 0;
    if ((dot = strrchr(base, '.')) && strcasecmp(dot, ".dll") == 0)
        *dot = 0;
    dir[0] = 0;
    if (dladdr((void *)LoadLibrary, &info) && info.dli_fname) {
        strncpy(dir, info.dli_fname, sizeof dir - 1);
        dir[sizeof dir - 1] = 0;
        if ((slash = strrchr(dir, '/')))
            *slash = 0;
    }
    snprintf(path, sizeof path, "%s/lib%s.so", dir[0] ? dir : ".", base);
    return dlopen(path, RTLD_NOW);
}

void *GetProcAddress(void *module, const char *name)
{
    return module ? dlsym(module, name) : NULL;
}

int FreeLibrary(void *module)
{
    return module && dlclose(module) == 0;
}

#define GENERIC_WRITE 0x40000000u
#define GENERIC_READ 0x80000000u
#define FILE_READ_DATA 0x1u
#define FILE_WRITE_DATA 0x2u
#define FILE_APPEND_DATA 0x4u

/* dwCreationDisposition: 1 CREATE_NEW, 2 CREATE_ALWAYS, 3 OPEN_EXISTING, 4 OPEN_ALWAYS,
 * 5 TRUNCATE_EXISTING. Answers INVALID_HANDLE_VALUE (-1) on failure, errno as the last error. */
void *CreateFile(const char *name, unsigned access, unsigned share, void *security, unsigned disposition,
                 unsigned flags, void *template_file)
{
    static const int create[] = { 0, O_CREAT | O_EXCL, O_CREAT | O_TRUNC, 0, O_CREAT, O_TRUNC };
    char path[4096];
    int rd = access & (GENERIC_READ | FILE_READ_DATA), wr = access & (GENERIC_WRITE | FILE_WRITE_DATA | FILE_APPEND_DATA);
    int fd;
    (void)share;
    (void)security;
    (void)flags;
    (void)template_file;
    if (!name || disposition < 1 || disposition > 5) {
        errno = EINVAL;
        return (void *)-1;
    }
    unix_path(name, path, sizeof path);
    fd = open(path, (rd && wr ? O_RDWR : wr ? O_WRONLY : O_RDONLY) | create[disposition], 0666);
    return fd < 0 ? (void *)-1 : (void *)(intptr_t)fd;
}

/* dwMoveMethod 0 FILE_BEGIN, 1 FILE_CURRENT, 2 FILE_END, as lseek's whence. */
int SetFilePointerEx(void *file, int64_t distance, int64_t *new_pointer, unsigned method)
{
    off_t at = lseek((int)(intptr_t)file, (off_t)distance, (int)method);
    if (at < 0)
        return 0;
    if (new_pointer)
        *new_pointer = at;
    return 1;
}

int CloseHandle(void *handle)
{
    return close((int)(intptr_t)handle) == 0;
}

int FreeConsole(void)
{
    return 1;
}

typedef struct {
    uint32_t dwLength, dwMemoryLoad;
    uint64_t ullTotalPhys, ullAvailPhys, ullTotalPageFile, ullAvailPageFile, ullTotalVirtual, ullAvailVirtual,
             ullAvailExtendedVirtual;
} MEMORYSTATUSEX;

/* A "Key:   123 kB" figure of a /proc file in bytes, 0 when missing. */
static uint64_t proc_kb(const char *file, const char *key)
{
    FILE *f = fopen(file, "r");
    char line[256];
    unsigned long long kb = 0;
    size_t n = strlen(key);
    while (f && fgets(line, sizeof line, f)) {
        if (strncmp(line, key, n) == 0 && line[n] == ':') {
            sscanf(line + n + 1, "%llu", &kb);
            break;
        }
    }
    if (f)
        fclose(f);
    return (uint64_t)kb * 1024;
}

int GlobalMemoryStatusEx(MEMORYSTATUSEX *status)
{
    uint64_t swap_total, swap_free, used;
    if (!status || status->dwLength != sizeof *status) {
        errno = EINVAL;
        return 0;
    }
    status->ullTotalPhys = proc_kb("/proc/meminfo", "MemTotal");
    status->ullAvailPhys = proc_kb("/proc/meminfo", "MemAvailable");
    swap_total = proc_kb("/proc/meminfo", "SwapTotal");
    swap_free = proc_kb("/proc/meminfo", "SwapFree");
    status->ullTotalPageFile = status->ullTotalPhys + swap_total;
    status->ullAvailPageFile = status->ullAvailPhys + swap_free;
    used = status->ullTotalPhys - status->ullAvailPhys;
    status->dwMemoryLoad = status->ullTotalPhys ? (uint32_t)(used * 100 / status->ullTotalPhys) : 0;
    /* the user address space of a 64-bit process: 128 TiB */
    status->ullTotalVirtual = (uint64_t)1 << 47;
    status->ullAvailVirtual = status->ullTotalVirtual - proc_kb("/proc/self/status", "VmSize");
    status->ullAvailExtendedVirtual = 0;
    return 1;
}
